/*
 * A multi-touch gesture event that follows the general events' request flow but derives from
 * EventService directly, because its request carries one more parameter, the gesture type. Each
 * request method stores the actor, action and gesture type in fields and sets the service state.
 * It then builds the SERVICE XML, sends it with ServiceNetRequester and parses the reply, which
 * also overwrites the stored gesture type. Its element names start with EVENTACTOR_ rather than
 * ACTOR_, and its service type is MCSpecialEventService.
 */
using System.Security;
using System.Xml;

using MiveNor;
using MiveNor.MCService;

using SyleTec.MiveNor.ServiceList;
using SyleTec.MiveNor.MCEventService;

using Common.Net;

namespace SyleTec.MiveNor.MCEventService.MCGenerateEventService
{
    //多点触摸事件类
    //代表用户在界面上的上的伸缩手势参数
    //详细描述：多点触摸时候产生的伸缩事件，可能是放大(zoom in)缩小(zoom out)
    public class MCMultigestureEvent : EventService
    {
        /// <summary>
        /// Set by setParas or a request method and replaced by the GESTURE_TYPE of each reply;
        /// callers outside the class can only read it.
        /// </summary>
        private string m_gestureType;

        public string GestureType
        {
            get { return m_gestureType; }
        }
        
        //初始化参数
        public MCMultigestureEvent()
        {
            m_strServiceType = "MCSpecialEventService";
            m_strServiceName = "MultiGestureEvent";
            m_enumServiceName = enumService.EV_MULTIGESTURE;
            // Registration happens before this constructor assigns m_strServiceFormat on the next
            // line.
            MCServiceManager.getInstance().addMCService(this);  //添加到服务管理集合里去

            // Eleven placeholders: {7} is the escaped gesture type and {10} the raw action XML.
            m_strServiceFormat = @"
            <SERVICE>
                <SERVICE_TYPE>{0}</SERVICE_TYPE>
                <SERVICE_NAME>{1}</SERVICE_NAME>
                <SERVICE_STATE>{2}</SERVICE_STATE>
                <SERVICE_EVENT>
                    <EVENTACTOR_TYPE>{3}</EVENTACTOR_TYPE>
                    <EVENTACTOR_ID>{4}</EVENTACTOR_ID>
                    <EVENTACTOR_NAME>{5}</EVENTACTOR_NAME>
                    <EVENTACTOR_CLONEINDEX>{6}</EVENTACTOR_CLONEINDEX>
                    <EVENT_PARAS>
                        <GESTURE_TYPE>{7}</GESTURE_TYPE>
                        <ACTION_ID>{8}</ACTION_ID>
                        <ACTION_NAME>{9}</ACTION_NAME>
                    </EVENT_PARAS>
                    <EVENT_ACTION>{10}</EVENT_ACTION>
                </SERVICE_EVENT>
                <RESULT>null</RESULT>
            </SERVICE>";
        }

        //设置事件参数
        public virtual int setParas(int _iActorId, string _strActorName, int _iActorIndex, string _gestureType)
        {
            // Stores the values only; the next activatitionEvent sends them.
            IEventActorId = _iActorId;
            StrEventActorName = _strActorName;
            IEventActorCloneIndex = _iActorIndex;
            m_gestureType = _gestureType;
            return 1;
        }

        //事件发动方法
        public override int activatitionEvent()
        {
            // Sends an ADD with the stored actor and gesture type and no action.
            Add(IEventActorId, StrEventActorName, IEventActorCloneIndex, null, m_gestureType);
            return 1;
        }

        //生成服务请求包方法
        //由于这个事件的参数和动作操作很特殊，所以只能自己重新实现基类的方法
        protected override string generateServicePackage()
        {
            // Values used for a request without an action: the text null and id 0.
            string strAction = "null";
            int iEventActionId = 0;
            string strActionName = "null";

            if (EventAction != null)
            {
                strAction = EventAction.generateServicePackage();
                iEventActionId = EventAction.IEventActionId;
                strActionName = EventAction.StrActionName;
            }

            m_strService = string.Format(m_strServiceFormat, m_strServiceType, m_strServiceName,
                StrServiceState,EnumEventActorType, IEventActorId, SecurityElement.Escape(StrEventActorName), IEventActorCloneIndex, SecurityElement.Escape(m_gestureType),
                iEventActionId, strActionName, strAction);

            // The actor name and the gesture type are escaped; the action name is written as it
            // stands.
            return m_strService;
        }

        //分拆服务反馈包
        protected override int spliteServicePackage(string _strXmlStream)
        {
            XmlDocument xmlDocument = new XmlDocument();
            xmlDocument.XmlResolver = null;
            // Loads without resolving external resources. The gesture type is then taken from the
            // first GESTURE_TYPE element; a reply without one throws a NullReferenceException
            // before the action is touched.
            xmlDocument.LoadXml(_strXmlStream);
            //处理特殊参数
            m_gestureType = xmlDocument.GetElementsByTagName("GESTURE_TYPE").Item(0).InnerText;

            if (EventAction != null)
            {
                // The action's id, name and parameters are read back only when an action was
                // passed to the request.
                EventAction.IEventActionId = int.Parse(xmlDocument.GetElementsByTagName("ACTION_ID").Item(0).InnerText);
                EventAction.StrActionName = xmlDocument.GetElementsByTagName("ACTION_NAME").Item(0).InnerText;
                XmlNode _actionNode = xmlDocument.SelectSingleNode(StrActionParasPath);
                EventAction.spliteServicePackage(_actionNode);
            }

            // Always 1; a malformed reply surfaces as an exception from LoadXml or the lookups.
            return 1;
        }

        //在数据库新增一个事件（目前事件分两种，一种是开发工具自己设定的事件，一种是用户自己生成的事件）
        public int Add(int _iActorId, string _strActorName, int _iActorCloneIndex, MCEventServiceAction _eventAction, string _gestureType)
        {
            IEventActorId = _iActorId;
            StrEventActorName = _strActorName;
            IEventActorCloneIndex = _iActorCloneIndex;
            EventAction = _eventAction;
            m_gestureType = _gestureType;
            StrServiceState = "ADD";
            // The package must be rebuilt before sending, since sendRequest takes m_strService as
            // built here.
            this.generateServicePackage();
            string strResponse = ServiceNetRequester.getInstance().sendRequest(this.m_strService);
            spliteServicePackage(strResponse);
            // Add returns 0 and the other operations return 1, whatever the reply says.
            return 0;
        }
        
        //从数据库删除一个事件
        public int Delete(int _iActorId, string _strActorName, int _iActorCloneIndex, MCEventServiceAction _eventAction, string _gestureType)
        {
            IEventActorId = _iActorId;
            StrEventActorName = _strActorName;
            IEventActorCloneIndex = _iActorCloneIndex;
            EventAction = _eventAction;
            m_gestureType = _gestureType;
            StrServiceState = "DELETE";
            this.generateServicePackage();
            string strResponse = ServiceNetRequester.getInstance().sendRequest(this.m_strService);
            spliteServicePackage(strResponse);
            return 1;
        }

        //更新数据库事件记录
        public int Update(int _iActorId, string _strActorName, int _iActorCloneIndex, MCEventServiceAction _eventAction, string _gestureType)
        {
            IEventActorId = _iActorId;
            StrEventActorName = _strActorName;
            IEventActorCloneIndex = _iActorCloneIndex;
            EventAction = _eventAction;
            m_gestureType = _gestureType;
            StrServiceState = "UPDATE";
            this.generateServicePackage();
            string strResponse = ServiceNetRequester.getInstance().sendRequest(this.m_strService);
            spliteServicePackage(strResponse);
            return 1;
        }

        //从数据库取出事件记录作为Event实例返回,需要指定返回哥Action类型要求
        public MCEventServiceAction Get(int _iActorId, string _strActorName, int _iActorCloneIndex, MCEventServiceAction _eventAction, string _gestureType)
        {
            IEventActorId = _iActorId;
            StrEventActorName = _strActorName;
            IEventActorCloneIndex = _iActorCloneIndex;
            EventAction = _eventAction;
            m_gestureType = _gestureType;
            StrServiceState = "GET";
            this.generateServicePackage();
            string strResponse = ServiceNetRequester.getInstance().sendRequest(this.m_strService);
            spliteServicePackage(strResponse);
            // Returns the passed action filled from the reply, or null if none was passed.
            return EventAction;
        }

        /// <summary>
        /// An OVERRIDE request with the same field updates as Get.
        /// </summary>
        public MCEventServiceAction Override(int _iActorId, string _strActorName, int _iActorIndex, MCEventServiceAction _eventAction, string _gestureType)
        {
            IEventActorId = _iActorId;
            StrEventActorName = _strActorName;
            IEventActorCloneIndex = _iActorIndex;
            EventAction = _eventAction;
            m_gestureType = _gestureType;
            StrServiceState = "OVERRIDE";
            this.generateServicePackage();
            string strResponse = ServiceNetRequester.getInstance().sendRequest(this.m_strService);
            spliteServicePackage(strResponse);
            return EventAction;
        }
    }
}
