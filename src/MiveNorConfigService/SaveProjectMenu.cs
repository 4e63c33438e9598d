using System.Security;
using SyleTec.MiveNor.MiveNorConfigService.Response;

namespace SyleTec.MiveNor.MiveNorConfigService
{
    /// <summary>
    /// Builds the SaveProject request for MiveNorConfigService; ToString returns the XML text
    /// built by the last SetAttribute call.
    /// </summary>
    public class SaveProjectMenu : BaseRequest
    {
        private const string const_service_type = "MiveNorConfigService";
        private const string const_service_name = "SaveProject";
        private const string requestFormat =
        @"
        <SERVICE>
            <SERVICE_TYPE>{0}</SERVICE_TYPE>
            <SERVICE_NAME>{1}</SERVICE_NAME>
            <SERVICE_PARAS>
                <PROJECT_PATH>{2}</PROJECT_PATH>
            </SERVICE_PARAS>
        </SERVICE>
        ";
        private string request_string;

        public SaveProjectMenu()
        {
            //初始化请求对应的响应类
            response = new Response.BaseResponse();
        }

        public void SetAttribute(string project_path)
        {
            // The path is escaped as XML text.
            request_string = string.Format(requestFormat,
                                        const_service_type,
                                        const_service_name,
                                        SecurityElement.Escape(project_path));
        }

        public override string ToString()
        {
            return request_string;
        }
    }
}
