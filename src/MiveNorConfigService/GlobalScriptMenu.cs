/*
 * Sends script operations for a named code page as XML service requests: check, add, delete,
 * update and get. Each operation stores its state word, code page name and file path in fields and
 * formats them into request_string. It then gives the inherited response the matching subtype,
 * calls execute, casts the response back and returns the converted result. These fields stay on
 * the instance between calls, and MenuFactory shares one instance, so a later request can carry
 * values an earlier one left. Get also reads the script file named in the reply.
 */
using System.Security;
using System.Text;
using SyleTec.Common;
using SyleTec.MiveNor.MiveNorConfigService.Response;
using System.IO;

namespace SyleTec.MiveNor.MiveNorConfigService
{
    public class GlobalScriptMenu : BaseRequest
    {
        #region 成员变量
        /// <summary>
        /// 服务类型
        /// </summary>
        private const string SERVICE_TYPE = "MiveNorConfigService";
        /// <summary>
        /// 服务名称
        /// </summary>
        private const string SERVICE_NAME = "GlobalScript";

        /// <summary>
        /// 服务状态
        /// </summary>
        private string SERVICE_STATE = ""; // ADD UPDATE DELETE GET CHECK

        /// <summary>
        /// 脚本名称与脚本内容
        /// </summary>
        private string SERVICE_CODEPAGE_NAME = ""; // ADD UPDATE DELETE GET CHECK
        /// <summary>
        /// Set by CheckScript, Add and Update. Delete and Get do not clear it, though each sends an
        /// empty path in its own request. SetAttribute reuses whatever this field still holds.
        /// </summary>
        private string SERVICE_SCRIPTFILE_PATH = ""; // ADD UPDATE GET CHECK

        /// <summary>
        /// 响应部分
        /// </summary>
        public MiveNor.MiveNorConfigService.Response.BaseResponse response;

        #endregion

        #region 构造函数
        /// <summary>
        /// 创建请求结构
        /// </summary>
        public GlobalScriptMenu()
        { }
        #endregion

        #region 系统函数 ToString()
        const string requestFormat = @"
        <SERVICE>
            <SERVICE_TYPE>{0}</SERVICE_TYPE>
            <SERVICE_NAME>{1}</SERVICE_NAME>
            <SERVICE_STATE>{2}</SERVICE_STATE>
            <SERVICE_PARAS>
                <CODEPAGE_NAME>{3}</CODEPAGE_NAME>
                <SCRIPTFILE_PATH>{4}</SCRIPTFILE_PATH>
            </SERVICE_PARAS>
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
            return request_string;
        }
        #endregion

        #region 设置请求
        /// <summary>
        /// 设置请求
        /// </summary>
        /// <param name="script_name">脚本名称</param>
        public void SetAttribute(string script_name)
        {

            // Formats with the state and script path left by the last operation, both empty on a
            // fresh instance. script_name is used directly and is not stored in
            // SERVICE_CODEPAGE_NAME.
            request_string = string.Format(
                requestFormat,
                SERVICE_TYPE,
                SERVICE_NAME,
                SERVICE_STATE,
                SecurityElement.Escape(script_name),
                SecurityElement.Escape(SERVICE_SCRIPTFILE_PATH));
        }
        #endregion

        #region 检查脚本
        /// <summary>
        /// The state word is the name of the enum member passed in, so the check kind the caller
        /// chooses becomes SERVICE_STATE.
        /// </summary>
        public CheckScriptResponse CheckScript(string _strCodePageName, string _strFilePath, ServiceList.enumCheckScript _enumCheckScript)
        {
            // base.response must be a CheckScriptResponse before execute runs, because the cast
            // after execute expects that type and throws InvalidCastException otherwise.
            base.response = new CheckScriptResponse();

            // 编译 
            SERVICE_STATE = _enumCheckScript.ToString();
            SERVICE_CODEPAGE_NAME = _strCodePageName;
            SERVICE_SCRIPTFILE_PATH = _strFilePath;
            request_string = string.Format(
                requestFormat,
                SERVICE_TYPE,
                SERVICE_NAME,
                SERVICE_STATE,
                SecurityElement.Escape(SERVICE_CODEPAGE_NAME),
                SecurityElement.Escape(SERVICE_SCRIPTFILE_PATH));

            // 执行多态
            this.execute();
            // This class's own response field hides the inherited one. It is filled here from
            // base.response, so after the call both refer to the same object.
            response = (CheckScriptResponse)base.response;
            return response.ToCheckScriptResponse();
        }
        #endregion

        #region 添加脚本
        /// <summary>
        /// 添加脚本
        /// </summary>
        public AddGSResponse Add(string _strCodePageName, string _strFilePath)
        {
            base.response = new AddGSResponse();

            // 编译 
            SERVICE_STATE = "ADD";
            SERVICE_CODEPAGE_NAME = _strCodePageName;
            SERVICE_SCRIPTFILE_PATH = _strFilePath;
            request_string = string.Format(
                requestFormat,
                SERVICE_TYPE,
                SERVICE_NAME,
                SERVICE_STATE,
                SecurityElement.Escape(SERVICE_CODEPAGE_NAME),
                SecurityElement.Escape(SERVICE_SCRIPTFILE_PATH));

            // 执行多态
            this.execute();
            response = (AddGSResponse)base.response;
            return response.ToAddGSResponse();
        }
        #endregion

        #region 删除脚本
        /// <summary>
        /// 删除指定编码页的脚本
        /// </summary>
        public DeleteGSResponse Delete(string _strCodePageName)
        {
            // Delete sends an empty SCRIPTFILE_PATH but leaves SERVICE_SCRIPTFILE_PATH as the
            // previous operation set it.
            base.response = new DeleteGSResponse();

            // 编译 
            SERVICE_STATE = "DELETE";
            SERVICE_CODEPAGE_NAME = _strCodePageName;
            request_string = string.Format(
                requestFormat,
                SERVICE_TYPE,
                SERVICE_NAME,
                SERVICE_STATE,
                SecurityElement.Escape(SERVICE_CODEPAGE_NAME),
                "");

            // 执行多态
            this.execute();
            response = (DeleteGSResponse)base.response;
            return response.ToDeleteGSResponse();
        }
        #endregion

        #region 更新脚本
        /// <summary>
        /// 更新一段指定编码页下的脚本
        /// </summary>
        public UpdateGSResponse Update(string _strCodePageName, string _strFilePath)
        {
            base.response = new UpdateGSResponse();

            // 编译 
            SERVICE_STATE = "UPDATE";
            SERVICE_CODEPAGE_NAME = _strCodePageName;
            SERVICE_SCRIPTFILE_PATH = _strFilePath;
            request_string = string.Format(
                requestFormat,
                SERVICE_TYPE,
                SERVICE_NAME,
                SERVICE_STATE,
                SecurityElement.Escape(SERVICE_CODEPAGE_NAME),
                SecurityElement.Escape(SERVICE_SCRIPTFILE_PATH));

            // 执行多态
            this.execute();
            response = (UpdateGSResponse)base.response;
            return response.ToUpdateGSResponse();
        }
        #endregion

        #region 检出脚本
        /// <summary>
        /// 检出指定编码页下的脚本
        /// </summary>
        public GlobalScriptResponse Get(string _strCodePageName)
        {
            // Get keeps the same order as the other operations: response subtype first, then the
            // request text, then execute, then the cast.
            base.response = new GlobalScriptResponse();

            // 编译 
            SERVICE_STATE = "GET";
            SERVICE_CODEPAGE_NAME = _strCodePageName;
            request_string = string.Format(
                requestFormat,
                SERVICE_TYPE,
                SERVICE_NAME,
                SERVICE_STATE,
                SecurityElement.Escape(SERVICE_CODEPAGE_NAME),
                "");

            // 执行
            this.execute();
            response = (GlobalScriptResponse)base.response;
            // A file is opened at the path returned in the reply, only when the reply succeeded
            // with a path; a missing file throws FileNotFoundException.
            GlobalScriptResponse gsr = base.response.ToGlobalScriptResponse();

            //向response对象中追加脚本文件内容
            if (gsr.result && gsr.filepath != "")
            using (StreamReader sr = new StreamReader(gsr.filepath, Encoding.UTF8))
            {
                // The whole file is read as UTF-8 and stored as the reply's script text.
                response.ToGlobalScriptResponse().globalscript = sr.ReadToEnd();
            }

            // When the reply failed or had no path, no file is read and the script text stays as
            // parsing left it.
            return response.ToGlobalScriptResponse();
        }
        #endregion
    }
}
