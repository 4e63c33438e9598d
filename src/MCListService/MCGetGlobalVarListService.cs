/*
 * Requests the list of global variables, which needs no input, and returns it split from the
 * comma-separated text of GLOBALVAR_LIST in the reply. execute formats the two-placeholder
 * template, sends it through the ServiceNetRequester singleton and lets spliteServicePackage build
 * a new list on each call.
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
    public class MCGetGlobalVarListService:MCService
    {
        /// <summary>
        /// Every parse assigns a new list here, so a list returned earlier stays as it was.
        /// </summary>
        private List<string> m_lsGlobalVar = new List<string>();

        public MCGetGlobalVarListService()
            :base()
        {
            this.m_strServiceType = "MCActorControlService";
            this.m_strServiceName = "GetGlobalVarListService";
            this.m_enumServiceName = enumService.GET_GLOBALVARLIST;
            MCServiceManager.getInstance().addMCService(this);
            this.m_strServiceFormat = @"
            <SERVICE>
              <SERVICE_TYPE>{0}</SERVICE_TYPE>
              <SERVICE_NAME>{1}</SERVICE_NAME>

              <SERVICE_PARAS>
                <GLOBALVAR_LIST>
    	            null
                </GLOBALVAR_LIST>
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
            return this.m_lsGlobalVar;
        }

        protected override String generateServicePackage()
        {
            // Only the service type and name are formatted in, because the template has no other
            // placeholder.
            m_strService = string.Format(this.m_strServiceFormat, this.m_strServiceType, this.m_strServiceName);
            return this.m_strService;
        }
        protected override int spliteServicePackage(String _strXmlStream)
        {
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            xmlDoc.LoadXml(_strXmlStream);
            // A missing GLOBALVAR_LIST element throws a NullReferenceException. The InnerText is
            // trimmed before splitting.
            String strLsGlobalVar =
                xmlDoc.SelectSingleNode("SERVICE/SERVICE_PARAS/GLOBALVAR_LIST").InnerText.Trim();

            // Entries are not trimmed one by one, so "v1, v2" gives "v1" and " v2". An empty
            // element gives one empty string.
            m_lsGlobalVar = strLsGlobalVar.Split(',').ToList();

            return 1;
        }
    }
}
