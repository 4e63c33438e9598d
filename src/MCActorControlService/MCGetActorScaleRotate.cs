/*
 * Fetches an actor's horizontal scale, vertical scale and rotation from the server. execute
 * records the actor id, name and clone index, and generateServicePackage fills the template with
 * these plus the actor type. spliteServicePackage parses the reply into three floats, which are
 * exposed through read-only properties, and keeps the parsed document in m_xmlDoc. execute
 * overwrites id, name and clone index on every call but leaves the actor type as it was set.
 */
using System.Globalization;
using System.Xml;
using System.Security;

using Common.Net;

using MiveNor.MCService;
using SyleTec.MiveNor.ServiceList;


namespace SyleTec.MiveNor.MCActorControlService
{
    public class MCGetActorScaleRotate : MCService
    {

        private float m_fScaleWidth;
        private float m_fScaleHeight;
        private float m_fRotate;

        public float FScaleWidth
        {
            get { return m_fScaleWidth; }
        }

        public float FScaleHeight
        {
            get { return m_fScaleHeight; }
        }

        public float FRotate
        {
            get { return m_fRotate; }
        }

        /// <summary>
        /// The constructor sets this to 0 and execute never changes it. A caller sets IActorType
        /// before execute to send another type.
        /// </summary>
        private int m_iActorType;
        private int m_iActorId;
        private string m_strActorName;
        private int m_iCloneIndex;

        public int IActorType
        {
            get { return m_iActorType; }
            set { m_iActorType = value; }
        }

        public int IActorId
        {
            get { return m_iActorId; }
            set { m_iActorId = value; }
        }

        public string StrActorName
        {
            get { return m_strActorName; }
            set { m_strActorName = value; }
        }

        public int ICloneIndex
        {
            get { return m_iCloneIndex; }
            set { m_iCloneIndex = value; }
        }

        public MCGetActorScaleRotate()
        {
            m_iActorType = 0;
            m_strServiceType = "MCActorControlService";
            m_strServiceName = "GetActorScaleRotate";
            m_enumServiceName = ServiceList.enumService.GET_ACTORSCALEROTATE;
            MCServiceManager.getInstance().addMCService(this);
            // SCALE_WIDTH, SCALE_HEIGHT and ROTATE go out as the text null, and the reply carries
            // the real values in them.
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
		            <ACTOR_SCALEROTATE>
		            	<SCALE_WIDTH>null</SCALE_WIDTH>
		            	<SCALE_HEIGHT>null</SCALE_HEIGHT>
		            	<ROTATE>null</ROTATE>
		            </ACTOR_SCALEROTATE>
		        </SERVICE_PARAS>
		    </SERVICE>

			";
        }

        /// <summary>
        /// Returns 1 once the request and the parse complete; a bad reply throws instead. The
        /// results are read afterwards from FScaleWidth, FScaleHeight and FRotate.
        /// </summary>
        public int execute(int _iActorId, string _strActorName, int _iCloneIndex)
        {
            m_iActorId = _iActorId;
            m_strActorName = _strActorName;
            m_iCloneIndex = _iCloneIndex;
            string sP = generateServicePackage();
            string strReceive = ServiceNetRequester.getInstance().sendRequest(sP);
            spliteServicePackage(strReceive);

            return 1;
        }

        protected override string generateServicePackage()
        {
            // Placeholders {0} to {5} take, in order, the service type, the service name, the
            // actor type, the id, the escaped name and the clone index. Adding an element to the
            // template means renumbering these arguments to match.
            m_strService = string.Format(m_strServiceFormat, m_strServiceType, m_strServiceName, m_iActorType,
                m_iActorId, SecurityElement.Escape(m_strActorName), m_iCloneIndex);

            return m_strService;
        }

        protected override int spliteServicePackage(string _strXmlStream)
        {
            //定义xmlDocument对象
            XmlDocument pDom = new XmlDocument();

            //载入xml字符串
            pDom.LoadXml(_strXmlStream);

            //获得アクタ幅パラメータ
            string strScaleWidth = pDom.GetElementsByTagName("SCALE_WIDTH").Item(0).InnerText;
            // The engine writes dotted decimals, so they are parsed with the invariant culture.
            m_fScaleWidth = float.Parse(strScaleWidth, CultureInfo.InvariantCulture);
            //获得アクタ縦パラメータ
            string strScaleHeight = pDom.GetElementsByTagName("SCALE_HEIGHT").Item(0).InnerText;
            m_fScaleHeight = float.Parse(strScaleHeight, CultureInfo.InvariantCulture);
            //获得アクタ回転パラメータ
            string strRotate = pDom.GetElementsByTagName("ROTATE").Item(0).InnerText;
            // Each value is stored as soon as it parses. A bad ROTATE therefore throws after width
            // and height have already changed.
            m_fRotate = float.Parse(strRotate, CultureInfo.InvariantCulture);

            // Assigned only after all three values have parsed.
            m_xmlDoc = pDom;

            return 1;
        }
    }
}
