/*
 * Sends a template's local file path to the server and reads back the template's description: type
 * code, type name, name, introduction, author, production date, CRC, share flag, URL and local
 * path. execute stores the path, and generateServicePackage fills the request with every current
 * field. Values from an earlier reply are therefore sent again on the next call.
 * spliteServicePackage overwrites all fields from the reply. Before the first reply the text
 * fields hold "null", the code holds 0 and the share flag is false.
 */
using System;
using System.Xml;
using System.Security;

using Common.Net;

using MiveNor.MCService;
using SyleTec.MiveNor.ServiceList;

namespace SyleTec.MiveNor.MCActorControlService
{
    // TEMPLATE INFO PACKAGE
    public class MCGetTempInfo : MCService
    {
        private TEMPTYPE TEMP_CODE;
        /// <summary>
        /// Apart from the local path set by execute, every field is written only by
        /// spliteServicePackage from the last reply.
        /// </summary>
        private string TEMPTYPE_NAME = "null";
        private string TEMP_NAME = "null";
        private string TEMP_INTRODUCE = "null";
        private string TEMP_AUTHOR = "null";
        private string TEMP_PRODUCTIONDATE = "null";
        private string TEMP_CRC = "null";
        private bool TEMP_SHARE;
        private string TEMP_URL = "null";
        /// <summary>
        /// Set by execute, then replaced by the LOCAL_PATH in the reply. It has no public getter.
        /// </summary>
        private string TEMP_LOCAL_PATH = "null";

        public SyleTec.MiveNor.ServiceList.TEMPTYPE CODE
        {
            get { return TEMP_CODE; }
        }

        public string TYPENAME
        {
            get { return TEMPTYPE_NAME; }
        }

        public string NAME
        {
            get { return TEMP_NAME; }
        }

        public string INTRODUCE
        {
            get { return TEMP_INTRODUCE; }
        }

        public string AUTHOR
        {
            get { return TEMP_AUTHOR; }
        }

        public string PRODUCTIONDATE
        {
            get { return TEMP_PRODUCTIONDATE; }
        }

        public string CRC
        {
            get { return TEMP_CRC; }
        }

        public bool SHARE
        {
            get { return TEMP_SHARE; }
        }

        public string URL
        {
            get { return TEMP_URL; }
        }

        public MCGetTempInfo()
        {
            m_strServiceType = "MCActorControlService";
            m_strServiceName = "MCGetTempInfo";
            m_enumServiceName = ServiceList.enumService.GET_TEMPINFO;
            MCServiceManager.getInstance().addMCService(this);
            m_strServiceFormat = @"
            <SERVICE>
              <SERVICE_TYPE>{0}</SERVICE_TYPE>
              <SERVICE_NAME>{1}</SERVICE_NAME>

              <SERVICE_PARAS>
              	<TEMP_CODE>{2}</TEMP_CODE>
              	<TEMPTYPE_NAME>{3}</TEMPTYPE_NAME>
		    	<NAME>{4}</NAME>
		    	<INTRODUCE>{5}</INTRODUCE>
		    	<AUTHOR>{6}</AUTHOR>
		    	<PRODUCTIONDATE>{7}</PRODUCTIONDATE>
		    	<CRC>{8}</CRC>
		    	<SHARE>{9}</SHARE>
		    	<URL>{10}</URL>
		    	<LOCAL_PATH>{11}</LOCAL_PATH>
              </SERVICE_PARAS>
            	
              <RESULT></RESULT>	
            </SERVICE>
            ";
        }

        /// <summary>
        /// Returns what spliteServicePackage returns, which is 1 once parsing finishes. A malformed
        /// reply throws instead.
        /// </summary>
        public int execute(string _strTempFilePath)
        {
            TEMP_LOCAL_PATH = _strTempFilePath;
            string sP = generateServicePackage();
            string strReceive = ServiceNetRequester.getInstance().sendRequest(sP);
            return spliteServicePackage(strReceive);
        }

        protected override string generateServicePackage()
        {
            int iShare = 0;
            // SHARE is sent as 1 for true and 0 for false.
            if (TEMP_SHARE)
            {
                iShare = 1;
            }
            // The enum goes out as its integer value; a code whose value is 3 is written as 3.
            int temptype_code = (int)TEMP_CODE;
            // Every text field is escaped, so a path or introduction containing & or < still gives
            // well-formed XML. Placeholders {0} to {11} follow the template order.
            m_strService = string.Format(m_strServiceFormat, m_strServiceType, m_strServiceName, temptype_code,
                                    SecurityElement.Escape(TEMPTYPE_NAME), SecurityElement.Escape(TEMP_NAME), SecurityElement.Escape(TEMP_INTRODUCE), SecurityElement.Escape(TEMP_AUTHOR), SecurityElement.Escape(TEMP_PRODUCTIONDATE),
                                    SecurityElement.Escape(TEMP_CRC), iShare, SecurityElement.Escape(TEMP_URL), SecurityElement.Escape(TEMP_LOCAL_PATH));

            return m_strService;
        }

        protected override int spliteServicePackage(string _strXmlStream)
        {
            //定义xmlDocument对象
            XmlDocument pDom = new XmlDocument();

            //载入xml字符串
            pDom.LoadXml(_strXmlStream);

            // Each element must be present, or InnerText on a null node throws part-way. That
            // leaves earlier fields updated and later ones unchanged.
            string strCode = pDom.SelectSingleNode("SERVICE/SERVICE_PARAS/TEMP_CODE").InnerText;
            // The cast does no range check, so a code that matches no TEMPTYPE member is stored as
            // it is.
            TEMP_CODE = (TEMPTYPE)Int32.Parse(strCode);
            TEMPTYPE_NAME = pDom.SelectSingleNode("SERVICE/SERVICE_PARAS/TEMPTYPE_NAME").InnerText;
            TEMP_NAME = pDom.SelectSingleNode("SERVICE/SERVICE_PARAS/NAME").InnerText;
            TEMP_INTRODUCE = pDom.SelectSingleNode("SERVICE/SERVICE_PARAS/INTRODUCE").InnerText;
            TEMP_AUTHOR = pDom.SelectSingleNode("SERVICE/SERVICE_PARAS/AUTHOR").InnerText;
            TEMP_PRODUCTIONDATE = pDom.SelectSingleNode("SERVICE/SERVICE_PARAS/PRODUCTIONDATE").InnerText;
            TEMP_CRC = pDom.SelectSingleNode("SERVICE/SERVICE_PARAS/CRC").InnerText;

            string strShare = pDom.SelectSingleNode("SERVICE/SERVICE_PARAS/SHARE").InnerText;
            int iShare = Int32.Parse(strShare);
            // Only exactly 1 counts as shared, so 0, 2 or -1 all give false. Non-integer text
            // throws at Int32.Parse.
            if (iShare == 1)
            {
                TEMP_SHARE = true;
            }
            else
            {
                TEMP_SHARE = false;
            }

            TEMP_URL = pDom.SelectSingleNode("SERVICE/SERVICE_PARAS/URL").InnerText;
            TEMP_LOCAL_PATH = pDom.SelectSingleNode("SERVICE/SERVICE_PARAS/LOCAL_PATH").InnerText;


            return 1;
        }

    }
}
