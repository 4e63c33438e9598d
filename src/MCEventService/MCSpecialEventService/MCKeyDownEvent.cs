/*
 * Models the key-down event service. An instance holds the event actor, the key settings (any-key
 * flag, key serial, timing value, repeat flag) and an optional action, and exchanges them with a
 * remote service as an XML package. Each public operation copies its arguments into the fields and
 * sets a state word. It then builds the package with generateServicePackage, sends it through
 * ServiceNetRequester and parses the reply back into those same fields with spliteServicePackage.
 * Delete and Get take no key settings, so their packages carry whatever key values the instance
 * already holds, except that Get first resets the serial to the text null.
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
    /// Instances register with MCServiceManager when constructed. The int flags follow the rule
    /// that zero is false and any other value is true.
    /// </summary>
    public class MCKeyDownEvent : EventService
    {
        #region 成员变量
            //成员变量 : 按键是否为任意键(0:否, 非0:是
            private int m_iAnyKey;
            
            //成员变量 : 若按键非任意键，记录按键的序列号
            private string m_strKeyDownSerial;
            
            //成员变量 : 按键响应时机(0: when key down, 1: when key up)
            private enumKeyDownActionWhen m_enumActionWhen;

            //成员变量 : 是否可重复出发事件(0: false, 非0: true)
            private int m_iRepeatEvent;

            //成员变量 : 行为方法名称
            private string m_strActionName;

        #endregion

        #region 属性访问器
            public Boolean AnyKey
            {
                get
                {
                    // Any nonzero stored value counts as any key: for example, 2 gives true and 0
                    // gives false.
                    return (this.m_iAnyKey != 0);
                }
            }
            public string KeyDownSerial
            {
                get { return m_strKeyDownSerial; }                
            }
            /// <summary>
            /// Exposes the timing enum as its integer value, which is the same number written to
            /// ACTION_WHEN.
            /// </summary>
            public int ActionWhen
            {
                get
                {
                    return (int)this.m_enumActionWhen;
                }
            }
            /// <summary>
            /// Applies the same zero/nonzero rule as AnyKey to the repeat flag.
            /// </summary>
            public Boolean Repeat
            {
                get { return this.m_iRepeatEvent != 0; }
            }
        #endregion

        /// <summary>
        /// Stores actor and key values without sending anything and returns 1. The action is not a
        /// parameter, so EventAction keeps its current value.
        /// </summary>
        public virtual int setParas(int _iEventActorId, string _strEventActorName, int _iActorIndex, 
                                    int _iAnyKey, string _strKeyDownSerial,
                                    enumKeyDownActionWhen _enumActionWhen, int _iRepeat)
        {            
            this.IEventActorId = _iEventActorId;
            this.StrEventActorName = _strEventActorName;
            this.IEventActorCloneIndex = _iActorIndex;

            this.m_iAnyKey = _iAnyKey;
            this.m_strKeyDownSerial = _strKeyDownSerial;
            this.m_enumActionWhen = _enumActionWhen;
            this.m_iRepeatEvent = _iRepeat;

            return 1;
        }
        //UI测试用
        public override int activatitionEvent()
        {
            // Sends the stored values as an Add with a null action, so the package carries action
            // id 0 and the reply's action elements are skipped.
            this.Add(this.IEventActorId, this.StrEventActorName, this.IEventActorCloneIndex, 
                     this.m_iAnyKey, this.m_strKeyDownSerial,this.m_enumActionWhen, this.m_iRepeatEvent, null);

            return 1;
        }

        public MCKeyDownEvent()
        {
            this.m_strServiceType = "MCSpecialEventService";
            this.m_strServiceName = "KeyDownEvent";
            this.m_enumServiceName = ServiceList.enumService.EV_KEY_DOWN;
            // Registration comes before the template is assigned, so the manager already holds the
            // instance while m_strServiceFormat is unset.
            MCServiceManager.getInstance().addMCService(this);

            // Template with placeholders {0} to {13}. The XML comments inside it are not read back
            // by the parser, which goes by tag name, and the whitespace around {13} pads the
            // EVENT_ACTION text.
            this.m_strServiceFormat = @"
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
                    <ANY_KEY>{7}</ANY_KEY>
    	            <KEY_SERIAL>{8}</KEY_SERIAL>
    	            <ACTION_WHEN>{9}</ACTION_WHEN>
                    <REPEAT_EVENT>{10}</REPEAT_EVENT>
                    <ACTION_ID>{11}</ACTION_ID>
                    <ACTION_NAME>{12}</ACTION_NAME>
                </EVENT_PARAS>
                <!--ActionDo-->
                <EVENT_ACTION>
                  {13}
                </EVENT_ACTION>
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
                <!--Event Paras-->
                <EVENT_PARAS>
                    <ANY_KEY></ANY_KEY>
    	            <KEY_SERIAL></KEY_SERIAL>
    	            <ACTION_WHEN></ACTION_WHEN>
                    <REPEAT_EVENT></REPEAT_EVENT>
                    <ACTION_ID></ACTION_ID>
                    <ACTION_NAME></ACTION_NAME>
                </EVENT_PARAS>
                <!--ActionDo-->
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

            //构建服务包
            if (this.m_strKeyDownSerial == null ||
                this.m_strKeyDownSerial.Trim().Length == 0)
            {
                // A null, empty or all-whitespace serial is replaced by the text null, and the
                // field keeps that replacement. For example, three spaces trim to length 0, so
                // KEY_SERIAL carries null and KeyDownSerial then returns null as text; a non-blank
                // serial is sent with its spaces untouched.
                this.m_strKeyDownSerial = "null";
            }
            
            // The name and serial are escaped, so "<" or "&" in them stays text.
            this.m_strService = string.Format(
                this.m_strServiceFormat,
                this.m_strServiceType,
                this.m_strServiceName,
                this.StrServiceState,
                this.EnumEventActorType,
                this.IEventActorId,
                SecurityElement.Escape(this.StrEventActorName),
                this.IEventActorCloneIndex,
                this.m_iAnyKey,
                SecurityElement.Escape(this.m_strKeyDownSerial),
                (int)this.m_enumActionWhen,
                this.m_iRepeatEvent,
                tmp_iActionId,
                tmp_strActionName,
                tmp_strActionDo);

            // The finished package is also kept in m_strService for reading after the call.
            return this.m_strService;
        }

        /// <summary>
        /// Reads the key settings back from the reply, taking the first element with each tag, and
        /// returns 0.
        /// </summary>
        protected override int spliteServicePackage(string _strXmlStream)
        {
            XmlDocument tmp_xmlDoc = new XmlDocument();
            // With no resolver, external DTDs or entities referenced by the reply are not fetched
            // while loading.
            tmp_xmlDoc.XmlResolver = null;
            tmp_xmlDoc.LoadXml(_strXmlStream);

            // A missing tag makes Item(0) null and InnerText throw, and non-numeric text makes
            // int.Parse throw. Either can stop the parse partway, with the fields read before it
            // already overwritten.
            this.m_iAnyKey = int.Parse(tmp_xmlDoc.GetElementsByTagName("ANY_KEY").Item(0).InnerText);
            // KEY_SERIAL comes back as parsed text; a blank serial that was sent as null and
            // echoed by the reply returns as the text null.
            this.m_strKeyDownSerial = tmp_xmlDoc.GetElementsByTagName("KEY_SERIAL").Item(0).InnerText;
            // Any integer is cast into the timing enum without a range check.
            this.m_enumActionWhen = (enumKeyDownActionWhen)int.Parse(tmp_xmlDoc.GetElementsByTagName("ACTION_WHEN").Item(0).InnerText);
            this.m_iRepeatEvent = int.Parse(tmp_xmlDoc.GetElementsByTagName("REPEAT_EVENT").Item(0).InnerText);
            // Action elements are read only when an action object was attached before sending.
            if (this.EventAction != null)
            {
                this.EventAction.IEventActionId = int.Parse(tmp_xmlDoc.GetElementsByTagName("ACTION_ID").Item(0).InnerText);
                this.EventAction.StrActionName = tmp_xmlDoc.GetElementsByTagName("ACTION_NAME").Item(0).InnerText;                
                // StrActionParasPath picks the node handed to the action for its own parsing, and
                // SelectSingleNode yields null when nothing matches it.
                XmlNode tmp_xmlNode = tmp_xmlDoc.SelectSingleNode(this.StrActionParasPath);
                this.EventAction.spliteServicePackage(tmp_xmlNode);
            }
            return 0;
        }

        //重载MCService的接口
        public int Add(int _iEventActorId, string _strEventActorName, int _iActorIndex,
                       int _iAnyKey, string _strKeyDownSerial,
                       enumKeyDownActionWhen _enumActionWhen, int _iRepeat, MCEventServiceAction _eventAction)
        {
            // Every operation runs the same sequence: copy arguments, set the state word, build,
            // send, then parse the reply into the same fields.
            this.IEventActorId = _iEventActorId;
            this.StrEventActorName = _strEventActorName;
            this.IEventActorCloneIndex = _iActorIndex;

            this.m_iAnyKey = _iAnyKey;
            this.m_strKeyDownSerial = _strKeyDownSerial;
            this.m_enumActionWhen = _enumActionWhen;
            this.m_iRepeatEvent = _iRepeat;

            this.EventAction = _eventAction;

            // The state word fills SERVICE_STATE. Add returns 0 whatever the reply holds.
            this.StrServiceState = "ADD";

            string strPackage = this.generateServicePackage();
            // The reply replaces the values just copied in, so properties read after the call show
            // what the reply contained.
            string strResponse = ServiceNetRequester.getInstance().sendRequest(strPackage);
            //解析已经交互完成的请求/回应数据包字符流
            this.spliteServicePackage(strResponse);
            //暂时不处理返回值
            return 0;
        }

        /// <summary>
        /// Delete sets only the actor and the action. The key fields it sends are those left by the
        /// previous call or by setParas, and it returns 1.
        /// </summary>
        public int Delete(int _iEventActorId, string _strEventActorName, int _iActorIndex,
                          MCEventServiceAction _eventAction)
        {
            this.IEventActorId = _iEventActorId;
            this.StrEventActorName = _strEventActorName;
            this.IEventActorCloneIndex = _iActorIndex;
            
            this.EventAction = _eventAction;

            this.StrServiceState = "DELETE";

            string strPackage = this.generateServicePackage();
            string strResponse = ServiceNetRequester.getInstance().sendRequest(strPackage);
            //解析已经交互完成的请求/回应数据包字符流
            this.spliteServicePackage(strResponse);
            return 1;
        }
        
        /// <summary>
        /// Update copies every field as Add does, with the state word UPDATE, and returns 1
        /// regardless of the reply.
        /// </summary>
        public int Update(int _iEventActorId, string _strEventActorName, int _iActorIndex,
                      int _iAnyKey, string _strKeyDownSerial,
                      enumKeyDownActionWhen _enumActionWhen,int _iRepeat, MCEventServiceAction _eventAction)
        {
            this.IEventActorId = _iEventActorId;
            this.StrEventActorName = _strEventActorName;
            this.IEventActorCloneIndex = _iActorIndex;

            this.m_iAnyKey = _iAnyKey;
            this.m_strKeyDownSerial = _strKeyDownSerial;
            this.m_enumActionWhen = _enumActionWhen;
            this.EventAction = _eventAction;
            this.m_iRepeatEvent = _iRepeat;

            this.StrServiceState = "UPDATE";

            string strPackage = this.generateServicePackage();
            string strResponse = ServiceNetRequester.getInstance().sendRequest(strPackage);
            //解析已经交互完成的请求/回应数据包字符流
            this.spliteServicePackage(strResponse);
            //暂时不处理返回值
            return 1;
        }

        /// <summary>
        /// Get returns the passed action after the reply has filled it in; a null action makes it
        /// return null.
        /// </summary>
        public MCEventServiceAction Get(int _iEventActorId, string _strEventActorName, int _iActorIndex,
                          MCEventServiceAction _eventAction)
        {
            this.IEventActorId = _iEventActorId;
            this.StrEventActorName = _strEventActorName;
            this.IEventActorCloneIndex = _iActorIndex;

            this.EventAction = _eventAction;

            // The serial is forced to the text null before building, so a stored serial is never
            // sent; the field then takes whatever KEY_SERIAL the reply holds.
            this.m_strKeyDownSerial = "null";

            this.StrServiceState = "GET";

            string strPackage = this.generateServicePackage();
            string strResponse = ServiceNetRequester.getInstance().sendRequest(strPackage);
            //解析已经交互完成的请求/回应数据包字符流
            this.spliteServicePackage(strResponse);

            //返回行为
            return this.EventAction;
        }

        /// <summary>
        /// Override takes the full key settings as Update does, but returns the reply-filled action
        /// object instead of a status code.
        /// </summary>
        public MCEventServiceAction Override(int _iActorId, string _strActorName, int _iActorIndex,
                                            int _iAnyKey, string _strKeyDownSerial,
                                            enumKeyDownActionWhen _enumActionWhen, int _iRepeat, MCEventServiceAction _eventAction)
        {
            this.IEventActorId = _iActorId;
            this.StrEventActorName = _strActorName;
            this.IEventActorCloneIndex = _iActorIndex;

            this.EventAction = _eventAction;

            this.m_iAnyKey = _iAnyKey;
            this.m_strKeyDownSerial = _strKeyDownSerial;
            this.m_enumActionWhen = _enumActionWhen;
            this.m_iRepeatEvent = _iRepeat;

            this.StrServiceState = "OVERRIDE";

            string strPackage = this.generateServicePackage();
            string strResponse = ServiceNetRequester.getInstance().sendRequest(strPackage);
            //解析已经交互完成的请求/回应数据包字符流
            this.spliteServicePackage(strResponse);

            //返回行为
            return this.EventAction;
        }        
    }
}
