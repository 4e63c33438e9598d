/*
 * Builds an XML request naming the ExportScript service with one escaped script path, and ToString
 * returns that text. SetAttribute must run first, and the text stays until the next SetAttribute
 * call.
 */
using System.Security;
using SyleTec.MiveNor.MiveNorConfigService.Response;

namespace SyleTec.MiveNor.MiveNorConfigService
{
    public class ExportScriptMenu : BaseRequest
    {
        #region 成员变量
        /// <summary>
        /// 服务类型
        /// </summary>
        private const string SERVICE_TYPE = "MiveNorConfigService";
        /// <summary>
        /// 服务名称
        /// </summary>
        private const string SERVICE_NAME = "ExportScript";
        #endregion

        #region 构造函数
        /// <summary>
        /// 创建请求结构
        /// </summary>
        public ExportScriptMenu()
        {
            response = new BaseResponse();
        }
        #endregion

        #region 系统函数 ToString()
        const string requestFormat = @"
        <SERVICE>
            <SERVICE_TYPE>{0}</SERVICE_TYPE>
            <SERVICE_NAME>{1}</SERVICE_NAME>
            <SCRIPT_PATH>{2}</SCRIPT_PATH>
        </SERVICE>
        ";
        private string request_string;
        #endregion

        #region 系统函数 ToString()
        /// <summary>
        /// 属性转换
        /// </summary>
        /// <returns>Xml格式的字符串</returns>
        public override string ToString()
        {
            // Returns null until SetAttribute has run, because request_string has no initial
            // value.
            return request_string;
        }
        #endregion

        public void SetAttribute(string script_path)
        {
            // SecurityElement.Escape turns characters such as < and & into entities, so a path
            // like a&b.lua arrives as a&amp;b.lua and the element stays well-formed.
            request_string = string.Format(
                requestFormat,
                SERVICE_TYPE,
                SERVICE_NAME,
                SecurityElement.Escape(script_path));
        }
    }
}
