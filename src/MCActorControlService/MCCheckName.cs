/*
 * Asks the server whether an actor name is acceptable and returns the server's integer RESULT.
 * CheckActorName sets the state sent in SERVICE_STATE and the name, and generateServicePackage
 * escapes the name into CHECKED_NAME. spliteServicePackage parses RESULT and, only when it is 0,
 * copies the INFO text that StrInfo exposes.
 */
using System.Xml;
using System.Security;

using SyleTec.MiveNor.ServiceList;
using Common.Net;
using MiveNor.MCService;

namespace SyleTec.MiveNor.MCActorControlService
{
    public class MCCheckName : global::MiveNor.MCService.MCService
    {
        string m_strCheckedName;

        int m_iRet;
        string m_strInfo;
        /// <summary>
        /// Holds the INFO text of the last reply whose RESULT was 0; it is null before any such
        /// reply.
        /// </summary>
        public string StrInfo
        {
            get { return m_strInfo; }
        }

        public MCCheckName()
        {
            m_strServiceType = "MCActorControlService";
            m_strServiceName = "CheckName";
            m_enumServiceName = SyleTec.MiveNor.ServiceList.enumService.CHECK_NAME;

            MCServiceManager.getInstance().addMCService(this);
            m_strServiceFormat = @"
            <SERVICE>
              <SERVICE_TYPE>{0}</SERVICE_TYPE>
              <SERVICE_NAME>{1}</SERVICE_NAME>
              <SERVICE_STATE>{2}</SERVICE_STATE>
              <SERVICE_PARAS>
                <CHECKED_NAME>{3}</CHECKED_NAME>
              </SERVICE_PARAS>
            	
              <RESULT>null</RESULT>
              <INFO>null</INFO>
            </SERVICE>
            ";
        }

        public int CheckActorName(string _strCheckedName)
        {
            m_strServiceState = "CheckActorName";
            m_strCheckedName = _strCheckedName;

            string strService = generateServicePackage();
            string strReturn = ServiceNetRequester.getInstance().sendRequest(strService);

            int iRet = spliteServicePackage(strReturn);

            return iRet;
        }

        protected override string generateServicePackage()
        {
            m_strService = string.Format(m_strServiceFormat,
                m_strServiceType,
                m_strServiceName,
                m_strServiceState,
                SecurityElement.Escape(m_strCheckedName));
            return m_strService;
        }

        protected override int spliteServicePackage(string _strXmlStream)
        {
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            xmlDoc.LoadXml(_strXmlStream);

            m_iRet = int.Parse(xmlDoc.GetElementsByTagName("RESULT").Item(0).InnerText);
            // Only a 0 result reads INFO, so after a nonzero result StrInfo still shows the text
            // from an earlier call. int.Parse above throws on a RESULT that is not a whole number,
            // such as the template's null.
            if (m_iRet == 0)
			{
                m_strInfo = xmlDoc.GetElementsByTagName("INFO").Item(0).InnerText;            
			}

            m_xmlDoc = xmlDoc;
            
            return m_iRet;
        }
    }
}
