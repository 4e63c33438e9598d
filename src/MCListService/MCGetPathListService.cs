/*
 * Requests the path names and collects each child element of PATH_LIST in the reply as one entry.
 * execute formats the request from the service type and name, sends it through the
 * ServiceNetRequester singleton and has spliteServicePackage clear and refill m_lsPathName. That
 * same list object is what execute returns and LsPathName exposes.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using SyleTec.MiveNor.ServiceList;
using MiveNor.MCService;
using Common.Net;

namespace SyleTec.MiveNor.MCListService
{
    public class MCGetPathListService:MCService
    {
        /// <summary>
        /// Assigning a list here makes it the one that later execute calls clear, fill and return.
        /// </summary>
        public List<string> LsPathName
        {
            set { this.m_lsPathName = value; }
            get { return this.m_lsPathName; }
        }

        private List<string> m_lsPathName = new List<string>();

        public MCGetPathListService():base()
        {
            m_strServiceType = "MCActorControlService";
            m_strServiceName = "GetPathNameList";
            m_enumServiceName = enumService.GET_PATHNAMELIST;
            MCServiceManager.getInstance().addMCService(this);

            m_strServiceFormat = @"
            <SERVICE>
	            <SERVICE_TYPE>{0}</SERVICE_TYPE>
	            <SERVICE_NAME>{1}</SERVICE_NAME>

	            <SERVICE_PARAS>
		            <PATH_LIST>
			            <PATH_NAME>null</PATH_NAME>
		            </PATH_LIST>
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
            return LsPathName;
        }

        protected override string generateServicePackage()
        {
            m_strService = string.Format(m_strServiceFormat, m_strServiceType, m_strServiceName);
            return m_strService;
        }
        protected override int spliteServicePackage(String _strXmlStream)
        {
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            xmlDoc.LoadXml(_strXmlStream);
            // LoadXml drops whitespace-only text between elements by default, so ChildNodes holds
            // the PATH_NAME elements. Each element's InnerText loses only its trailing whitespace,
            // so " p1 " becomes " p1". A missing PATH_LIST element throws NullReferenceException.
            XmlNodeList lsXmlNode =
                xmlDoc.SelectSingleNode("SERVICE/SERVICE_PARAS/PATH_LIST").ChildNodes;
            // The list is cleared in place, so a list returned by an earlier call is emptied and
            // refilled as well.
            LsPathName.Clear();

            for (int i = 0; i < lsXmlNode.Count; i++)
            {
                String strPathName =
                     lsXmlNode[i].InnerText.TrimEnd();
                m_lsPathName.Add(strPathName);
            }
            return 1;
        }
    }
}
