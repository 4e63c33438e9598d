/*
 * Requests the names of the global code pages and returns them split from the comma-separated text
 * of GLOBALCODEPAGENAME_LIST in the reply. execute formats the request from the service type and
 * name, sends it through the ServiceNetRequester singleton and lets spliteServicePackage put a new
 * list into m_lsGlobalCodePage. execute returns that list, and LsGlobalCodePageName exposes it.
 */
using System;
using System.Xml;
using System.Collections.Generic;
using System.Linq;
using SyleTec.MiveNor.ServiceList;
using MiveNor.MCService;
using Common.Net;

namespace SyleTec.MiveNor.MCListService
{
    public class MCGetGlobalCodePageNameListService:MCService
    {
        /// <summary>
        /// A list assigned through this setter is not filled by execute, because the next parse
        /// replaces the field with a new list.
        /// </summary>
        public List<string> LsGlobalCodePageName
        {
            set { this.m_lsGlobalCodePage = value; }
            get { return this.m_lsGlobalCodePage; }
        }

        private List<string> m_lsGlobalCodePage = new List<string>();

        public MCGetGlobalCodePageNameListService()
            :base()
        {
            m_strServiceType = "MCActorControlService";
            m_strServiceName = "GetGlobalCodePageNameList";
            m_enumServiceName = enumService.GET_GLOBALCODEPAGENAMELIST;
            MCServiceManager.getInstance().addMCService(this);

            m_strServiceFormat = @"
            <SERVICE>
              <SERVICE_TYPE>{0}</SERVICE_TYPE>
              <SERVICE_NAME>{1}</SERVICE_NAME>

              <SERVICE_PARAS>
                <GLOBALCODEPAGENAME_LIST>
                  <NAME>null</NAME>
                </GLOBALCODEPAGENAME_LIST>
              </SERVICE_PARAS>
            	
              <RESULT></RESULT>	
            </SERVICE>
            ";
        }

        public List<string> execute()
        {
            String strServicePackage = generateServicePackage();
            String strReturnServicePackage = ServiceNetRequester.getInstance().sendRequest(strServicePackage);
            spliteServicePackage(strReturnServicePackage);
            return m_lsGlobalCodePage;

        }

        protected override String generateServicePackage()
        {
            m_strService = string.Format(m_strServiceFormat, m_strServiceType, m_strServiceName);
            return m_strService;
        }

        protected override int spliteServicePackage(String _strXmlStream)
        {
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            xmlDoc.LoadXml(_strXmlStream);
            // InnerText is trimmed, so no surrounding whitespace stays on the first and last
            // names. For example, "\n a,b \n" gives "a" and "b".
            String strLsGlobalCodePageName =
                xmlDoc.SelectSingleNode("SERVICE/SERVICE_PARAS/GLOBALCODEPAGENAME_LIST").InnerText.Trim();

            // Entries are not trimmed one by one, so "a, b" gives "a" and " b". An empty element
            // gives a list with one empty string. Each call assigns a new list, so earlier results
            // keep their contents.
            m_lsGlobalCodePage = strLsGlobalCodePageName.Split(',').ToList();

            return 1;
        }
    }
}
