/*
 * General events such as click, focus and contact share one request flow. Each public operation
 * stores the actor and action in the inherited fields and sets the service state. It then builds
 * the SERVICE XML, sends it through the ServiceNetRequester singleton and parses the reply back
 * into the action. The small subclasses at the end only set a service name and enum and register
 * themselves with the service manager. Every call rewrites the shared fields, so calls on one
 * instance overwrite each other's values, and the last ones stay in place for the next
 * activatitionEvent.
 */
using Common.Net;
using MiveNor;
using MiveNor.MCService;
using SyleTec.MiveNor.ServiceList;
using System.Security;
using System.Xml;
using MiveNor.MCService;
using SyleTec.MiveNor.MCEventService.GenerateEventService;

namespace SyleTec.MiveNor.MCEventService.MCGenerateEventService
{
    public class MCBaseGeneralEvent : MCGeneralEventService
    {
        public MCBaseGeneralEvent()
        {
            // The base constructor runs first, so each subclass below registers itself with the
            // service manager only after this format and these defaults are set.
            m_strResult = "null";
            m_strServiceType = "MCGeneralEventService";

            //创建事件的默认值
            IEventActorCloneIndex = 0;
            EnumEventActorType = enumActorType.NORMALEDIT_ACTOR;
            // Placeholders {0} to {9} are filled in generateServicePackage. {9} receives raw
            // action XML, and RESULT is always sent as null.
            m_strServiceFormat = @"
            <SERVICE>
                <SERVICE_TYPE>{0}</SERVICE_TYPE>
                <SERVICE_NAME>{1}</SERVICE_NAME>
                <SERVICE_STATE>{2}</SERVICE_STATE>
                <SERVICE_EVENT>
                    <ACTOR_TYPE>{3}</ACTOR_TYPE>
                    <ACTOR_ID>{4}</ACTOR_ID>
                    <ACTOR_NAME>{5}</ACTOR_NAME>
                    <ACTOR_CLONEINDEX>{6}</ACTOR_CLONEINDEX>
                    <EVENT_PARAS>
                        <ACTION_ID>{7}</ACTION_ID>
                        <ACTION_NAME>{8}</ACTION_NAME>
                    </EVENT_PARAS>
                    <EVENT_ACTION>{9}</EVENT_ACTION>
                </SERVICE_EVENT>
                <RESULT>null</RESULT>
            </SERVICE>";
        }

        //设置事件参数
        public virtual int setParas(int _iActorId, string _strActorName,int _iCloneIndex)
        {
            // Only stores the actor; nothing is sent until activatitionEvent or one of the request
            // methods runs.
            IEventActorId = _iActorId;
            StrEventActorName = _strActorName;
            IEventActorCloneIndex = _iCloneIndex;
            return 1;
        }

        //事件发动方法
        public override int activatitionEvent()
        {
            // Sends an ADD with the stored actor and no action, so EVENT_ACTION carries the text
            // null and ACTION_ID carries 0.
            Add(IEventActorId, StrEventActorName, IEventActorCloneIndex, null);
            return 1;
        }

        //生成服务请求包方法
        protected override string generateServicePackage()
        {
            // These defaults apply when no action is attached: the package then holds null for the
            // action XML and name, and 0 for its id.
            string strAction = "null";
            int iEventActionId = 0;
            string strActionName = "null";

            if (EventAction != null)
            {
                strAction = EventAction.generateServicePackage();
                iEventActionId = EventAction.IEventActionId;
                strActionName = EventAction.StrActionName;  
            }

            // The actor name is escaped, so markup characters in it stay text.
            m_strService = string.Format(m_strServiceFormat,m_strServiceType,m_strServiceName,StrServiceState,
                EnumEventActorType,IEventActorId,SecurityElement.Escape(StrEventActorName), IEventActorCloneIndex,iEventActionId,strActionName,strAction);

            // The actor type is formatted by default, which writes the enum member name. Example:
            // an ADD on a ClickEvent gives SERVICE_TYPE MCGeneralEventService, SERVICE_NAME
            // ClickEvent and SERVICE_STATE ADD.
            return m_strService;
        }

        //分拆服务反馈包
        protected override int spliteServicePackage(string _strXmlStream)
        {
            XmlDocument xmlDocument = new XmlDocument();
            // Stops the parser from resolving external resources named in the reply.
            xmlDocument.XmlResolver = null;
            xmlDocument.LoadXml(_strXmlStream);

            if (EventAction != null)
            {
                // The id and name come from the first ACTION_ID and ACTION_NAME anywhere in the
                // reply. A missing element gives a null item and a NullReferenceException; a
                // non-numeric id gives a FormatException.
                EventAction.IEventActionId = int.Parse(xmlDocument.GetElementsByTagName("ACTION_ID").Item(0).InnerText);
                EventAction.StrActionName = xmlDocument.GetElementsByTagName("ACTION_NAME").Item(0).InnerText;
                // StrActionParasPath points at EVENT_ACTION, and the action reads its own fields
                // below that node.
                XmlNode _actionNode = xmlDocument.SelectSingleNode(StrActionParasPath);
                EventAction.spliteServicePackage(_actionNode);
            }

            // Without an action, the reply is only loaded as XML, which throws if it is malformed.
            return 1;
        }

        //在数据库新增一个事件（目前事件分两种，一种是开发工具自己设定的事件，一种是用户自己生成的事件）
        public int Add(int _iActorId, string _strActorName, int _iCloneIndex, MCEventServiceAction _eventAction)
        {
            IEventActorId = _iActorId;
            StrEventActorName = _strActorName;
            IEventActorCloneIndex = _iCloneIndex;
            EventAction = _eventAction;
            StrServiceState = "ADD";
            // The build must come before sendRequest, which sends m_strService. Without it, the
            // text of the previous request would be sent again.
            generateServicePackage();
            string strResponse = ServiceNetRequester.getInstance().sendRequest(this.m_strService);
            spliteServicePackage(strResponse);
            // Returns 0 whatever the reply holds; Delete and Update return 1.
            return 0;
        }
        
        //从数据库删除一个事件
        public int Delete(int _iActorId, string _strActorName, int _iCloneIndex, MCEventServiceAction _eventAction)
        {
            IEventActorId = _iActorId;
            StrEventActorName = _strActorName;
            IEventActorCloneIndex = _iCloneIndex;
            EventAction = _eventAction;
            StrServiceState = "DELETE";
            generateServicePackage();
            string strResponse = ServiceNetRequester.getInstance().sendRequest(this.m_strService);
            spliteServicePackage(strResponse);
            return 1;
        }

        //更新数据库事件记录
        public int Update(int _iActorId, string _strActorName, int _iCloneIndex, MCEventServiceAction _eventAction)
        {
            IEventActorId = _iActorId;
            StrEventActorName = _strActorName;
            IEventActorCloneIndex = _iCloneIndex;
            EventAction = _eventAction;
            StrServiceState = "UPDATE";
            this.generateServicePackage();
            string strResponse = ServiceNetRequester.getInstance().sendRequest(this.m_strService);
            spliteServicePackage(strResponse);
            return 1;
        }

        //从数据库取出事件记录作为Event实例返回,需要指定返回哥Action类型要求
        public MCEventServiceAction Get(int _iActorId, string _strActorName, int _iCloneIndex, MCEventServiceAction _eventAction)
        {
            IEventActorId = _iActorId;
            StrEventActorName = _strActorName;
            IEventActorCloneIndex = _iCloneIndex;
            EventAction = _eventAction;
            StrServiceState = "GET";
            this.generateServicePackage();
            string strResponse = ServiceNetRequester.getInstance().sendRequest(this.m_strService);
            spliteServicePackage(strResponse);
            // Returns the same action object that was passed in, now filled from the reply, or
            // null if null was passed.
            return EventAction;
        }

        /// <summary>
        /// Same flow with state OVERRIDE, returning the filled action as Get does.
        /// </summary>
        public MCEventServiceAction Override(int _iActorId, string _strActorName, int _iActorIndex, MCEventServiceAction _eventAction)
        {
            IEventActorId = _iActorId;
            StrEventActorName = _strActorName;
            IEventActorCloneIndex = _iActorIndex;
            EventAction = _eventAction;
            StrServiceState = "OVERRIDE";
            this.generateServicePackage();
            string strResponse = ServiceNetRequester.getInstance().sendRequest(this.m_strService);
            spliteServicePackage(strResponse);
            return EventAction;
        }
    }

    /// <summary>
    /// The event classes below differ only in the service name and enum they set before
    /// registering.
    /// </summary>
    public class MCClickEvent : MCBaseGeneralEvent
    {
        //初始化参数
        public MCClickEvent()
        {
            m_strServiceName = "ClickEvent";
            m_enumServiceName = enumService.EV_CLICK;
            MCServiceManager.getInstance().addMCService(this);  //添加到服务管理集合里去
        }
    }

    public class MCCustMsgEvent : MCBaseGeneralEvent
    {
        //初始化参数
        public MCCustMsgEvent()
        {
            m_strServiceName = "CustMessage";
            m_enumServiceName = enumService.EV_CUSTMESSAGE;
            MCServiceManager.getInstance().addMCService(this);  //添加到服务管理集合里去
        }
    }

    public class MCContactEvent : MCBaseGeneralEvent
    {
        //初始化参数
        public MCContactEvent()
        {
            m_strServiceName = "ContactEvent";
            m_enumServiceName = enumService.EV_CONTACT;
            MCServiceManager.getInstance().addMCService(this);  //添加到服务管理集合里去
        }
    }

    public class MCLostFocusEvent : MCBaseGeneralEvent
    {
        //初始化参数
        public MCLostFocusEvent()
        {
            m_strServiceName = "LostFocusEvent";
            m_enumServiceName = enumService.EV_LOST_FOCUS;
            MCServiceManager.getInstance().addMCService(this);  //添加到服务管理集合里去
        }
    }

    public class MCFocusEvent : MCBaseGeneralEvent
    {
        //初始化参数
        public MCFocusEvent()
        {
            m_strServiceName = "GetFocusEvent";
            m_enumServiceName = enumService.EV_FOCUS;
            MCServiceManager.getInstance().addMCService(this);  //添加到服务管理集合里去
        }
    }
    public class MCNetFinishEvent : MCBaseGeneralEvent
    {
        //初始化参数
        public MCNetFinishEvent()
        {
            m_strServiceName = "NetFinishEvent";
            m_enumServiceName = enumService.EV_NETFINISH;
            MCServiceManager.getInstance().addMCService(this);  //添加到服务管理集合里去
        }
    }
}
