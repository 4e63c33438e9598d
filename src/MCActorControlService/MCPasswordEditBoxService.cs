/*
 * Keeps one password edit box's settings in fields and exchanges them with a server as XML: id,
 * name, clone index, size, font, cursor colour and file path. Each public call (Add, Delete,
 * Update, Get) writes its arguments into the fields and sets the inherited m_strServiceState.
 * generateServicePackage then formats every field into one request, which goes out synchronously
 * through the ServiceNetRequester singleton, and spliteServicePackage overwrites every field from
 * the reply. After a call the fields hold the server's answer, readable through FontDesc,
 * CursorDesc and StrFilePath. Anything a call does not set is sent with whatever the previous call
 * left.
 */
using System;
using System.Xml;
using Common.Net;
using MiveNor.MCService;
using System.Windows.Forms;
using System.Security;
using SyleTec.MiveNor.ServiceList;

namespace SyleTec.MiveNor.MCActorControlService
{
    public class MCPasswordEditBoxService : MCService
    {
        private int m_iControlId = 0;
        /// <summary>
        /// The literal text "NULL" is what goes into ACTOR_NAME when no name has been given; Clear
        /// resets to it too.
        /// </summary>
        private string m_strControlName = "NULL";
        private int m_iCloneIndex = 0;
        private int m_iWidth = 0;
        private int m_iHeight = 0;
        /// <summary>
        /// Must be non-null whenever a request is built, because generateServicePackage reads its
        /// members directly. The constructor and Clear ensure this, but passing null to Add, Update
        /// or the setter does not.
        /// </summary>
        private MCFontDesc m_fontDesc;
        private MCCCursorDesc m_cursorDesc;
        /// <summary>
        /// Null and empty paths are both replaced by "NULL" just before a request is formatted.
        /// </summary>
        private string m_strFilePath = "NULL";

        public MCFontDesc FontDesc
        {
            get { return m_fontDesc; }
            set { m_fontDesc = value; }
        }
        public MCCCursorDesc CursorDesc
        {
            get { return m_cursorDesc; }
            set { m_cursorDesc = value; }
        }
        /// <summary>
        /// The setter accepts null or "", and the next request turns either one into "NULL".
        /// </summary>
        public string StrFilePath
        {
            get { return m_strFilePath; }
            set { m_strFilePath = value; }
        }
        /// <summary>
        /// Creates new font and cursor objects instead of zeroing the current ones, so objects a
        /// caller handed to Add or Update earlier keep their values. Afterwards the numbers are 0,
        /// the strings are "NULL", and the cursor colour comes from FromArgb(0, 0, 0).
        /// </summary>
        private void Clear()
        {
            m_fontDesc = new MCFontDesc();
            m_iControlId = 0;
            m_strControlName = "NULL";
            m_iCloneIndex = 0;
            m_iWidth = 0;
            m_iHeight = 0;
            m_fontDesc.m_enumFontStyle = 0;
            m_fontDesc.m_iBlue = 0;
            m_fontDesc.m_iGreen = 0;
            m_fontDesc.m_iRed = 0;
            m_fontDesc.m_iFontSize = 0;
            m_fontDesc.m_iFontSmooth = 0;
            m_fontDesc.m_strFontName = "NULL";
            m_cursorDesc = new MCCCursorDesc(System.Drawing.Color.FromArgb(0, 0, 0));
            m_strFilePath = "NULL";
        }

        public MCPasswordEditBoxService()
        {
            m_strServiceType = "MCActorControlService";
            m_strServiceName = "PasswordEditBoxService";
            m_enumServiceName = enumService.PASSWORD_EDITBOX;
            // Registers this instance with the MCServiceManager singleton as soon as it is
            // constructed.
            MCServiceManager.getInstance().addMCService(this);
            m_strServiceFormat =
            "\r\n"
            + "\t\t\t<SERVICE>\r\n"
            + "\t\t\t  <SERVICE_TYPE>{0}</SERVICE_TYPE>\r\n"
            + "\t\t\t  <SERVICE_NAME>{1}</SERVICE_NAME>\r\n"
            + "\t\t\t  <SERVICE_STATE>{2}</SERVICE_STATE>\r\n"
            + "\t\t\t  <SERVICE_PARAS>\r\n"
            + "\t            <ACTOR_ID>{3}</ACTOR_ID>\r\n"
            + "\t            <ACTOR_NAME>{4}</ACTOR_NAME>\r\n"
            + "\t            <ACTOR_CLONEINDEX>{5}</ACTOR_CLONEINDEX>\r\n"
            + "\t\t\t  \t<WIDTH>{6}</WIDTH>\r\n"
            + "\t\t\t\t<HEIGHT>{7}</HEIGHT>\r\n"
            + "\r\n"
			+ "\t\t\t\t<FONT>\r\n"
            + "\t\t            <FONT_NAME>{8}</FONT_NAME>\r\n"
	    		+ "\t    \t\t\t\r\n"
            + "\t\t            <FONT_SIZE>{9}</FONT_SIZE>\r\n"
            + "\t\t            <FONT_COLOR>\r\n"
            + "\t\t\t            <RED>{10}</RED>\r\n"
            + "\t\t\t            <GREEN>{11}</GREEN>\r\n"
            + "\t\t\t            <BLUE>{12}</BLUE>\r\n"
            + "\t\t            </FONT_COLOR>\r\n"
            + "\t\t            <FONT_STYLE>{13}</FONT_STYLE>\r\n"
            + "\t\t            <FONT_SMOOTH>{14}</FONT_SMOOTH>\r\n"
	    		+ "\t    \t\t\t\r\n"
			+ "\t            </FONT>\r\n"
			+ "\t            <CURSOR>\r\n"
			+ "\t            \t<COLOR>\r\n"
			+ "\t\t\t            <RED>{15}</RED>\r\n"
            + "\t\t\t            <GREEN>{16}</GREEN>\r\n"
            + "\t\t\t            <BLUE>{17}</BLUE>\r\n"
			+ "\t\t\t\t\t</COLOR>\r\n"
			+ "\t            </CURSOR>\r\n"
			+ "\t\t\t\t<FILE_PATH>{18}</FILE_PATH>\r\n"
			+ "\t\t\t\t\r\n"
			+ "\t\t\t  </SERVICE_PARAS>\r\n"
			+ "\t\t\t</SERVICE>\r\n"
            + "            ";
            // Runs last, so that even the first request from a fresh instance has non-null font
            // and cursor objects to read from.
            Clear();
        }

        protected override string generateServicePackage()
        {
            // Maps both null and "" to "NULL", so FILE_PATH is never sent empty. For example,
            // Get(1, "pwd", 0, "") sends <FILE_PATH>NULL</FILE_PATH> and leaves m_strFilePath as
            // "NULL" until the reply is parsed.
            if (this.m_strFilePath == null)
            {
                m_strFilePath = "NULL";
            }
            else if (m_strFilePath.Equals(""))
            {
                m_strFilePath = "NULL";
            }
                //creat the package send to server
            m_strService = String.Format(m_strServiceFormat,
                    m_strServiceType,
                    m_strServiceName,
                    m_strServiceState,
                    m_iControlId,
                    SecurityElement.Escape(m_strControlName),
                    m_iCloneIndex,
                    m_iWidth,
                    m_iHeight,
                    SecurityElement.Escape(m_fontDesc.m_strFontName),
                    m_fontDesc.m_iFontSize,
                    m_fontDesc.m_iRed,
                    m_fontDesc.m_iGreen,
                    m_fontDesc.m_iBlue,
                    m_fontDesc.m_enumFontStyle,
                    m_fontDesc.m_iFontSmooth,
                    m_cursorDesc.m_iRed,
                    m_cursorDesc.m_iGreen,
                    m_cursorDesc.m_iBlue,
                    SecurityElement.Escape(m_strFilePath));
            // The three text values pass through SecurityElement.Escape, so characters such as <
            // and & become entities. The integers go in through their default string form at
            // placeholders {3} to {17}.
            return m_strService;
        }

        protected override int spliteServicePackage(string _strXmlStream)
        {
            //splite the package.
            XmlDocument xmlDoc = new XmlDocument();
            // Stops LoadXml from resolving external DTDs or entities referenced in the reply.
            xmlDoc.XmlResolver = null;
            xmlDoc.LoadXml(_strXmlStream);

            // The paths are relative to the document node, so the reply's root element must be
            // SERVICE. A missing node makes SelectSingleNode return null, and the InnerText access
            // then throws. int.Parse throws on text that is not a whole number within Int32 range.
            string strPath = "SERVICE/SERVICE_PARAS/";
            // Fields are overwritten one at a time, so if parsing fails part way through, the
            // earlier fields already hold reply values and the later ones still hold the
            // request's.
            m_iControlId = int.Parse(xmlDoc.SelectSingleNode(strPath + "ACTOR_ID").InnerText);
            m_strControlName = xmlDoc.SelectSingleNode(strPath + "ACTOR_NAME").InnerText;
            m_iCloneIndex = int.Parse(xmlDoc.SelectSingleNode(strPath + "ACTOR_CLONEINDEX").InnerText);
            m_iWidth = int.Parse(xmlDoc.SelectSingleNode(strPath + "WIDTH").InnerText);
            m_iHeight = int.Parse(xmlDoc.SelectSingleNode(strPath + "HEIGHT").InnerText);
            // Writes into new font and cursor objects, so the caller's own instances handed to Add
            // or Update keep their values.
            m_fontDesc = new MCFontDesc();
            m_cursorDesc = new MCCCursorDesc(System.Drawing.Color.FromArgb(0, 0, 0));
            // InnerText returns the decoded text, so a name escaped on the way out, such as
            // a&lt;b, comes back as a<b.
            m_fontDesc.m_strFontName = xmlDoc.SelectSingleNode(strPath + "FONT/FONT_NAME").InnerText;
            m_fontDesc.m_iFontSize = int.Parse(xmlDoc.SelectSingleNode(strPath + "FONT/FONT_SIZE").InnerText);
            m_fontDesc.m_iRed = int.Parse(xmlDoc.SelectSingleNode(strPath + "FONT/FONT_COLOR/RED").InnerText);
            m_fontDesc.m_iGreen = int.Parse(xmlDoc.SelectSingleNode(strPath + "FONT/FONT_COLOR/GREEN").InnerText);
            m_fontDesc.m_iBlue = int.Parse(xmlDoc.SelectSingleNode(strPath + "FONT/FONT_COLOR/BLUE").InnerText);
            m_fontDesc.m_enumFontStyle = int.Parse(xmlDoc.SelectSingleNode(strPath + "FONT/FONT_STYLE").InnerText);
            m_fontDesc.m_iFontSmooth = int.Parse(xmlDoc.SelectSingleNode(strPath + "FONT/FONT_SMOOTH").InnerText);
            m_cursorDesc.m_iRed = int.Parse(xmlDoc.SelectSingleNode(strPath + "CURSOR/COLOR/RED").InnerText);
            m_cursorDesc.m_iGreen = int.Parse(xmlDoc.SelectSingleNode(strPath + "CURSOR/COLOR/GREEN").InnerText);
            m_cursorDesc.m_iBlue = int.Parse(xmlDoc.SelectSingleNode(strPath + "CURSOR/COLOR/BLUE").InnerText);
            // Whatever path the server returns, including the literal "NULL", becomes the new
            // StrFilePath value.
            m_strFilePath = xmlDoc.SelectSingleNode(strPath + "FILE_PATH").InnerText;


            return 1;
        }

        /// <summary>
        /// Returns 0 once the reply has been parsed. Failures show up only as exceptions from
        /// sending or parsing.
        /// </summary>
        public int Add(int _iEditId, string _strEditName, int _iCloneIndex, int _iWidth, int _iHeight,
							MCFontDesc _fontDesc, MCCCursorDesc _cursorDesc, string _strFilePath)
        {
            m_iControlId = _iEditId;
            m_strControlName = _strEditName;
            m_iCloneIndex = _iCloneIndex;

            m_iWidth = _iWidth;
            m_iHeight = _iHeight;
            // Stores the caller's objects by reference until the reply parsed afterwards replaces
            // them with new ones.
            m_fontDesc = _fontDesc;
            m_cursorDesc = _cursorDesc;
            m_strFilePath = _strFilePath;

            // SERVICE_STATE is read from this field, so it has to be set before
            // generateServicePackage is called.
            this.m_strServiceState = "ADD";
            string strServicePackage = generateServicePackage();
            string strResult_xmlStream = ServiceNetRequester.getInstance().sendRequest(strServicePackage);
            // Replaces every field, including the font and cursor just stored, with the values
            // from the server's reply.
            spliteServicePackage(strResult_xmlStream);
            return 0;
        }

        public int Delete(int _iEditId, string _strEditName, int _iCloneIndex)
        {
            // Clears first, so the DELETE request carries zero size, a "NULL" font name and path,
            // and a black cursor, rather than whatever the previous call left behind.
            Clear();
            m_iControlId = _iEditId;
            m_strControlName = _strEditName;
            m_iCloneIndex = _iCloneIndex;

            this.m_strServiceState = "DELETE";
            string strServicePackage = generateServicePackage();
            string strResult_xmlStream = ServiceNetRequester.getInstance().sendRequest(strServicePackage);
            spliteServicePackage(strResult_xmlStream);
            return 1;
        }

        public int Update(int _iEditId, string _strEditName, int _iCloneIndex, int _iWidth, int _iHeight,
							MCFontDesc _fontDesc, MCCCursorDesc _cursorDesc, string _strFilePath)
        {
			m_iControlId = _iEditId;
            m_strControlName = _strEditName;
			m_iCloneIndex = _iCloneIndex;

			m_iWidth = _iWidth;
			m_iHeight = _iHeight;
			// Stores the caller's objects by reference; a null here makes generateServicePackage
			// throw when it reads their members.
			m_fontDesc = _fontDesc;
			m_cursorDesc = _cursorDesc;
            m_strFilePath = _strFilePath;

            this.m_strServiceState = "UPDATE";
            string strServicePackage = generateServicePackage();
            string strResult_xmlStream = ServiceNetRequester.getInstance().sendRequest(strServicePackage);
            spliteServicePackage(strResult_xmlStream);
            return 1;
        }

        /// <summary>
        /// Does not reset size, font or cursor, so the request repeats the values from the last
        /// reply or from Clear. Only the identity and the file path come from the arguments.
        /// </summary>
        public int Get(int _iEditId, string _strEditName, int _iCloneIndex, string _strFilePath)
        {
            m_iControlId = _iEditId;
            m_strControlName = _strEditName;
			m_iCloneIndex = _iCloneIndex;
            m_strFilePath = _strFilePath;

            // The GET state goes out with the same full format as the other calls, and the reply
            // then fills the fields that the caller reads back through the properties.
            this.m_strServiceState = "GET";
            string strServicePackage = generateServicePackage();
            string strResult_xmlStream = ServiceNetRequester.getInstance().sendRequest(strServicePackage);
            spliteServicePackage(strResult_xmlStream);
            return 1;
        }
    }
}
