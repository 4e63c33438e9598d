/*
 * Sets up a key-up event service and exchanges it with a remote service as XML. Add, Delete,
 * Update, Get and Override each copy their arguments into shared instance fields, set the service
 * state, build a request with generateServicePackage, send it through the ServiceNetRequester
 * singleton, and parse the returned text with spliteServicePackage. That parse writes the reply
 * back into the same fields. execute does the same exchange but leaves the service state
 * unchanged. setParas only stores values, and a later activatitionEvent sends them as an ADD with
 * no action.
 */
using System;
using MiveNor;
using Common.Net;
using System.Security;
using System.Xml;
using MiveNor.MCService;
using MiveNor.MCEventService.MCSpecialEventService;
using SyleTec.MiveNor.ServiceList;

namespace SyleTec.MiveNor.MCEventService.MCSpecialEventService
{
    /// <summary>
    /// Every call writes into the same instance fields. A request therefore sends whatever earlier
    /// calls left in any field the current call does not set itself.
    /// </summary>
    public class MCKeyUpEvent : EventService
    {
        private string m_strActionName;
        #region Parameter
        /// <summary>
        /// This value is sent as-is in ANY_KEY. AnyKey treats only the value 1 as true. Its default
        /// of 0 reads as false.
        /// </summary>
        int m_iAnyKey;
        /// <summary>
        /// This field starts as the literal text "null", which is sent in KEY until setParas or an
        /// invoke method replaces it. Get resets it to that same text.
        /// </summary>
        string m_strKeyUp = "null";
        public string KeyUp
        { 
            get
            {
                return m_strKeyUp;
            }
        }
        public bool AnyKey
        {
            get
            {
                // Only 1 maps to true. For example, 0, 2 and -1 all give false.
                if (m_iAnyKey == 1)
                    return true;
                else
                    return false;
            }
        }
        #endregion
        public MCKeyUpEvent()
        {
            // The type and name strings fill placeholders {0} and {1} of the request template
            // below.
            this.m_strServiceType = "MCSpecialEventService";
            this.m_strServiceName = "KeyUpEvent";
            this.m_enumServiceName = enumService.EV_KEY_UP;
            // Every new instance registers itself with the MCServiceManager singleton here. This
            // happens before m_strServiceFormat is assigned on the next line.
            MCServiceManager.getInstance().addMCService(this);
            // Placeholders {0} to {11} must line up with the argument order in
            // generateServicePackage. The template has no other braces; a stray brace would make
            // String.Format throw FormatException.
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
    	            <KEY>{8}</KEY>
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
        /// <summary>
        /// Builds the request text. Without an action, ACTION_ID is 0, and ACTION_NAME and
        /// EVENT_ACTION hold the word "null". Names and the key are XML-escaped.
        /// </summary>
        protected override String generateServicePackage()
        {
            // These values stay unchanged when EventAction is null. In that case
            // spliteServicePackage also skips the ACTION_* elements of the reply.
            string actionString = "null";
            int iActionId = 0;
            string strActionName = "null";
            if (this.EventAction != null)
            {
                // The action builds its own XML, which is placed into EVENT_ACTION as markup
                // without escaping. The action name at {10} is also inserted as it is.
                actionString = this.EventAction.generateServicePackage();
                iActionId = this.EventAction.IEventActionId;
                strActionName = this.EventAction.StrActionName;
            }
            // SecurityElement.Escape turns markup characters into entities; for example, a key of
            // "<" is sent as "&lt;". For a null input it returns null, and String.Format writes
            // null as an empty element.
            this.m_strService = String.Format(this.m_strServiceFormat
                            , this.m_strServiceType
                            , this.m_strServiceName
                            , StrServiceState
                            , EnumEventActorType
                            , IEventActorId
                            , SecurityElement.Escape(StrEventActorName)
                            , IEventActorCloneIndex
                            , m_iAnyKey
                            , SecurityElement.Escape(m_strKeyUp)
                            , iActionId
                            , strActionName
                            , actionString
                            );
            // The built text is also kept in m_strService after it is returned.
            return this.m_strService;
        }
        protected override int spliteServicePackage(String _strXmlStream)
        {
            XmlDocument xmlDoc = new XmlDocument();
            // A null XmlResolver keeps the parser from loading external DTDs or entities that the
            // reply refers to.
            xmlDoc.XmlResolver = null;
            xmlDoc.LoadXml(_strXmlStream);
            //Get Service Event Parameter
            m_iAnyKey = Int32.Parse(xmlDoc.GetElementsByTagName("ANY_KEY").Item(0).InnerText);
            // On the line above, Int32.Parse throws FormatException for empty or non-integer
            // ANY_KEY text. GetElementsByTagName searches the whole reply in document order, so it
            // picks the KEY inside EVENT_PARAS ahead of any same-named element inside
            // EVENT_ACTION. If the element is missing, Item(0) returns null and reading InnerText
            // throws.
            m_strKeyUp = xmlDoc.GetElementsByTagName("KEY").Item(0).InnerText;
            //Get Action
            if (EventAction != null)
            {
                // The reply must hold integer text here; for example, "12" gives 12. Empty text or
                // "null" makes Int32.Parse throw.
                EventAction.IEventActionId = Int32.Parse(xmlDoc.GetElementsByTagName("ACTION_ID").Item(0).InnerText);
                EventAction.StrActionName = xmlDoc.GetElementsByTagName("ACTION_NAME").Item(0).InnerText;
                // SelectSingleNode returns the first node matching the StrActionParasPath XPath,
                // or null if nothing matches. That node is handed to the action so it can read its
                // own fields.
                XmlNode node = xmlDoc.SelectSingleNode(this.StrActionParasPath);
                EventAction.spliteServicePackage(node);
            }
            // This returns 0 whatever the reply contained; a malformed reply shows up only as an
            // exception from the parsing above.
            return 0;
        }
		#region Override & Extend
        /// <summary>
        /// This stores values for a later activatitionEvent without sending anything, and always
        /// returns 1.
        /// </summary>
        public virtual int setParas(int _iEventActorId, string _strEventActorName, int _iActorIndex, int _iAnyKey, string _strKeyUp)
        {
            this.IEventActorId = _iEventActorId;
            this.StrEventActorName = _strEventActorName;
            this.IEventActorCloneIndex = _iActorIndex;
            this.m_iAnyKey = _iAnyKey;
            this.m_strKeyUp = _strKeyUp;
            return 1;
        }
        /// <summary>
        /// This sends an ADD with the values stored by setParas and a null action. ACTION_ID
        /// therefore goes out as 0, and the reply's action elements are not read.
        /// </summary>
        public override int activatitionEvent()
        {
            Add(IEventActorId, StrEventActorName, IEventActorCloneIndex, m_iAnyKey,
                m_strKeyUp, null);
            return 1;
        }
        #endregion
		#region Invoke
        /// <summary>
        /// Unlike the other invoke methods, execute sets neither StrServiceState nor m_iAnyKey. The
        /// request carries the state and any-key flag left by the previous call.
        /// </summary>
        public int execute(int _iEventActorId, string _strEventActorName, int _iActorIndex
            , string _strKeyUp
            , MCEventServiceAction _eventAction)
        {
            this.IEventActorId = _iEventActorId;
            this.StrEventActorName = _strEventActorName;
            this.IEventActorCloneIndex = _iActorIndex;
            this.m_strKeyUp = _strKeyUp;
            this.EventAction = _eventAction;
            //Service packing
            string strServicePackage = generateServicePackage();
            //Send Service
            string strReturn = ServiceNetRequester.getInstance().sendRequest(strServicePackage);
            // Parsing overwrites m_iAnyKey and m_strKeyUp. Afterwards, KeyUp and AnyKey report the
            // reply's values rather than the arguments.
            spliteServicePackage(strReturn);
            //Set Result
            return 0;
        }
        public int Add(int _iEventActorId, string _strEventActorName, int _iActorIndex, int _iAnyKey,
                        string _strKeyUp,
                        MCEventServiceAction _eventAction)
        {
            this.IEventActorId = _iEventActorId;
            this.StrEventActorName = _strEventActorName;
            this.IEventActorCloneIndex = _iActorIndex;
            this.m_iAnyKey = _iAnyKey;
            this.m_strKeyUp = _strKeyUp;
            this.EventAction = _eventAction;

            // The state string fills SERVICE_STATE ({2}), so it must be set before the package is
            // built.
            this.StrServiceState = "ADD";
            //Service packing
            string strServicePackage = generateServicePackage();
            //Send Service
            string strReturn = ServiceNetRequester.getInstance().sendRequest(strServicePackage);
            spliteServicePackage(strReturn);
            //Set Result
            return 0;
        }

        /// <summary>
        /// Delete takes no key arguments, so ANY_KEY and KEY carry whatever the instance last held.
        /// </summary>
        public int Delete(int _iEventActorId, string _strEventActorName, int _iActorIndex
                    , MCEventServiceAction _eventAction)
        {
            this.IEventActorId = _iEventActorId;
            this.StrEventActorName = _strEventActorName;
            this.IEventActorCloneIndex = _iActorIndex;
            this.EventAction = _eventAction;

            this.StrServiceState = "DELETE";
            //Service packing
            string strServicePackage = generateServicePackage();
            //Send Service
            string strReturn = ServiceNetRequester.getInstance().sendRequest(strServicePackage);
            spliteServicePackage(strReturn);
            //Set Result
            return 1;
        }

        public int Update(int _iEventActorId, string _strEventActorName, int _iActorIndex
                        , int _iAnyKey
                        , string _strKeyUp
                        , MCEventServiceAction _eventAction)
        {
            this.IEventActorId = _iEventActorId;
            this.StrEventActorName = _strEventActorName;
            this.IEventActorCloneIndex = _iActorIndex;
            this.m_iAnyKey = _iAnyKey;
            this.m_strKeyUp = _strKeyUp;
            this.EventAction = _eventAction;

            this.StrServiceState = "UPDATE";
            //Service packing
            string strServicePackage = generateServicePackage();
            //Send Service
            string strReturn = ServiceNetRequester.getInstance().sendRequest(strServicePackage);
            spliteServicePackage(strReturn);
            //Set Result
            return 1;
        }
        /// <summary>
        /// Get sends KEY as "null" but keeps the previous m_iAnyKey. It returns the passed action
        /// after the reply has filled it, or null if no action was passed.
        /// </summary>
        public MCEventServiceAction Get(int _iEventActorId, string _strEventActorName, int _iActorIndex
                    , MCEventServiceAction _eventAction)
        {
            this.IEventActorId = _iEventActorId;
            this.StrEventActorName = _strEventActorName;
            this.IEventActorCloneIndex = _iActorIndex;
            this.m_strKeyUp = "null";
            this.EventAction = _eventAction;

            this.StrServiceState = "GET";
            //Service packing
            string strServicePackage = generateServicePackage();
            //Send Service
            string strReturn = ServiceNetRequester.getInstance().sendRequest(strServicePackage);
            spliteServicePackage(strReturn);
            //Set Result

            return this.EventAction;
        }

        /// <summary>
        /// This stores the same values as Update but sends them with state OVERRIDE. It returns the
        /// action object after the reply has filled it.
        /// </summary>
        public MCEventServiceAction Override(int _iActorId, String _strActorName, int _iActorIndex
                    , int _iAnyKey
                    , string _strKeyUp
                    , MCEventServiceAction _eventAction)
        {
            this.IEventActorId = _iActorId;
            this.StrEventActorName = _strActorName;
            this.IEventActorCloneIndex = _iActorIndex;
            this.EventAction = _eventAction;
            this.m_iAnyKey = _iAnyKey;
            this.m_strKeyUp = _strKeyUp;

            this.StrServiceState = "OVERRIDE";
            //Service packing
            string strServicePackage = generateServicePackage();
            //Send Service
            string strReturn = ServiceNetRequester.getInstance().sendRequest(strServicePackage);
            spliteServicePackage(strReturn);
            //Set Result

            return this.EventAction;
        }
        #endregion
    }
}
