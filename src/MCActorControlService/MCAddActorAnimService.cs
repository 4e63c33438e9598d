/*
 * Sends one add-animation request for an actor to the server and reads back its result. execute
 * copies its ten arguments into fields, and generateServicePackage fills the XML template set in
 * the constructor from those fields. ServiceNetRequester then sends the text, and
 * spliteServicePackage keeps the trimmed RESULT text and the parsed reply. The fields are the only
 * link between these steps, so execute must set them before the package is built.
 */
using System;
using System.Xml;
using System.Security;

using SyleTec.MiveNor.ServiceList;
using Common.Net;
using MiveNor.MCService;

namespace SyleTec.MiveNor.MCActorControlService
{
    public class MCAddActorAnimService : global::MiveNor.MCService.MCService
    {
        int m_iActorId;
        int m_iActorType;
        string m_strActorName;
        int m_iCloneIndex;
        string m_strResult;

        string m_strAnimationName;
        string m_strAnimationFilePath;
        int m_iSingleFileType;
        int m_iAutoTrans;
        int m_iHFrame;
        int m_iVFrame;
        int m_iFrameRate;

        /// <summary>
        /// Sets the type and name that fill the template's first two slots and registers this
        /// instance with the manager singleton. Slots {2} to {12} are filled from fields later, in
        /// generateServicePackage, and RESULT always goes out as the text null.
        /// </summary>
        public MCAddActorAnimService()
        {
            m_strServiceType = "MCActorControlService";
            m_strServiceName = "AddActorAnimation";
            m_enumServiceName = SyleTec.MiveNor.ServiceList.enumService.ADD_ACTORANIMATION;

            MCServiceManager.getInstance().addMCService(this);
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

		            <ADDANMIMATION_PROPS>
			            <ANIMATION_NAME>{6}</ANIMATION_NAME>
			            <ANIMATION_FILEPATH>{7}</ANIMATION_FILEPATH>
			            <SINGLE_FILETYPE>{8}</SINGLE_FILETYPE>
			            <AUTO_TRANS>{9}</AUTO_TRANS>
			            <HFRAME>{10}</HFRAME>
			            <VFRAME>{11}</VFRAME>
			            <FRAME_RATE>{12}</FRAME_RATE>
		            </ADDANMIMATION_PROPS>
	            </SERVICE_PARAS>
            	
	            <RESULT>null</RESULT>
            </SERVICE>
            ";
        }

        public int execute(int _iActorId, string _strActorName, int _iCloneIndex, string _strAnimationName, string _strAnimationFilePath, int _iSingleFileType, int _iAutoTrans, int _iHFrame, int _iVFrame, int _iFrameRate)
        {
            m_iActorId = _iActorId;
            m_strActorName = _strActorName;
            m_iCloneIndex = _iCloneIndex;
            m_strAnimationName = _strAnimationName;
            m_strAnimationFilePath = _strAnimationFilePath;
            m_iSingleFileType = _iSingleFileType;
            m_iAutoTrans = _iAutoTrans;
            m_iHFrame = _iHFrame;
            m_iVFrame = _iVFrame;
            m_iFrameRate = _iFrameRate;

            string strService = generateServicePackage();
            string strReturn = ServiceNetRequester.getInstance().sendRequest(strService);

            spliteServicePackage(strReturn);

            // Any trimmed RESULT text other than 1, such as an error text or an echoed null, is
            // written to the console. The method still returns 1 in every case, so callers can't
            // read the outcome from the return value.
            if (m_strResult != "1")
            {
                Console.Write(m_strResult);
            }

            return 1;
        }

        protected override string generateServicePackage()
        {
            // Names and the path are escaped, so one containing "<" or "&" still gives XML the
            // server can parse.
            m_strService = string.Format(m_strServiceFormat,
                m_strServiceType,
                m_strServiceName,
                m_iActorType,
                m_iActorId,
                SecurityElement.Escape(m_strActorName),
                m_iCloneIndex,
                SecurityElement.Escape(m_strAnimationName),
                SecurityElement.Escape(m_strAnimationFilePath),
                m_iSingleFileType,
                m_iAutoTrans,
                m_iHFrame,
                m_iVFrame,
                m_iFrameRate);
            return m_strService;
        }

        protected override int spliteServicePackage(string _strXmlStream)
        {
            XmlDocument xmlDoc = new XmlDocument();
            // With no resolver, LoadXml fetches no external DTD or entity that the reply names.
            xmlDoc.XmlResolver = null;
            xmlDoc.LoadXml(_strXmlStream);

            // Takes the first RESULT element anywhere in the reply; if there is none, Item(0) is
            // null and this line throws. Trim drops the line breaks and indentation a formatted
            // reply puts around the text, so a padded 1 still compares equal to 1 above.
            m_strResult = xmlDoc.GetElementsByTagName("RESULT").Item(0).InnerText;
            m_strResult = m_strResult.Trim();

            m_xmlDoc = xmlDoc;

            return 1;
        }
    }
}
