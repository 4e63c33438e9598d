using System.Security;
using SyleTec.MiveNor.MiveNorConfigService.Response;
using Common.Net;

namespace SyleTec.MiveNor.MiveNorConfigService
{
    /// <summary>
    /// 合并游戏
    /// </summary>
    public class CombinMenu : BaseRequest
    {
        private const string const_service_type = "MiveNorConfigService";
        private const string const_service_name = "CombinGame";

        /// <summary>
        /// These constants are not used by the shown request, which sends only the project path.
        /// </summary>
        private const string const_project_name = "null";
        private const string const_project_type = "null";
        private const string const_result = "null";
        /// <summary>
        /// This public field hides the base field of the same name; execute copies the base
        /// response into it after the call.
        /// </summary>
        public SyleTec.MiveNor.MiveNorConfigService.Response.OpenProjectResponse response;

        private const string requestFormat=@"
        <SERVICE>
            <SERVICE_TYPE>{0}</SERVICE_TYPE>
            <SERVICE_NAME>{1}</SERVICE_NAME>
            <SERVICE_PARAS>
                <PROJECT_PATH>{2}</PROJECT_PATH>
            </SERVICE_PARAS>
        </SERVICE>
        ";
        private string request_string;

        /// <summary>
        /// 构造函数
        /// </summary>
        public CombinMenu()
        {
            // execute sets a new OpenProjectResponse before each request.
            base.response = new MiveNorConfigService.Response.OpenProjectResponse();
        }

        /// <summary>
        /// 设置菜单请求属性
        /// </summary>
        /// <param name="project_path">项目位置</param>
        public void SetAttribute(string project_path)
        {
            request_string = string.Format(requestFormat, const_service_type, const_service_name, SecurityElement.Escape(project_path));
        }

        /// <summary>
        /// 获取请求字符串
        /// </summary>
        /// <returns>请求字符串</returns>
        public override string ToString()
        {
            return request_string;
        }

        /// <summary>
        /// 请求服务
        /// </summary>
        public override void execute()
        {
            // A new response for each combine, so its lists hold only this game's entries.
            base.response = new MiveNorConfigService.Response.OpenProjectResponse();
            base.execute();
            response = (SyleTec.MiveNor.MiveNorConfigService.Response.OpenProjectResponse)base.response;
        }
     }
}
