/*
 * Requests the list of custom function names, which needs no input, and returns it split from one
 * comma-separated value in the reply. execute formats the two-placeholder template, sends it
 * through the ServiceNetRequester singleton and passes the reply to spliteServicePackage.
 * spliteServicePackage builds a new list on each call.
 */
using System;
using System.Xml;
using System.Linq;
using MiveNor.MCService;
using System.Collections.Generic;
using SyleTec.MiveNor.ServiceList;
using Common.Net;

namespace SyleTec.MiveNor.MCListService
{
    public class MCGetCustomFuncListService: MCService
    {
        /// <summary>
        /// Every parse assigns a new list here, so lists returned before stay as they were.
        /// </summary>
        private List<string> m_lsCustomFuncList = new List<string>();

        public MCGetCustomFuncListService()
            : base()
        {
            this.m_strServiceType = "MCActorControlService";
            this.m_strServiceName = "GetCustomFuncListService";
            this.m_enumServiceName = enumService.GET_CUSTOMFUNCLIST;
            MCServiceManager.getInstance().addMCService(this);
            this.m_strServiceFormat = @"
            <SERVICE>
              <SERVICE_TYPE>{0}</SERVICE_TYPE>
              <SERVICE_NAME>{1}</SERVICE_NAME>

              <SERVICE_PARAS>
                <CUSTOMFUNC_LIST>
    	            null
                </CUSTOMFUNC_LIST>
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
            return this.m_lsCustomFuncList;
        }

        protected override String generateServicePackage()
        {
            // Only the service type and name are formatted into the request, because the template
            // has no other placeholder.
            m_strService = string.Format(this.m_strServiceFormat, this.m_strServiceType, this.m_strServiceName);
            return this.m_strService;
        }
        protected override int spliteServicePackage(String _strXmlStream)
        {
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            xmlDoc.LoadXml(_strXmlStream);
            // A missing CUSTOMFUNC_LIST element throws a NullReferenceException. The text is
            // trimmed, so no indentation stays on the outer entries.
            String strLsCustomFunc = xmlDoc.SelectSingleNode("SERVICE/SERVICE_PARAS/CUSTOMFUNC_LIST").InnerText.Trim();

            // Only the whole text is trimmed, not each entry. For example, "\n f1, f2 \n" gives
            // "f1" and " f2", and an empty element yields one empty string.
            m_lsCustomFuncList = strLsCustomFunc.Split(',').ToList();

            return 1;
        }
    }
}
