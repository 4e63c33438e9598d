/*
 * Models the collision event service. An instance holds the event actor, the actor it collides
 * with, a collision condition text, a repeat flag and an optional action, and exchanges them with
 * a remote service as an XML package. Each public operation (Add, Delete, Update, Get, Override)
 * copies all its arguments into the fields and sets a state word. It then builds the package with
 * generateServicePackage, sends it through ServiceNetRequester and lets spliteServicePackage
 * overwrite the same fields from the reply. The repeat flag travels as 1 or 0 and is read back
 * with any nonzero number meaning true. setParas only stores values, and activatitionEvent sends
 * them as an Add without an action.
 */
using System;
using System.Security;
using System.Xml;
using MiveNor.MCService;
using Common.Net;
using SyleTec.MiveNor;
using SyleTec.MiveNor.MCEventService;
using SyleTec.MiveNor.ServiceList;

namespace MiveNor.MCEventService.MCSpecialEventService
{
    /// <summary>
    /// Instances register with MCServiceManager in the constructor. The collider type is set
    /// neither there nor in setParas, so until an operation or a reply sets it, it holds the enum's
    /// default numeric 0.
    /// </summary>
    public class MCCollisionEvent : EventService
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
            //成员变量 : 碰撞条件判断（是谁碰撞谁）
            private string m_strCollCondition;
            //成员变量 : 重复碰触时的碰撞事件执行的互斥控制 0--false 1--true
            private Boolean m_bRepeat;
        #endregion 

        #region 成员访问器
            /// <summary>
            /// These accessors are read-only; the fields change only through setParas, the five
            /// operations and the reply parser.
            /// </summary>
            public enumActorType EnumCollActorType
            {
                get { return this.m_enumCollActorType; }
            }
            public int CollActorId
            {
                get { return this.m_iCollActorId; }
            }
            public string CollActorName
            {
                get { return this.m_strCollActorName; }
            }
            public int CollCloneIndex
            {
                get { return this.m_iCollCloneIndex; }
            }
            public string CollCondition
            {
                get { return this.m_strCollCondition; }
            }
            /// <summary>
            /// Reflects the last stored flag or the last parsed COLLEVENT_REPEAT, where any nonzero
            /// number gives true.
            /// </summary>
            public Boolean Repeat
            {
                get { return this.m_bRepeat; }
            }
        #endregion

        public MCCollisionEvent()
        {
            this.m_strServiceType = "MCSpecialEventService";
            this.m_strServiceName = "CollisionEvent";
            this.m_enumServiceName = enumService.EV_COLLISION;
            // Registration comes before the template is assigned, so the manager holds the
            // instance while m_strServiceFormat is still unset.
            MCServiceManager.getInstance().addMCService(this);

            // Template with placeholders {0} to {15}. The argument order in generateServicePackage
            // must match it, and any literal brace added here would need doubling for
            // string.Format.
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
                        <COLLISION_CONDITION>{11}</COLLISION_CONDITION>
                        <COLLEVENT_REPEAT>{12}</COLLEVENT_REPEAT>
                        <ACTION_ID>{13}</ACTION_ID>
                        <ACTION_NAME>{14}</ACTION_NAME>
                    </EVENT_PARAS>
                    <EVENT_ACTION>{15}</EVENT_ACTION>
                </SERVICE_EVENT>
                <RESULT>null</RESULT>
            </SERVICE>";
        }

        /// <summary>
        /// Stores actor, collider, condition and repeat values without sending anything and returns
        /// 1. Neither the collider type nor the action is a parameter here.
        /// </summary>
        public virtual int setParas(int _iActorId,string _strActorName,int _iActorCloneIndex,int _iCollActorId,string _strCollActorName,int _iCollCloneIndex,string _strCollCondition,Boolean _bRepeat)
        {
            this.IEventActorId = _iActorId;
            this.StrEventActorName = _strActorName;
            this.IEventActorCloneIndex = _iActorCloneIndex;
            this.m_iCollActorId = _iCollActorId;
            this.m_strCollActorName = _strCollActorName;
            this.m_iCollCloneIndex = _iCollCloneIndex;
            this.m_strCollCondition = _strCollCondition;
            this.m_bRepeat = _bRepeat;
            return 1;
        }
        //UI测试用
        public override int activatitionEvent()
        {
            // Sends the stored values as an Add with a null action. The collider type passed is
            // the field itself, so a type never set goes out as the default numeric 0.
            this.Add(this.IEventActorId, this.StrEventActorName, this.IEventActorCloneIndex, null, m_enumCollActorType,this.CollActorId, this.CollActorName,this.CollCloneIndex, this.CollCondition ,this.Repeat);

            return 1;
        }

        /// <summary>
        /// Builds the package from the fields in template order. The collider type is written as
        /// its integer and the repeat flag as 1 or 0; for example, m_bRepeat true gives
        /// &lt;COLLEVENT_REPEAT&gt;1&lt;/COLLEVENT_REPEAT&gt;.
        /// </summary>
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
                        <COLLISION_CONDITION></COLLISION_CONDITION>
                        <COLLEVENT_REPEAT></COLLEVENT_REPEAT>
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
            // null for the action name and the EVENT_ACTION body.
            int tmp_iActionId = 0;
            string tmp_strActionName = "null";
            if (this.EventAction != null)
            {
                // The action's own XML fragment is placed as-is inside EVENT_ACTION, while its id
                // and name fill ACTION_ID and ACTION_NAME.
                tmp_strActionDo = this.EventAction.generateServicePackage();
                tmp_iActionId = this.EventAction.IEventActionId;
                tmp_strActionName = this.EventAction.StrActionName;
            }

            // Names and the condition are escaped, so "<" or "&" in them stays text.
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
                SecurityElement.Escape(this.m_strCollCondition),
                this.m_bRepeat?1:0,                
                tmp_iActionId,
                tmp_strActionName,
                tmp_strActionDo);

            // The finished package is also kept in m_strService, so the last package built stays
            // readable after the call.
            return this.m_strService;
        }
        /// <summary>
        /// Parses a reply that must use the element names of the request template, taking the first
        /// element with each tag, and returns 1.
        /// </summary>
        protected override int spliteServicePackage(string _strXmlStream)
        {
            XmlDocument tmp_xmlDoc = new XmlDocument();
            // With no resolver, external DTDs or entities referenced by the reply are not fetched
            // while loading.
            tmp_xmlDoc.XmlResolver = null;
            // Malformed XML makes LoadXml throw, and the exception passes up through the calling
            // operation.
            tmp_xmlDoc.LoadXml(_strXmlStream);

            // Convert.ToInt32 throws on a non-numeric value, so COLACTOR_TYPE must come back as a
            // number, as the package sends it.
            this.m_enumCollActorType = (enumActorType)Convert.ToInt32(tmp_xmlDoc.GetElementsByTagName("COLACTOR_TYPE").Item(0).InnerText);
            // A missing tag makes Item(0) null and InnerText throw, leaving the fields read before
            // it already overwritten.
            this.m_iCollActorId = Convert.ToInt32(tmp_xmlDoc.GetElementsByTagName("COLACTOR_ID").Item(0).InnerText);
            this.m_strCollActorName = tmp_xmlDoc.GetElementsByTagName("COLACTOR_NAME").Item(0).InnerText;
            this.m_iCollCloneIndex = Convert.ToInt32(tmp_xmlDoc.GetElementsByTagName("COLACTOR_CLONEINDEX").Item(0).InnerText);
            // The condition comes back as parsed text, with XML escapes such as &amp; turned back
            // into their characters.
            this.m_strCollCondition = tmp_xmlDoc.GetElementsByTagName("COLLISION_CONDITION").Item(0).InnerText;
            // Any nonzero number means true: 1 or 5 give true and 0 gives false, while non-numeric
            // text makes Convert.ToInt32 throw.
            this.m_bRepeat = Convert.ToInt32(tmp_xmlDoc.GetElementsByTagName("COLLEVENT_REPEAT").Item(0).InnerText) == 0 ? false : true;

            // Action elements are read only when an action object was attached before sending;
            // otherwise they are ignored.
            if (this.EventAction != null)
            {
                this.EventAction.IEventActionId = int.Parse(tmp_xmlDoc.GetElementsByTagName("ACTION_ID").Item(0).InnerText);
                this.EventAction.StrActionName = tmp_xmlDoc.GetElementsByTagName("ACTION_NAME").Item(0).InnerText;
                // StrActionParasPath picks the node handed to the action for its own parsing, and
                // SelectSingleNode yields null when nothing matches it.
                XmlNode tmp_xmlNode = tmp_xmlDoc.SelectSingleNode(this.StrActionParasPath);
                this.EventAction.spliteServicePackage(tmp_xmlNode);
            }

            return 1;
        }

        //重载MCService的接口
        public int Add(int _iActorId, string _strActorName, int _iActorCloneIndex, MCEventServiceAction _eventAction, enumActorType _enumCollActorType, int _iCollActorId,string _strCollActorName,int _iCollCloneIndex,string _strCollCondition,bool _bRepeat)
        {
            // Every operation runs the same sequence: copy arguments, set the state word, build,
            // send, then parse the reply into the same fields.
            this.IEventActorId = _iActorId;
            this.StrEventActorName = _strActorName;
            this.IEventActorCloneIndex = _iActorCloneIndex;
            this.EventAction = _eventAction;
            this.m_enumCollActorType = _enumCollActorType;
            this.m_iCollActorId = _iCollActorId;
            this.m_strCollActorName = _strCollActorName;
            this.m_iCollCloneIndex = _iCollCloneIndex;
            this.m_strCollCondition = _strCollCondition;
            this.m_bRepeat = _bRepeat;

            // The state word fills SERVICE_STATE and is the only part of the package that differs
            // between operations for equal arguments. Add returns 0 whatever the reply holds.
            this.StrServiceState = "ADD";

            string strPackage = this.generateServicePackage();
            // The reply replaces the values just copied in, so the accessors read after the call
            // show what the reply contained.
            string strResponse = ServiceNetRequester.getInstance().sendRequest(strPackage);
            //解析已经交互完成的请求/回应数据包字符流
            this.spliteServicePackage(strResponse);
            //暂时不处理返回值
            return 0;
            
        }
        /// <summary>
        /// Delete sends the full set of collider, condition and repeat values and returns 1
        /// regardless of the reply.
        /// </summary>
        public int Delete(int _iActorId, string _strActorName, int _iActorCloneIndex, MCEventServiceAction _eventAction, enumActorType _enumCollActorType, int _iCollActorId,string _strCollActorName,int _iCollCloneIndex,string _strCollCondition,bool _bRepeat)
        {
            this.IEventActorId = _iActorId;
            this.StrEventActorName = _strActorName;
            this.IEventActorCloneIndex = _iActorCloneIndex;
            this.EventAction = _eventAction;
            this.m_enumCollActorType = _enumCollActorType;
            this.m_iCollActorId = _iCollActorId;
            this.m_strCollActorName = _strCollActorName;
            this.m_iCollCloneIndex = _iCollCloneIndex;
            this.m_strCollCondition = _strCollCondition;
            this.m_bRepeat = _bRepeat;

            this.StrServiceState = "DELETE";

            string strPackage = this.generateServicePackage();
            string strResponse = ServiceNetRequester.getInstance().sendRequest(strPackage);
            //解析已经交互完成的请求/回应数据包字符流
            this.spliteServicePackage(strResponse);
            return 1;
        }
        /// <summary>
        /// Update follows the same steps with the state word UPDATE and returns 1 regardless of the
        /// reply.
        /// </summary>
        public int Update(int _iActorId, string _strActorName, int _iActorCloneIndex,  MCEventServiceAction _eventAction, enumActorType _enumCollActorType, int _iCollActorId,string _strCollActorName,int _iCollCloneIndex,string _strCollCondition,bool _bRepeat)
        {
            this.IEventActorId = _iActorId;
            this.StrEventActorName = _strActorName;
            this.IEventActorCloneIndex = _iActorCloneIndex;
            this.EventAction = _eventAction;
            this.m_enumCollActorType = _enumCollActorType;
            this.m_iCollActorId = _iCollActorId;
            this.m_strCollActorName = _strCollActorName;
            this.m_iCollCloneIndex = _iCollCloneIndex;
            this.m_strCollCondition = _strCollCondition;
            this.m_bRepeat = _bRepeat;
            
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
        /// parameters; a null action makes it return null.
        /// </summary>
        public MCEventServiceAction Get(int _iActorId, string _strActorName, int _iActorCloneIndex, MCEventServiceAction _eventAction,  enumActorType _enumCollActorType, int _iCollActorId,string _strCollActorName,int _iCollCloneIndex,string _strCollCondition,bool _bRepeat)
        {
            this.IEventActorId = _iActorId;
            this.StrEventActorName = _strActorName;
            this.IEventActorCloneIndex = _iActorCloneIndex;
            this.EventAction = _eventAction;
            this.m_enumCollActorType = _enumCollActorType;
            this.m_iCollActorId = _iCollActorId;
            this.m_strCollActorName = _strCollActorName;
            this.m_iCollCloneIndex = _iCollCloneIndex;
            this.m_strCollCondition = _strCollCondition;
            this.m_bRepeat = _bRepeat;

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
        public MCEventServiceAction Override(int _iActorId, string _strActorName, int _iActorIndex, MCEventServiceAction _eventAction, enumActorType _enumCollActorType, int _iCollActorId,string _strCollActorName,int _iCollCloneIndex,string _strCollCondition,bool _bRepeat)
        {
            this.IEventActorId = _iActorId;
            this.StrEventActorName = _strActorName;
            this.IEventActorCloneIndex = _iActorIndex;
            this.EventAction = _eventAction;
            this.m_enumCollActorType = _enumCollActorType;
            this.m_iCollActorId = _iCollActorId;
            this.m_strCollActorName = _strCollActorName;
            this.m_iCollCloneIndex = _iCollCloneIndex;
            this.m_strCollCondition = _strCollCondition;
            this.m_bRepeat = _bRepeat;
            
            this.StrServiceState = "OVERRIDE";

            string strPackage = this.generateServicePackage();
            string strResponse = ServiceNetRequester.getInstance().sendRequest(strPackage);
            //解析已经交互完成的请求/回应数据包字符流
            this.spliteServicePackage(strResponse);
            return this.EventAction;
        }
    }    
}
