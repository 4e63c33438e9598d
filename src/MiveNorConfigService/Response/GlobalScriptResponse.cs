/*
 * Parses a script reply, keeping the PATH element as filepath and RESULT as the success flag. It
 * also carries the script text, which the caller fills in afterwards through globalscript.
 */
using SyleTec.Common;

namespace SyleTec.MiveNor.MiveNorConfigService.Response
{
    public class GlobalScriptResponse : BaseResponse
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
        public GlobalScriptResponse()
        {
            _service_name = "GlobalScriptResponse";
        }
        #endregion

        #region 解析XML
        public override void parseXml(string xmlString)
        {
            // Both fields are reset first so that a reused object keeps nothing from an earlier
            // reply.
            _filepath = "";
            _globalscript = "";

            //读取数据
            _filepath =   XmlHelper.Read(xmlString, "RESPONSE/PATH", "");
            _result   =  ConvertToBoolean(XmlHelper.Read(xmlString, "RESPONSE/RESULT", ""));

            return;
        }
        #endregion

        #region 成员变量

        public string filepath
        {
            get
            {
                return _filepath;
            }
        }

        public string globalscript
        {
            get
            {
                return _globalscript;
            }
            // GlobalScriptMenu.Get stores the file text through this setter after execute, and
            // parseXml clears it.
            set
            {
                _globalscript = value;
            }
        }
        #endregion
    }
}
