/*
 * A flip gesture event built like the multi-gesture event: it derives from EventService and
 * carries a flip type in EVENT_PARAS. Each request method fills the shared fields, sets the
 * service state, builds and sends the SERVICE XML, and parses the reply into the flip type and the
 * attached action. Get takes no flip type, so it sends whatever value the previous call or reply
 * left in the field.
 */
using System;
using System.Security;
using System.Xml;

using Common.Net;

using MiveNor;
using MiveNor.MCService;

using SyleTec.MiveNor.ServiceList;
using SyleTec.MiveNor.MCEventService;
using SyleTec.MiveNor.MCEventService.MCAction;

namespace SyleTec.MiveNor.MCEventService.MCSpecialEventService
{
    public class MCGestureFlipingEvent : EventService
    {
        /// <summary>
        /// Starts as the text null, so a request sent before any flip type is set carries that
        /// text.
        /// </summary>
        private String m_flipType = "null";
        private int m_iPathId;

        //属性定义
        public String FlipType
        {
            // Read-only from outside; it changes only through setParas, the request methods or a
            // reply.
            get { return m_flipType; }
        }
        //初始化参数
        public MCGestureFlipingEvent()
        {
            m_strServiceType = "MCSpecialEventService";
            m_strServiceName = "GestureFlipingEvent";
            m_enumServiceName = enumService.EV_FLIPINGEVENT;
            MCServiceManager.getInstance().addMCService(this);  //添加到服务管理集合里去

            // {7} is the escaped flip type; {10} receives the action fragment unescaped, so it
            // nests as elements.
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
                        <FLIPTYPE>{7}</FLIPTYPE>
                        <ACTION_ID>{8}</ACTION_ID>
                        <ACTION_NAME>{9}</ACTION_NAME>
                    </EVENT_PARAS>
                    <EVENT_ACTION>{10}</EVENT_ACTION>
                </SERVICE_EVENT>
                <RESULT>null</RESULT>
            </SERVICE>";
        }

        //设置事件参数
        public virtual int setParas(int _iActorId, string _strActorName, int _iActorIndex, string _flipType)
        {
            // Stores the values only; nothing goes out until activatitionEvent or a request method
            // runs.
            IEventActorId = _iActorId;
            StrEventActorName = _strActorName;
            IEventActorCloneIndex = _iActorIndex;
            m_flipType = _flipType;
            return 1;
        }

        //事件发动方法
        public override int activatitionEvent()
        {
            // An ADD with the stored actor and flip type and no attached action.
            Add(IEventActorId, StrEventActorName, IEventActorCloneIndex, null, m_flipType);
            return 1;
        }

        //生成服务请求包方法
        //由于这个事件的参数和动作操作很特殊，所以只能自己重新实现基类的方法
        protected override string generateServicePackage()
        {
            // Values sent when no action is attached.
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
                StrServiceState,EnumEventActorType, IEventActorId, SecurityElement.Escape(StrEventActorName), IEventActorCloneIndex, SecurityElement.Escape(m_flipType),
                iEventActionId, strActionName, strAction);

            // The result is kept in m_strService, which the request methods pass to sendRequest.
            return m_strService;
        }

        //分拆服务反馈包
        protected override int spliteServicePackage(string _strXmlStream)
        {
            XmlDocument xmlDocument = new XmlDocument();
            xmlDocument.XmlResolver = null;
            // External resources named in the reply are not resolved while loading.
            xmlDocument.LoadXml(_strXmlStream);
            //处理特殊参数
            XmlNode flipTypeNode = xmlDocument.SelectSingleNode("SERVICE/SERVICE_EVENT/EVENT_PARAS/FLIPTYPE");
            // The flip type is read by an absolute path from the SERVICE root. If the reply lacks
            // it, flipTypeNode is null and this line throws before the action is read.
            m_flipType = flipTypeNode.InnerText;

            if (EventAction != null)
            {
                // Uses the first ACTION_ID and ACTION_NAME in the reply; a non-numeric id throws a
                // FormatException.
                EventAction.IEventActionId = int.Parse(xmlDocument.GetElementsByTagName("ACTION_ID").Item(0).InnerText);
                EventAction.StrActionName = xmlDocument.GetElementsByTagName("ACTION_NAME").Item(0).InnerText;
                // StrActionParasPath selects EVENT_ACTION, below which the action reads its
                // ACTION_PARAS.
                XmlNode _actionNode = xmlDocument.SelectSingleNode(StrActionParasPath);
                EventAction.spliteServicePackage(_actionNode);
            }

            // Always 1; failures appear only as exceptions.
            return 1;
        }

        //在数据库新增一个事件（目前事件分两种，一种是开发工具自己设定的事件，一种是用户自己生成的事件）
        public int Add(int _iActorId, string _strActorName, int _iActorIndex, MCEventServiceAction _eventAction, string _flipType)
        {
            IEventActorId = _iActorId;
            StrEventActorName = _strActorName;
            IEventActorCloneIndex = _iActorIndex;
            EventAction = _eventAction;
            m_flipType = _flipType;
            StrServiceState = "ADD";
            // Built before sending, because sendRequest uses the m_strService produced by this
            // call.
            this.generateServicePackage();
            string strResponse = ServiceNetRequester.getInstance().sendRequest(this.m_strService);
            spliteServicePackage(strResponse);
            // Returns 0, while Delete and Update return 1, regardless of the reply.
            return 0;
        }
        
        //从数据库删除一个事件
        public int Delete(int _iActorId, string _strActorName, int _iActorIndex, MCEventServiceAction _eventAction, string _flipType)
        {
            IEventActorId = _iActorId;
            StrEventActorName = _strActorName;
            IEventActorCloneIndex = _iActorIndex;
            EventAction = _eventAction;
            m_flipType = _flipType;
            StrServiceState = "DELETE";
            this.generateServicePackage();
            string strResponse = ServiceNetRequester.getInstance().sendRequest(this.m_strService);
            spliteServicePackage(strResponse);
            return 1;
        }

        //更新数据库事件记录
        public int Update(int _iActorId, string _strActorName, int _iActorIndex, MCEventServiceAction _eventAction, string _flipType)
        {
            IEventActorId = _iActorId;
            StrEventActorName = _strActorName;
            IEventActorCloneIndex = _iActorIndex;
            EventAction = _eventAction;
            m_flipType = _flipType;
            StrServiceState = "UPDATE";
            this.generateServicePackage();
            string strResponse = ServiceNetRequester.getInstance().sendRequest(this.m_strService);
            spliteServicePackage(strResponse);
            return 1;
        }

        //从数据库取出事件记录作为Event实例返回,需要指定返回哥Action类型要求
        public MCEventServiceAction Get(int _iActorId, string _strActorName, int _iActorIndex, MCEventServiceAction _eventAction)
        {
            // Unlike the other operations, this one does not set m_flipType. The GET carries the
            // flip type left by the last call or reply, and the reply then replaces it.
            IEventActorId = _iActorId;
            StrEventActorName = _strActorName;
            IEventActorCloneIndex = _iActorIndex;
            EventAction = _eventAction;
            StrServiceState = "GET";
            this.generateServicePackage();
            string strResponse = ServiceNetRequester.getInstance().sendRequest(this.m_strService);
            spliteServicePackage(strResponse);
            // Returns the passed action filled from the reply, or null if none was passed.
            return EventAction;
        }

        /// <summary>
        /// An OVERRIDE request with the given flip type, returning the filled action as Get does.
        /// </summary>
        public MCEventServiceAction Override(int _iActorId, string _strActorName, int _iActorIndex, MCEventServiceAction _eventAction, string _flipType)
        {
            IEventActorId = _iActorId;
            StrEventActorName = _strActorName;
            IEventActorCloneIndex = _iActorIndex;
            EventAction = _eventAction;
            m_flipType = _flipType;
            StrServiceState = "OVERRIDE";
            this.generateServicePackage();
            string strResponse = ServiceNetRequester.getInstance().sendRequest(this.m_strService);
            spliteServicePackage(strResponse);
            return EventAction;
        }
    }
}
