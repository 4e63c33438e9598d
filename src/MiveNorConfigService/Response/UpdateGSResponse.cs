/*
 * Response type for a script update. It clears its own two private fields and leaves the rest of
 * the parsing to BaseResponse.parseXml.
 */
using SyleTec.Common;

namespace SyleTec.MiveNor.MiveNorConfigService.Response
{
    public class UpdateGSResponse : BaseResponse 
    {
        #region 成员属性
        /// <summary>
        /// 文件路径
        /// </summary>
        private string _filepath;

        /// <summary>
        /// 脚本
        /// </summary>
        private string _globalscript;
        #endregion

        #region 构造函数
        public UpdateGSResponse()
        {
            _service_name = "UpdateGSResponse";
        }
        #endregion

        #region 解析XML
        public override void parseXml(string xmlString)
        {
            _filepath = "";
            _globalscript = "";
            // The reset runs before the base parse, so nothing from an earlier reply remains in
            // these fields.
            base.parseXml(xmlString);

        }
        #endregion
    }
}
