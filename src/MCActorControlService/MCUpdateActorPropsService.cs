/*
 * Builds an UpdateActorProps request for one actor, sends it through ServiceNetRequester and keeps
 * the RESULT and INFO texts of the reply. The constructor sets the service name and template and
 * registers the instance with MCServiceManager. execute stores the actor id, name and clone index.
 * generateServicePackage formats those into the template and then writes each name/value pair into
 * the element with that tag. spliteServicePackage parses the reply. The public static strings at
 * the end are the tag names callers pass as the name half of each pair.
 */
using MiveNor.MCService;
using SyleTec.MiveNor.ServiceList;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml;
using System.Security;
using Common.Net;

namespace SyleTec.MiveNor.MCActorControlService
{
    /// <summary>
    /// 修改角色客户端属性
    /// 客户端服务接口 UpdateActorProps
    /// </summary>
    public class MCUpdateActorPropsService : MCService
    {
		//参数列表
		private int m_iActorType;
		private int m_iActorId;
		private String m_strActorName;
		private Int32 m_iStartCreated;
		private Int32 m_iReciveOutOfVision;
        private Int32 m_iCloneIndex;
		private Int32 m_iAnimShow;
		private Int32 m_iAnimId;
		private String m_strAnimName;
		private Int32 m_iFileType;
		private String m_strFileName;
		private String m_strFilePath;
        private Int32 m_iHFrame;
        private Int32 m_iVFrame;
        private Int32 m_iFrameRate;
        private Int32 m_iAutoTrans;
		private String m_strTextFilePath;
		private String m_strFontName;
		private String m_strFontPath;
        private Int32 m_iColorRed;
        private Int32 m_iColorGreen;
        private Int32 m_iColorBlue;
        private Int32 m_iCloneType;
		private Int32 m_iTileType;
		private Int32 m_iLocalX;
		private Int32 m_iLocalY;
		private Int32 m_iLocalWidth;
		private Int32 m_iLocalHeight;
		private Int32 m_iLocked;
		private Single m_fTransRate;
        private Single m_fDepth;
        private String m_strParentName;
        private Int32 m_iParentIndex;
		private String m_strPathName;
		private enumFillType m_enumFillType;
		private String m_strEventInheriFrom;
        private Int32 m_enableBox2D;
        private Int32 m_staticBody;
        private Int32 m_circleBody;
        private Single m_density;
        private Single m_friction;
        private Single m_restitution;
        private Single m_lineardamping;
        private Single m_angulardamping;
        private Single m_xvelocity;
        private Single m_yvelocity;
        private Single m_scalex;
        private Single m_scaley;
        private int m_angle;
        private Single m_h;
        private Single m_s;
        private Single m_v;
		private String m_strResult;
		private String m_strInfo;
		private Object[] m_paramList;
        /// <summary>
        /// These lists are created here and never filled in this class.
        /// </summary>
        private List<String> m_lsAnimName = new List<String>();
        private List<String> m_lsParentName = new List<String>();
		private List<String> m_lsPathName = new List<String>();
        private List<String> m_lsIneritName = new List<String>();
        /// <summary>
        /// 获取本地宽度
        /// </summary>
        public int ILocalWidth
        {
            // Returns the last value set, or 0 until then. generateServicePackage does not read
            // this property, so LOCAL_WIDTH in the request comes only from a pair.
            get
            {
                return m_iLocalWidth;
            }
            set { m_iLocalWidth = value; }
        }
        /// <summary>
        /// 获取本地高度
        /// </summary>
        public int ILocalHeight
        {
            // Same as the width: setting this does not change LOCAL_HEIGHT in the request; only a
            // LOCAL_HEIGHT pair does.
            get
            {
                return m_iLocalHeight;
            }
            set { m_iLocalHeight = value; }
        }
		/// <summary>
		/// 初始化服务
		/// </summary>
        public MCUpdateActorPropsService()
		{
			m_strServiceType = "MCActorControlService";
            m_strServiceName = "UpdateActorProps";
			m_enumServiceName = enumService.UPDATE_ACTORPROPS;
            // Only the constructor assigns the actor type, so every request from this class sends
            // ACTOR_TYPE 1.
            m_iActorType = 1;
			
			// Each new instance registers itself with the manager singleton as soon as it is
			// constructed.
			MCServiceManager.getInstance().addMCService(this);
			
			// Format fills only the four positional fields. Every other property element starts
			// empty and is set only when a pair names it. RESULT and INFO go out holding the text
			// null.
			m_strServiceFormat  = @"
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
				        <ACTOR_RECIVEOUTOFVISION></ACTOR_RECIVEOUTOFVISION>
				        <ACTOR_STARTCREATED></ACTOR_STARTCREATED>
			        </BASE_PROPS>
        			
			        <ANIMATION_PROPS>
				        <SHOW></SHOW>
				        <ANIMATION_NAME></ANIMATION_NAME>
			        </ANIMATION_PROPS>
        			
			        <TEXT_PROPS>
				        <TEXT_FILEPATH></TEXT_FILEPATH>
			        </TEXT_PROPS>
        			
			        <POSITION_PROPS>
				        <LOCAL_X></LOCAL_X>
				        <LOCAL_Y></LOCAL_Y>
						<LOCAL_WIDTH></LOCAL_WIDTH>
						<LOCAL_HEIGHT></LOCAL_HEIGHT>
						<LOCKED></LOCKED>
				        
				        <TRANS_RATE></TRANS_RATE>
				        <DEPTH></DEPTH>
				        <PARENT_NAME></PARENT_NAME>
				        <PARENT_INDEX></PARENT_INDEX>
        				
        				
				        <PATH_NAME></PATH_NAME>
        				
				        <FILL_TYPE></FILL_TYPE>
        				
				        <INHERI_FROM></INHERI_FROM>

                        <ENABLEBOX2D></ENABLEBOX2D>
                        <STATICBODY></STATICBODY>
                        <CIRCLEBODY></CIRCLEBODY>
                        <DENSITY></DENSITY>
                        <FRICTION></FRICTION>
                        <RESTITUTION></RESTITUTION>
                        <LINEARDAMPING></LINEARDAMPING>
                        <ANGULARDAMPING></ANGULARDAMPING>
                        <XVELOCITY></XVELOCITY>
                        <YVELOCITY></YVELOCITY>
                        <SCALEX></SCALEX>
                        <SCALEY></SCALEY>
                        <ANGLE></ANGLE>
                        <HSV_H></HSV_H>
                        <HSV_S></HSV_S>
                        <HSV_V></HSV_V>
			        </POSITION_PROPS>
        			
	 	        </ACTOR_PROPS>
	        </SERVICE_PARAS>
        	
	        <RESULT>null</RESULT>
	        <INFO>null</INFO>
            </SERVICE>
            ";
		}
		
		/// <summary>
		/// 服务调用接口，外部可调用并传参
		/// </summary>
		/// <param name="_iActorId"> IN Int32 角色Id </param>
        /// <param name="_strActorName"> IN String 角色名称 </param>
        /// <param name="_iCloneIndex"> IN Int32 克隆体编号 </param>
        /// <param name="_paramPairs"> IN Object[] 参数列表 </param>
		public int execute (
                        Int32 _iActorId
                        , String _strActorName
                        , Int32 _iCloneIndex
                        , params Object[] _paramPairs)
		{
			// The fields are assigned first because generateServicePackage reads them instead of
			// taking arguments. Each call overwrites the previous call's values.
			m_iActorId = _iActorId;
            m_strActorName = _strActorName;
			m_iCloneIndex = _iCloneIndex;
			// Pairs alternate tag and value. For example, LOCAL_X, 100, TRANS_RATE, 0.5f becomes
			// <LOCAL_X>100</LOCAL_X> and <TRANS_RATE>0.5</TRANS_RATE>.
			m_paramList = _paramPairs;

			// The reply text from sendRequest is the only input the parse step gets.
			String xml = generateServicePackage();
			String result = ServiceNetRequester.getInstance().sendRequest(xml);
		    spliteServicePackage(result);
            
            // Returns 1 whatever the reply says; m_strResult and m_strInfo hold the outcome.
            return 1;
		}
		
		/// <summary>
		/// 生成服务解析数据包
		/// <summary>
		/// <returns> 服务解析数据包 </returns>
        protected override String generateServicePackage()
               {
                   XmlDocument doc = new XmlDocument();
                   // Escape turns characters such as & and < in the actor name into entities so
                   // the template still parses.
                   m_strService = String.Format(m_strServiceFormat, m_strServiceType, m_strServiceName, m_iActorType, m_iActorId, SecurityElement.Escape(m_strActorName), m_iCloneIndex);

            // Parsing the formatted template into nodes lets the pairs be applied by tag name
            // rather than by position in the string.
            doc.LoadXml(m_strService);
            // Values are written with the invariant culture, so a Single 0.5 is sent as "0.5"
            // under every locale.
            for (int i = 0; i < m_paramList.Length; i = i + 2)
			{
				// An odd pair count makes i + 1 run past the end and throw. A tag absent from the
				// template yields a null node and a NullReferenceException. Only the first element
				// with the tag is set, and InnerText has its markup characters escaped when
				// written.
				String node = m_paramList[i].ToString();
				String node_value = Convert.ToString(m_paramList[i + 1], CultureInfo.InvariantCulture);
				doc.GetElementsByTagName(node)[0].InnerText = node_value;
			}
			
			StringWriter sw = new StringWriter();
			XmlTextWriter tw = new XmlTextWriter(sw);
			// Writing the loaded document back gives the text that is sent. By LoadXml's default,
			// the whitespace between elements is dropped.
			doc.WriteTo(tw);
			
			m_strService = sw.ToString();   
            // The same text is also left in m_strService.
            return m_strService;
		}
		
		/// <summary>
		/// 解析服务数据包
		/// <summary>
		/// <param name="_strXmlStream"> 服务数据包 </param>
		/// <returns> True/False 成功/失败 </returns>
        protected override int spliteServicePackage(String _strXmlStream)
		{
			XmlDocument doc = new XmlDocument();
			
			// A reply that is not well-formed XML makes LoadXml throw XmlException, which passes
			// out through execute.
			doc.LoadXml(_strXmlStream);
			// SelectSingleNode needs SERVICE as the root, with RESULT and INFO as its direct
			// children. If either is missing the call returns null and InnerText throws. Neither
			// text is trimmed.
			m_strResult = doc.SelectSingleNode("SERVICE/RESULT").InnerText;
			m_strInfo = doc.SelectSingleNode("SERVICE/INFO").InnerText;

			
			// The parsed reply is kept so it stays available after this call returns.
			m_xmlDoc = doc;
		return 1;
		}
		
		///////////////////////////Get/Set///////////////////////////
		
		//角色接收镜头外数据设置
		public static String ACTOR_RECIVEOUTOFVISION = "ACTOR_RECIVEOUTOFVISION";
		//允许角色启动时创建设置
		public static String ACTOR_STARTCREATED = "ACTOR_STARTCREATED";
		//动画显示
		public static String SHOW = "SHOW";
		//文本文件设置
		public static String TEXT_FILEPATH = "TEXT_FILEPATH";
		//X轴位置
		public static String LOCAL_X = "LOCAL_X";
        //Y轴位置
        public static String LOCAL_Y = "LOCAL_Y";
        //透明度
        public static String TRANS_RATE = "TRANS_RATE";
        //深度
        public static String DEPTH = "DEPTH";
        //父节点名
        public static String PARENT_NAME = "PARENT_NAME";
        //父节点索引
        public static String PARENT_INDEX = "PARENT_INDEX";
        //路径名
        public static String PATH_NAME = "PATH_NAME";
        //填充方式设置
        public static String FILL_TYPE = "FILL_TYPE";
        //事件继承名称
        public static String INHERI_FROM = "INHERI_FROM";
        //动画名称
        public static String ANIMATION_NAME = "ANIMATION_NAME";
        //局部宽度
        public static String LOCAL_WIDTH = "LOCAL_WIDTH";
        //局部高度
        public static String LOCAL_HEIGHT = "LOCAL_HEIGHT";
        //局部锁定
        public static String LOCKED = "LOCKED";
        //2D物理
        public static String ENABLEBOX2D = "ENABLEBOX2D";
        //开启静态效果
        public static String STATICBODY = "STATICBODY";
        //刚体类型
        public static String CIRCLEBODY = "CIRCLEBODY";
        //密度
        public static String DENSITY = "DENSITY";
        //摩擦力
        public static String FRICTION = "FRICTION";
        //弹力
        public static String RESTITUTION = "RESTITUTION";
        //线性阻力
        public static String LINEARDAMPING = "LINEARDAMPING";
        //角度阻力
        public static String ANGULARDAMPING = "ANGULARDAMPING";
        //x轴初始速度
        public static String XVELOCITY = "XVELOCITY";
        //Y轴初始速度
        public static String YVELOCITY = "YVELOCITY";
        //刚体scale X
        public static String SCALEX = "SCALEX";
        //刚体scale Y
        public static String SCALEY = "SCALEY";
        //角度
        public static String ANGLE = "ANGLE";
        //色相
        public static String HSV_H = "HSV_H";
        //饱和度
        public static String HSV_S = "HSV_S";
        //明度
        public static String HSV_V = "HSV_V";
    }
}
