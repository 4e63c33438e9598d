/*
 * Describes a text-change action: which text actor is changed, the text file to show, and the font
 * to draw it with, either a TrueType font or an image font. SetTTFProps and SetImageFontProps each
 * fill the actor fields plus their own font fields and fix the font type, so whichever was called
 * last decides which branch generateServicePackage takes. The template has slots for both kinds of
 * font and the unused kind is written empty. spliteServicePackage reads the font type first and
 * then only that kind's fields. GetFontDesc gives a one-line text summary of the current font.
 */
using System;
using System.Windows.Forms;
using System.Security;
using System.Xml;

using SyleTec.MiveNor.ServiceList;
using MiveNor;
using Common.Net;

namespace SyleTec.MiveNor.MCEventService.MCAction
{
    /// <summary>
    /// 【MCEventAction】 文字改变动作。
    /// </summary>
    public class MCSetTextAction : MCEventServiceAction
    {
        // ChangedActor
        private string m_strChangedActorName = "null"; // 被改变的文字演员名字
        private int m_iChangedActorId = 0; // 被改变的文字演员Id
        /// <summary>
        /// The constructor sets this to NORMALEDIT_ACTOR, and only spliteServicePackage changes it.
        /// </summary>
        private enumActorType m_enumChangedActorType; // 改变后获得的文字演员的类型(文字演员为NORMALEDIT_ACTOR)
        private int m_iChangedCloneIndex; // 文字演员克隆体索引

        // CreatedFont
        private string m_strTextFilePath = "null"; // 文本文件路径
        /// <summary>
        /// Chooses the branch in generateServicePackage, spliteServicePackage and GetFontDesc.
        /// </summary>
        private enumFontType m_enumCreatedFontType; // 创建的字体类型
        // TrueTypeFont
        private string m_strFilePath = "null"; // 字体文件路径
        private int m_iFontSize; // 字体大小
        private int m_iRed; // 红色分量
        private int m_iGreen; // 绿色分量
        private int m_iBlue; // 蓝色分量
        private enumFontStyle m_enumFontStyle; // 字体样式
        /// <summary>
        /// GetFontDesc treats this as a flag: any non-zero value adds the smoothing marker.
        /// </summary>
        private int m_iFontSmooth; // 字体平滑
        // ImageFotn
        private string m_strStartChar = "null"; // 起始字符Ascii
        private int m_iCharNum; // 字符总数

        private string m_strPlayMode = "null"; // 播放控制


        #region 属性封装
        /** 返回文本文件路径 */
        public string TextFilePath
        {
            get { return m_strTextFilePath; }
        }

        /** 
         * 设置TrueTypeFont属性。
         */
        public void SetTTFProps(int _iChangedActorId, string _strChangedActorName,
            int _iChangedCloneIndex,
            string _strTextFilePath,
            string _strFilePath, int _iFontSize, int _iRed, int _iGreen, int _iBlue,
            enumFontStyle _enumFontStyle, int _iFontSmooth)
        {
            m_iChangedActorId = _iChangedActorId;
            m_strChangedActorName = _strChangedActorName;
            m_iChangedCloneIndex = _iChangedCloneIndex;

            m_strFilePath = _strFilePath;
            m_iFontSize = _iFontSize;
            m_iRed = _iRed;
            m_iGreen = _iGreen;
            m_iBlue = _iBlue;
            m_iFontSmooth = _iFontSmooth;
            m_enumFontStyle = _enumFontStyle;

            //字体类型写死了
            m_enumCreatedFontType = enumFontType.TRUETYPE_FONT;

            m_strTextFilePath = _strTextFilePath;
        }

        /** 
         * 设置ImageFont属性。
         */
        public void SetImageFontProps(int _iChangedActorId, string _strChangedActorName,
            int _iChangedCloneIndex,
            string _strTextFilePath,
            string _strFilePath, string _strStartChar, int _iCharNum)
        {
            m_iChangedActorId = _iChangedActorId;
            m_strChangedActorName = _strChangedActorName;
            m_iChangedCloneIndex = _iChangedCloneIndex;

            m_strFilePath = _strFilePath;
            m_strStartChar = _strStartChar;
            m_iCharNum = _iCharNum;
            m_strTextFilePath = _strTextFilePath;
            m_enumCreatedFontType = enumFontType.IMAGE_FONT;
        }
        #endregion

        /**
         * 构造函数。
         */
        public MCSetTextAction()
        {
            StrActionName = "SetTextAction";
            m_enumActionType = enumEventAction.SET_TEXT;
            // A new action targets clone index 0 until a setter or parsing changes it.
            m_iChangedCloneIndex = 0;
            m_enumChangedActorType = enumActorType.NORMALEDIT_ACTOR;

            MCEventActionManager.getInstance().addMCEventAction( this );

            // Slots {5} and {6} are shared by both kinds of font, {7} to {12} are used only by
            // TrueType fonts, and {13} and {14} only by image fonts.
            m_strActionFormat = @"
            <!--Action Paras-->
            <ACTION_PARAS>
	            <ACTOR_TYPE>{0}</ACTOR_TYPE>
	            <ACTOR_ID>{1}</ACTOR_ID>
	            <ACTOR_NAME>{2}</ACTOR_NAME>
	            <ACTOR_CLONEINDEX>{3}</ACTOR_CLONEINDEX>
            	
            	
	            <ACTORTEXT_FILEPATH>{4}</ACTORTEXT_FILEPATH>
	            <FONT>
		            <CREATEDFONT_TYPE>{5}</CREATEDFONT_TYPE>
		            <FONTFILE_PATH>{6}</FONTFILE_PATH>
            		
		            <FONT_SIZE>{7}</FONT_SIZE>
		            <FONT_COLOR>
			            <RED>{8}</RED>
			            <GREEN>{9}</GREEN>
			            <BLUE>{10}</BLUE>
		            </FONT_COLOR>
		            <FONT_STYLE>{11}</FONT_STYLE>
		            <FONT_SMOOTH>{12}</FONT_SMOOTH>
            		
		            <START_CHAR>{13}</START_CHAR>
		            <CHAR_NUMBER>{14}</CHAR_NUMBER>
	            </FONT>
            </ACTION_PARAS>
            ";
        }
        /**
         * 生成动作业务包的virtual方法。
         */
        public override string generateServicePackage()
        {
            // For a font type other than these two, neither branch runs and the method returns the
            // m_strActionService value left from before.
            if (m_enumCreatedFontType == enumFontType.IMAGE_FONT)
            {
                // string.Format renders the null arguments as empty text, so FONT_SIZE through
                // FONT_SMOOTH come out as empty elements.
                m_strActionService = string.Format(m_strActionFormat,
                (int)m_enumChangedActorType, m_iChangedActorId, SecurityElement.Escape(m_strChangedActorName),
                    m_iChangedCloneIndex,
                    SecurityElement.Escape(m_strTextFilePath),
                    (int)m_enumCreatedFontType, SecurityElement.Escape(m_strFilePath),
                    null, null, null, null,
                    null, null,
                    SecurityElement.Escape(m_strStartChar), m_iCharNum);
            }
            else if (m_enumCreatedFontType == enumFontType.TRUETYPE_FONT)
            {
                // Example: size 12, color 255,0,0, style 1 and smoothing 1 give FONT_SIZE 12, RED
                // 255, GREEN 0, BLUE 0, FONT_STYLE 1 and FONT_SMOOTH 1, with START_CHAR and
                // CHAR_NUMBER empty.
                m_strActionService = string.Format(m_strActionFormat,
                (int)m_enumChangedActorType, m_iChangedActorId, SecurityElement.Escape(m_strChangedActorName),
                    m_iChangedCloneIndex,
                    SecurityElement.Escape(m_strTextFilePath),
                   (int)m_enumCreatedFontType, SecurityElement.Escape(m_strFilePath),
                    m_iFontSize, m_iRed, m_iGreen, m_iBlue,
                    (int)m_enumFontStyle, m_iFontSmooth,
                    null, null);
            }

            return m_strActionService;
        }

        /**
         * 分隔动作业务包的virtual方法。
         */
        public override int spliteServicePackage(XmlNode _actionParasNode)
        {
            string strServicePrefix = "ACTION_PARAS/";
            // The actor, text file and FONT fields are read back; the font fields read are those
            // its font type writes.
            m_enumChangedActorType = (enumActorType)int.Parse(_actionParasNode.SelectSingleNode(strServicePrefix + "ACTOR_TYPE").InnerText);
            m_iChangedActorId = int.Parse(_actionParasNode.SelectSingleNode(strServicePrefix + "ACTOR_ID").InnerText);
            // Names and paths here are taken as they are, without TrimEnd.
            m_strChangedActorName = _actionParasNode.SelectSingleNode(strServicePrefix + "ACTOR_NAME").InnerText;
            m_iChangedCloneIndex = int.Parse(_actionParasNode.SelectSingleNode(strServicePrefix + "ACTOR_CLONEINDEX").InnerText);
            m_strTextFilePath = _actionParasNode.SelectSingleNode(strServicePrefix + "ACTORTEXT_FILEPATH").InnerText;
            // The font type must be read before the branch below. An integer that maps to neither
            // font type leaves every font-specific field unchanged.
            m_enumCreatedFontType = (enumFontType)int.Parse(_actionParasNode.SelectSingleNode(strServicePrefix + "FONT/CREATEDFONT_TYPE").InnerText);
            m_strFilePath = _actionParasNode.SelectSingleNode(strServicePrefix + "FONT/FONTFILE_PATH").InnerText;
            if (m_enumCreatedFontType == enumFontType.IMAGE_FONT)
            {
                m_strStartChar = _actionParasNode.SelectSingleNode(strServicePrefix + "FONT/START_CHAR").InnerText;
                m_iCharNum = int.Parse(_actionParasNode.SelectSingleNode(strServicePrefix + "FONT/CHAR_NUMBER").InnerText);
            }
            else if (m_enumCreatedFontType == enumFontType.TRUETYPE_FONT)
            {
                m_iFontSize = int.Parse(_actionParasNode.SelectSingleNode(strServicePrefix + "FONT/FONT_SIZE").InnerText);
                m_iRed = int.Parse(_actionParasNode.SelectSingleNode(strServicePrefix + "FONT/FONT_COLOR/RED").InnerText);
                m_iGreen = int.Parse(_actionParasNode.SelectSingleNode(strServicePrefix + "FONT/FONT_COLOR/GREEN").InnerText);
                m_iBlue = int.Parse(_actionParasNode.SelectSingleNode(strServicePrefix + "FONT/FONT_COLOR/BLUE").InnerText);
                m_enumFontStyle = (enumFontStyle)int.Parse(_actionParasNode.SelectSingleNode(strServicePrefix + "FONT/FONT_STYLE").InnerText);
                m_iFontSmooth = int.Parse(_actionParasNode.SelectSingleNode(strServicePrefix + "FONT/FONT_SMOOTH").InnerText);
            }

            return 0;
        }

        /// <summary>
        /// Example: a TrueType font with path f.ttf, size 12, style 1, color 255,0,0 and smoothing
        /// on gives "f.ttf,12号,style1,R255,G0,B0,平滑"; any other font type gives just its file path.
        /// </summary>
        public string GetFontDesc()
        {
            string strRet;
            if (m_enumCreatedFontType == enumFontType.TRUETYPE_FONT)
            {
                strRet = String.Format("{0},{1}号,style{2},R{3},G{4},B{5}", m_strFilePath,m_iFontSize,(int)m_enumFontStyle,m_iRed,m_iGreen,m_iBlue);
                if (m_iFontSmooth != 0)
                {
                    strRet += ",平滑";
                }
            }
            else
            {
                strRet = m_strFilePath;
            }
            return strRet;
        }


    }

}
