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
            // The service name is set to "AddGSResponse", the same string used for the add
            // response.
            _service_name = "AddGSResponse";
        }
        #endregion

        #region 解析XML
        /// <summary>
        /// parseXml only clears the fields; it does not read a result from the reply.
        /// </summary>
        public override void parseXml(string xmlString)
        {
            _filepath = "";
            _globalscript = "";

        }
        #endregion
    }
}
