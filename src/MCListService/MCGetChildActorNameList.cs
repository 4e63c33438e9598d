/*
 * Requests the child actor names of one actor clone and returns them as a list split from a single
 * comma-separated value in the reply. execute stores the name and clone index,
 * generateServicePackage fills the four-placeholder template, the ServiceNetRequester singleton
 * sends it, and spliteServicePackage replaces the list field with a new list on each call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security;
using MiveNor.MCService;
using SyleTec.MiveNor.ServiceList;
using Common.Net;
using System.Xml;

namespace SyleTec.MiveNor.MCListService
{
    public class MCGetChildActorNameList : MCService
    {
        private string m_strActorName;
        private int m_iCloneIndex;
        /// <summary>
        /// This list is replaced, not cleared, on each parse, so a list returned by an earlier
        /// execute keeps its contents.
        /// </summary>
        private List<string> m_lsChildActorNameList = new List<string>();

        public MCGetChildActorNameList()
            : base()
        {
            this.m_strServiceType = "MCActorControlService";
            this.m_strServiceName = "GetChildActorNameList";
            this.m_enumServiceName = enumService.GET_CHILDACTORNAMELIST;
            MCServiceManager.getInstance().addMCService(this);
            this.m_strServiceFormat = @"
            <SERVICE>
              <SERVICE_TYPE>{0}</SERVICE_TYPE>
              <SERVICE_NAME>{1}</SERVICE_NAME>

              <SERVICE_PARAS>
              	<ACTOR_NAME>{2}</ACTOR_NAME>
              	<ACTOR_CLONEINDEX>{3}</ACTOR_CLONEINDEX>
              	<ACTOR_CHILDNAMELIST>null</ACTOR_CHILDNAMELIST>
              </SERVICE_PARAS>
            	
              <RESULT></RESULT>
            </SERVICE>
            ";
        }

        public List<string> execute(string _strActorName, int _iCloneIndex)
        {
            this.m_strActorName = _strActorName;
            this.m_iCloneIndex = _iCloneIndex;
            String Package = this.generateServicePackage();
            String returnPackage = ServiceNetRequester.getInstance().sendRequest(Package);
            spliteServicePackage(returnPackage);
            return this.m_lsChildActorNameList;
        }

        protected override String generateServicePackage()
        {
            // The actor name is placed into the XML escaped.
            this.m_strService = string.Format(this.m_strServiceFormat, this.m_strServiceType, this.m_strServiceName,
                SecurityElement.Escape(this.m_strActorName), this.m_iCloneIndex);
            return this.m_strService;
        }

        protected override int spliteServicePackage(String _strXmlStream)
        {
            XmlDocument xmlDoc = new XmlDocument();
            // No resolver is set, so no external entity or DTD is fetched during LoadXml.
            xmlDoc.XmlResolver = null;
            xmlDoc.LoadXml(_strXmlStream);

            // InnerText is used untrimmed and is split only on ','. So "a, b" gives "a" and " b",
            // and an empty element gives a list holding one empty string. A missing
            // ACTOR_CHILDNAMELIST element throws NullReferenceException.
            String strChildActorNameList = xmlDoc.SelectSingleNode("SERVICE/SERVICE_PARAS/ACTOR_CHILDNAMELIST").InnerText;
            this.m_lsChildActorNameList = strChildActorNameList.Split(',').ToList();

            return 1;
        }
    }
}
