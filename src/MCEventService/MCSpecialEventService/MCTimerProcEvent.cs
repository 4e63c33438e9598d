/*
 * Sends timer-event requests for one actor to the server and reads the server's answer back into
 * the same object. Each request method (Add, Delete, Update, Get, Override) stores its arguments
 * in the fields and sets a state word. It then calls generateServicePackage to fill the XML
 * template, sends the text with ServiceNetRequester, and passes the reply to spliteServicePackage,
 * which overwrites the timer and action fields from it. setParas only stores values, and
 * activatitionEvent later sends them as an ADD with no action. The constructor registers the
 * instance in MCServiceManager under EV_TIMER, so a newer instance replaces an older one there.
 */
using System;
using System.Security;
using System.Xml;
using MiveNor;
using Common.Net;
using MiveNor.MCService;
using SyleTec.MiveNor.ServiceList;

namespace SyleTec.MiveNor.MCEventService.MCSpecialEventService
{
    /// <summary>
    /// Each request reuses these fields, so a value left by one call is sent by the next call
    /// unless that call overwrites it.
    /// </summary>
    public class MCTimerProcEvent : EventService
    {
        #region 参数
        private int m_iEventActorId;
        private int m_iEventActorCloneIndex;
        /// <summary>
        /// Timer ID and name start as 0 and "null", and each parsed reply replaces them with its
        /// TIMER_ID and TIMER_NAME.
        /// </summary>
        private int m_iTimerId;

        public int IEventActorCloneIndex
        {
            set { m_iEventActorCloneIndex = value; }
            get { return m_iEventActorCloneIndex; }
        }

        public int ITimerId
        {
            set { m_iTimerId = value; }
            get { return m_iTimerId; }
        }

        public String StrTimerName
        {
            set { m_strTimerName = value; }
            get { return m_strTimerName; }
        }

        private string m_strEventActorName = "null";
        private string m_strTimerName = "null";
        /// <summary>
        /// Refreshed from EventAction on each generateServicePackage call; it stays "null" while no
        /// action is attached.
        /// </summary>
        private string m_strActionName = "null";
        #endregion

        public MCTimerProcEvent()
        {
            // m_enumServiceName must be set before addMCService, because the registry files the
            // service under that value when it is added.
            m_strServiceType = "MCSpecialEventService";
            m_strServiceName = "TimerProcEvent";
            m_enumServiceName = ServiceList.enumService.EV_TIMER;
            MCServiceManager.getInstance().addMCService(this);

            // Placeholders {0} to {11} are filled by generateServicePackage in this order. {11}
            // takes the action's own XML unescaped, so it becomes child elements of EVENT_ACTION.
            // The literal has no other braces, which string.Format would otherwise read as
            // placeholders.
            m_strServiceFormat = @"
            <SERVICE>
              <SERVICE_TYPE>{0}</SERVICE_TYPE>
              <SERVICE_NAME>{1}</SERVICE_NAME>
              <SERVICE_STATE>{2}</SERVICE_STATE>
              <SERVICE_EVENT>
                <!--Event Actor-->
                <EVENTACTOR_TYPE>{3}</EVENTACTOR_TYPE>
                <EVENTACTOR_ID>{4}</EVENTACTOR_ID>
                <EVENTACTOR_NAME>{5}</EVENTACTOR_NAME>
                <EVENTACTOR_CLONEINDEX>{6}</EVENTACTOR_CLONEINDEX>
                <!--Event Paras-->
                <EVENT_PARAS>
    	            <TIMER_ID>{7}</TIMER_ID>
    	            <TIMER_NAME>{8}</TIMER_NAME>
                    <ACTION_ID>{9}</ACTION_ID>
    	            <ACTION_NAME>{10}</ACTION_NAME>
                </EVENT_PARAS>
                <!--ActionDo-->
                <EVENT_ACTION>
                  {11}
                </EVENT_ACTION>
              </SERVICE_EVENT>
              <RESULT>null</RESULT>
            </SERVICE>";
        }

        #region 构造服务
        /// <summary>
        /// Fills the template from the current fields and also keeps the result in m_strService.
        /// With no action, EVENT_ACTION holds the text "null" and ACTION_ID is 0. The actor type is
        /// written as the enum's integer value, e.g. 3 rather than its name.
        /// </summary>
        protected override string generateServicePackage()
        {
            string strActionService = EventAction == null ? "null" : EventAction.generateServicePackage();
            m_strActionName = EventAction == null ? "null" : EventAction.StrActionName;
            // The names are XML-escaped, so markup characters in them stay text.
            m_strService = string.Format(this.m_strServiceFormat,
                                m_strServiceType,
                                m_strServiceName,
                                StrServiceState,
                                (int)EnumEventActorType,
                                IEventActorId,
                                SecurityElement.Escape(StrEventActorName),
                                IEventActorCloneIndex,
                                m_iTimerId,
                                SecurityElement.Escape(m_strTimerName),
                                EventAction == null ? 0 : EventAction.IEventActionId,
                                m_strActionName,
                                strActionService);
            return m_strService;
        }
        #endregion

        #region 解析数据
        /// <summary>
        /// Reads the reply into the fields and returns 0 in every case. A missing element makes
        /// Item(0) null and throws. Non-numeric ID text makes Convert.ToInt32 or int.Parse throw,
        /// and fields read before that point stay changed.
        /// </summary>
        protected override int spliteServicePackage(string _strXmlStream)
        {
            //读取XML流
            XmlDocument xmlDoc = new XmlDocument();
            // A null resolver stops LoadXml from fetching any external DTD or entity that the
            // reply refers to.
            xmlDoc.XmlResolver = null;
            xmlDoc.LoadXml(_strXmlStream);
            int iEventActorType = Convert.ToInt32(xmlDoc.GetElementsByTagName("EVENTACTOR_TYPE").Item(0).InnerText);
            m_iEventActorId = Convert.ToInt32(xmlDoc.GetElementsByTagName("EVENTACTOR_ID").Item(0).InnerText);
            m_strEventActorName = xmlDoc.GetElementsByTagName("EVENTACTOR_NAME").Item(0).InnerText;
            m_iEventActorCloneIndex = Convert.ToInt32(xmlDoc.GetElementsByTagName("EVENTACTOR_CLONEINDEX").Item(0).InnerText);
            // GetElementsByTagName searches the whole document and Item(0) takes the first match
            // in document order. If the action XML reuses a tag name, the EVENT_PARAS copy is
            // taken only while it comes first, as it does in the template.
            m_iTimerId = Convert.ToInt32(xmlDoc.GetElementsByTagName("TIMER_ID").Item(0).InnerText);
            m_strTimerName = xmlDoc.GetElementsByTagName("TIMER_NAME").Item(0).InnerText;
            // With no attached action, the reply's ACTION_* elements and action parameters are not
            // read.
            if (EventAction != null)
            {
                EventAction.IEventActionId = int.Parse(xmlDoc.GetElementsByTagName("ACTION_ID").Item(0).InnerText);
                EventAction.StrActionName = xmlDoc.GetElementsByTagName("ACTION_NAME").Item(0).InnerText;

                // StrActionParasPath comes from the base class; the node found there is handed to
                // the action so it can parse its own parameters.
                XmlNode actionNode = xmlDoc.SelectSingleNode(StrActionParasPath);
                this.EventAction.spliteServicePackage(actionNode);
            }

            return 0;
        }
        #endregion

        #region 向服务器发送MCActorConttrolService服务请求
        /// <summary>
        /// 添加定时器处理事件
        /// </summary>
        /// <param name="_iEventActorId">演员Id</param>
        /// <param name="_strEventActorName">演员名字</param>
        /// <param name="_iCloneIndex">克隆Id</param>
        /// <param name="_iTimerId">定时器Id</param>
        /// <param name="_strTimerName">定时器名字</param>
        /// <param name="_eventAction">处理事件</param>
        /// <returns></returns>
        public int Add(int _iEventActorId,string _strEventActorName,int _iCloneIndex, int _iTimerId,string _strTimerName,global::MiveNor.MCEventServiceAction _eventAction)
        {
            // Add, Update and Override set every request field before building. Add returns 0
            // whatever the server answers.
            this.IEventActorId = _iEventActorId;
            StrEventActorName = _strEventActorName;
            m_iEventActorCloneIndex = _iCloneIndex;
            // The state word tells the server which operation this shared template carries.
            StrServiceState = "ADD";
 
            this.m_iTimerId = _iTimerId;
            m_strTimerName = _strTimerName;
            // Stored before generateServicePackage, which reads it. Passing null sends the text
            // "null" as the action.
            this.EventAction = _eventAction;

            //将事件服务构造成XML流
            String servicePackage = generateServicePackage();

            //将服务请求发送给服务器
            String result = ServiceNetRequester.getInstance().sendRequest(servicePackage);

            //解析返回的结果
            spliteServicePackage(result);
            return 0;
        }

        /// <summary>
        /// 删除定时器处理事件
        /// </summary>
        /// <param name="_iEventActorId">演员Id</param>
        /// <param name="_strEventActorName">演员名字</param>
        /// <param name="_iCloneIndex">克隆Id</param>
        /// <returns></returns>
        public int Delete(int _iEventActorId, string _strEventActorName, int _iCloneIndex,global::MiveNor.MCEventServiceAction _eventAction)
        {
            // Delete leaves m_iTimerId and m_strTimerName untouched. The request therefore carries
            // the timer values from an earlier call or reply, or 0 and "null" on a fresh instance.
            this.IEventActorId = _iEventActorId;
            StrEventActorName = _strEventActorName;
            m_iEventActorCloneIndex = _iCloneIndex;
            StrServiceState = "DELETE";

            EventAction = _eventAction;

            //将事件服务构造成XML流
            String servicePackage = generateServicePackage();

            //将服务请求发送给服务器
            String result = ServiceNetRequester.getInstance().sendRequest(servicePackage);

            //解析返回的结果
            spliteServicePackage(result);
            return 0;
        }

        /// <summary>
        /// 设置定时器服务参数
        /// </summary>
        /// <param name="_iEventActorId">演员Id</param>
        /// <param name="_strEventActorName">演员名字</param>
        /// <param name="_iCloneIndex">克隆Id</param>
        /// <param name="_iTimerId">定时器Id</param>
        /// <param name="_strTimerName">定时器名字</param>
        public void setParas(int _iEventActorId,string _strEventActorName,int _iCloneIndex, int _iTimerId,string _strTimerName)
        {
            // Stores the values without setting a state word or sending anything;
            // activatitionEvent sends them later.
            this.IEventActorId = _iEventActorId;
            StrEventActorName = _strEventActorName;
            m_iEventActorCloneIndex = _iCloneIndex;
            this.m_iTimerId = _iTimerId;
            this.m_strTimerName = _strTimerName;
        }

        public override int activatitionEvent()
        {
            // The null action makes EVENT_ACTION "null" and ACTION_ID 0, and the reply's action
            // data is not read. This method returns 1, while Add itself returns 0.
            Add(IEventActorId, StrEventActorName, IEventActorCloneIndex, m_iTimerId, m_strTimerName, null);
            return 1;
        }

        /// <summary>
        /// 更新定时器处理函数
        /// </summary>
        /// <returns></returns>
        public int Update(int _iEventActorId, string _strEventActorName, int _iCloneIndex,int _iTimerId,string _strTimerName,
                            global::MiveNor.MCEventServiceAction _eventAction)
        {
            this.IEventActorId = _iEventActorId;
            StrEventActorName = _strEventActorName;
            m_iEventActorCloneIndex = _iCloneIndex;
            // Same sequence as Add, with the UPDATE state.
            StrServiceState = "UPDATE";

            this.m_iTimerId = _iTimerId;
            m_strTimerName = _strTimerName;
            this.EventAction = _eventAction;

            //将事件服务构造成XML流
            String servicePackage = generateServicePackage();

            //将服务请求发送给服务器
            String result = ServiceNetRequester.getInstance().sendRequest(servicePackage);

            //解析返回的结果
            spliteServicePackage(result);
            return 0;
        }

        /// <summary>
        /// 根据参数获取定时器服务
        /// </summary>
        /// <returns></returns>
        public int Get(int _iEventActorId,string _strEventActorName,int _iCloneIndex,global::MiveNor.MCEventServiceAction _eventAction)
        {
            // Like Delete, Get sends whatever timer ID and name are already stored. After the call
            // those fields hold the reply's values, which is how a caller reads the result.
            this.IEventActorId = _iEventActorId;
            StrEventActorName = _strEventActorName;
            m_iEventActorCloneIndex = _iCloneIndex;
            StrServiceState = "GET";
            EventAction = _eventAction;

            //将事件服务构造成XML流
            String servicePackage = generateServicePackage();

            //将服务请求发送给服务器
            String result = ServiceNetRequester.getInstance().sendRequest(servicePackage);

            //解析返回的结果
            spliteServicePackage(result);

            return 0;
        }

        /// <summary>
        /// 发送OVERRIDE请求，用于选择备选项时的赋值
        /// </summary>
        /// <param name="_iActorId">演员Id</param>
        /// <param name="_strActorName">演员名字</param>
        /// <param name="_iActorIndex">演员克隆Id</param>
        /// <param name="_iTimerId">定时器Id</param>
        /// <param name="_strTimerName">定时器名字</param>
        /// <param name="_eventAction">事件处理</param>
        /// <returns>返回事件处理</returns>
        public global::MiveNor.MCEventServiceAction Override(int _iActorId,
                                                      string _strActorName,
                                                      int _iActorIndex, 
                                                      int _iTimerId,
                                                      string _strTimerName,
                                                      global::MiveNor.MCEventServiceAction _eventAction)
        {
            // Sets the same fields as Add, but returns the action after spliteServicePackage has
            // filled its ID, name and parameters from the reply. With a null action it returns
            // null.
            this.IEventActorId = _iActorId;
            StrEventActorName = _strActorName;
            IEventActorCloneIndex = _iActorIndex;
            this.EventAction = _eventAction;

            this.m_iTimerId = _iTimerId;
            this.m_strTimerName = _strTimerName;
            
            StrServiceState = "OVERRIDE";

            //将事件服务构造成XML流
            String servicePackage = generateServicePackage();

            //将服务请求发送给服务器
            String result = ServiceNetRequester.getInstance().sendRequest(servicePackage);

            //解析返回的结果
            spliteServicePackage(result);

            return EventAction;
        }
        #endregion
    }
}
