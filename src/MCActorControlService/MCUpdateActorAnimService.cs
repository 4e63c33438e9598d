/*
 * Builds an UpdateActorAnimation request as XML, sends it through the shared ServiceNetRequester
 * and keeps the RESULT text of the reply. The constructor sets the service name, the defaults and
 * the template, and registers the instance with MCServiceManager. execute stores its arguments in
 * fields. generateServicePackage then formats the template from those fields and fills further
 * elements from name/value pairs. spliteServicePackage parses the reply into m_strResult and
 * m_xmlDoc. Because the generate step reads fields rather than arguments, it must run after they
 * are assigned.
 */
using MiveNor.MCService;
using SyleTec.MiveNor.ServiceList;
using System;
using System.IO;
using System.Xml;
using System.Security;
using Common.Net;

namespace SyleTec.MiveNor.MCActorControlService
{
    /// <summary>
    /// 根据动画名称修改角色客户端动画属性
    /// 客户端服务接口 UpdateActorAnimation
    /// </summary>
    public class MCUpdateActorAnimService : MCService
    {
		//参数列表
		private Int32 m_iActorId;
        private Int32 m_iActorType;
        private String m_strActorName;
        private Int32 m_iCloneIndex;
        private String m_strResult;
		private String m_strAnimationName;
		private String m_strAnimationFilePath;
        private Int32 m_iSingleFileType;
        private Int32 m_iAutoTrans;
        private Int32 m_iHFrame;
        private Int32 m_iVFrame;
        private Int32 m_iFrameRate;
		private Object[] m_paramList;
		
		/// <summary>
		/// 初始化服务
		/// </summary>
        public MCUpdateActorAnimService()
		{
			m_strServiceType = "MCActorControlService";
            m_strServiceName = "UpdateActorAnimation";
			m_enumServiceName = enumService.UPDATE_ACTORANIMATION;
            m_iActorType = 1;
            m_iCloneIndex = 0;
			
			// Each new instance registers itself with the manager singleton, so constructing one
			// is enough to make it known there.
			MCServiceManager.getInstance().addMCService(this);
			
			// Format fills only the actor identity and ANIMATION_NAME by position. The empty
			// animation elements stay empty unless execute's pairs fill them by tag name.
			m_strServiceFormat  = @"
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
                      <ANIMATION_FILEPATH></ANIMATION_FILEPATH>
                      <SINGLE_FILETYPE></SINGLE_FILETYPE>
                      <AUTO_TRANS></AUTO_TRANS>
                      <HFRAME></HFRAME>
                      <VFRAME></VFRAME>
                      <FRAME_RATE></FRAME_RATE>
                    </ANIMATION_PROPS>
	            </SERVICE_PARAS>
            	
	            <RESULT>null</RESULT>
            </SERVICE>
            ";
		}
		
		/// <summary>
		/// 服务调用接口，外部可调用并传参
		/// </summary>
		/// <param name="_iActorId"> IN Int32 角色Id </param>
        /// <param name="_strActorName"> IN String 角色名称 </param>
        /// <param name="_iCloneIndex"> IN Int32 克隆体编号 </param>
		/// <param name="_strAnimName"> IN String 现有动画名称 </param>
        /// <param name="_paramPairs"> IN Object[] 参数列表 </param>
		public int execute (
                        Int32 _iActorId
                        ,String _strActorName
                        ,Int32 _iCloneIndex
                        ,String _strAnimName, params Object[] _paramPairs)
		{
			m_iActorId = _iActorId;
            m_strActorName = _strActorName;
            m_iCloneIndex = _iCloneIndex;
			m_strAnimationName = _strAnimName;
			// Pairs alternate tag name and value, e.g. "FRAME_RATE", 12, "HFRAME", 4 fills
			// FRAME_RATE with 12 and HFRAME with 4.
			m_paramList = _paramPairs;

			String xml = generateServicePackage();
			String result = ServiceNetRequester.getInstance().sendRequest(xml);
		    spliteServicePackage(result);
            
            // Returns 1 whatever the reply holds, so callers read the outcome from m_strResult.
            return 1;
		}


		/// <summary>
		/// 生成服务解析数据包
		/// <summary>
		/// <returns> 服务解析数据包 </returns>
        protected override string generateServicePackage()
		{
			XmlDocument doc = new XmlDocument();
            // Escape turns characters such as & and < in the two names into entities, so that
            // LoadXml below can parse the formatted text.
            m_strService = String.Format(m_strServiceFormat, m_strServiceType, m_strServiceName, m_iActorType, m_iActorId, SecurityElement.Escape(m_strActorName), m_iCloneIndex, SecurityElement.Escape(m_strAnimationName));
		 
			doc.LoadXml(m_strService);
            // The step of 2 walks the pairs. An odd count makes m_paramList[i+1] throw
            // IndexOutOfRangeException. A tag name missing from the template gives a null node and
            // a NullReferenceException. Only the first element with that tag is changed, and each
            // value uses its own ToString under the current culture.
            for (int i = 0; i < m_paramList.Length; i = i + 2 )
			{
				String node = m_paramList[i].ToString();
				String node_value = m_paramList[i+1].ToString();
				doc.GetElementsByTagName(node)[0].InnerText = node_value;
                Console.Write(doc.GetElementsByTagName(node)[0].InnerText + "\r\n");
			}
			
			StringWriter sw = new StringWriter();
			XmlTextWriter tw = new XmlTextWriter(sw);
			doc.WriteTo(tw);
			
			m_strService = sw.ToString();   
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
			
			doc.LoadXml(_strXmlStream);
            // The first RESULT element anywhere in the reply is taken and its text trimmed. A
            // reply without one makes Item(0) return null and throw here.
            m_strResult = doc.GetElementsByTagName("RESULT").Item(0).InnerText;
		    m_strResult = m_strResult.Trim();
			m_xmlDoc = doc;

			return 1;
		}
    }
}
