/*
 * Requests the names of the custom variable groups, which needs no input, and returns them split
 * from one comma-separated value in the reply. execute formats the two-placeholder template, sends
 * it through the ServiceNetRequester singleton and lets spliteServicePackage turn the reply into a
 * new list on each call.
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
    public class MCGetCustomVarGroupNameListService: MCService
    {
        /// <summary>
        /// Every parse assigns a new list here, so a list returned by an earlier execute is left
        /// unchanged.
        /// </summary>
        private List<string> m_lsGroupName = new List<string>();

        public MCGetCustomVarGroupNameListService():base()
        {
            this.m_strServiceType = "MCActorControlService";
            this.m_strServiceName = "GetCustomVarGroupNameListService";
            this.m_enumServiceName = enumService.GET_CUSTOMVARGROUPNAMELIST;
            MCServiceManager.getInstance().addMCService(this);
            this.m_strServiceFormat = @"
            <SERVICE>
              <SERVICE_TYPE>{0}</SERVICE_TYPE>
              <SERVICE_NAME>{1}</SERVICE_NAME>

              <SERVICE_PARAS>
                <CUSTOMVARGROUPNAME_LIST>
    	            null
                </CUSTOMVARGROUPNAME_LIST>
              </SERVICE_PARAS>
            	
              <RESULT></RESULT>	
            </SERVICE>
            ";
        }

        public List<string> execute()
        {
            String strServicePackage = this.generateServicePackage();
            String strReturnServicePackage = ServiceNetRequester.getInstance().sendRequest(strServicePackage);
            spliteServicePackage(strReturnServicePackage);
            return this.m_lsGroupName;
        }

        protected override String generateServicePackage()
        {
            // Only the service type and name are formatted in, matching placeholders {0} and {1}.
            m_strService = string.Format(this.m_strServiceFormat, this.m_strServiceType, this.m_strServiceName);
            return this.m_strService;
        }
        protected override int spliteServicePackage(String _strXmlStream)
        {
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            xmlDoc.LoadXml(_strXmlStream);
            // A missing CUSTOMVARGROUPNAME_LIST element throws a NullReferenceException. The
            // InnerText is trimmed before splitting.
            String strLsCustomVarGroupName =
                xmlDoc.SelectSingleNode("SERVICE/SERVICE_PARAS/CUSTOMVARGROUPNAME_LIST").InnerText.Trim();

            // Entries are not trimmed one by one, so "g1, g2" gives "g1" and " g2". An empty
            // element gives a list with one empty string.
            m_lsGroupName = strLsCustomVarGroupName.Split(',').ToList();

            return 1;
        }

    }
}
