/*
 * Models the collision-finish event service. An instance holds the event actor, the actor it
 * collided with and an optional action, and exchanges them with a remote service as an XML
 * package. Each public operation (Add, Delete, Update, Get, Override) writes its arguments into
 * the instance fields and stamps a state word. It then builds the package with
 * generateServicePackage, sends it through ServiceNetRequester and feeds the reply to
 * spliteServicePackage, which overwrites those same fields. Because request and reply share the
 * fields, the values read after a call are the reply's, not the caller's. setParas only stores
 * values, and activatitionEvent sends the stored values as an Add without an action.
 */
using System;
using System.Security;
using System.Xml;
using MiveNor;
using MiveNor.MCService;
using Common.Net;
using SyleTec.MiveNor;
using SyleTec.MiveNor.ServiceList;


namespace SyleTec.MiveNor.MCEventService.MCSpecialEventService
{
    /// <summary>
    /// Each new instance adds itself to the MCServiceManager singleton from its constructor. The
    /// template, state word, package string and actor fields it fills are inherited members of
    /// EventService.
    /// </summary>
    public class MCCollisionFinishEvent : EventService
    {
        #region 成员变量
        //成员变量 : 碰撞对象类型
        private enumActorType m_enumCollActorType;
        //成员变量 : 碰撞者ID
        private int m_iCollActorId;
        //成员变量 : 碰撞者名称
        private string m_strCollActorName;
        //成员变量 : 碰撞者克隆体索引（0表示该Actor没有克隆体）
        private int m_iCollCloneIndex;        
        #endregion 

        #region 成员访问器            
            /// <summary>
            /// Returns the collided actor's name as last stored by setParas, by an operation's
            /// arguments or by a parsed reply.
            /// </summary>
            public string CollActorName
            {
                get { return this.m_strCollActorName; }
            }
            public int CollCloneIndex
            {
                get { return this.m_iCollCloneIndex; }
            }
            
        #endregion

        /// <summary>
        /// Stores actor and collider values without any network traffic and returns 1. The collider
        /// type is not a parameter, so it keeps whatever the constructor or an earlier call left in
        /// it.
        /// </summary>
        public virtual int setParas(int _iActorId, string _strActorName, int _iActorIndex, int _iCollActorId, string _strCollActorName, int _iCollCloneIndex)
        {
            this.IEventActorId = _iActorId;
            this.StrEventActorName = _strActorName;
            this.IEventActorCloneIndex = _iActorIndex;
            this.m_iCollActorId = _iCollActorId;
            this.m_strCollActorName = _strCollActorName;
            this.m_iCollCloneIndex = _iCollCloneIndex;
            
            return 1;
        }
        //UI测试用
        public override int activatitionEvent()
        {
            // Sends an Add built from the stored values with a null action. The package therefore
            // carries ACTION_ID 0 and the text null for ACTION_NAME and EVENT_ACTION, and the
            // reply's action elements are not read.
            this.Add(this.IEventActorId, this.StrEventActorName, this.IEventActorCloneIndex, null, this.m_enumCollActorType, this.m_iCollActorId, this.CollActorName, this.CollCloneIndex);

            return 1;
        }

        public MCCollisionFinishEvent()
        {
            this.m_strServiceType = "MCSpecialEventService";
            this.m_strServiceName = "CollisionFinishEvent";
            this.m_enumServiceName = ServiceList.enumService.EV_COLLISION_FINISH;
            // The collider type starts as NORMALEDIT_ACTOR, so a package built before any
            // operation still has a defined COLACTOR_TYPE.
            this.m_enumCollActorType = enumActorType.NORMALEDIT_ACTOR;
            // Registration comes before m_strServiceFormat is assigned, so the instance is already
            // held by the manager while its template is still unset.
            MCServiceManager.getInstance().addMCService(this);

            // Template with placeholders {0} to {13}. The argument list in generateServicePackage
            // must keep exactly this order, and because the text goes through string.Format, any
            // literal brace added here must be doubled.
            this.m_strServiceFormat = @"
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
                        <COLACTOR_TYPE>{7}</COLACTOR_TYPE>
                        <COLACTOR_ID>{8}</COLACTOR_ID>
                        <COLACTOR_NAME>{9}</COLACTOR_NAME>
                        <COLACTOR_CLONEINDEX>{10}</COLACTOR_CLONEINDEX>
                        <ACTION_ID>{11}</ACTION_ID>
                        <ACTION_NAME>{12}</ACTION_NAME>
                    </EVENT_PARAS>
                    <EVENT_ACTION>{13}</EVENT_ACTION>
                    </SERVICE_EVENT>
                <RESULT>null</RESULT>
            </SERVICE>";
        }

        protected override string generateServicePackage()
        {
            /*
            <SERVICE>
                <SERVICE_TYPE></SERVICE_TYPE>
                <SERVICE_NAME></SERVICE_NAME>
                <SERVICE_STATE></SERVICE_STATE>
                <SERVICE_EVENT>
                    <EVENTACTOR_TYPE></EVENTACTOR_TYPE>
                    <EVENTACTOR_ID></EVENTACTOR_ID>
                    <EVENTACTOR_NAME></EVENTACTOR_NAME>
                    <EVENTACTOR_CLONEINDEX></EVENTACTOR_CLONEINDEX>
                    <EVENT_PARAS>
                        <COLACTOR_TYPE></COLACTOR_TYPE>
                        <COLACTOR_ID></COLACTOR_ID>
                        <COLACTOR_NAME></COLACTOR_NAME>
                        <COLACTOR_CLONEINDEX></COLACTOR_CLONEINDEX>
                        <ACTION_ID></ACTION_ID>
                        <ACTION_NAME></ACTION_NAME>
                    </EVENT_PARAS>
                    <EVENT_ACTION>

                    </EVENT_ACTION>
                </SERVICE_EVENT>
                <RESULT>null</RESULT>
            </SERVICE>
             */
            
            //生成EventAction部分的XML
            string tmp_strActionDo = "null";
            // These are the defaults used when no action is attached: action id 0, and the text
            // null for both the action name and the EVENT_ACTION body.
            int tmp_iActionId = 0;
            string tmp_strActionName = "null";
            if (this.EventAction != null)
            {
                // The action builds its own XML fragment, which is placed as-is inside
                // EVENT_ACTION, while its id and name fill ACTION_ID and ACTION_NAME.
                tmp_strActionDo = this.EventAction.generateServicePackage();
                tmp_iActionId = this.EventAction.IEventActionId;
                tmp_strActionName = this.EventAction.StrActionName;
            }

            // The names are escaped and a null name prints as an empty element.
            this.m_strService = string.Format(
                this.m_strServiceFormat, 
                this.m_strServiceType,
                this.m_strServiceName,
                this.StrServiceState,
                this.EnumEventActorType,
                this.IEventActorId,
                SecurityElement.Escape(this.StrEventActorName),
                this.IEventActorCloneIndex,
                (int)this.m_enumCollActorType,
                this.m_iCollActorId,
                SecurityElement.Escape(this.m_strCollActorName),
                this.m_iCollCloneIndex,
                tmp_iActionId,
                tmp_strActionName,
                tmp_strActionDo);

            // The finished package is also kept in m_strService, so the last package built stays
            // readable after the call returns.
            return this.m_strService;
        }
        /// <summary>
        /// Parses a reply that must use the element names of the request template. Each value comes
        /// from the first element with that tag anywhere in the document, and the method returns 1.
        /// </summary>
        protected override int spliteServicePackage(string _strXmlStream)
        {
            XmlDocument tmp_xmlDoc = new XmlDocument();
            // With no resolver, external DTDs or entities referenced by the reply are not fetched
            // while loading.
            tmp_xmlDoc.XmlResolver = null;
            // Malformed XML makes LoadXml throw, and the exception passes up through the operation
            // that called this method.
            tmp_xmlDoc.LoadXml(_strXmlStream);

            // If a tag is absent, Item(0) returns null and reading InnerText throws. Non-numeric
            // text makes Convert.ToInt32 throw, and any integer is cast into the enum without a
            // range check; for example, text 3 becomes the enum value 3 whether or not a member
            // has that value.
            this.m_enumCollActorType = (enumActorType)Convert.ToInt32(tmp_xmlDoc.GetElementsByTagName("COLACTOR_TYPE").Item(0).InnerText);
            this.m_iCollActorId = Convert.ToInt32(tmp_xmlDoc.GetElementsByTagName("COLACTOR_ID").Item(0).InnerText);
            // The name is read as parsed text, so an escaped &lt; written into the package comes
            // back as <.
            this.m_strCollActorName = tmp_xmlDoc.GetElementsByTagName("COLACTOR_NAME").Item(0).InnerText;
            this.m_iCollCloneIndex = Convert.ToInt32(tmp_xmlDoc.GetElementsByTagName("COLACTOR_CLONEINDEX").Item(0).InnerText);
            
            // Action elements are read only when an action object was attached before sending;
            // otherwise ACTION_ID, ACTION_NAME and EVENT_ACTION in the reply are ignored.
            if (this.EventAction != null)
            {
                this.EventAction.IEventActionId = int.Parse(tmp_xmlDoc.GetElementsByTagName("ACTION_ID").Item(0).InnerText);
                this.EventAction.StrActionName = tmp_xmlDoc.GetElementsByTagName("ACTION_NAME").Item(0).InnerText;
                // StrActionParasPath selects the node handed to the action for its own parsing,
                // and SelectSingleNode yields null when nothing matches it.
                XmlNode tmp_xmlNode = tmp_xmlDoc.SelectSingleNode(this.StrActionParasPath);
                this.EventAction.spliteServicePackage(tmp_xmlNode);
            }

            return 1;
        }

        //重载MCService的接口
        public int Add(int _iActorId, string _strActorName, int _iActorIndex, MCEventServiceAction _eventAction, enumActorType _enumCollActorType, int _iCollActorId,string _strCollActorName,int _iCollCloneIndex)
        {
            // All five operations run the same steps in the same order: copy arguments, set the
            // state word, build, send, then parse the reply into the same fields.
            this.IEventActorId = _iActorId;
            this.StrEventActorName = _strActorName;
            this.IEventActorCloneIndex = _iActorIndex;
            this.EventAction = _eventAction;
            this.m_enumCollActorType = _enumCollActorType;
            this.m_iCollActorId = _iCollActorId;
            this.m_strCollActorName = _strCollActorName;
            this.m_iCollCloneIndex = _iCollCloneIndex;
            
            // The state word fills SERVICE_STATE and is the only part of the package that differs
            // between the five operations for the same arguments.
            this.StrServiceState = "ADD";

            // Build, send and parse must stay in this order, because the reply is parsed into the
            // very fields the package was built from. Add returns 0 whatever the reply holds.
            string strPackage = this.generateServicePackage();
            string strResponse = ServiceNetRequester.getInstance().sendRequest(strPackage);
            //解析已经交互完成的请求/回应数据包字符流
            this.spliteServicePackage(strResponse);
            //暂时不处理返回值
            return 0;
            
        }
        /// <summary>
        /// Delete sends the full set of actor, collider and action values and returns 1 regardless
        /// of the reply.
        /// </summary>
        public int Delete(int _iActorId, string _strActorName, int _iActorIndex, MCEventServiceAction _eventAction, enumActorType _enumCollActorType, int _iCollActorId,string _strCollActorName,int _iCollCloneIndex)
        {
            this.IEventActorId = _iActorId;
            this.StrEventActorName = _strActorName;
            this.IEventActorCloneIndex = _iActorIndex;
            this.EventAction = _eventAction;
            this.m_enumCollActorType = _enumCollActorType;
            this.m_iCollActorId = _iCollActorId;
            this.m_strCollActorName = _strCollActorName;
            this.m_iCollCloneIndex = _iCollCloneIndex;
            
            this.StrServiceState = "DELETE";

            string strPackage = this.generateServicePackage();
            string strResponse = ServiceNetRequester.getInstance().sendRequest(strPackage);
            //解析已经交互完成的请求/回应数据包字符流
            this.spliteServicePackage(strResponse);
            return 1;
        }
        /// <summary>
        /// Update follows the same steps with the state word UPDATE and also returns 1 regardless
        /// of the reply.
        /// </summary>
        public int Update(int _iActorId, string _strActorName, int _iActorIndex, MCEventServiceAction _eventAction, enumActorType _enumCollActorType, int _iCollActorId,string _strCollActorName,int _iCollCloneIndex)
        {
            this.IEventActorId = _iActorId;
            this.StrEventActorName = _strActorName;
            this.IEventActorCloneIndex = _iActorIndex;
            this.EventAction = _eventAction;
            this.m_enumCollActorType = _enumCollActorType;
            this.m_iCollActorId = _iCollActorId;
            this.m_strCollActorName = _strCollActorName;
            this.m_iCollCloneIndex = _iCollCloneIndex;
            
            this.StrServiceState = "UPDATE";

            string strPackage = this.generateServicePackage();
            string strResponse = ServiceNetRequester.getInstance().sendRequest(strPackage);
            //解析已经交互完成的请求/回应数据包字符流
            this.spliteServicePackage(strResponse);
            //暂时不处理返回值
            return 1;
        }
        /// <summary>
        /// Get returns the action object passed in, after the reply has filled in its id, name and
        /// parameters; with a null action it returns null.
        /// </summary>
        public MCEventServiceAction Get(int _iActorId, string _strActorName, int _iActorIndex, MCEventServiceAction _eventAction, enumActorType _enumCollActorType, int _iCollActorId,string _strCollActorName,int _iCollCloneIndex)
        {
            this.IEventActorId = _iActorId;
            this.StrEventActorName = _strActorName;
            this.IEventActorCloneIndex = _iActorIndex;
            this.EventAction = _eventAction;
            this.m_enumCollActorType = _enumCollActorType;
            this.m_iCollActorId = _iCollActorId;
            this.m_strCollActorName = _strCollActorName;
            this.m_iCollCloneIndex = _iCollCloneIndex;

            this.StrServiceState = "GET";

            string strPackage = this.generateServicePackage();
            string strResponse = ServiceNetRequester.getInstance().sendRequest(strPackage);
            //解析已经交互完成的请求/回应数据包字符流
            this.spliteServicePackage(strResponse);
            return this.EventAction;
        }
        /// <summary>
        /// Override behaves like Get with the state word OVERRIDE, returning the same action object
        /// after the reply has filled it.
        /// </summary>
        public MCEventServiceAction Override(int _iActorId, string _strActorName, int _iActorIndex, MCEventServiceAction _eventAction, enumActorType _enumCollActorType, int _iCollActorId,string _strCollActorName,int _iCollCloneIndex)
        {
            this.IEventActorId = _iActorId;
            this.StrEventActorName = _strActorName;
            this.IEventActorCloneIndex = _iActorIndex;
            this.EventAction = _eventAction;
            this.m_enumCollActorType = _enumCollActorType;
            this.m_iCollActorId = _iCollActorId;
            this.m_strCollActorName = _strCollActorName;
            this.m_iCollCloneIndex = _iCollCloneIndex;

            this.StrServiceState = "OVERRIDE";

            string strPackage = this.generateServicePackage();
            string strResponse = ServiceNetRequester.getInstance().sendRequest(strPackage);
            //解析已经交互完成的请求/回应数据包字符流
            this.spliteServicePackage(strResponse);
            return this.EventAction;
        }
    }
}
