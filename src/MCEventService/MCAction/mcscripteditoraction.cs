/*
 * Holds a script file path for an attach-script action and can ask a remote service to check a
 * script. CheckScript builds a standalone SERVICE request, sends it through the shared network
 * requester and parses RESULT and INFO from the reply. generateServicePackage writes the path,
 * plus an override actor name held by the base class, into the template, while
 * spliteServicePackage reads back only the path.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using System.Security;
using System.Xml;

using SyleTec.MiveNor.ServiceList;
using MiveNor;
using Common.Net;

namespace SyleTec.MiveNor.MCEventService.MCAction
{
    /// <summary>
    /// 【MCEventAction】 附加脚本动作。
    /// </summary>
    public class MCScriptEditorAction : MCEventServiceAction
    {
        private string m_strFilePath = "null"; // 脚本文件的路径
        /// <summary>
        /// Last RESULT code received by CheckScript.
        /// </summary>
        private int m_iCheckRet;
        private string m_strCheckResult = "null"; // 脚本检测结果

        #region 属性封装
        /** 返回脚本文件的路径 */
        public string StrFilePath
        {
            get { return m_strFilePath; }
        }

        /** 返回脚本检测结果 */
        public string StrCheckResult
        {
            get { return m_strCheckResult; }
            set { m_strCheckResult = value; }
        }

        /// <summary>
        /// Sets the base-class action id together with the path.
        /// </summary>
        public void SetParas(int _iActionId, string _strFilePath)
        {
            m_iEventActionId = _iActionId;
            m_strFilePath = _strFilePath;
        }
        #endregion

        /**
         * 构造函数。
         */
        public MCScriptEditorAction()
        {
            StrActionName = "ScriptEditorAction";
            m_enumActionType = enumEventAction.SCRIPT_EDITOR;
            MCEventActionManager.getInstance().addMCEventAction( this );
            
            m_strActionFormat = @"
            <!--Action Paras-->
            <ACTION_PARAS>
	            <SCRIPTFILE_PATH>{0}</SCRIPTFILE_PATH>
	            <OVERRIDE_ACTORNAME>{1}</OVERRIDE_ACTORNAME>
            </ACTION_PARAS>
            ";
        }

        /// <summary>
        /// Uses the reply string returned by sendRequest: it is logged with Trace and parsed before
        /// the method returns.
        /// </summary>
        public int CheckScript(string _strScriptFilePath)
        {
            string strServiceType = "MCActorControlService";
            string strServiceName = "CheckActorScript";
            string strServicePackageFormat = @"
            <SERVICE>
              <SERVICE_TYPE>{0}</SERVICE_TYPE>
              <SERVICE_NAME>{1}</SERVICE_NAME>

	            <SERVICE_PARAS>
	              <SCRIPTFILE_PATH>{2}</SCRIPTFILE_PATH>
	                <RESULT>null</RESULT>
	                <INFO>null</INFO>
	            </SERVICE_PARAS>
            	
            </SERVICE>
            ";
            // The path is escaped, so paths containing '&' or '<' stay text.
            string strServicePackage = string.Format(strServicePackageFormat, strServiceType,
                strServiceName, SecurityElement.Escape(_strScriptFilePath));

            string strRecvMessage = ServiceNetRequester.getInstance().sendRequest(strServicePackage);
            Trace.WriteLine(strRecvMessage);

            // 解析服务包
            XmlDocument serviceDoc = new XmlDocument();
            string strServicePrefix = "SERVICE/SERVICE_PARAS/";
            // A reply that is not well-formed XML makes LoadXml throw, and a reply without
            // SERVICE/SERVICE_PARAS/RESULT fails when InnerText is read.
            serviceDoc.LoadXml(strRecvMessage);
            m_iCheckRet = int.Parse(serviceDoc.SelectSingleNode(strServicePrefix + "RESULT").InnerText);
            // INFO is copied only for a 0 result. For any other code, StrCheckResult keeps
            // whatever it held before.
            if (m_iCheckRet == 0)
            {
                // 脚本检测表示合法,返回值为0,否则反之
                StrCheckResult = serviceDoc.SelectSingleNode(strServicePrefix + "INFO").InnerText;
            }
				
            return m_iCheckRet;
				
        }
		
		

        /**
         * 生成动作业务包的virtual方法。
         */
        public override string generateServicePackage()
        {
            // Both values are escaped, and no culture is passed because neither value is numeric.
            m_strActionService = string.Format(m_strActionFormat, SecurityElement.Escape(m_strFilePath), SecurityElement.Escape(m_overrideActorName));
            return m_strActionService;
        }

        /**
         * 分隔动作业务包的virtual方法。
         */
        public override int spliteServicePackage(XmlNode _actionParasNode)
        {
            string strServicePrefix = "ACTION_PARAS/";
            // Only the path is restored. It is not trimmed, so whitespace inside the tag is kept.
            m_strFilePath = _actionParasNode.SelectSingleNode(strServicePrefix + "SCRIPTFILE_PATH").InnerText;
            return 0;
        }
    }

}
