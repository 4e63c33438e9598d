/*
 * Sends an actor's transparency rate and look-like flag to the server, then reads back a rate and
 * a result code. execute stores the actor id, name, clone index and flag. generateServicePackage
 * writes these, the actor type and the current FTranRate into the template. spliteServicePackage
 * replaces FTranRate with the rate in the reply and keeps the trimmed RESULT text. A result other
 * than "1" is written to the console, and execute returns 1 either way.
 */
using System;
using System.Globalization;
using System.Xml;
using System.Security;

using Common.Net;
using MiveNor;

using MiveNor.MCService;
using ServiceList = SyleTec.MiveNor.ServiceList;


namespace SyleTec.MiveNor.MCActorControlService
{
    public class MCGetActorTrans : MCService
    {
        private int m_iActorId;
        private int m_iActorType;
        private string m_strActorName;
        private int m_iCloneIndex;
        private string m_strResult;

        //ACTORの透明レート
        private bool m_bLookLike;
        /// <summary>
        /// Before execute this holds the rate to send; after execute it holds the rate the reply
        /// returned.
        /// </summary>
        private float m_fTranRate;

        public float FTranRate
        {
            get { return m_fTranRate; }
            set { m_fTranRate = value; }
        }

        /// <summary>
        /// Sent as ACTOR_TYPE; 0 unless a caller sets it before execute.
        /// </summary>
        public int IActorType
        {
            get { return m_iActorType; }
            set { m_iActorType = value; }
        }

        public MCGetActorTrans()
        {

            m_strServiceType = "MCActorControlService";
            m_strServiceName = "GetActorTrans";
            m_enumServiceName = ServiceList.enumService.GET_ACTORTRANS;
            // Starts at 0, but execute replaces it on every call.
            m_iCloneIndex = 0;
            MCServiceManager.getInstance().addMCService(this);
            // RESULT goes out as the text null. The reply's RESULT is the only status this class
            // reads.
            m_strServiceFormat = @"
            <SERVICE>
              <SERVICE_TYPE>{0}</SERVICE_TYPE>
              <SERVICE_NAME>{1}</SERVICE_NAME>
              <SERVICE_PARAS>
                <ACTOR_PROPS>
                  <ACTOR_TYPE>{2}</ACTOR_TYPE>
                  <ACTOR_ID>{3}</ACTOR_ID>
                  <ACTOR_NAME>{4}</ACTOR_NAME>
                  <ACTOR_CLONEINDEX>{5}</ACTOR_CLONEINDEX>
                </ACTOR_PROPS>

				<LOOKLIKE>{6}</LOOKLIKE>
                <TRANS_RATE>{7}</TRANS_RATE>
              </SERVICE_PARAS>
            	
              <RESULT>null</RESULT>
            </SERVICE>
            ";
        }

        //【引数】_iActorId:ACTORのID _strActorName:ACTORの名称 _iCloneIndex:複数ACTORの番号
        public int execute(int _iActorId, string _strActorName, int _iCloneIndex, bool _bLookLike)
        {

            m_iActorId = _iActorId;
            m_strActorName = _strActorName;
            m_iCloneIndex = _iCloneIndex;
            m_bLookLike = _bLookLike;
            string sP = generateServicePackage();
            string strReceive = ServiceNetRequester.getInstance().sendRequest(sP);
            spliteServicePackage(strReceive);
            // m_strResult holds the server's answer, read from the reply.
            if (m_strResult != "1")
            {
                // Any result other than "1", including an empty one, is printed with no newline.
                // It is not passed back to the caller, since execute returns 1 regardless.
                Console.Write(m_strResult);
            }
            return 1;
        }

        protected override string generateServicePackage()
        {
            int iLookLike;
            // The flag is sent as 1 for true and 0 for false in LOOKLIKE.
            if (m_bLookLike)
            {
                iLookLike = 1;
            }
            else
            {
                iLookLike = 0;
            }
            // FTranRate set by the caller is sent as is; it is formatted, and parsed on the way
            // back, with the invariant culture.
            m_strService = string.Format(m_strServiceFormat, m_strServiceType, m_strServiceName,
                m_iActorType, m_iActorId, SecurityElement.Escape(m_strActorName), m_iCloneIndex, iLookLike, m_fTranRate.ToString(CultureInfo.InvariantCulture));

            return m_strService;
        }

        protected override int spliteServicePackage(string _strXmlStream)
        {
            //定义xmlDocument对象
            XmlDocument pDom = new XmlDocument();

            //载入xml字符串
            pDom.LoadXml(_strXmlStream);

            // A rate that does not parse throws here, before RESULT is read, so m_strResult still
            // holds the previous call's text.
            string strTransRate = pDom.GetElementsByTagName("TRANS_RATE").Item(0).InnerText;
            m_fTranRate = float.Parse(strTransRate, CultureInfo.InvariantCulture);
            // Trimming lets a value padded with whitespace still match "1". If RESULT is absent,
            // Item(0) is null and this throws.
            m_strResult = pDom.GetElementsByTagName("RESULT").Item(0).InnerText.Trim();


            m_xmlDoc = pDom;

            return 1;
        }


    }
}
