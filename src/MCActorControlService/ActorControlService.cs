/*
 * Fetches actor data from a remote service over an XML request-and-reply exchange: one class reads
 * a single actor's properties, one reads the list of script action descriptions, and one reads the
 * animation names of every actor. Each class builds its request by filling numbered slots in an
 * XML template with string.Format, sends it through the ServiceNetRequester singleton, and parses
 * the reply string with XmlDocument into its own fields. Callers use execute, which runs
 * generateServicePackage, then sendRequest, then spliteServicePackage in that order; the parse
 * step writes the state that execute returns or that the properties expose afterwards. Every
 * constructor registers its new instance with the MCServiceManager singleton.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using MiveNor.MCService;
using Common.Net;
using System.Xml;
using System.Security;

using SyleTec.MiveNor.ServiceList;
using SyleTec.MiveNor;
using SyleTec.MiveNor.MiveNorConfigService.Response;
using SyleTec.MiveNor.MCListService;

namespace SyleTec.MiveNor.MCActorControlService
{
    /// <summary>
    /// Holds one actor's properties as fields behind get/set properties, and fills most of them
    /// from the reply to a GetActorProps request. Fields the reply does not mention, or mentions
    /// with empty text, keep whatever they held before, so an instance reused for a second actor
    /// can still show values from the first.
    /// </summary>
    [Serializable]
    public class MCGetActorPropsService : MCService 
    {
        /// <summary>
        /// Sent as ACTOR_TYPE in the request but never written by spliteServicePackage, so it must
        /// be set through IActorType before execute is called.
        /// </summary>
        int m_iActorType;
        int m_iActorId;
        string m_strActorName;
        int m_iStartCreated;
        int m_iReciveOutOfVision;
        int m_iCloneIndex;
        int m_iAnimShow;
        int m_iAnimId;
        string m_strAnimName;
        /// <summary>
        /// m_iFileType, m_strFileName, m_strFilePath, the frame, auto-trans, font, colour,
        /// clone-type and tile-type fields, and m_iAnimId above, are never written by the parse in
        /// this class; they hold only what a caller assigns.
        /// </summary>
        int m_iFileType;
        string m_strFileName;
        string m_strFilePath;
        int m_iHFrame;
        int m_iVFrame;
        int m_iFrameRate;
        int m_iAutoTrans;
        string m_strTextFilePath;
        string m_strFontName;
        string m_strFontPath;
        int m_iColorRed;
        int m_iColorGreen;
        int m_iColorBlue;
        int m_iCloneType;
        int m_iTileType;
        int m_iLocalX;
        int m_iLocalY;
        int m_iLocalWidth;
        int m_iLocalHeight;
        int m_iLocked;
        float m_fTransRate;
        float m_fDepth;
        string m_strParentName;
        int m_iParentIndex;
        string m_strPathName;
        enumFillType m_enumFillType;
        string m_strEventInheriFrom;
        string m_strResult;

        /// <summary>
        /// Sets the service type and name that fill slots {0} and {1} of the template, registers
        /// the instance, and stores the template that generateServicePackage formats.
        /// </summary>
        public MCGetActorPropsService()
        {
            m_strServiceType = "MCActorControlService";
            m_strServiceName = "GetActorProps";
             
            m_enumServiceName = enumService.GET_ACTORPROPS;

            // Registration happens once for each constructed instance, so code that creates a new
            // service object for every call adds a new registration each time.
            MCServiceManager.getInstance().addMCService(this);


            // Only slots {0} to {5} are filled: type, name, actor type, id, name and clone index.
            // Every other element goes out with the literal text null. Because string.Format
            // parses this text, any brace added to the template must be written doubled as {{ or
            // }}, or formatting throws FormatException.
            m_strServiceFormat = @"
            <SERVICE>
	            <SERVICE_TYPE>{0}</SERVICE_TYPE>
	            <SERVICE_NAME>{1}</SERVICE_NAME>
            	
	            <SERVICE_PARAS>
		            <ACTOR_PROPS>
			            <BASE_PROPS>
                            <ACTOR_TYPE>{2}</ACTOR_TYPE>
				            <ACTOR_ID>{3}</ACTOR_ID>
				            <ACTOR_NAME>{4}</ACTOR_NAME>
				            <ACTOR_CLONEINDEX>{5}</ACTOR_CLONEINDEX>
				            <ACTOR_RECIVEOUTOFVISION>null</ACTOR_RECIVEOUTOFVISION>
				            <ACTOR_STARTCREATED>null</ACTOR_STARTCREATED>
			            </BASE_PROPS>
            			
			            <ANIMATION_PROPS>
				            <SHOW>null</SHOW>
				            <ANIMATIONNAME_LIST>
						            <NAME>null</NAME>
				            </ANIMATIONNAME_LIST>
				            <ANIMATION_NAME>null</ANIMATION_NAME>
			            </ANIMATION_PROPS>
            			
			            <TEXT_PROPS>
				            <TEXT_FILEPATH>null</TEXT_FILEPATH>
			            </TEXT_PROPS>
            			
			            <POSITION_PROPS>
				            <LOCAL_X>null</LOCAL_X>
				            <LOCAL_Y>null</LOCAL_Y>
				            <LOCAL_WIDTH>null</LOCAL_WIDTH>
				            <LOCAL_HEIGHT>null</LOCAL_HEIGHT>
				            <LOCKED>null</LOCKED>
				            <TRANS_RATE>null</TRANS_RATE>
				            <DEPTH>null</DEPTH>
                            <ENABLEBOX2D>null</ENABLEBOX2D>
                            <STATICBODY>null</STATICBODY>
                            <CIRCLEBODY>null</CIRCLEBODY>
                            <DENSITY>null</DENSITY>
                            <FRICTION>null</FRICTION>
                            <RESTITUTION>null</RESTITUTION>
                            <LINEARDAMPING>null</LINEARDAMPING>
                            <ANGULARDAMPING>null</ANGULARDAMPING>
                            <XVELOCITY>null</XVELOCITY>
                            <YVELOCITY>null</YVELOCITY>
                            <SCALEX>null</SCALEX>
                            <SCALEY>null</SCALEY>
                            <ANGLE>null</ANGLE>
                            <HSV_H>null</HSV_H>
                            <HSV_S>null</HSV_S>
                            <HSV_V>null</HSV_V>
				            <PARENTNAME_LIST>
					            <NAME>null</NAME>
				            </PARENTNAME_LIST>
				            <PARENT_NAME>null</PARENT_NAME>
				            <PARENT_INDEX>null</PARENT_INDEX>
            				
            				
				            <PATHNAME_LIST>
					            <NAME>null</NAME>
				            </PATHNAME_LIST>
				            <PATH_NAME>null</PATH_NAME>
            				
				            <FILL_TYPE>null</FILL_TYPE>
            				
				            <EVENTINHERITFROM_LIST>
						            <NAME>null</NAME>
				            </EVENTINHERITFROM_LIST>
				            <INHERI_FROM>null</INHERI_FROM>
            				
				            <EVENTACTION_LIST>
					            <NAME>null</NAME>
				            </EVENTACTION_LIST>
			            </POSITION_PROPS>
            			
	 	            </ACTOR_PROPS>
	            </SERVICE_PARAS>
            	
	            <RESULT>null</RESULT>	
            </SERVICE>
            ";


        }

        #region 属性
        /// <summary>
        /// A caller sets this before execute, because execute overwrites the id, name and clone
        /// index but leaves the actor type as it is.
        /// </summary>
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

        public int IStartCreated
        {
            get { return m_iStartCreated; }
            set { m_iStartCreated = value; }
        } 

        public int IReciveOutOfVision
        {
            get { return m_iReciveOutOfVision; }
            set { m_iReciveOutOfVision = value; }
        }

        public int ICloneIndex
        {
            get { return m_iCloneIndex; }
            set { m_iCloneIndex = value; }
        }

        public int IAnimShow
        {
            get { return m_iAnimShow; }
            set { m_iAnimShow = value; }
        }

        public int IAnimId
        {
            get { return m_iAnimId; }
            set { m_iAnimId = value; }
        }

        public string StrAnimName
        {
            get { return m_strAnimName; }
            set { m_strAnimName = value; }
        }

        public int IFileType
        {
            get { return m_iFileType; }
            set { m_iFileType = value; }
        }

        public string StrFileName
        {
            get { return m_strFileName; }
            set { m_strFileName = value; }
        }

        public string StrFilePath
        {
            get { return m_strFilePath; }
            set { m_strFilePath = value; }
        }

        public int IHFrame
        {
            get { return m_iHFrame; }
            set { m_iHFrame = value; }
        }

        public int IVFrame
        {
            get { return m_iVFrame; }
            set { m_iVFrame = value; }
        }

        public int IFrameRate
        {
            get { return m_iFrameRate; }
            set { m_iFrameRate = value; }
        }

        public int IAutoTrans
        {
            get { return m_iAutoTrans; }
            set { m_iAutoTrans = value; }
        }

        /// <summary>
        /// Each successful parse assigns a new list here. A list obtained from LsAnimName before a
        /// later execute therefore keeps the older names and does not see the new ones.
        /// </summary>
        List<string> m_lsAnimName = new List<string>();
        public List<string> LsAnimName
        {
            get { return m_lsAnimName; }
            set 
            { 
                m_lsAnimName = value;
            }
        }

        public string StrTextFilePath
        {
            get { return m_strTextFilePath; }
            set { m_strTextFilePath = value; }
        }

        public string StrFontName
        {
            get { return m_strFontName; }
            set { m_strFontName = value; }
        }

        public string StrFontPath
        {
            get { return m_strFontPath; }
            set { m_strFontPath = value; }
        }

        public int IColorRed
        {
            get { return m_iColorRed; }
            set { m_iColorRed = value; }
        }

        public int IColorGreen
        {
            get { return m_iColorGreen; }
            set { m_iColorGreen = value; }
        }

        public int IColorBlue
        {
            get { return m_iColorBlue; }
            set { m_iColorBlue = value; }
        }

        public int ICloneType
        {
            get { return m_iCloneType; }
            set { m_iCloneType = value; }
        }

        public int ITileType
        {
            get { return m_iTileType; }
            set { m_iTileType = value; }
        }

        public int ILocalX
        {
            get { return m_iLocalX; }
            set { m_iLocalX = value; }
        }

        public int ILocalY
        {
            get { return m_iLocalY; }
            set { m_iLocalY = value; }
        }

        public int ILocalWidth
        {
            get { return m_iLocalWidth; }
            set { m_iLocalWidth = value; }
        }

        public int ILocalHeight
        {
            get { return m_iLocalHeight; }
            set { m_iLocalHeight = value; }
        }


        /// <summary>
        /// Filled from POSITION_PROPS/LOCKED when that element has non-empty text.
        /// </summary>
        public int ILOCKED
        {
            get { return m_iLocked; }
            set { m_iLocked = value; }
        }

        /// <summary>
        /// Parsed with the invariant culture, so "0.5" in the reply gives 0.5 on any client.
        /// </summary>
        public float FTransRate
        {
            get { return m_fTransRate; }
            set { m_fTransRate = value; }
        }


        public float FDepth
        {
            get { return m_fDepth; }
            set { m_fDepth = value; }
        }

        public string StrParentName
        {
            get { return m_strParentName; }
            set { m_strParentName = value; }
        }

        /// <summary>
        /// Filled from PARENT_INDEX only when that element has non-empty text; otherwise the
        /// previous index stays.
        /// </summary>
        public int IParentIndex
        {
            get { return m_iParentIndex; }
            set { m_iParentIndex = value; }
        }

        //绑定父对象结束

        //绑定路径的开始
        public string StrPathName
        {
            get { return m_strPathName; }
            set { m_strPathName = value; }
        }

        /// <summary>
        /// Set by casting the integer in FILL_TYPE, so any integer the reply holds becomes a value
        /// of this type, whether or not a named member has that number.
        /// </summary>
        public enumFillType EnumFillType
        {
            get { return m_enumFillType; }
            set { m_enumFillType = value; }
        }

        //绑定路径的结束


        //绑定事件方案的开始
        public string StrEventInheriFrom
        {
            get { return m_strEventInheriFrom; }
            set { m_strEventInheriFrom = value; }
        }
        /// <summary>
        /// Each of these lists is swapped for a new one on every successful parse. A reply whose
        /// RESULT is not 1 leaves all of them, and the lists callers already hold, unchanged.
        /// </summary>
        List<string> m_lsParentName = new List<string>();
        List<string> m_lsPathName = new List<string>();
        List<string> m_lsIneritName = new List<string>();
        List<string> m_lsEventAction = new List<string>();

        public List<string> LsParentName
        {
            get { return m_lsParentName; }
            set { m_lsParentName = value; }
        }

        public List<string> LsPathName
        {
            get { return m_lsPathName; }
            set { m_lsPathName = value; }
        }

        public List<string> LsIneritName
        {
            get { return m_lsIneritName; }
            set { m_lsIneritName = value; }
        }



        public string StrResult
        {
            get { return m_strResult; }
            set { m_strResult = value; }
        }

        /// <summary>
        /// Only reached through this property; spliteServicePackage never sets it.
        /// </summary>
        SimpleFont m_Font;
        public SimpleFont font
        {
            get { return m_Font; }
            set { m_Font = value; }
        }

        // Box2D
        private int enableBox2D;
        /// <summary>
        /// The Box2D and velocity, scale and angle fields below are read from elements inside
        /// POSITION_PROPS. The integer ones go through Convert.ToInt32 and the float ones through
        /// Convert.ToSingle with the invariant culture, and each is skipped when its element is
        /// missing or empty.
        /// </summary>
        public int EnableBox2D
        {
            get { return enableBox2D; }
            set { enableBox2D = value; }
        }
        private int staticBody;
        public int StaticBody
        {
            get { return staticBody; }
            set { staticBody = value; }
        }
        private int circleBody;
        public int CircleBody
        {
            get { return circleBody; }
            set { circleBody = value; }
        }
        private float density;
        public float Density
        {
            get { return density; }
            set { density = value; }
        }
        private float friction;
        public float Friction
        {
            get { return friction; }
            set { friction = value; }
        }
        private float restitution;
        public float Restitution
        {
            get { return restitution; }
            set { restitution = value; }
        }
        private float lineardamping;
        public float Lineardamping
        {
            get { return lineardamping; }
            set { lineardamping = value; }
        }
        private float angulardamping;
        public float Angulardamping
        {
            get { return angulardamping; }
            set { angulardamping = value; }
        }
        private float xvelocity;
        public float Xvelocity
        {
            get { return xvelocity; }
            set { xvelocity = value; }
        }
        private float yvelocity;
        public float Yvelocity
        {
            get { return yvelocity; }
            set { yvelocity = value; }
        }
        private float scalex;
        public float Scalex
        {
            get { return scalex; }
            set { scalex = value; }
        }
        private float scaley;
        public float Scaley
        {
            get { return scaley; }
            set { scaley = value; }
        }
        /// <summary>
        /// Whole numbers only: Convert.ToInt32 accepts "90" but throws FormatException for "90.5".
        /// </summary>
        private int angle;
        public int Angle
        {
            get { return angle; }
            set { angle = value; }
        }

        // hsv
        private float m_h;
        /// <summary>
        /// H, S and V come from HSV_H, HSV_S and HSV_V in the reply and keep their earlier values
        /// when those elements are empty.
        /// </summary>
        public float H
        {
            get { return m_h; }
            set { m_h = value; }
        }
        private float m_s;
        public float S
        {
            get { return m_s; }
            set { m_s = value; }
        }
        private float m_v;
        public float V
        {
            get { return m_v; }
            set { m_v = value; }
        }


        #endregion // 属性

        /// <summary>
        /// 执行此服务
        /// </summary>
        public int execute(int _iActorId, string _strActorName, int _iCloneIndex)
        {

            // The three arguments replace the stored id, name and clone index before the package
            // is built, so the request always names the actor that was passed in, even when the
            // parse later fails.
            m_iActorId = _iActorId;
            m_strActorName = _strActorName;
            m_iCloneIndex = _iCloneIndex;

            string strXmlPackage = generateServicePackage();

            // Blocks until the reply string comes back; an exception thrown here leaves every
            // field except the three just assigned unchanged.
            string strXmlRespond = ServiceNetRequester.getInstance().sendRequest(strXmlPackage);

            // Yields 1 when RESULT is 1 and the parse finishes, and 0 when RESULT holds anything
            // else.
            int iResult = spliteServicePackage(strXmlRespond);

            // Returns 0 when the server reports a failure; other failures surface as exceptions
            // from the request or the parse.
            return iResult;

        }

        /// <summary>
        /// Formats the template with the current field values and keeps the text in m_strService as
        /// well as returning it.
        /// </summary>
        protected override string generateServicePackage()
        {


            // Only the type, id, name and clone index reach the request; the "null" placeholders
            // in the template go out as literal text for the server to fill in. The name is
            // escaped, so a name containing '<' or '&' still gives well-formed XML.
            m_strService = string.Format(m_strServiceFormat, m_strServiceType, m_strServiceName, 
                m_iActorType, m_iActorId, SecurityElement.Escape(m_strActorName), m_iCloneIndex);

            return m_strService;
        }



        /// <summary>
        /// Parses the reply in template order: RESULT first, then the base props, animation, text,
        /// position, Box2D, HSV, parent, path, fill type, inherit-from and event-action data.
        /// Fields are written as each element is read, so an exception part way through, such as
        /// int.Parse on non-numeric text, leaves the earlier fields updated and the later ones as
        /// they were.
        /// </summary>
        protected override int spliteServicePackage(string _strXmlStream)
        {
            XmlDocument xmlDoc = new XmlDocument();
            // With no resolver, loading does not fetch any external DTD or entity that the reply
            // refers to.
            xmlDoc.XmlResolver = null;
            // Throws XmlException when the reply is not well-formed, and that exception reaches
            // the caller of execute.
            xmlDoc.LoadXml(_strXmlStream);

            // A failure reported by the server stops the parse here, and 0 is returned. A missing
            // RESULT element makes Item(0) return null and throws.
            string result = xmlDoc.GetElementsByTagName("RESULT").Item(0).InnerText;
            // Trim lets padding such as " 1 " count as success. "0", "null" or an empty RESULT all
            // return 0 before any field is touched.
            if (result.Trim() != "1")
            {
                return 0;
            }

            //解析返回包的数据部分
            m_iActorId = int.Parse(xmlDoc.SelectSingleNode("SERVICE/SERVICE_PARAS/ACTOR_PROPS/BASE_PROPS/ACTOR_ID").InnerText);

            // ACTOR_ID, ACTOR_NAME and ACTOR_CLONEINDEX are required: if one of them is missing,
            // SelectSingleNode returns null and reading InnerText throws NullReferenceException.
            m_strActorName = xmlDoc.SelectSingleNode("SERVICE/SERVICE_PARAS/ACTOR_PROPS/BASE_PROPS/ACTOR_NAME").InnerText;

            m_iCloneIndex = int.Parse(xmlDoc.SelectSingleNode("SERVICE/SERVICE_PARAS/ACTOR_PROPS/BASE_PROPS/ACTOR_CLONEINDEX").InnerText);

            XmlNode tmpNode = null;
            
            //base props                
            tmpNode = xmlDoc.SelectSingleNode("SERVICE/SERVICE_PARAS/ACTOR_PROPS/BASE_PROPS/ACTOR_RECIVEOUTOFVISION");
            // From here on, most elements are optional: a missing node or empty text skips the
            // assignment and keeps the previous value.
            if (tmpNode !=null && tmpNode.InnerText != "")
            {
                m_iReciveOutOfVision = int.Parse(tmpNode.InnerText);
            }

            tmpNode = xmlDoc.SelectSingleNode("SERVICE/SERVICE_PARAS/ACTOR_PROPS/BASE_PROPS/ACTOR_STARTCREATED");
            if (tmpNode != null && tmpNode.InnerText !="")
            {
                m_iStartCreated = int.Parse(tmpNode.InnerText);
            }

            //animation props
            tmpNode = xmlDoc.SelectSingleNode("SERVICE/SERVICE_PARAS/ACTOR_PROPS/ANIMATION_PROPS/SHOW");
            // The animation show flag is parsed the same way as the base flags: it is skipped when
            // the element is missing or empty.
            if (tmpNode !=null && tmpNode.InnerText !="")
            {
                m_iAnimShow = int.Parse(tmpNode.InnerText);
            }


            // Each child of ANIMATIONNAME_LIST adds its InnerText as one entry, in document order.
            // A missing list element leaves an empty list, not the old names.
            tmpNode = xmlDoc.SelectSingleNode("SERVICE/SERVICE_PARAS/ACTOR_PROPS/ANIMATION_PROPS/ANIMATIONNAME_LIST");
            XmlNodeList nodeList = null;
            m_lsAnimName = new List<string>();
            if (tmpNode != null)
            {
                nodeList = tmpNode.ChildNodes;
            }
            
            if (nodeList != null)
            {
                for (int i=0; i<nodeList.Count;i++)
                {
                    string animName = nodeList[i].InnerText;
                    // Names go to a new list for each reply, so a second execute does not repeat
                    // them. The same holds for the parent, path, inherit-from and event-action
                    // lists below.
                    m_lsAnimName.Add(animName);
                }                    
            }

            tmpNode = xmlDoc.SelectSingleNode("SERVICE/SERVICE_PARAS/ACTOR_PROPS/ANIMATION_PROPS/ANIMATION_NAME");
            // There is no empty-text check here, so an empty ANIMATION_NAME sets the name to an
            // empty string rather than keeping the old one.
            if (tmpNode !=null)
            {
                m_strAnimName = tmpNode.InnerText;
                
            }


            //text props
            tmpNode = xmlDoc.SelectSingleNode("SERVICE/SERVICE_PARAS/ACTOR_PROPS/TEXT_PROPS/TEXT_FILEPATH");
            // An empty TEXT_FILEPATH likewise becomes an empty string.
            if (tmpNode !=null)
            {
                m_strTextFilePath = tmpNode.InnerText;
            }

            //position props
            tmpNode = xmlDoc.SelectSingleNode("SERVICE/SERVICE_PARAS/ACTOR_PROPS/POSITION_PROPS/LOCAL_X");
            if (tmpNode !=null)
            {
                m_iLocalX = int.Parse(tmpNode.InnerText);
            }

            tmpNode = xmlDoc.SelectSingleNode("SERVICE/SERVICE_PARAS/ACTOR_PROPS/POSITION_PROPS/LOCAL_Y");
            if (tmpNode !=null && tmpNode.InnerText != "")
            {
                m_iLocalY = int.Parse(tmpNode.InnerText);
            }

            tmpNode = xmlDoc.SelectSingleNode("SERVICE/SERVICE_PARAS/ACTOR_PROPS/POSITION_PROPS/LOCAL_WIDTH");
            if (tmpNode !=null)
            {
                m_iLocalWidth = int.Parse(tmpNode.InnerText);
            }

            tmpNode = xmlDoc.SelectSingleNode("SERVICE/SERVICE_PARAS/ACTOR_PROPS/POSITION_PROPS/LOCAL_HEIGHT");
            if (tmpNode !=null && tmpNode.InnerText != "")
            {
                m_iLocalHeight = int.Parse(tmpNode.InnerText);
            }

            tmpNode = xmlDoc.SelectSingleNode("SERVICE/SERVICE_PARAS/ACTOR_PROPS/POSITION_PROPS/LOCKED");
            if (tmpNode != null && tmpNode.InnerText != "")
            {
                m_iLocked = int.Parse(tmpNode.InnerText);
            }

            tmpNode = xmlDoc.SelectSingleNode("SERVICE/SERVICE_PARAS/ACTOR_PROPS/POSITION_PROPS/TRANS_RATE");
            if (tmpNode !=null && tmpNode.InnerText != "")
            {
                // Parsed with the invariant culture, so a reply of "0.75" gives 0.75 even where
                // the local decimal separator is a comma.
                m_fTransRate = float.Parse(tmpNode.InnerText, CultureInfo.InvariantCulture);
            }
            
            tmpNode = xmlDoc.SelectSingleNode("SERVICE/SERVICE_PARAS/ACTOR_PROPS/POSITION_PROPS/DEPTH");
            if (tmpNode !=null && tmpNode.InnerText != "")
            {
                m_fDepth = float.Parse(tmpNode.InnerText, CultureInfo.InvariantCulture);
            }


            //Box2D
            tmpNode = xmlDoc.SelectSingleNode("SERVICE/SERVICE_PARAS/ACTOR_PROPS/POSITION_PROPS/ENABLEBOX2D");
            if (tmpNode != null && tmpNode.InnerText != "")
            {
                // Convert.ToSingle and float.Parse above use the invariant culture, so a server
                // sending "1.5" reads the same whatever the client's culture.
                enableBox2D = Convert.ToInt32(tmpNode.InnerText);
            }
            // The static-body flag, like the circle-body flag after it, is read as an integer and
            // keeps its earlier value when the element is empty.
            tmpNode = xmlDoc.SelectSingleNode("SERVICE/SERVICE_PARAS/ACTOR_PROPS/POSITION_PROPS/STATICBODY");
            if (tmpNode != null && tmpNode.InnerText != "")
            {
                staticBody = Convert.ToInt32(tmpNode.InnerText);
            }
            tmpNode = xmlDoc.SelectSingleNode("SERVICE/SERVICE_PARAS/ACTOR_PROPS/POSITION_PROPS/CIRCLEBODY");
            if (tmpNode != null && tmpNode.InnerText != "")
            {
                circleBody = Convert.ToInt32(tmpNode.InnerText);
            }
            tmpNode = xmlDoc.SelectSingleNode("SERVICE/SERVICE_PARAS/ACTOR_PROPS/POSITION_PROPS/DENSITY");
            if (tmpNode != null && tmpNode.InnerText != "")
            {
                density = Convert.ToSingle(tmpNode.InnerText, CultureInfo.InvariantCulture);
            }
            tmpNode = xmlDoc.SelectSingleNode("SERVICE/SERVICE_PARAS/ACTOR_PROPS/POSITION_PROPS/FRICTION");
            if (tmpNode != null && tmpNode.InnerText != "")
            {
                friction = Convert.ToSingle(tmpNode.InnerText, CultureInfo.InvariantCulture);
            }
            tmpNode = xmlDoc.SelectSingleNode("SERVICE/SERVICE_PARAS/ACTOR_PROPS/POSITION_PROPS/RESTITUTION");
            if (tmpNode != null && tmpNode.InnerText != "")
            {
                restitution = Convert.ToSingle(tmpNode.InnerText, CultureInfo.InvariantCulture);
            }
            tmpNode = xmlDoc.SelectSingleNode("SERVICE/SERVICE_PARAS/ACTOR_PROPS/POSITION_PROPS/LINEARDAMPING");
            if (tmpNode != null && tmpNode.InnerText != "")
            {
                lineardamping = Convert.ToSingle(tmpNode.InnerText, CultureInfo.InvariantCulture);
            }
            tmpNode = xmlDoc.SelectSingleNode("SERVICE/SERVICE_PARAS/ACTOR_PROPS/POSITION_PROPS/ANGULARDAMPING");
            if (tmpNode != null && tmpNode.InnerText != "")
            {
                angulardamping = Convert.ToSingle(tmpNode.InnerText, CultureInfo.InvariantCulture);
            }
            tmpNode = xmlDoc.SelectSingleNode("SERVICE/SERVICE_PARAS/ACTOR_PROPS/POSITION_PROPS/XVELOCITY");
            if (tmpNode != null && tmpNode.InnerText != "")
            {
                xvelocity = Convert.ToSingle(tmpNode.InnerText, CultureInfo.InvariantCulture);
            }
            tmpNode = xmlDoc.SelectSingleNode("SERVICE/SERVICE_PARAS/ACTOR_PROPS/POSITION_PROPS/YVELOCITY");
            if (tmpNode != null && tmpNode.InnerText != "")
            {
                yvelocity = Convert.ToSingle(tmpNode.InnerText, CultureInfo.InvariantCulture);
            }
            tmpNode = xmlDoc.SelectSingleNode("SERVICE/SERVICE_PARAS/ACTOR_PROPS/POSITION_PROPS/SCALEX");
            if (tmpNode != null && tmpNode.InnerText != "")
            {
                scalex = Convert.ToSingle(tmpNode.InnerText, CultureInfo.InvariantCulture);
            }
            tmpNode = xmlDoc.SelectSingleNode("SERVICE/SERVICE_PARAS/ACTOR_PROPS/POSITION_PROPS/SCALEY");
            if (tmpNode != null && tmpNode.InnerText != "")
            {
                scaley = Convert.ToSingle(tmpNode.InnerText, CultureInfo.InvariantCulture);
            }
            tmpNode = xmlDoc.SelectSingleNode("SERVICE/SERVICE_PARAS/ACTOR_PROPS/POSITION_PROPS/ANGLE");
            if (tmpNode != null && tmpNode.InnerText != "")
            {
                // Read with Convert.ToInt32, unlike the float fields around it, so the reply must
                // send a whole number here.
                angle = Convert.ToInt32(tmpNode.InnerText);
            }
            tmpNode = xmlDoc.SelectSingleNode("SERVICE/SERVICE_PARAS/ACTOR_PROPS/POSITION_PROPS/HSV_H");
            if (tmpNode != null && tmpNode.InnerText != "")
            {
                m_h = Convert.ToSingle(tmpNode.InnerText, CultureInfo.InvariantCulture);
            }
            tmpNode = xmlDoc.SelectSingleNode("SERVICE/SERVICE_PARAS/ACTOR_PROPS/POSITION_PROPS/HSV_S");
            if (tmpNode != null && tmpNode.InnerText != "")
            {
                m_s = Convert.ToSingle(tmpNode.InnerText, CultureInfo.InvariantCulture);
            }
            tmpNode = xmlDoc.SelectSingleNode("SERVICE/SERVICE_PARAS/ACTOR_PROPS/POSITION_PROPS/HSV_V");
            if (tmpNode != null && tmpNode.InnerText != "")
            {
                m_v = Convert.ToSingle(tmpNode.InnerText, CultureInfo.InvariantCulture);
            }
            


            //position props-parents

            tmpNode = xmlDoc.SelectSingleNode("SERVICE/SERVICE_PARAS/ACTOR_PROPS/POSITION_PROPS/PARENTNAME_LIST");
            // The parent names are collected in the same way as the animation names: one entry per
            // child of PARENTNAME_LIST, on a list created for this reply.
            XmlNodeList parentNodeList = null;
            m_lsParentName = new List<string>();
            if (tmpNode != null)
            {
                parentNodeList = tmpNode.ChildNodes;
            }

            if (parentNodeList != null)
            {
                for (int i = 0; i < parentNodeList.Count; i++)
                {
                    string strParentName = parentNodeList[i].InnerText;
                    m_lsParentName.Add(strParentName);
                }                    
            }

            tmpNode = xmlDoc.SelectSingleNode("SERVICE/SERVICE_PARAS/ACTOR_PROPS/POSITION_PROPS/PARENT_NAME");
            // An empty PARENT_NAME is skipped and the previous parent name stays. An empty
            // PATH_NAME further down is assigned as an empty string.
            if (tmpNode !=null && tmpNode.InnerText !="")
            {
                m_strParentName = tmpNode.InnerText;
            }


            tmpNode = xmlDoc.SelectSingleNode("SERVICE/SERVICE_PARAS/ACTOR_PROPS/POSITION_PROPS/PARENT_INDEX");
            if (tmpNode != null && tmpNode.InnerText != "")
            {
                m_iParentIndex = int.Parse(tmpNode.InnerText);
            }

            //position props - paths
            tmpNode = xmlDoc.SelectSingleNode("SERVICE/SERVICE_PARAS/ACTOR_PROPS/POSITION_PROPS/PATHNAME_LIST");
            // The path names are collected from PATHNAME_LIST in the same way as the parent names
            // above.
            XmlNodeList pathNodeList = null;
            m_lsPathName = new List<string>();
            if (tmpNode != null)
            {
                pathNodeList = tmpNode.ChildNodes;
            }

            if (pathNodeList != null)
            {
                for (int i = 0; i < pathNodeList.Count; i++)
                {
                    string strPathName = pathNodeList[i].InnerText;
                    m_lsPathName.Add(strPathName);
                }
            }

            tmpNode = xmlDoc.SelectSingleNode("SERVICE/SERVICE_PARAS/ACTOR_PROPS/POSITION_PROPS/PATH_NAME");
            if (tmpNode !=null)
            {
                m_strPathName = tmpNode.InnerText;
            }

            tmpNode = xmlDoc.SelectSingleNode("SERVICE/SERVICE_PARAS/ACTOR_PROPS/POSITION_PROPS/FILL_TYPE");
            if (tmpNode != null)
            {
                // FILL_TYPE is read as an integer and cast. For example, "2" becomes
                // (enumFillType)2 with no check that such a member exists.
                m_enumFillType = (enumFillType)int.Parse(tmpNode.InnerText);
            }


            tmpNode = xmlDoc.SelectSingleNode("SERVICE/SERVICE_PARAS/ACTOR_PROPS/POSITION_PROPS/EVENTINHERITFROM_LIST");
            // The names in EVENTINHERITFROM_LIST fill a new list that LsIneritName returns after
            // the parse.
            XmlNodeList ineritNodeList = null;
            m_lsIneritName = new List<string>();
            if (tmpNode != null)
            {
                ineritNodeList = tmpNode.ChildNodes;
            }

            if (ineritNodeList != null)
            {
                for (int i = 0; i < ineritNodeList.Count; i++)
                {
                    string strInheritName = ineritNodeList[i].InnerText;
                    m_lsIneritName.Add(strInheritName);
                }
            }

            tmpNode = xmlDoc.SelectSingleNode("SERVICE/SERVICE_PARAS/ACTOR_PROPS/POSITION_PROPS/INHERI_FROM");
            // An empty INHERI_FROM is stored as an empty string, as with PATH_NAME.
            if (tmpNode != null)
            {
                m_strEventInheriFrom = tmpNode.InnerText;
            }

            tmpNode = xmlDoc.SelectSingleNode("SERVICE/SERVICE_PARAS/ACTOR_PROPS/POSITION_PROPS/EVENTACTION_LIST");
            // The children of EVENTACTION_LIST fill a new list in the same way as the other name
            // lists.
            XmlNodeList actionNodeList = null;
            m_lsEventAction = new List<string>();
            if (tmpNode != null)
            {
                actionNodeList = tmpNode.ChildNodes;
            }

            if (actionNodeList != null)
            {
                for (int i = 0; i < actionNodeList.Count; i++)
                {
                    string strActionName = actionNodeList[i].InnerText;
                    m_lsEventAction.Add(strActionName);
                }
            }
            
            // The parsed document is kept only when every step above has succeeded. After a failed
            // RESULT or an exception, m_xmlDoc still holds the document from the last successful
            // reply.
            m_xmlDoc = xmlDoc;
            return 1;
        } 

    }

    }


namespace SyleTec.MiveNor.MCListService
{
    /// <summary>
    /// Asks the service for the descriptions of the actor script actions and returns them as a list
    /// split from one delimited string.
    /// </summary>
    public class MCGetActorScriptActionDescListService : MCService
    {

        /// <summary>
        /// The template has no value slots beyond {0} and {1}, so every request from this class has
        /// the same text.
        /// </summary>
        public MCGetActorScriptActionDescListService()
        {
            m_strServiceType = "MCActorControlService";
            m_strServiceName = "GetActorScriptActionDescList";

            m_enumServiceName = enumService.GET_ACTORSCRIPTACTIONDESCLIST;

            // Every construction registers one more instance with the manager, as in the other
            // constructors.
            MCServiceManager.getInstance().addMCService(this);


            // The action list goes out holding the literal text null; the reply is expected to put
            // its data in the same element.
            m_strServiceFormat = @"
			<SERVICE>
			  <SERVICE_TYPE>{0}</SERVICE_TYPE>
			  <SERVICE_NAME>{1}</SERVICE_NAME>
			
			  <SERVICE_PARAS>
			    <ACTORSCRIPTACTION_LIST>
			      null
			    </ACTORSCRIPTACTION_LIST>
			  </SERVICE_PARAS>
				
			  <RESULT></RESULT>	
			</SERVICE>
            ";


        }

        /// <summary>
        /// Replaced by a new list on each successful parse, so a list a caller keeps from an
        /// earlier execute is not changed by a later one.
        /// </summary>
        List<string> m_lsActorScriptActionDesc = new List<string>();
        public List<string> LsActorScriptActionDesc
        {
            get { return m_lsActorScriptActionDesc; }
            set { m_lsActorScriptActionDesc = value; }
        }


        /// <summary>
        /// 执行此服务
        /// </summary>
        /// <returns>返回操作类型</returns>
        public List<string> execute()
        {

            // Builds the request from the fixed template; this class has no parameters to set
            // first.
            string strXmlPackage = generateServicePackage();

            string strXmlRespond = ServiceNetRequester.getInstance().sendRequest(strXmlPackage);

            // The 1 returned by the parse is not checked. An exception from the send or the parse
            // reaches the caller, and in that case m_lsActorScriptActionDesc keeps the previous
            // list.
            spliteServicePackage(strXmlRespond);

            // Returns the field itself, so the caller and this instance share one list until the
            // next execute replaces it.
            return m_lsActorScriptActionDesc;

        }

        protected override string generateServicePackage()
        {

            // Only slots {0} and {1} exist in this template, so passing more arguments than these
            // would have no effect.
            m_strService = string.Format(
                m_strServiceFormat, m_strServiceType, m_strServiceName
                );

            return m_strService;
        }


        /// <summary>
        /// This parse does not read RESULT; only the content of ACTORSCRIPTACTION_LIST is used.
        /// </summary>
        protected override int spliteServicePackage(string _strXmlStream)
        {
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            // Throws XmlException on a malformed reply, before the list is touched.
            xmlDoc.LoadXml(_strXmlStream);

            //解析返回包的数据部分

            string animList = xmlDoc.SelectSingleNode("SERVICE/SERVICE_PARAS/ACTORSCRIPTACTION_LIST").InnerText;
            // Splits on '|' with no trimming. For example, "move|jump" gives ["move", "jump"],
            // empty text gives one empty string, and any whitespace around the text stays on the
            // first and last entries. A missing ACTORSCRIPTACTION_LIST makes the line above throw
            // NullReferenceException.
            m_lsActorScriptActionDesc = animList.Split('|').ToList<String>();

            return 1;
        }



    }
}


namespace SyleTec.MiveNor.MCListService
{
    /// <summary>
    /// Requests the animation names of all actors and returns them as a dictionary from actor name
    /// to a list of that actor's animation names.
    /// </summary>
    public class MCGetAllActorAnimations : MCService
    {

        /// <summary>
        /// Keyed by the NAME text of each ACTORANIM element; execute replaces it with a new
        /// dictionary before each request.
        /// </summary>
        Dictionary<string, List<string>> m_lsActorAnim = new Dictionary<string, List<string>>();

        /// <summary>
        /// 构造函数
        /// </summary>
        public MCGetAllActorAnimations()
        {
            m_strServiceType = "MCActorControlService";
            m_strServiceName = "GetAnimaNameByActorList";
			// The enum entry set here identifies this service to the manager that the next line
			// adds it to.
			m_enumServiceName = enumService.GET_ALLACTORANIMATION;

            MCServiceManager.getInstance().addMCService(this);



			// The request carries only the type and name; SERVICE_PARAS stays empty.
			m_strServiceFormat =
            @"
            <SERVICE>
              <SERVICE_TYPE>{0}</SERVICE_TYPE>
              <SERVICE_NAME>{1}</SERVICE_NAME>

              <SERVICE_PARAS>
              </SERVICE_PARAS>
            	
              <RESULT></RESULT>	
            </SERVICE>
            ";


        }

        /// <summary>
        /// 执行此服务
        /// </summary> 
        public Dictionary<string, List<string>> execute()
        {
            // A new dictionary keeps names from an earlier call out of the result, and leaves an
            // earlier result a caller holds as it was.
            m_lsActorAnim = new Dictionary<string, List<string>>();
            // The send and the parse run only after the fresh dictionary is in place, so a failed
            // call returns nothing from earlier calls.
            string strXmlPackage = generateServicePackage();

            string strXmlRespond = ServiceNetRequester.getInstance().sendRequest(strXmlPackage);

            // The parse result is ignored. If it throws part way, the exception propagates, and
            // m_lsActorAnim keeps the entries added before the failure.
            spliteServicePackage(strXmlRespond);

            return m_lsActorAnim;

        }

        /// <summary>
        /// Fills only the service type and name; the output is the same for every call.
        /// </summary>
        protected override string generateServicePackage()
        {

            m_strService = string.Format(
				m_strServiceFormat, m_strServiceType, m_strServiceName
				);

            return m_strService;
        }



        /// <summary>
        /// Walks every ACTORANIM element directly under SERVICE_PARAS and adds one dictionary entry
        /// for each. No ACTORANIM elements give an empty dictionary, and RESULT is not read.
        /// </summary>
        protected override int spliteServicePackage(string _strXmlStream)
        {
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            xmlDoc.LoadXml(_strXmlStream);

            //解析返回包的数据部分
            XmlNodeList nodeList = xmlDoc.SelectNodes("SERVICE/SERVICE_PARAS/ACTORANIM");
            // These temporaries are overwritten on each pass, so the initial list assigned to
            // tempList is never added to the dictionary.
            XmlNode tempNameNode = null;
            string tempName = null;
            string tempAnim = null;
            List<string> tempList = new List<string>();
            // The entries are added in document order.
            for (int i = 0; i < nodeList.Count; i++)
            {
                tempNameNode = nodeList.Item(i);
                // Each ACTORANIM must have NAME and ANIM children; a missing one makes
                // SelectSingleNode return null, and reading InnerText throws
                // NullReferenceException.
                tempName = tempNameNode.SelectSingleNode("NAME").InnerText;
                tempAnim = tempNameNode.SelectSingleNode("ANIM").InnerText;
                // Splits on commas with no trimming. For example, "idle,run,jump" gives ["idle",
                // "run", "jump"], "idle, run" keeps the space before "run", and empty text gives a
                // list with one empty string.
                tempList = tempAnim.Split(',').ToList<String>();
                // Dictionary.Add throws ArgumentException when two ACTORANIM elements carry the
                // same NAME, so actor names in one reply must be distinct.
                m_lsActorAnim.Add(tempName,tempList);
            }
            // Reached only when every element was read; the caller ignores this value.
            return 1;
        }

        

    }


}
