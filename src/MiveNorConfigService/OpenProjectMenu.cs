/*
 * Builds an XML request naming the OpenProject service with an escaped project path, runs it with
 * an OpenProjectResponse, and reads response data from a file. SetAttribute fills in the request
 * text. execute swaps in the response subtype, runs the base logic and keeps the typed result in
 * its own field.
 */
using System.Security;
using System.Text;
using SyleTec.MiveNor.MiveNorConfigService.Response;
using System.IO;

namespace SyleTec.MiveNor.MiveNorConfigService
{
    public class OpenProjectMenu : BaseRequest
    {
        #region 成员变量
        /// <summary>
        /// 服务类型
        /// </summary>
        private const string const_service_type = "MiveNorConfigService";
        /// <summary>
        /// 服务名称
        /// </summary>
        private const string const_service_name = "OpenProject";

        #endregion

        /// <summary>
        /// Hides the inherited response. execute copies the typed reply here after the base run.
        /// </summary>
        public OpenProjectResponse response;

        #region 构造函数
        /// <summary>
        /// 创建请求结构
        /// </summary>
        public OpenProjectMenu()
        { }
        #endregion

        private string request_string;

        #region 系统函数 ToString()
         const string requestFormat = @"
        <SERVICE>
            <SERVICE_TYPE>{0}</SERVICE_TYPE>
            <SERVICE_NAME>{1}</SERVICE_NAME>
            <SERVICE_PARAS>
                <PROJECT_PATH>{2}</PROJECT_PATH>
            </SERVICE_PARAS>
        </SERVICE>
        ";
        /// <summary>
        /// 生成Xml格式的请求字符串
        /// </summary>
        public void SetAttribute(string project_path)
        {
            request_string = string.Format(requestFormat,
                                const_service_type,
                                const_service_name,
                                SecurityElement.Escape(project_path));

        }
        #endregion

        public override string ToString()
        {
            return request_string;
        }

        /// <summary>
        /// The argument is used as a file path, not as XML. The whole file is read as UTF-8 and its
        /// text returned, and a missing file throws FileNotFoundException.
        /// </summary>
        public override string getResponseXml(string responseXml)
        {         
            // 读取响应文件
            using (StreamReader sr = new StreamReader(responseXml, Encoding.UTF8))
            {
                responseXml = sr.ReadToEnd();
            }

            return responseXml;
        }

        // 执行操作
        public override void execute()
        {
            // The subtype has to be in place before base.execute runs, so that the cast below
            // finds an OpenProjectResponse.
            base.response = new OpenProjectResponse();
            base.execute();
            response = (OpenProjectResponse)base.response;
        }
    }
}
