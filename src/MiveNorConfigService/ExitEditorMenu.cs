/*
 * Builds the fixed ExitEditor request, which carries only the service type and name and no
 * parameters; its reply is read into a plain BaseResponse.
 */
namespace SyleTec.MiveNor.MiveNorConfigService
{
    /// <summary>
    /// 退出编辑器请求
    /// ClientConfigService/ExitEditor
    /// </summary>
    public class ExitEditorMenu : BaseRequest
    {
        private const string const_service_type = "MiveNorConfigService";
        private const string const_service_name = "ExitEditor";

        private const string requestFormat = @"
        <SERVICE>
            <SERVICE_TYPE>{0}</SERVICE_TYPE>
            <SERVICE_NAME>{1}</SERVICE_NAME>
        </SERVICE>
        ";
        private string request_string;

        public ExitEditorMenu()
        {
            response = new MiveNorConfigService.Response.BaseResponse();
        }

        /// <summary>
        /// Must run before the request is used, since ToString returns null until request_string is
        /// set.
        /// </summary>
        public void SetAttribute()
        {
            request_string = string.Format(requestFormat, const_service_type, const_service_name);
        }

        public override string ToString()
        {
            return request_string;
        }
     }
}
