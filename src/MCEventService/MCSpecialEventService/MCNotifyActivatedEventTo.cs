/*
 * Builds XML service messages that tie an event's actor to a receiving actor, sends them through
 * the ServiceNetRequester singleton, and reads back a list of notify event names. Add, Delete and
 * Get each copy their arguments into the instance fields and set StrServiceState. They then call
 * generateServicePackage, which picks the ADD, DELETE or GET template from that state, and
 * spliteServicePackage, which rebuilds the name list from the reply. The fields and the state are
 * shared by all three methods, so each must set them before the message is generated. The
 * constructor registers the instance with the MCServiceManager singleton.
 */
using System.Collections.Generic;
using SyleTec.MiveNor.ServiceList;
using SyleTec.MiveNor;
using MiveNor;
using MiveNor.MCService;
using Common.Net;
using System.Security;
using System.Xml;

using SyleTec.MiveNor.MCListService;

namespace SyleTec.MiveNor.MCEventService.MCSpecialEventService
{
    /// <summary>
    /// MCNotifyActivatedEventTo 是特殊事件服务类
    /// 它的作用是让一个事件触发后可以通知其他事件在下一个CYCLE活动
    /// </summary>
    public class MCNotifyActivatedEventTo : EventService
    {
        /// <summary>
        /// - m_enumEventActorType 指事件类型
        /// - m_iEventActorId 指事件演员ID
        /// - m_iEventActorCloneIndex 指事件演员克隆索引
        /// </summary>
        private enumActorType m_enumEventActorType;
        /// <summary>
        /// Holds the literal text "null" until Add, Delete or Get assigns a name, so a message
        /// built before then carries that text in EVENTACTOR_NAME.
        /// </summary>
        private string m_strEventActorName = "null";
        private int m_iEventActorId;
        private int m_iEventActorCloneIndex;

        /// <summary>
        ///- m_activatedEvent 被激活事件
        ///- m_enumActivatedEventActorType 指事件类型
        ///- m_iActivatedEventActorId 指事件演员Id
        ///- m_iActivatedEventActorCloneIndex 指事件演员克隆索引 
        /// </summary>
        private EventService m_activatedEvent;
        private enumActorType m_enumActivatedEventActorType;
        private string m_strActivatedEventActorName = "null";
        private int m_iActivatedEventActorId;
        private int m_iActivatedEventActorCloneIndex;

        /// <summary>
        /// m_enumReciveActorType 指事件类型
        /// m_iReciveActorId 指事件演员ID
        /// m_iReciveActorCloneIndex 指事件演员克隆索引
        /// </summary>
        private enumActorType m_enumReciveActorType;
        /// <summary>
        /// Filled from the receiving-actor arguments of Add, Delete and Get and written into the
        /// RECIVE elements, placeholders {11} to {14}, of every template.
        /// </summary>
        private string m_strReciveActorName = "null";
        private int m_iReciveActorId;
        private int m_iReciveActorCloneIndex;

        /// <summary>
        /// 保存鼠标在画布上的最后按下的局部的坐标
        /// </summary>
        private int m_iLineLocalX;
        private int m_iLineLocalY;

        /// <summary>
        /// 激活的事件的某个连线点的下标
        /// </summary>
        private int m_activateIndex;

        //服务请求报文格式
        private string m_strAddServiceFormat;
        /// <summary>
        /// Only the delete template has a sixteenth placeholder, {15}, which is filled with
        /// m_activateIndex; the add and get templates stop at {14}.
        /// </summary>
        private string m_strDeleteServiceFormat;
        /// <summary>
        /// The get template sends a single placeholder EVENT inside NOTIFYEVENTS, and the EVENT
        /// elements of the reply are what spliteServicePackage collects.
        /// </summary>
        private string m_getServiceFormat;

        /// <summary>
        /// Reused across calls: spliteServicePackage clears and refills this same instance, so a
        /// reference taken earlier shows the names from the latest reply.
        /// </summary>
        List<string> m_lsNotifyEventNames = new List<string>();
        public List<string> LsNotifyEventNames
        {
            get 
            {
                // Returns the live list, not a copy, so a caller that modifies it changes the
                // service's own state.
                return m_lsNotifyEventNames;
            }
        }

        /// <summary>
        /// Sets the type and name that fill placeholders {0} and {1}, then registers this instance
        /// with the MCServiceManager singleton before the templates are assigned.
        /// </summary>
        public MCNotifyActivatedEventTo() : base()
        {
            m_strServiceType = "MCSpecialEventService";
            m_strServiceName = "NotifyActivatedEventTo";
            m_enumServiceName = enumService.SET_ACTIVATION_EVENT;
            MCServiceManager.getInstance().addMCService(this);

            // Placeholders {3} to {6} describe the event actor, {7} to {10} the activated actor
            // and {11} to {14} the receiving actor, so generateServicePackage must pass its
            // arguments in that order.
            m_strAddServiceFormat = @"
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
			            <ACTIVATEDEVENTACTOR_TYPE>{7}</ACTIVATEDEVENTACTOR_TYPE>
			            <ACTIVATEDEVENTACTOR_ID>{8}</ACTIVATEDEVENTACTOR_ID>
			            <ACTIVATEDEVENTACTOR_NAME>{9}</ACTIVATEDEVENTACTOR_NAME>
			            <ACTIVATEDEVENTACTOR_CLONEINDEX>{10}</ACTIVATEDEVENTACTOR_CLONEINDEX>
			            
			            <RECIVEACTOR_TYPE>{11}</RECIVEACTOR_TYPE>
			            <RECIVEEVENTACTOR_ID>{12}</RECIVEEVENTACTOR_ID>
			            <RECIVEEVENTACTOR_NAME>{13}</RECIVEEVENTACTOR_NAME>
			            <RECIVEEVENTACTOR_CLONEINDEX>{14}</RECIVEEVENTACTOR_CLONEINDEX>
			            
			            
			        </EVENT_PARAS>
			    </SERVICE_EVENT>
			    <RESULT>null</RESULT>
			</SERVICE>";

            m_strDeleteServiceFormat = @"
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
			            <ACTIVATEDEVENTACTOR_TYPE>{7}</ACTIVATEDEVENTACTOR_TYPE>
			            <ACTIVATEDEVENTACTOR_ID>{8}</ACTIVATEDEVENTACTOR_ID>
			            <ACTIVATEDEVENTACTOR_NAME>{9}</ACTIVATEDEVENTACTOR_NAME>
			            <ACTIVATEDEVENTACTOR_CLONEINDEX>{10}</ACTIVATEDEVENTACTOR_CLONEINDEX>
			            
			            <RECIVEACTOR_TYPE>{11}</RECIVEACTOR_TYPE>
			            <RECIVEEVENTACTOR_ID>{12}</RECIVEEVENTACTOR_ID>
			            <RECIVEEVENTACTOR_NAME>{13}</RECIVEEVENTACTOR_NAME>
			            <RECIVEEVENTACTOR_CLONEINDEX>{14}</RECIVEEVENTACTOR_CLONEINDEX>
			            
			            <ACTIVATE_INDEX>{15}</ACTIVATE_INDEX>
			        </EVENT_PARAS>
			    </SERVICE_EVENT>
			    <RESULT>null</RESULT>
			</SERVICE>";

            m_getServiceFormat = @"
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
			            <ACTIVATEDEVENTACTOR_TYPE>{7}</ACTIVATEDEVENTACTOR_TYPE>
			            <ACTIVATEDEVENTACTOR_ID>{8}</ACTIVATEDEVENTACTOR_ID>
			            <ACTIVATEDEVENTACTOR_NAME>{9}</ACTIVATEDEVENTACTOR_NAME>
			            <ACTIVATEDEVENTACTOR_CLONEINDEX>{10}</ACTIVATEDEVENTACTOR_CLONEINDEX>
			            
			            <RECIVEACTOR_TYPE>{11}</RECIVEACTOR_TYPE>
			            <RECIVEEVENTACTOR_ID>{12}</RECIVEEVENTACTOR_ID>
			            <RECIVEEVENTACTOR_NAME>{13}</RECIVEEVENTACTOR_NAME>
			            <RECIVEEVENTACTOR_CLONEINDEX>{14}</RECIVEEVENTACTOR_CLONEINDEX>
			            
			            <NOTIFYEVENTS>
							<EVENT>0</EVENT>
						</NOTIFYEVENTS>
			        </EVENT_PARAS>
			    </SERVICE_EVENT>
			    <RESULT>null</RESULT>
			</SERVICE>";
        }

        /// <summary>
        /// 生成服务请求接口报文
        /// </summary>
        /// <returns>服务请求接口报文</returns>
        protected override string generateServicePackage()
        {
            // The state string picks the template, and for any other state m_strService is left as
            // it was and returned unchanged. Names go through SecurityElement.Escape so that
            // characters such as < and & become entities and the XML stays well formed. Enum
            // values are formatted by string.Format as their member names.
            if (StrServiceState == "ADD")
            {
                //生成定义期服务报文
                m_strService = string.Format(m_strAddServiceFormat , m_strServiceType , m_strServiceName , StrServiceState , m_enumEventActorType , m_iEventActorId , SecurityElement.Escape(m_strEventActorName),m_iEventActorCloneIndex,
                    m_enumActivatedEventActorType , m_iActivatedEventActorId , SecurityElement.Escape(m_strActivatedEventActorName) , m_iActivatedEventActorCloneIndex,
                    m_enumReciveActorType , m_iReciveActorId,SecurityElement.Escape(m_strReciveActorName),m_iReciveActorCloneIndex);
            }
            else if (StrServiceState == "DELETE")
            {
                //生成删除期服务报文
                m_strService = string.Format(m_strDeleteServiceFormat, m_strServiceType, m_strServiceName, StrServiceState, m_enumEventActorType, m_iEventActorId, SecurityElement.Escape(m_strEventActorName), m_iEventActorCloneIndex,
                    m_enumActivatedEventActorType, m_iActivatedEventActorId, SecurityElement.Escape(m_strActivatedEventActorName), m_iActivatedEventActorCloneIndex,
                    m_enumReciveActorType, m_iReciveActorId, SecurityElement.Escape(m_strReciveActorName), m_iReciveActorCloneIndex,
                    m_activateIndex);
            }
            else if (StrServiceState == "GET")
            {
                
                //生成获取服务报文
                m_strService = string.Format(m_getServiceFormat, m_strServiceType, m_strServiceName, StrServiceState, m_enumEventActorType, m_iEventActorId, SecurityElement.Escape(m_strEventActorName), m_iEventActorCloneIndex,
                    m_enumActivatedEventActorType, m_iActivatedEventActorId, SecurityElement.Escape(m_strActivatedEventActorName), m_iActivatedEventActorCloneIndex,
                    m_enumReciveActorType, m_iReciveActorId, SecurityElement.Escape(m_strReciveActorName), m_iReciveActorCloneIndex);
                
            }

            return m_strService;
        }


        /// <summary>
        /// LoadXml throws XmlException on a malformed reply. Otherwise the inner text of each EVENT
        /// under NOTIFYEVENTS is collected in document order, and a reply without such elements
        /// leaves the list empty. The method returns 1 in every case.
        /// </summary>
        protected override int spliteServicePackage(string _strXmlStream)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(_strXmlStream);

            //获取所有通知事件
            XmlNodeList notifyEventsNodeList = doc.SelectNodes("SERVICE/SERVICE_EVENT/EVENT_PARAS/NOTIFYEVENTS/EVENT");

            //清空通知事件列表
            m_lsNotifyEventNames.Clear();
            // For example, a reply with EVENT texts "A" and "B" yields [A, B], and an ADD or
            // DELETE reply without NOTIFYEVENTS also leaves the list cleared.
            foreach (XmlNode node in notifyEventsNodeList)
            {
                m_lsNotifyEventNames.Add(node.InnerText);
            }
            return 1;
        }

        /// <summary>
        /// 添加通知激活事件服务类
        /// </summary>
        /// <param name="_iEventActorId">事件的演员的Id</param>
        /// <param name="_strEventActorName">事件的演员的名称</param>
        /// <param name="_iEventCloneIndex">事件的演员克隆体的索引</param>
        /// <param name="_activatedEvent">被激活事件</param>
        /// <param name="_iReciveActorId">接受通知的演员Id</param>
        /// <param name="_strReciveActorName">接受通知的演员名称</param>
        /// <param name="_iReciveCloneIndex">接受通知的克隆体索引</param>
        /// <returns>返回0</returns>
        public int Add(int _iEventActorId, string _strEventActorName, int _iEventCloneIndex,EventService _activatedEvent,int _iReciveActorId , string _strReciveActorName,int _iReciveCloneIndex)
        {


            //调用事件申明活动函数
            m_activatedEvent = _activatedEvent;
            // activatitionEvent runs before any field is set or any request is sent, and a null
            // _activatedEvent throws NullReferenceException here.
            m_activatedEvent.activatitionEvent();

            //设置服务的状态
            StrServiceState = "ADD";

            //合成服务请求
            m_iEventActorId = _iEventActorId;
            m_strEventActorName = _strEventActorName;
            m_iEventActorCloneIndex = _iEventCloneIndex;

            // The activated-actor fields take the same id, name and clone index as the event
            // actor, so in messages sent from this class both groups carry identical values.
            m_iActivatedEventActorId = _iEventActorId;
            m_strActivatedEventActorName = _strEventActorName;
            m_iActivatedEventActorCloneIndex = _iEventCloneIndex;

            m_iReciveActorId = _iReciveActorId;
            m_strReciveActorName = _strReciveActorName;
            m_iReciveActorCloneIndex = _iReciveCloneIndex;

            //生成事件服务相应报文
            string strRequest = generateServicePackage();
            
            //发送服务请求报文
            string strResult = ServiceNetRequester.getInstance().sendRequest(strRequest);
            //分解事件服务请求结果报文
            spliteServicePackage(strResult);

            // Returns 0 whatever the reply contains, and the parsed names are read through
            // LsNotifyEventNames.
            return 0;
        }

        /// <summary>
        /// 删除活动激活事件服务类
        /// </summary>
        /// <param name="_iEventActorId">事件的演员的Id</param>
        /// <param name="_strEventActorName">事件的演员的名称</param>
        /// <param name="_iEventCloneIndex">事件的演员克隆体的索引</param>
        /// <param name="_iReciveActorId">接受通知的演员Id</param>
        /// <param name="_strReciveActorName">接受通知的演员名称</param>
        /// <param name="_iReciveCloneIndex">接受通知的克隆体索引</param>
        /// <param name="_activateIndex">激活事件的连线数据所在的索引</param>
        /// <returns>返回1</returns>
        public int Delete(int _iEventActorId, string _strEventActorName, int _iEventCloneIndex, int _iReciveActorId, string _strReciveActorName, int _iReciveCloneIndex,int _activateIndex)
        {
            //设置服务的状态
            StrServiceState = "DELETE";

            //合成服务请求
            m_iEventActorId = _iEventActorId;
            m_strEventActorName = _strEventActorName;
            m_iEventActorCloneIndex = _iEventCloneIndex;

            m_iActivatedEventActorId = _iEventActorId;
            m_strActivatedEventActorName = _strEventActorName;
            m_iActivatedEventActorCloneIndex = _iEventCloneIndex;

            m_iReciveActorId = _iReciveActorId;
            m_strReciveActorName = _strReciveActorName;
            m_iReciveActorCloneIndex = _iReciveCloneIndex;

            // Sent as ACTIVATE_INDEX only in the DELETE message. The other states leave it out,
            // and the field keeps its last value between calls.
            m_activateIndex = _activateIndex;

            //生成事件服务相应报文
            string strRequest = generateServicePackage();

            //发送服务请求报文
            string strResult = ServiceNetRequester.getInstance().sendRequest(strRequest);
            //分解事件服务请求结果报文
            spliteServicePackage(strResult);

            // Returns 1 whatever the reply contains.
            return 1;
        }

        /// <summary>
        /// 更新通知激活事件服务类
        /// </summary>
        /// <param name="_iActorId">演员的Id</param>
        /// <param name="_strActorName">演员的Name</param>
        /// <param name="_eventAction">事件服务动作</param>
        /// <param name="_strMouseUpType">鼠标弹起类型</param>
        /// <returns>返回1</returns>
        public int Update(int _iActorId, string _strActorName, MCEventServiceAction _eventAction, string _strMouseUpType)
        {
            return 1;
        }

        /// <summary>
        /// 获取通知激活事件服务
        /// </summary>
        /// <param name="_iEventActorId">事件的演员的Id</param>
        /// <param name="_strEventActorName">事件的演员的名称</param>
        /// <param name="_iEventCloneIndex">事件的演员克隆体的索引</param>
        /// <param name="_iReciveActorId">接受通知的演员Id</param>
        /// <param name="_strReciveActorName">接受通知的演员名称</param>
        /// <param name="_iReciveCloneIndex">接受通知的克隆体索引</param>
        /// <returns></returns>
        public MCEventServiceAction Get(int _iEventActorId, string _strEventActorName, int _iEventCloneIndex, int _iReciveActorId, string _strReciveActorName, int _iReciveCloneIndex)
        {
            //设置服务的状态
            StrServiceState = "GET";

            //合成服务请求
            m_iEventActorId = _iEventActorId;
            // The field copies follow the same order as Add and Delete. StrServiceState is already
            // GET at this point, which generateServicePackage needs in order to choose the get
            // template.
            m_strEventActorName = _strEventActorName;
            m_iEventActorCloneIndex = _iEventCloneIndex;

            m_iActivatedEventActorId = _iEventActorId;
            m_strActivatedEventActorName = _strEventActorName;
            m_iActivatedEventActorCloneIndex = _iEventCloneIndex;

            m_iReciveActorId = _iReciveActorId;
            m_strReciveActorName = _strReciveActorName;
            m_iReciveActorCloneIndex = _iReciveCloneIndex;

            //生成事件服务相应报文
            string strRequest = generateServicePackage();

            //发送服务请求报文
            string strResult = ServiceNetRequester.getInstance().sendRequest(strRequest);
            //分解事件服务请求结果报文
            spliteServicePackage(strResult);
            // EventAction is a base-class member that this method does not assign, while the names
            // parsed from the reply are in LsNotifyEventNames.
            return EventAction;
        }
    }
}
