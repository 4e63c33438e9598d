/*
 * Asks the server whether a point, given as two integer coordinates, hits a line, and returns the
 * server's integer answer. execute stores the coordinates in fields, generateServicePackage writes
 * them into HIT_X and HIT_Y, and spliteServicePackage parses RESULT from the reply and passes it
 * back unchanged.
 */
using System.Xml;

using SyleTec.MiveNor.ServiceList;
using Common.Net;
using MiveNor.MCService;

namespace SyleTec.MiveNor.MCActorControlService
{
    public class MCCheckHitLineService : global::MiveNor.MCService.MCService
    {
        int m_iRet;

        int m_x;
        int m_y;

        public MCCheckHitLineService()
        {
            m_strServiceType = "MCActorControlService";
            m_strServiceName = "CheckHitLineService";
            m_enumServiceName = SyleTec.MiveNor.ServiceList.enumService.CHECK_HITLINE;

            MCServiceManager.getInstance().addMCService(this);
            m_strServiceFormat = @"
            <SERVICE>
              <SERVICE_TYPE>{0}</SERVICE_TYPE>
              <SERVICE_NAME>{1}</SERVICE_NAME>
              <SERVICE_PARAS>
                <HIT_X>{2}</HIT_X>
                <HIT_Y>{3}</HIT_Y>
              </SERVICE_PARAS>
            	
              <RESULT>0</RESULT>
            </SERVICE>
            ";
        }

        /// <summary>
        /// The value returned is whatever integer the server put in RESULT; nothing here maps it to
        /// true or false.
        /// </summary>
        public int execute(int _x, int _y)
        {
            m_x = _x;
            m_y = _y;
            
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
                m_x,
                m_y);
            return m_strService;
        }

        protected override int spliteServicePackage(string _strXmlStream)
        {
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            xmlDoc.LoadXml(_strXmlStream);

            // int.Parse throws a FormatException if RESULT is empty or not a whole number, and a
            // missing RESULT element throws at Item(0). The template's 0 is only what the request
            // carries.
            m_iRet = int.Parse(xmlDoc.GetElementsByTagName("RESULT").Item(0).InnerText);

            m_xmlDoc = xmlDoc;

            return m_iRet;
        }
    }
}
