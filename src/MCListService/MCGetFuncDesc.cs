/*
 * Asks for the description of one function by name and keeps the text of the reply's FUNC_DESC
 * element. execute stores the name, generateServicePackage formats it into the request, and the
 * ServiceNetRequester singleton sends it. spliteServicePackage then sets m_strFuncDesc, which
 * execute returns and StrFuncDesc exposes.
 */
using System;
using MiveNor.MCService;
using SyleTec.MiveNor.ServiceList;
using Common.Net;
using System.Xml;
using System.Security;

namespace SyleTec.MiveNor.MCListService
{
    public class MCGetFuncDesc:MCService
    {
        private string m_strFuncName;
        /// <summary>
        /// This is null until the first parse succeeds, and after that holds the last trimmed
        /// description.
        /// </summary>
        private string m_strFuncDesc;

        /// <summary>
        /// Read-only: only spliteServicePackage changes the value it returns.
        /// </summary>
        public string StrFuncDesc
        {
            get { return m_strFuncDesc; }
        }

        public MCGetFuncDesc()
            :base()
        {
            m_strServiceType = "MCActorControlService";
            m_strServiceName = "GetFuncDesc";
            m_enumServiceName = enumService.GET_FUNCDESC;
            MCServiceManager.getInstance().addMCService(this);
            m_strServiceFormat = @"
            <SERVICE>
                <SERVICE_TYPE>{0}</SERVICE_TYPE>
                <SERVICE_NAME>{1}</SERVICE_NAME>
                <SERVICE_PARAS>
                <FUNC_NAME>{2}</FUNC_NAME>
                <FUNC_DESC>
                    null
                </FUNC_DESC>
                </SERVICE_PARAS>
            </SERVICE>
            ";
        }

        /// <summary>
        /// Returns the InnerText trimmed of any surrounding whitespace or newlines from the reply.
        /// An unanswered template would give "null".
        /// </summary>
        public String execute(String _strFuncName)
        {
            m_strFuncName = _strFuncName;
            String strServicePackage = generateServicePackage();
            String strReturnServicePackage = ServiceNetRequester.getInstance().sendRequest(strServicePackage);
            spliteServicePackage(strReturnServicePackage);
            return m_strFuncDesc;
        }

        protected override string generateServicePackage()
        {
            // The function name is inserted escaped into FUNC_NAME.
            m_strService = string.Format(m_strServiceFormat, m_strServiceType, m_strServiceName,
                SecurityElement.Escape(m_strFuncName));
            return m_strService;
        }

        protected override int spliteServicePackage(String _strXmlStream)
        {
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            // No resolver is set, so no external entity or DTD is fetched while the reply loads.
            xmlDoc.LoadXml(_strXmlStream);

            // A missing FUNC_DESC element throws NullReferenceException, and the previous
            // description stays in place.
            this.m_strFuncDesc =
                  xmlDoc.SelectSingleNode("SERVICE/SERVICE_PARAS/FUNC_DESC").InnerText.Trim();
            return 1;
        }
    }
}
