/*
 * Requests the available font names and collects each child of FONT_LIST in the reply as one
 * entry. execute formats the request from the service type and name only and sends it through the
 * ServiceNetRequester singleton. spliteServicePackage then clears and refills m_lsFontName, which
 * is the same list object that execute returns and LsFontName exposes.
 */
using System;
using System.Xml;
using System.Collections.Generic;
using SyleTec.MiveNor.ServiceList;
using MiveNor.MCService;
using Common.Net;

namespace SyleTec.MiveNor.MCListService
{
    public class MCGetFontNameListService:MCService
    {
        /// <summary>
        /// Assigning a list here makes it the one that later execute calls clear, fill and return.
        /// </summary>
        public List<string> LsFontName
        {
            set { this.m_lsFontName = value; }
            get { return this.m_lsFontName; }
        }

        private List<string> m_lsFontName = new List<string>();

        public MCGetFontNameListService()
            : base()
        {
            m_strServiceType = "MCActorControlService";
            m_strServiceName = "GetFontNameList";
            m_enumServiceName = enumService.GET_FONTNAMELIST;
            MCServiceManager.getInstance().addMCService(this);

            m_strServiceFormat = @"
            <SERVICE>
                <SERVICE_TYPE>{0}</SERVICE_TYPE>
                <SERVICE_NAME>{1}</SERVICE_NAME>
                <SERVICE_PARAS>
                <FONT_LIST>
                    <FONT_NAME>null</FONT_NAME>
                </FONT_LIST>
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
            return m_lsFontName;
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
            XmlNodeList lsXmlNode =
                xmlDoc.SelectSingleNode("SERVICE/SERVICE_PARAS/FONT_LIST").ChildNodes;
            // The existing list is cleared rather than replaced, so a list returned by an earlier
            // call is emptied and refilled as well.
            m_lsFontName.Clear();

            for (int i = 0; i < lsXmlNode.Count; i++)
            {
                // Only trailing whitespace is removed, so a font name with leading spaces keeps
                // them. For example, " Arial " becomes " Arial".
                String strFontName =
                     lsXmlNode[i].InnerText.TrimEnd();
                m_lsFontName.Add(strFontName);
            }
            return 1;
        }
    }
}
