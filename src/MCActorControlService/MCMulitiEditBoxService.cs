/*
 * Adds, deletes, updates or fetches a multi-line edit box on the server, with its size, font,
 * colours and file path. Each public operation stores its arguments, sets SERVICE_STATE to ADD,
 * DELETE, UPDATE or GET, builds the request from every field and sends it. The reply is then
 * parsed back into those same fields, so after any call the properties show what the server
 * returned. Clear resets the fields to zeros, "NULL" text and black. The constructor and Delete
 * call Clear, while Get keeps the size, font and cursor left by the previous call.
 */
using System;
using System.Xml;
using System.Drawing;
using System.Security;

using Common.Net;

using MiveNor.MCService;
using SyleTec.MiveNor.ServiceList;


namespace SyleTec.MiveNor.MCActorControlService
{
    public class MCMulitiEditBoxService : MCService
    {
        private int m_iControlId;
        /// <summary>
        /// "NULL" is the text sent when no name has been set.
        /// </summary>
        private string m_strControlName = "NULL";
        private int m_iCloneIndex;
        private int m_iWidth;
        private int m_iHeight;

        /// <summary>
        /// Holds the caller's font object from Add or Update until the reply is parsed, which
        /// replaces it with a new object.
        /// </summary>
        private MCFontDesc m_fontDesc;
        private MCCCursorDesc m_cursorDesc;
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

        public string StrFilePath
        {
            get { return m_strFilePath; }
            set { m_strFilePath = value; }
        }

        /// <summary>
        /// Creates new font and cursor objects, so objects a caller passed in earlier are not
        /// altered by the reset. Ids and sizes go to 0, and the name, font name and path go to
        /// "NULL".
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
            // The cursor descriptor is built from black, ARGB components 0, 0, 0.
            m_cursorDesc = new MCCCursorDesc(Color.FromArgb(0, 0, 0));
            m_strFilePath = "NULL";


        }

        public MCMulitiEditBoxService()
        {
            m_strServiceType = "MCActorControlService";
            m_strServiceName = "MulitiEditBoxService";
            m_enumServiceName = ServiceList.enumService.MULITI_EDITBOX;
            MCServiceManager.getInstance().addMCService(this);

            // Placeholders run from {0} to {18}. {2} carries the SERVICE_STATE that marks the
            // request as ADD, DELETE, UPDATE or GET.
            m_strServiceFormat = @"
			<SERVICE>
			  <SERVICE_TYPE>{0}</SERVICE_TYPE>
			  <SERVICE_NAME>{1}</SERVICE_NAME>
			  <SERVICE_STATE>{2}</SERVICE_STATE>
			  <SERVICE_PARAS>
	            <ACTOR_ID>{3}</ACTOR_ID>
	            <ACTOR_NAME>{4}</ACTOR_NAME>
	            <ACTOR_CLONEINDEX>{5}</ACTOR_CLONEINDEX>
			  	<WIDTH>{6}</WIDTH>
				<HEIGHT>{7}</HEIGHT>

				<FONT>
		            <FONT_NAME>{8}</FONT_NAME>
	    			
		            <FONT_SIZE>{9}</FONT_SIZE>
		            <FONT_COLOR>
			            <RED>{10}</RED>
			            <GREEN>{11}</GREEN>
			            <BLUE>{12}</BLUE>
		            </FONT_COLOR>
		            <FONT_STYLE>{13}</FONT_STYLE>
		            <FONT_SMOOTH>{14}</FONT_SMOOTH>
	    			
	            </FONT>
	            <CURSOR>
	            	<COLOR>
			            <RED>{15}</RED>
			            <GREEN>{16}</GREEN>
			            <BLUE>{17}</BLUE>
					</COLOR>
	            </CURSOR>
				<FILE_PATH>{18}</FILE_PATH>
				
			  </SERVICE_PARAS>
			</SERVICE>
            ";

            // Clear gives the font and cursor non-null values, which generateServicePackage reads
            // on every request.
            Clear();

        }

        protected override string generateServicePackage()
        {
            // A null or empty path is sent as "NULL". The field itself is changed, so StrFilePath
            // reads "NULL" until the reply replaces it.
            if (m_strFilePath == null)
            {
                m_strFilePath = "NULL";
            }
            else
            {
                if (m_strFilePath.Equals(""))
                {
                    m_strFilePath = "NULL";
                }
            }
            // Only the control name, font name and path are escaped; the other values are numbers.
            // The font and cursor must not be null here, so Add and Update need real objects.
            m_strService = string.Format(m_strServiceFormat, m_strServiceType, m_strServiceName,
                                            m_strServiceState, m_iControlId, SecurityElement.Escape(m_strControlName), m_iCloneIndex,
                                            m_iWidth, m_iHeight, SecurityElement.Escape(m_fontDesc.m_strFontName), m_fontDesc.m_iFontSize,
                                            m_fontDesc.m_iRed, m_fontDesc.m_iGreen, m_fontDesc.m_iBlue, m_fontDesc.m_enumFontStyle,
                                            m_fontDesc.m_iFontSmooth, m_cursorDesc.m_iRed, m_cursorDesc.m_iGreen, m_cursorDesc.m_iBlue,
                                            SecurityElement.Escape(m_strFilePath));



            return m_strService;
        }

        protected override int spliteServicePackage(string _strXmlStream)
        {
            //定义xmlDocument对象
            XmlDocument pDom = new XmlDocument();

            //载入xml字符串
            pDom.LoadXml(_strXmlStream);

            string xmlPath = "SERVICE/SERVICE_PARAS/";

            // Parsing writes into new font and cursor descriptors, so the ones a caller handed to
            // Add or Update keep their values.
            m_fontDesc = new MCFontDesc();
            // Both descriptors are replaced before any element is read, so a throw below leaves
            // zeroed objects rather than the caller's.
            m_cursorDesc = new MCCCursorDesc(Color.FromArgb(0, 0, 0));
            // Every element must be present and each numeric one must parse. Otherwise this throws
            // part-way, with some fields already overwritten.
            m_iControlId = Int32.Parse(pDom.SelectSingleNode(xmlPath + "ACTOR_ID").InnerText);
            m_strControlName = pDom.SelectSingleNode(xmlPath + "ACTOR_NAME").InnerText;
            m_iCloneIndex = Int32.Parse(pDom.SelectSingleNode(xmlPath + "ACTOR_CLONEINDEX").InnerText);
            m_iWidth = Int32.Parse(pDom.SelectSingleNode(xmlPath + "WIDTH").InnerText);
            m_iHeight = Int32.Parse(pDom.SelectSingleNode(xmlPath + "HEIGHT").InnerText);
            m_fontDesc.m_strFontName = pDom.SelectSingleNode(xmlPath + "FONT/FONT_NAME").InnerText;
            m_fontDesc.m_iFontSize = Int32.Parse(pDom.SelectSingleNode(xmlPath + "FONT/FONT_SIZE").InnerText);
            m_fontDesc.m_iRed = Int32.Parse(pDom.SelectSingleNode(xmlPath + "FONT/FONT_COLOR/RED").InnerText);
            m_fontDesc.m_iGreen = Int32.Parse(pDom.SelectSingleNode(xmlPath + "FONT/FONT_COLOR/GREEN").InnerText);
            m_fontDesc.m_iBlue = Int32.Parse(pDom.SelectSingleNode(xmlPath + "FONT/FONT_COLOR/BLUE").InnerText);
            m_fontDesc.m_enumFontStyle = Int32.Parse(pDom.SelectSingleNode(xmlPath + "FONT/FONT_STYLE").InnerText);
            m_fontDesc.m_iFontSmooth = Int32.Parse(pDom.SelectSingleNode(xmlPath + "FONT/FONT_SMOOTH").InnerText);
            m_cursorDesc.m_iRed = Int32.Parse(pDom.SelectSingleNode(xmlPath + "CURSOR/COLOR/RED").InnerText);
            m_cursorDesc.m_iGreen = Int32.Parse(pDom.SelectSingleNode(xmlPath + "CURSOR/COLOR/GREEN").InnerText);
            m_cursorDesc.m_iBlue = Int32.Parse(pDom.SelectSingleNode(xmlPath + "CURSOR/COLOR/BLUE").InnerText);
            // The returned path is stored as it is. An empty FILE_PATH only becomes "NULL" when
            // the next request is built.
            m_strFilePath = pDom.SelectSingleNode(xmlPath + "FILE_PATH").InnerText;


            return 1;
        }

        /// <summary>
        /// Returns 0 after the reply is parsed, where Delete, Update and Get return 1. The return
        /// value does not reflect the reply's content.
        /// </summary>
        public int Add(int _iEditId, string _strEditName, int _iCloneIndex, int _iWidth, int _iHeight, MCFontDesc _fontDesc,
                        MCCCursorDesc _cursorDesc, string _strFilePath)
        {
            m_iControlId = _iEditId;
            m_strControlName = _strEditName;
            m_iCloneIndex = _iCloneIndex;
            m_iWidth = _iWidth;
            m_iHeight = _iHeight;
            // The caller's font and cursor are sent in this request, and then FontDesc and
            // CursorDesc become new objects holding the server's values.
            m_fontDesc = _fontDesc;
            m_cursorDesc = _cursorDesc;
            m_strFilePath = _strFilePath;
            m_strServiceState = "ADD";

            string sP = generateServicePackage();
            string strReceive = ServiceNetRequester.getInstance().sendRequest(sP);
            spliteServicePackage(strReceive);

            return 0;
        }

        public int Delete(int _iEditId, string _strEditName, int _iCloneIndex)
        {
            // Clearing first means the DELETE request carries zero size, the default font, black
            // cursor and a "NULL" path alongside the id, name and clone index.
            Clear();
            m_iControlId = _iEditId;
            m_strControlName = _strEditName;
            m_iCloneIndex = _iCloneIndex;
            m_strServiceState = "DELETE";

            string sP = generateServicePackage();
            string strReceive = ServiceNetRequester.getInstance().sendRequest(sP);
            spliteServicePackage(strReceive);

            return 1;
        }

        public int Update(int _iEditId, string _strEditName, int _iCloneIndex, int _iWidth, int _iHeight, MCFontDesc _fontDesc,
                        MCCCursorDesc _cursorDesc, string _strFilePath)
        {
            m_iControlId = _iEditId;
            m_strControlName = _strEditName;
            m_iCloneIndex = _iCloneIndex;
            m_iWidth = _iWidth;
            m_iHeight = _iHeight;
            // As in Add, these caller objects are replaced by new ones once the UPDATE reply is
            // parsed.
            m_fontDesc = _fontDesc;
            m_cursorDesc = _cursorDesc;
            m_strFilePath = _strFilePath;
            m_strServiceState = "UPDATE";

            string sP = generateServicePackage();
            string strReceive = ServiceNetRequester.getInstance().sendRequest(sP);
            spliteServicePackage(strReceive);

            return 1;
        }

        public int Get(int _iEditId, string _strEditName, int _iCloneIndex, string _strFilePath)
        {
            // Get does not clear, so the size, font and cursor from the previous call go out with
            // the GET request. The reply then replaces all of them.
            m_iControlId = _iEditId;
            m_strControlName = _strEditName;
            m_iCloneIndex = _iCloneIndex;
            m_strFilePath = _strFilePath;
            m_strServiceState = "GET";

            string sP = generateServicePackage();
            string strReceive = ServiceNetRequester.getInstance().sendRequest(sP);
            spliteServicePackage(strReceive);

            return 1;
        }
    }
}
