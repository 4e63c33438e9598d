/*
 * Fetches from the server every event of one actor with the action descriptions attached to it,
 * plus the name of the actor it inherits from. execute stores the id, name and clone index, and
 * generateServicePackage puts them with IActorType into the template. spliteServicePackage fills a
 * new dictionary from event name to MCDoDesc2 list and sets ParentActorName. Callers read the
 * outcome through LsEvents and ParentActorName, because execute itself always returns 1.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Security;

using SyleTec.MiveNor.ServiceList;
using Common.Net;
using MiveNor.MCService;


namespace SyleTec.MiveNor.MCActorControlService
{
    /// <summary>
    /// 演员控制服务：
    /// 获取演员的所有Do1及其对应的actions
    /// </summary>
    public class MCGetEventsAction2Service : global::MiveNor.MCService.MCService
    {
        int m_iActorType;
        int m_iActorId;
        string m_strActorName;
        int m_iCloneIndex;

        string m_strResult;

        /// <summary>
        /// ACTOR_TYPE comes from this property, which execute leaves unchanged; set it before
        /// execute, or 0 is sent.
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
        public int ICloneIndex
        {
            get { return m_iCloneIndex; }
            set { m_iCloneIndex = value; }
        }

        //事件名，动作列表
        Dictionary<string, List<MCDoDesc2>> m_lsEvents = new Dictionary<string, List<MCDoDesc2>>();
        public Dictionary<string, List<MCDoDesc2>> LsEvents
        {
            get { return m_lsEvents; }
        }

        /// <summary>
        /// Starts as the text null and is replaced by the INHERITTEDACTOR_NAME text of each reply.
        /// </summary>
        string m_parentActorName = "null";
        public string ParentActorName
        { get { return m_parentActorName; } }        

        public MCGetEventsAction2Service()
        {
            m_strServiceType = "MCActorControlService";
            m_strServiceName = "GetEventsAction2";
            m_enumServiceName = SyleTec.MiveNor.ServiceList.enumService.GET_EVENTSACTION2;

            MCServiceManager.getInstance().addMCService(this);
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
			      </BASE_PROPS>
				
				  <INHERITTEDACTOR_NAME>null</INHERITTEDACTOR_NAME>
			      <EVENT>
				      <EVENT_NAME>null</EVENT_NAME>
				      <ACTION_LIST>null</ACTION_LIST>
			      </EVENT>
			    </ACTOR_PROPS>
			  </SERVICE_PARAS>
			</SERVICE>
            ";
        }

        /// <summary>
        /// 发送服务请求
        /// </summary>
        /// <param name="_iActorId">演员Id</param>
        /// <param name="_strActorName">演员名称</param>
        /// <param name="_iCloneIndex">演员克隆索引Id</param>
        /// <returns></returns>
        public int execute(int _iActorId, string _strActorName, int _iCloneIndex)
        {
            m_iActorId = _iActorId;
            m_strActorName = _strActorName;
            m_iCloneIndex = _iCloneIndex;

            string strService = generateServicePackage();
            string strReturn = ServiceNetRequester.getInstance().sendRequest(strService);

            spliteServicePackage(strReturn);

            return 1;
        }

        protected override string generateServicePackage()
        {
            m_strService = string.Format(m_strServiceFormat,
                m_strServiceType,
                m_strServiceName,
                m_iActorType,
                m_iActorId,
                SecurityElement.Escape(m_strActorName),
                m_iCloneIndex);
            return m_strService;
        }

        protected override int spliteServicePackage(string _strXmlStream)
        {
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            xmlDoc.LoadXml(_strXmlStream);
            
            // A new dictionary is filled, so after a reply it holds only that reply's events, and
            // one a caller held from an earlier call stays as it was.
            m_lsEvents = new Dictionary<string, List<MCDoDesc2>>();

            #region 获取父Actor

            // The path is matched from the document root; a reply without this element makes
            // SelectSingleNode return null and this line throw.
            m_parentActorName = xmlDoc.SelectSingleNode("SERVICE/SERVICE_PARAS/ACTOR_PROPS/INHERITTEDACTOR_NAME").InnerText;
                

	        #endregion

            #region 获取Do1及其action，并添加到Dictionary中

            // Each EVENT element gives at most one dictionary entry. EVENT_NAME and ACTION_LIST
            // must be present in each, or the lookups below throw.
            XmlNodeList eventNodeList = xmlDoc.SelectNodes("SERVICE/SERVICE_PARAS/ACTOR_PROPS/EVENT");
            for (int i = 0; i < eventNodeList.Count; ++i)
            {
                List<MCDoDesc2> actionList = new List<MCDoDesc2>();
                XmlNode eventNode = eventNodeList[i];
                
                string strEventName = eventNode.SelectSingleNode("EVENT_NAME").InnerText;

                XmlNodeList doList = eventNode.SelectSingleNode("ACTION_LIST").ChildNodes;
                foreach (XmlNode action in doList)
                {
                    MCDoDesc2 doHandle = new MCDoDesc2();
                    // Elements have a null Value, while text nodes do not, so only element
                    // children of ACTION_LIST become actions. A text such as the template's null
                    // is skipped.
                    if (action.Value == null)
                    { 
                        // Each action element needs id, uuid, type and desc attributes, and id and
                        // type must parse as integers. A missing attribute makes GetNamedItem
                        // return null and the Value read throw.
                        string strID = action.Attributes.GetNamedItem("id").Value;
                        string strUUID = action.Attributes.GetNamedItem("uuid").Value;
                        string strType = action.Attributes.GetNamedItem("type").Value;
                        string strDesc = action.Attributes.GetNamedItem("desc").Value;
                        doHandle.SetDoDesc(strUUID,strDesc, int.Parse(strID), int.Parse(strType));
                        
                        // For type 2 the first child describes a parent action; an id of -1 there
                        // means none, and SetParentDoDesc is skipped. The parent description is
                        // given the outer action's uuid.
                        if(int.Parse(strType) == 2)//多动作
                        {
                            XmlNode childAction = action.FirstChild;
                            strID = childAction.Attributes.GetNamedItem("id").Value;
                            if (!strID.Equals("-1"))
                            {
                                strType = childAction.Attributes.GetNamedItem("type").Value;
                                strDesc = childAction.Attributes.GetNamedItem("desc").Value;
                                doHandle.SetParentDoDesc(strUUID, strDesc, int.Parse(strID), int.Parse(strType));
                            }
                        }
                        actionList.Add(doHandle);
                    }
                }

                // Events with no element actions are left out, so an event whose ACTION_LIST holds
                // only text never appears. Add throws ArgumentException if two EVENT elements with
                // actions share a name.
                if (actionList.Count > 0)
                {
                    m_lsEvents.Add(strEventName, actionList);
                }
            }

            #endregion

            m_xmlDoc = xmlDoc;

            return 1;
        }
    }
}
