/*
 * Builds a fixed XML request naming the NewProject service, with no parameters. ToString returns
 * it once SetAttribute has run.
 */
using SyleTec.MiveNor.MiveNorConfigService.Response;

namespace SyleTec.MiveNor.MiveNorConfigService
{
    public class NewProjectMenu : BaseRequest
    {
        #region 成员变量
        /// <summary>
        /// 服务类型
        /// </summary>
        private const string const_service_type = "MiveNorConfigService";
        /// <summary>
        /// 服务名称
        /// </summary>
        private const string const_service_name = "NewProject";
        #endregion

        #region 构造函数
        /// <summary>
        /// 创建请求结构
        /// </summary>
        public NewProjectMenu()
        {
            response = new BaseResponse();
        }
        #endregion

        #region 请求格式
        const string requestFormat = @"
        <SERVICE>
            <SERVICE_TYPE>{0}</SERVICE_TYPE>
            <SERVICE_NAME>{1}</SERVICE_NAME>
        </SERVICE>
        ";
        private string request_string;
        #endregion

        #region 设置请求
        /// <summary>
        /// 生成Xml格式的请求字符串
        /// </summary>
        public void SetAttribute(){
            // The request has no variable parts, so every call produces the same text. It only
            // needs to run once before ToString is used.
            request_string = string.Format(requestFormat,
                                const_service_type,
                                const_service_name);
        }
        #endregion

        public override string ToString()
        {
            // Returns null if SetAttribute has not been called yet.
            return request_string;
        }
    }
}
