/*
 * Requests the custom variables in one of two formats chosen by the caller and splits the reply's
 * CUSTOMVAR_NAME text to match. execute stores the chosen enumCustomVarDescType.
 * generateServicePackage sends it as its integer value, and spliteServicePackage reads it again to
 * choose the separator, so the request and the parsing use the same kind. The ServiceNetRequester
 * singleton carries the request and its reply.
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
    public class MCGetCustomVarListService: MCService
    {
        /// <summary>
        /// execute writes this before the request is built, and both generateServicePackage and
        /// spliteServicePackage depend on it.
        /// </summary>
        private enumCustomVarDescType m_enumCustomVarDescType;
        private List<string> m_lsCustomVar = new List<string>();

        public MCGetCustomVarListService():base()
        {
            this.m_strServiceType = "MCActorControlService";
            this.m_strServiceName = "GetCustomVarListService";
            this.m_enumServiceName = enumService.GET_CUSTOMVARLIST;
            MCServiceManager.getInstance().addMCService(this);
            this.m_strServiceFormat = @"
            <SERVICE>
              <SERVICE_TYPE>{0}</SERVICE_TYPE>
              <SERVICE_NAME>{1}</SERVICE_NAME>

              <SERVICE_PARAS>
              	<CUSTOMVAR_DESCTYPE>{2}</CUSTOMVAR_DESCTYPE>
                <CUSTOMVAR_NAME>
    	            null
                </CUSTOMVAR_NAME>
              </SERVICE_PARAS>
            	
              <RESULT></RESULT>	
            </SERVICE>
            ";
        }

        public List<string> execute(enumCustomVarDescType _enumCustomVarDescType)
        {
            this.m_enumCustomVarDescType = _enumCustomVarDescType;
            String strServicePackage = this.generateServicePackage();
            String strReturnServicePackage = ServiceNetRequester.getInstance().sendRequest(strServicePackage);
            spliteServicePackage(strReturnServicePackage);
            return this.m_lsCustomVar;
        }

        protected override String generateServicePackage()
        {
            // The enum is formatted as its integer, so a member whose value is 1 is sent as
            // <CUSTOMVAR_DESCTYPE>1</CUSTOMVAR_DESCTYPE>.
            m_strService = string.Format(this.m_strServiceFormat, this.m_strServiceType, this.m_strServiceName,
                (int)this.m_enumCustomVarDescType);
            return this.m_strService;
        }
        protected override int spliteServicePackage(String _strXmlStream)
        {
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            xmlDoc.LoadXml(_strXmlStream);

            // Each call starts a new list, so a list returned earlier is left as it was; for any
            // other enum value no branch fills it and it stays empty.
            this.m_lsCustomVar = new List<string>();
            // Names are separated by commas, so "x,y" gives "x" and "y". Each entry keeps any
            // spaces around it.
            if (this.m_enumCustomVarDescType == enumCustomVarDescType.DESC_ONLYNAME)
            {
                String strLsCustomVar = xmlDoc.SelectSingleNode("SERVICE/SERVICE_PARAS/CUSTOMVAR_NAME").InnerText;
                strLsCustomVar = strLsCustomVar.Trim();
                this.m_lsCustomVar = strLsCustomVar.Split(',').ToList();
            }
            else if (this.m_enumCustomVarDescType == enumCustomVarDescType.DESN_DETAIL)
            {
                String strLsCustomVar = xmlDoc.SelectSingleNode("SERVICE/SERVICE_PARAS/CUSTOMVAR_NAME").InnerText;
                strLsCustomVar = strLsCustomVar.Trim();
                this.m_lsCustomVar = strLsCustomVar.Split('|').ToList();
            }

            return 1;
        }
    }
}
