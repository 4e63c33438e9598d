/*
 * Builds an XML request that adds an animation sequence to one actor, sends it through the shared
 * ServiceNetRequester and reads back the RESULT element. execute copies its arguments into fields,
 * and generateServicePackage fills the ten placeholders of the format set in the constructor.
 * spliteServicePackage then parses the reply and keeps the parsed document in m_xmlDoc. Each
 * constructed instance registers itself with the MCServiceManager singleton.
 */
using System;
using System.Xml;
using System.Security;
using MiveNor.MCService;
using Common.Net;

namespace SyleTec.MiveNor.MCActorControlService
{
   public class MCAddActorAnimaSeqService : global::MiveNor.MCService.MCService
    {
        #region 组成
        private int m_iActorId;                 //ActorID
        
        private int m_iActorType;               //ActorType
        
        private String m_strActorName;          //ActorName
        
        private int m_iCloneIndex;              //ActorCloneIndex
        
        private String m_strResult;             //执行结果
        
        //添加动画帧的名字
        private String m_strAnimaName;
        
        //添加动画序列的名字
        private String m_strAnimaSeqName;
        
        //设置动画帧序列播放的速度
        private int m_iFrameRate;
        private String m_filePath;
        private System.Drawing.Image m_image;
        private string relateAnimation;


        public string RelateAnimationName
        {
            get { return relateAnimation; }
            set { relateAnimation = value; }
        }

        public System.Drawing.Image image
        {
            get { return m_image; }
            set { m_image = value; }
        }

        public string FilePath
        {
            get { return m_filePath; }
            set { m_filePath = value; }
        }

        public int IFrameRate
        {
            get { return m_iFrameRate; }
            set { m_iFrameRate = value; }
        }
        
        //帧序列
        private String m_strFrameSeq;

        public String StrFrameSeq
        {
            get { return m_strFrameSeq; }
            set { m_strFrameSeq = value; }
        }
        #endregion
        public MCAddActorAnimaSeqService()
        {
            m_strServiceType = "MCActorControlService";
            m_strServiceName = "AddActorAnimationSequence";
            m_enumServiceName = SyleTec.MiveNor.ServiceList.enumService.ADD_ACTORANIMATIONSEQ;
            m_iCloneIndex = 0;
            global::MiveNor.MCService.MCServiceManager.getInstance().addMCService(this);

            // Placeholders {0} to {9} are filled by generateServicePackage in that order; any
            // literal brace added to this text must be doubled, or String.Format throws
            // FormatException. RESULT goes out as the literal text null.
            m_strServiceFormat =
                "\r\n" +
                "            <SERVICE>\r\n" +
                "              <SERVICE_TYPE>{0}</SERVICE_TYPE>\r\n" +
                "              <SERVICE_NAME>{1}</SERVICE_NAME>\r\n" +
                "              <SERVICE_PARAS>\r\n" +
                "                <ACTOR_PROPS>\r\n" +
                "                  <ACTOR_TYPE>{2}</ACTOR_TYPE>\r\n" +
                "                  <ACTOR_ID>{3}</ACTOR_ID>\r\n" +
                "                  <ACTOR_NAME>{4}</ACTOR_NAME>\r\n" +
                "                  <ACTOR_CLONEINDEX>{5}</ACTOR_CLONEINDEX>\r\n" +
                "                </ACTOR_PROPS>\r\n" +
                "\r\n" +
                "                <ADDANIMASEQUENCE_PROPS>\r\n" +
                "                  <ANIMATION_NAME>{6}</ANIMATION_NAME>\r\n" +
                "                  <ANIMASEQUENCE_NAME>{7}</ANIMASEQUENCE_NAME>\r\n" +
                "                  <FRAME_RATE>{8}</FRAME_RATE>\r\n" +
                "                  <FRAME_SEQUENCE>{9}</FRAME_SEQUENCE>\r\n" +
                "                </ADDANIMASEQUENCE_PROPS>\r\n" +
                "              </SERVICE_PARAS>\r\n" +
                "            \t\r\n" +
                "              <RESULT>null</RESULT>\r\n" +
                "            </SERVICE>\r\n" +
                "            ";
        }

        /// <summary>
        /// Returns 1 on every completed path, even when the reply's RESULT is not "1"; that case
        /// only writes the result to the console. An empty reply from sendRequest, or one without a
        /// RESULT element, makes spliteServicePackage throw, and the exception leaves execute.
        /// </summary>
        public int execute(int _iActorId, String _strActorName, int _iCloneIndex, String _strAnimaName, String _strAnimaSeqName, int _iFrameRate, String _strAnimaSeq, String _relateAnimationName)
        {
            m_iActorId = _iActorId;
            m_strActorName = _strActorName;
            m_iCloneIndex = _iCloneIndex;
            m_strAnimaName = _strAnimaName;
            m_strAnimaSeqName = _strAnimaSeqName;
            IFrameRate = _iFrameRate;
            StrFrameSeq = _strAnimaSeq;
            relateAnimation = _relateAnimationName;

            // Order matters: the package is built from the fields just set, and the result read
            // below comes from this request's reply.
            String strService = generateServicePackage();
            String strReturnXml = ServiceNetRequester.getInstance().sendRequest(strService);
            spliteServicePackage(strReturnXml);
            // A RESULT of " 1 ", for example, counts as success because spliteServicePackage trims
            // it.
            if (!m_strResult.Equals("1")) Console.Write(m_strResult);

            return 1;
        }

        protected override String generateServicePackage()
        {
            // Names and the frame sequence are inserted with XML escaping, so they may contain
            // markup characters.
            m_strService = String.Format(m_strServiceFormat,
                        m_strServiceType,                       //ServiceType
                        m_strServiceName,                       //ServiceName
                        m_iActorType,                           //ActorType
                        m_iActorId,                             //ActorId
                        SecurityElement.Escape(m_strActorName),                         //ActorName
                        m_iCloneIndex,                          //ActorIndex
                        SecurityElement.Escape(m_strAnimaName),                         //动画帧Name
                        SecurityElement.Escape(m_strAnimaSeqName),                      //动画帧序列Name
                        IFrameRate,                             //设置动画帧播放速度
                        SecurityElement.Escape(StrFrameSeq)                             //动画帧序列
                        );
            // The built text is also kept in the inherited m_strService.
            return m_strService;
        }

        /// <summary>
        /// Returns 1 whenever it returns at all; malformed XML makes LoadXml throw XmlException.
        /// </summary>
        protected override Int32 spliteServicePackage(String _strXmlStream)
        {
            XmlDocument _xmlDoc = new XmlDocument();
            // A null resolver means no external DTDs or entities are fetched while the reply is
            // loaded.
            _xmlDoc.XmlResolver = null;
            _xmlDoc.LoadXml(_strXmlStream);

            // Only the first RESULT element in document order is read; if there is none, Item(0)
            // yields null and reading InnerText throws NullReferenceException.
            m_strResult = _xmlDoc.GetElementsByTagName("RESULT").Item(0).InnerText;
            m_strResult = m_strResult.Trim();
            // The whole parsed reply stays in the inherited m_xmlDoc after the call.
            m_xmlDoc = _xmlDoc;
            return 1;
        }
    }
}
