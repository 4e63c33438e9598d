/*
 * Asks the server for an actor's position and returns it as a POSITION. execute stores the actor
 * name and clone index in fields, generateServicePackage fills the request template from them, and
 * ServiceNetRequester sends it. spliteServicePackage then parses the reply into the two coordinate
 * fields, and execute builds its result from those fields. The constructor registers the instance
 * with MCServiceManager. Arguments and results live in instance fields, so each call overwrites
 * what the previous call left.
 */
using System;
using System.Xml;
using System.Security;

using Common.Net;

using MiveNor.MCService;
using SyleTec.MiveNor.ServiceList;


namespace SyleTec.MiveNor.MCActorControlService
{
    public class MCGetActorPosService : MCService
    {
        //从数据包xml里解析出x，y坐标
        private int m_iLocalX;
        private int m_iLocalY;

        public int ILocalX
        {
            get { return m_iLocalX; }
        }

        public int ILocalY
        {
            get { return m_iLocalY; }
        }

        public MCGetActorPosService()
        {
            m_strServiceType = "MCActorControlService";
            m_strServiceName = "GetActorPosition";
            m_enumServiceName = ServiceList.enumService.GET_ACTORPOSITION;
            MCServiceManager.getInstance().addMCService(this);

            // The request sends the literal text null for LOCAL_X and LOCAL_Y. The reply must
            // carry integers in those same elements.
            m_strServiceFormat = @"
            <SERVICE>
              <SERVICE_TYPE>{0}</SERVICE_TYPE>
              <SERVICE_NAME>{1}</SERVICE_NAME>

              <SERVICE_PARAS>
              	<ACTOR_NAME>{2}</ACTOR_NAME>
              	<ACTOR_CLONEINDEX>{3}</ACTOR_CLONEINDEX>
              	<LOCAL_X>null</LOCAL_X>
              	<LOCAL_Y>null</LOCAL_Y>
              </SERVICE_PARAS>
            	
              <RESULT></RESULT>	
            </SERVICE>
            ";
        }

        private string m_strActorName;
        private int m_iCloneIndex;

        /// <summary>
        /// The actor name is placed into the XML escaped, so a name holding '&lt;' or '&amp;'
        /// still yields a well-formed request.
        /// </summary>
        public ServiceList.POSITION execute(string _strActorName, int _iCloneIndex)
        {
            m_strActorName = _strActorName;
            m_iCloneIndex = _iCloneIndex;
            string sP = generateServicePackage();
            // The reply comes back as one XML string, and parsing it replaces the coordinates from
            // any earlier call.
            string strReceive = ServiceNetRequester.getInstance().sendRequest(sP);
            spliteServicePackage(strReceive);

            // Built from the fields just parsed, so a reply with LOCAL_X 12 and LOCAL_Y -5 yields
            // POSITION(12, -5).
            return new ServiceList.POSITION(ILocalX, ILocalY);
        }

        protected override string generateServicePackage()
        {
            m_strService = string.Format(m_strServiceFormat, m_strServiceType, m_strServiceName, 
                SecurityElement.Escape(m_strActorName), m_iCloneIndex);

            return m_strService;
        }

        //解析数据
        protected override int spliteServicePackage(string _strXmlStream)
        {
            //定义xmlDocument对象
            XmlDocument pDom = new XmlDocument();

            //载入xml字符串
            pDom.LoadXml(_strXmlStream);

            // If either element is absent, SelectSingleNode returns null and reading InnerText
            // throws.
            string strLocalX = pDom.SelectSingleNode("SERVICE/SERVICE_PARAS/LOCAL_X").InnerText;
            string strLocalY = pDom.SelectSingleNode("SERVICE/SERVICE_PARAS/LOCAL_Y").InnerText;
            // Text that still reads null, or any non-integer, makes Int32.Parse throw. If only Y
            // fails, X has already been replaced.
            m_iLocalX = Int32.Parse(strLocalX);
            m_iLocalY = Int32.Parse(strLocalY);

            return 1;
        }
    }
}
