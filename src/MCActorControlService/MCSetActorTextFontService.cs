/*
 * Changes the font of an actor's text on the server by sending either a TrueType or an image font
 * description. A caller first picks the font kind with SetTTFProps or SetImageFontProps, which
 * store the font values and the font type, and then calls execute with the target actor.
 * generateServicePackage builds the request according to the stored font type, and the package
 * goes to ServiceNetRequester.sendRequest. Font settings stay in the fields across calls, so one
 * set of props can be applied to several actors.
 */
using System;
using System.Security;
using MiveNor.MCService;
using Common.Net;
using SyleTec.MiveNor;

namespace SyleTec.MiveNor.MCActorControlService
{
    public class MCSetActorTextFontService : MCService
    {
        private int m_iChangedActorId;
        /// <summary>
        /// Never assigned here, so ACTOR_TYPE is sent as 0.
        /// </summary>
        private ServiceList.enumActorType m_enumChangedActorType;
        private string m_strChangedActorName;
        private int m_iChangedCloneIndex;
        /*Text*/
        private string m_strText;
        /*Font*/
        private ServiceList.enumFontType m_enumCreatedFontType;
        /// <summary>
        /// Used by both font kinds. The fields in the groups below are each sent for only one of
        /// them, as the group comments mark.
        /// </summary>
        private string m_strFontName;
        /*TTF*/
        private int m_iFontSize;
        private int m_iRed;
        private int m_iGreen;
        private int m_iBlue;
        private ServiceList.enumFontStyle m_enumFontStyle;
        private int m_iFontSmooth;
        /*ImageFont*/
        private string m_strStartChar;
        private int m_iCharNum;

        /// <summary>
        /// Calling this after SetImageFontProps switches the package to TrueType. The image-font
        /// fields keep their values but are no longer sent.
        /// </summary>
        public void SetTTFProps(string _strFontName, int _iFontSize, int _iRed,
            int _iGreen, int _iBlue, ServiceList.enumFontStyle _enumFontStyle,
            int _iFontSmooth)
        {
            m_strFontName = _strFontName;
            m_iFontSize = _iFontSize;
            m_iRed = _iRed;
            m_iGreen = _iGreen;
            m_iBlue = _iBlue;
            m_iFontSmooth = _iFontSmooth;
            m_enumFontStyle = _enumFontStyle;
            m_enumCreatedFontType = ServiceList.enumFontType.TRUETYPE_FONT;
        }

        /// <summary>
        /// Switches the package to the image font in the same way. The TrueType size, colour, style
        /// and smoothing fields keep their values but are not sent.
        /// </summary>
        public void SetImageFontProps(string _strFontName, string _strStartChar, int _iCharNum)
        {
            m_strFontName = _strFontName;
            m_strStartChar = _strStartChar;
            m_iCharNum = _iCharNum;
            m_enumCreatedFontType = ServiceList.enumFontType.IMAGE_FONT;
        }

        public MCSetActorTextFontService()
            : base()
        {
            m_strServiceType = "MCActorControlService";
            m_strServiceName = "SetActorTextFont";
            m_enumServiceName = ServiceList.enumService.SET_ACTORTEXTFONT;
            m_iChangedCloneIndex = 0;
            MCServiceManager.getInstance().addMCService(this);
            m_strServiceFormat =
            @"
            <SERVICE>
	            <SERVICE_TYPE>{0}</SERVICE_TYPE>
	            <SERVICE_NAME>{1}</SERVICE_NAME>
	            <SERVICE_PARAS>
		            <ACTOR_TYPE>{2}</ACTOR_TYPE>
		            <ACTOR_ID>{3}</ACTOR_ID>
		            <ACTOR_NAME>{4}</ACTOR_NAME>
		            <ACTOR_CLONEINDEX>{5}</ACTOR_CLONEINDEX>

		            <FONT>
			            <CREATEDFONT_TYPE>{6}</CREATEDFONT_TYPE>
			            <FONT_NAME>{7}</FONT_NAME>
            			
			            <FONT_SIZE>{8}</FONT_SIZE>
			            <FONT_COLOR>
				            <RED>{9}</RED>
				            <GREEN>{10}</GREEN>
				            <BLUE>{11}</BLUE>
			            </FONT_COLOR>
			            <FONT_STYLE>{12}</FONT_STYLE>
			            <FONT_SMOOTH>{13}</FONT_SMOOTH>
            			
			            <START_CHAR>{14}</START_CHAR>
			            <CHAR_NUMBER>{15}</CHAR_NUMBER>
		            </FONT>
	            </SERVICE_PARAS>
            </SERVICE>
            ";
        }


        protected override String generateServicePackage()
        {
            // string.Format writes a null argument as an empty string, so for an image font
            // FONT_SIZE through FONT_SMOOTH go out as empty elements.
            if (m_enumCreatedFontType == ServiceList.enumFontType.IMAGE_FONT)
            {
                m_strService = string.Format(m_strServiceFormat,
                   m_strServiceType,m_strServiceName,
                    (int)m_enumChangedActorType,m_iChangedActorId,SecurityElement.Escape(m_strChangedActorName),
                    m_iChangedCloneIndex, (int)m_enumCreatedFontType, SecurityElement.Escape(m_strFontName),
                    null,
                    null,
                    null,
                    null,
                    null,
                    null,
                    SecurityElement.Escape(m_strStartChar), m_iCharNum);
            }
            else if (m_enumCreatedFontType == ServiceList.enumFontType.TRUETYPE_FONT)
            {
                // For TrueType, START_CHAR and CHAR_NUMBER go out as the literal text null. The
                // enums are cast to int so their numbers, not their member names, are written.
                m_strService = string.Format(m_strServiceFormat,
                   m_strServiceType,m_strServiceName,
                    (int)m_enumChangedActorType,m_iChangedActorId,SecurityElement.Escape(m_strChangedActorName),
                    m_iChangedCloneIndex, (int)m_enumCreatedFontType, SecurityElement.Escape(m_strFontName),
                    m_iFontSize, m_iRed, m_iGreen, m_iBlue, (int)m_enumFontStyle,
                    m_iFontSmooth,
                    "null",
                    "null");
            }
            return m_strService;
        }

        protected override int spliteServicePackage(string _strXmlStream)
        {
            return 0;
        }

        /// <summary>
        /// The actor fields are set first because generateServicePackage reads them, together with
        /// the font fields left by the last Set call.
        /// </summary>
        public int execute(int _iChangedActorId, string _strChangedActorName,
            int _iChangedCloneIndex)
        {
            m_iChangedActorId = _iChangedActorId;
            m_strChangedActorName = _strChangedActorName;
            m_iChangedCloneIndex = _iChangedCloneIndex;
            String _strPack = generateServicePackage();
            String _strRecv = ServiceNetRequester.getInstance().sendRequest(_strPack);
            return spliteServicePackage(_strRecv);

        }
    }
}
