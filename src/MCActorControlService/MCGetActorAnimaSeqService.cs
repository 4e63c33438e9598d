/*
 * Looks up a named animation sequence on an actor and returns the service object itself, so a
 * caller can read StrResult, StrFrameSeq and IFrameRate straight off the call. execute copies its
 * arguments into fields, and generateServicePackage fills the template from them.
 * ServiceNetRequester.sendRequest carries the package, and spliteServicePackage sets the frame
 * sequence, the frame rate and RESULT from the returned XML. The constructor hands the instance to
 * MCServiceManager.getInstance().addMCService, and the last reply's values stay until the next
 * execute.
 */
using System;
using System.Xml;
using System.Security;
using MiveNor.MCService;
using Common.Net;
using SyleTec.MiveNor;

namespace SyleTec.MiveNor.MCActorControlService
{
    public class MCGetActorAnimaSeqService:MCService
    {
        private int m_iActorId;
        /// <summary>
        /// Never assigned, so ACTOR_TYPE is always sent as 0.
        /// </summary>
        private int m_iActorType;
        private string m_strActorName;
        private int m_iCloneIndex;
        private string m_strResult;
        /// <summary>
        /// The reply's RESULT; "1" when the frame fields come from a successful lookup.
        /// </summary>
        public string StrResult
        {
          get { return m_strResult; }
        }
        private string m_strAnimaSeqName;

        public string StrFrameSeq
        {
          get { return m_strFrameSeq; }
          set { m_strFrameSeq = value; }
        }
        /// <summary>
        /// Holds the FRAME_SEQUENCE text untrimmed, exactly as the reply carries it.
        /// </summary>
        private string m_strFrameSeq;

        public int IFrameRate
        {
          get { return m_iFrameRate; }
          set { m_iFrameRate = value; }
        }
        private int m_iFrameRate;

        public MCGetActorAnimaSeqService()
            : base()
        {
            m_strServiceType = "MCActorControlService";
            m_strServiceName = "GetActorAnimationSequence";
            m_enumServiceName = ServiceList.enumService.GET_ACTORANIMATIONSEQ;
            // Every execute overwrites it, so the 0 lasts only until the first call.
            m_iCloneIndex = 0;
            MCServiceManager.getInstance().addMCService(this);
            // FRAME_SEQUENCE, FRAME_RATE and RESULT go out as the literal text null and are read
            // back by the same tag names.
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

                <GETANIMASEQUENCE_PROPS>
                  <ANIMASEQUENCE_NAME>{6}</ANIMASEQUENCE_NAME>
                  <FRAME_SEQUENCE>null</FRAME_SEQUENCE>
                  <FRAME_RATE>null</FRAME_RATE>
                </GETANIMASEQUENCE_PROPS>
              </SERVICE_PARAS>
            	
              <RESULT>null</RESULT>
            </SERVICE>
            ";
        }

        public MCGetActorAnimaSeqService execute(int _iActorId, string _strActorName,
            int _iCloneIndex,string _strAnimaSeqName)
        {
            m_iActorId = _iActorId;
            m_strActorName = _strActorName;
            m_iCloneIndex = _iCloneIndex;
            m_strAnimaSeqName = _strAnimaSeqName;
            String _strPack = generateServicePackage();
            String _strRecv = ServiceNetRequester.getInstance().sendRequest(_strPack);
            spliteServicePackage(_strRecv);
            // A RESULT other than "1" (after trimming) is written to the console and kept in
            // StrResult; StrFrameSeq and IFrameRate are still updated from that same reply.
            if (m_strResult != "1")
                System.Console.Write(m_strResult);
            // Returning this lets a caller chain the call, for example svc.execute(3, "walker", 0,
            // "run").IFrameRate.
            return this;
        }
        protected override String generateServicePackage()
        {

            m_strService = string.Format(m_strServiceFormat,
               m_strServiceType,m_strServiceName,
                m_iActorType, m_iActorId, SecurityElement.Escape(m_strActorName), 
                m_iCloneIndex, SecurityElement.Escape(m_strAnimaSeqName));

            return m_strService;
        }
        protected override int spliteServicePackage(string _strXmlStream)
        {
            XmlDocument _xmlDoc = new XmlDocument();
            _xmlDoc.LoadXml(_strXmlStream);
            // LoadXml throws XmlException on a reply that is not well-formed XML. Item(0) is null
            // when FRAME_SEQUENCE is absent, and InnerText then throws NullReferenceException.
            StrFrameSeq= _xmlDoc.GetElementsByTagName("FRAME_SEQUENCE").Item(0).InnerText;
            // A FRAME_RATE the server leaves as the template's "null" text (a failed lookup) reads
            // as 0, and RESULT is still read.
            int.TryParse(_xmlDoc.GetElementsByTagName("FRAME_RATE").Item(0).InnerText, out m_iFrameRate);
            // RESULT is read after the frame fields.
            m_strResult = _xmlDoc.GetElementsByTagName("RESULT").Item(0).InnerText.Trim();
            m_xmlDoc = _xmlDoc;
            return 1;
        }

    }
}
