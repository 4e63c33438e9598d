/*
 * Builds an ExportGame request that carries a project path and a project type, both XML-escaped.
 * ToString returns null until SetAttribute has run.
 */
using System.Security;
namespace SyleTec.MiveNor.MiveNorConfigService
{
    /// <summary>
    /// 导出游戏
    /// request: ClientConfigService/ExportGame
    /// </summary>
    public class ExportGameMenu : BaseRequest
    {
        /// <summary>
        /// The values are numbered 0 to 4 in order, so IOS is 3. SetAttribute takes the type as a
        /// string and does not convert this enum itself.
        /// </summary>
        public enum EXPORTTYPE{DAT = 0, WINDOW, ANDROID, IOS, ANDROID_DAT};
        private const string const_service_type = "MiveNorConfigService";
        private const string const_service_name = "ExportGame";
        private const string requestFormat=@"
        <SERVICE>
            <SERVICE_TYPE>{0}</SERVICE_TYPE>
            <SERVICE_NAME>{1}</SERVICE_NAME>
            <SERVICE_PARAS>
                <PROJECT_PATH>{2}</PROJECT_PATH>
                <PROJECT_TYPE>{3}</PROJECT_TYPE>
            </SERVICE_PARAS>
        </SERVICE>
        ";
        private string request_string;

        public ExportGameMenu()
        {
            response = new MiveNorConfigService.Response.BaseResponse();
        }

        public void SetAttribute(string project_path, string project_type)
        {
            // With escaping, a path such as A&B is sent as A&amp;B, so the request stays
            // parseable.
            request_string = string.Format(requestFormat, const_service_type, 
                const_service_name, SecurityElement.Escape(project_path), SecurityElement.Escape(project_type));
        }

        public override string ToString()
        {
            return request_string;
        }
     }
}
