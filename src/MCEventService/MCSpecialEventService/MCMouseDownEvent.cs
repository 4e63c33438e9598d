/*
 * Sets up a mouse-button-down event service and exchanges it with a remote service as XML. The
 * request carries a mouse-down type text, a drag-actor number and a follow-axis number. Add,
 * Delete, Update, Get and Override each copy every argument into shared instance fields and set
 * the service state. Each then builds a request with generateServicePackage, sends it through the
 * ServiceNetRequester singleton, and parses the returned text with spliteServicePackage, which
 * overwrites those same fields. setParas stores values without sending, and activatitionEvent then
 * sends them as an ADD with no action.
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
    public class MCMouseDownEvent : EventService
    {
        #region Parameter
        /// <summary>
        /// This field starts as null. Until it is set, the request carries an empty MOUSE_DOWN
        /// element, because SecurityElement.Escape returns null for null and String.Format writes
        /// null as empty.
        /// </summary>
        String m_strMouseDownType;
        /// <summary>
        /// The setter only changes what the next request sends; it sends nothing itself. Every
        /// invoke method overwrites this value from its own arguments, and each parsed reply
        /// overwrites it again.
        /// </summary>
        public String MouseDownType
        {
            get
            {
                return m_strMouseDownType;
            }
            set
            {
                m_strMouseDownType = value;
            }
        }
        /// <summary>
        /// This value is sent as-is in DRAG_ACTOR and is replaced by the reply's value after each
        /// request.
        /// </summary>
        int m_iDragActor;
        public int DragActor
        {
            get
            {
                return m_iDragActor;
            }
            set
            {
                m_iDragActor = value;
            }
        }
        /// <summary>
        /// This value is sent in FOLLOW_AXIS. The reply must hold integer text for it, or parsing
        /// throws.
        /// </summary>
        int m_iFollowMouseAxis;
        public int FollowMouseAxis
        {
            get
            {
                return m_iFollowMouseAxis;
            }
            set
            {
                m_iFollowMouseAxis = value;
            }
        }
        #endregion
        public MCMouseDownEvent()
        {
            this.m_strServiceType = "MCSpecialEventService";
            this.m_strServiceName = "MouseDownEvent";
            this.m_enumServiceName = enumService.EV_MOUSE_BUTTON_DOWN;
            // Every new instance registers itself with the MCServiceManager singleton. This
            // happens before m_strServiceFormat is assigned below.
            MCServiceManager.getInstance().addMCService(this);
            // Placeholders {0} to {12} must match the argument order in generateServicePackage.
            // Placeholder {12} takes the action's XML directly inside EVENT_ACTION.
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
                        <MOUSE_DOWN>{7}</MOUSE_DOWN>
                        <DRAG_ACTOR>{8}</DRAG_ACTOR>
                        <FOLLOW_AXIS>{9}</FOLLOW_AXIS>
                        <ACTION_ID>{10}</ACTION_ID>
                        <ACTION_NAME>{11}</ACTION_NAME>
                    </EVENT_PARAS>
                    <EVENT_ACTION>{12}</EVENT_ACTION>
                </SERVICE_EVENT>
                <RESULT>null</RESULT>
            </SERVICE>";
        }
        protected override String generateServicePackage()
        {
            // When no EventAction is attached, the request carries ACTION_ID 0 and the literal
            // text "null" for both ACTION_NAME and EVENT_ACTION.
            string actionString = "null";
            int iActionId = 0;
            string strActionName = "null";
            if (this.EventAction != null)
            {
                // The action's XML is inserted without escaping, so it becomes child markup. The
                // action name at {11} also goes in as it is.
                actionString = this.EventAction.generateServicePackage();
                iActionId = this.EventAction.IEventActionId;
                strActionName = this.EventAction.StrActionName;
            }
            // Only the actor name and mouse-down type are escaped; for example, "a&b" is sent as
            // "a&amp;b". The two integers and the action values are inserted unchanged.
            this.m_strService = String.Format(this.m_strServiceFormat
                            , this.m_strServiceType
                            , this.m_strServiceName
                            , StrServiceState
                            , EnumEventActorType
                            , IEventActorId
                            , SecurityElement.Escape(StrEventActorName)
                            , IEventActorCloneIndex
                            , SecurityElement.Escape(m_strMouseDownType)
                            , m_iDragActor
                            , m_iFollowMouseAxis
                            , iActionId
                            , strActionName
                            , actionString
                            );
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
            m_strMouseDownType = xmlDoc.GetElementsByTagName("MOUSE_DOWN").Item(0).InnerText.TrimEnd();
            // On the line above, TrimEnd drops trailing whitespace, so "abc  " becomes "abc".
            // Here, Convert.ToInt32 throws FormatException on empty or non-numeric text. If
            // DRAG_ACTOR is missing, Item(0) returns null and reading InnerText throws.
            m_iDragActor = Convert.ToInt32(xmlDoc.GetElementsByTagName("DRAG_ACTOR").Item(0).InnerText);
            m_iFollowMouseAxis = Convert.ToInt32(xmlDoc.GetElementsByTagName("FOLLOW_AXIS").Item(0).InnerText);
            //Get Action
            if (EventAction != null)
            {
                // The first ACTION_ID in document order is used. That is the one in EVENT_PARAS,
                // because EVENT_PARAS comes before EVENT_ACTION.
                EventAction.IEventActionId = Int32.Parse(xmlDoc.GetElementsByTagName("ACTION_ID").Item(0).InnerText);
                // The action name is trimmed at the end, like MOUSE_DOWN, so trailing whitespace
                // from the reply does not reach the action.
                EventAction.StrActionName = xmlDoc.GetElementsByTagName("ACTION_NAME").Item(0).InnerText.TrimEnd();
                // SelectSingleNode returns the first node matching StrActionParasPath, or null if
                // nothing matches. The action then reads its own parameters from that node.
                XmlNode node = xmlDoc.SelectSingleNode(this.StrActionParasPath);
                EventAction.spliteServicePackage(node);
            }
            // This returns 1 whatever the reply held; parsing failures surface only as exceptions.
            return 1;
        }
        //开放setter接口
        public virtual int setParas(int _iActorId, string _strActorName, int _iActorIndex, string _strMouseDownType, int _iDragActor, int _iFollowMouseAxis)
        {
            // setParas only stores the actor and mouse values for activatitionEvent; no request is
            // sent.
            this.IEventActorId = _iActorId;
            this.StrEventActorName = _strActorName;
            this.IEventActorCloneIndex = _iActorIndex;
            this.m_strMouseDownType = _strMouseDownType;
            this.m_iDragActor = _iDragActor;
            this.m_iFollowMouseAxis = _iFollowMouseAxis;
            return 1;
        }
        public override int activatitionEvent()
        {
            // The null here is the action, which in this class is the fourth parameter, ahead of
            // the mouse values. The request carries ACTION_ID 0, and the reply's action elements
            // are skipped.
            Add(IEventActorId, StrEventActorName, IEventActorCloneIndex, null,
                m_strMouseDownType, m_iDragActor, m_iFollowMouseAxis);
            return 1;
        }
        #region Invoke
        /// <summary>
        /// All five invoke methods in this class take the action before the three mouse values.
        /// </summary>
        public int Add(int _iActorId, string _strActorName, int _iActorIndex
                        , MCEventServiceAction _eventAction
                        , string _strMouseDownType
                        , int _iDragActor
                        , int _iFollowMouseAxis)
        {
            this.IEventActorId = _iActorId;
            this.StrEventActorName = _strActorName;
            this.IEventActorCloneIndex = _iActorIndex;
            this.EventAction = _eventAction;
            this.m_strMouseDownType = _strMouseDownType;
            this.m_iDragActor = _iDragActor;
            this.m_iFollowMouseAxis = _iFollowMouseAxis;

            // The state string fills SERVICE_STATE, so it must be assigned before
            // generateServicePackage reads it.
            this.StrServiceState = "ADD";
            //Service packing
            string strServicePackage = generateServicePackage();
            //Send Service
            string strReturn = ServiceNetRequester.getInstance().sendRequest(strServicePackage);
            // The reply overwrites all three mouse fields. After the call, MouseDownType,
            // DragActor and FollowMouseAxis show the reply's values, not the arguments.
            spliteServicePackage(strReturn);
            //Set Result
            return 0;
        }

        /// <summary>
        /// Delete sends the full parameter set with state DELETE and returns 1 whatever the reply
        /// says.
        /// </summary>
        public int Delete(int _iActorId, string _strActorName, int _iActorIndex
                    , MCEventServiceAction _eventAction
                    , string _strMouseDownType
                    , int _iDragActor
                    , int _iFollowMouseAxis)
        {
            this.IEventActorId = _iActorId;
            this.StrEventActorName = _strActorName;
            this.IEventActorCloneIndex = _iActorIndex;
            this.EventAction = _eventAction;
            this.m_strMouseDownType = _strMouseDownType;
            this.m_iDragActor = _iDragActor;
            this.m_iFollowMouseAxis = _iFollowMouseAxis;

            this.StrServiceState = "DELETE";
            //Service packing
            string strServicePackage = generateServicePackage();
            //Send Service
            string strReturn = ServiceNetRequester.getInstance().sendRequest(strServicePackage);
            spliteServicePackage(strReturn);
            //Set Result
            return 1;
        }

        public int Update(int _iActorId, string _strActorName, int _iActorIndex
                        , MCEventServiceAction _eventAction
                        , string _strMouseDownType
                        , int _iDragActor
                        , int _iFollowMouseAxis)
        {
            this.IEventActorId = _iActorId;
            this.StrEventActorName = _strActorName;
            this.IEventActorCloneIndex = _iActorIndex;
            this.EventAction = _eventAction;
            this.m_strMouseDownType = _strMouseDownType;
            this.m_iDragActor = _iDragActor;
            this.m_iFollowMouseAxis = _iFollowMouseAxis;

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
        /// Get sends the given values with state GET. It returns the passed action after the reply
        /// has filled its id, name and parameters, or null if no action was passed.
        /// </summary>
        public MCEventServiceAction Get(int _iActorId, string _strActorName, int _iActorIndex
                    , MCEventServiceAction _eventAction
                    , string _strMouseDownType
                    , int _iDragActor
                    , int _iFollowMouseAxis)
        {
            this.IEventActorId = _iActorId;
            this.StrEventActorName = _strActorName;
            this.IEventActorCloneIndex = _iActorIndex;
            this.EventAction = _eventAction;
            this.m_strMouseDownType = _strMouseDownType;
            this.m_iDragActor = _iDragActor;
            this.m_iFollowMouseAxis = _iFollowMouseAxis;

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
        /// This matches Get except that the request goes out with state OVERRIDE.
        /// </summary>
        public MCEventServiceAction Override(int _iActorId, String _strActorName, int _iActorIndex
                    , MCEventServiceAction _eventAction
                    , string _strMouseDownType
                    , int _iDragActor
                    , int _iFollowMouseAxis)
        {
            this.IEventActorId = _iActorId;
            this.StrEventActorName = _strActorName;
            this.IEventActorCloneIndex = _iActorIndex;
            this.EventAction = _eventAction;
            this.m_strMouseDownType = _strMouseDownType;
            this.m_iDragActor = _iDragActor;
            this.m_iFollowMouseAxis = _iFollowMouseAxis;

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
