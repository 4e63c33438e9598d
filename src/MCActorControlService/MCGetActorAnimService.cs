/*
 * Fetches the properties of one named animation on an actor. The request carries the actor's type,
 * id, name and clone index plus the animation name. The reply supplies the ANIMATION_FILEPATH,
 * SINGLE_FILETYPE, AUTO_TRANS, HFRAME, VFRAME and FRAME_RATE values. execute stores the arguments,
 * generateServicePackage formats them, ServiceNetRequester.sendRequest carries the package, and
 * spliteServicePackage copies the reply's values into the fields behind the public properties.
 * Those properties have setters, but the next reply overwrites any value a caller sets.
 */
using System;
using System.Xml;
using System.Security;
using MiveNor.MCService;
using Common.Net;
using SyleTec.MiveNor;

namespace SyleTec.MiveNor.MCActorControlService
{
    public class MCGetActorAnimService:MCService
    {
        private int m_iActorId;
        private int m_iActorType;
        private string m_strActorName;
        private int m_iCloneIndex;
        /// <summary>
        /// Kept as trimmed text rather than a number, so reading it never fails to parse.
        /// </summary>
        private string m_strResult;
        public string StrResult
        {
          get { return m_strResult; }
          set { m_strResult = value; }
        }

        private string m_strAnimationName;
        public string StrAnimationName
        {
          get { return m_strAnimationName; }
          set { m_strAnimationName = value; }
        }

        private string m_strAnimationFilePath;
        public string StrAnimationFilePath
        {
          get { return m_strAnimationFilePath; }
          set { m_strAnimationFilePath = value; }
        }

        /// <summary>
        /// The five int fields are filled through TryParse out arguments. This skips the property
        /// setters and leaves 0 whenever parsing fails.
        /// </summary>
        private int m_iSingleFileType;
        public int ISingleFileType
        {
          get { return m_iSingleFileType; }
          set { m_iSingleFileType = value; }
        }

        private int m_iAutoTrans;
        public int IAutoTrans
        {
          get { return m_iAutoTrans; }
          set { m_iAutoTrans = value; }
        }

        private int m_iHFrame;
        public int IHFrame
        {
          get { return m_iHFrame; }
          set { m_iHFrame = value; }
        }

        private int m_iVFrame;
        public int IVFrame
        {
          get { return m_iVFrame; }
          set { m_iVFrame = value; }
        }

        private int m_iFrameRate;
        public int IFrameRate
        {
          get { return m_iFrameRate; }
          set { m_iFrameRate = value; }
        }

        public MCGetActorAnimService()
            : base()
        {
            m_strServiceType = "MCActorControlService";
            m_strServiceName = "GetActorAnimation";
            // Starts at 0, but execute always replaces it with its argument.
            m_iCloneIndex = 0;
            m_enumServiceName = ServiceList.enumService.GET_ACTORANIMATION;
            MCServiceManager.getInstance().addMCService(this);
            // Only {0} to {6} are filled. The animation values go out as the literal text null and
            // are read back from the reply by the same element names.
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

                <ANIMATION_PROPS>
                  <ANIMATION_NAME>{6}</ANIMATION_NAME>
                  <ANIMATION_FILEPATH>null</ANIMATION_FILEPATH>
                  <SINGLE_FILETYPE>null</SINGLE_FILETYPE>
                  <AUTO_TRANS>null</AUTO_TRANS>
                  <HFRAME>null</HFRAME>
                  <VFRAME>null</VFRAME>
                  <FRAME_RATE>null</FRAME_RATE>
                </ANIMATION_PROPS>
              </SERVICE_PARAS>
            	
              <RESULT>null</RESULT>
            </SERVICE>
            ";
        }

        public int execute(int _iActorId, string _strActorName,
            int _iCloneIndex, string _strAnimName)
        {
            // This method always sends the actor type as 0.
            m_iActorType = 0;
            m_iActorId = _iActorId;
            m_strActorName = _strActorName;
            m_iCloneIndex = _iCloneIndex;
            // Set through the property because generateServicePackage reads StrAnimationName, not
            // a separate field.
            StrAnimationName = _strAnimName;
            String _strPack = generateServicePackage();
            String _strRecv = ServiceNetRequester.getInstance().sendRequest(_strPack);
            spliteServicePackage(_strRecv);
            // Returns 1 whatever the reply; StrResult holds the server's code.
            return 1;
        }
        protected override String generateServicePackage()
        {

            m_strService = string.Format(m_strServiceFormat,
               m_strServiceType,m_strServiceName,
                m_iActorType,m_iActorId, SecurityElement.Escape(m_strActorName), 
                m_iCloneIndex, SecurityElement.Escape(StrAnimationName));

            return m_strService;
        }
        /// <summary>
        /// Each numeric field goes through int.TryParse, so an element the server leaves as "null"
        /// or empty (an unknown animation) reads as 0 and RESULT is still read.
        /// </summary>
        protected override int spliteServicePackage(string _strXmlStream)
        {
            XmlDocument _xmlDoc = new XmlDocument();
            _xmlDoc.LoadXml(_strXmlStream);
            // Fields are assigned in document order, every one from this reply.
            StrAnimationFilePath = _xmlDoc.GetElementsByTagName("ANIMATION_FILEPATH").Item(0).InnerText;
            int.TryParse(_xmlDoc.GetElementsByTagName("SINGLE_FILETYPE").Item(0).InnerText, out m_iSingleFileType);
            int.TryParse(_xmlDoc.GetElementsByTagName("AUTO_TRANS").Item(0).InnerText, out m_iAutoTrans);
            // TryParse also accepts surrounding whitespace, so " 4 " in an indented reply still
            // gives 4.
            int.TryParse(_xmlDoc.GetElementsByTagName("HFRAME").Item(0).InnerText, out m_iHFrame);
            int.TryParse(_xmlDoc.GetElementsByTagName("VFRAME").Item(0).InnerText, out m_iVFrame);
            int.TryParse(_xmlDoc.GetElementsByTagName("FRAME_RATE").Item(0).InnerText, out m_iFrameRate);
            StrResult= _xmlDoc.GetElementsByTagName("RESULT").Item(0).InnerText.Trim();
            m_xmlDoc = _xmlDoc;
            return 1;
        }

    }
}
