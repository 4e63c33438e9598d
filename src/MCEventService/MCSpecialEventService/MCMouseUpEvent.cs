/*
 * Sets up a mouse-button-up event service whose only event parameter is a mouse-up type text, and
 * exchanges it with a remote service as XML. Add, Delete, Update, Get and Override each copy their
 * arguments into shared instance fields and set the service state. Each then builds a request with
 * generateServicePackage, sends it through the ServiceNetRequester singleton, and parses the
 * returned text back into those fields with spliteServicePackage. setParas stores values without
 * sending, and activatitionEvent sends them as an ADD with no action.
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
    public class MCMouseUpEvent : EventService
    {
        #region Parameter
        /// <summary>
        /// This field starts as null, which is sent as an empty MOUSE_UP element. After each
        /// request it holds the reply's text, read without trimming.
        /// </summary>
        String m_strMouseUpType;
        /// <summary>
        /// This property is read-only. The value changes only through setParas, an invoke method or
        /// a parsed reply.
        /// </summary>
        public String MouseUpType
        {
            get
            {
                return m_strMouseUpType;
            }
        }
        #endregion
        public MCMouseUpEvent()
        {
            this.m_strServiceType = "MCSpecialEventService";
            this.m_strServiceName = "MouseUpEvent";
            this.m_enumServiceName = enumService.EV_MOUSE_BUTTON_UP;
            // Every new instance registers itself with the MCServiceManager singleton. This
            // happens before m_strServiceFormat is assigned below.
            MCServiceManager.getInstance().addMCService(this);
            // Placeholders {0} to {10} line up with the argument order in generateServicePackage.
            // Adding an element means shifting the later indices in both places.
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
                        <MOUSE_UP>{7}</MOUSE_UP>
                        <ACTION_ID>{8}</ACTION_ID>
                        <ACTION_NAME>{9}</ACTION_NAME>
                    </EVENT_PARAS>
                    <EVENT_ACTION>{10}</EVENT_ACTION>
                </SERVICE_EVENT>
                <RESULT>null</RESULT>
            </SERVICE>";
        }
        protected override String generateServicePackage()
        {
            // These are the defaults for a request without an action: ACTION_ID 0, and the literal
            // "null" as both the action name and the action body.
            string actionString = "null";
            int iActionId = 0;
            string strActionName = "null";
            if (this.EventAction != null)
            {
                // The action's own XML is inserted into EVENT_ACTION without escaping, and its
                // name at {9} also goes in as it is.
                actionString = this.EventAction.generateServicePackage();
                iActionId = this.EventAction.IEventActionId;
                strActionName = this.EventAction.StrActionName;
            }
            // Escaping covers only the actor name and the mouse-up type; for example, "x>y"
            // becomes "x&gt;y".
            this.m_strService = String.Format(this.m_strServiceFormat
                            , this.m_strServiceType
                            , this.m_strServiceName
                            , StrServiceState
                            , EnumEventActorType
                            , IEventActorId
                            , SecurityElement.Escape(StrEventActorName)
                            , IEventActorCloneIndex
                            , SecurityElement.Escape(m_strMouseUpType)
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
            m_strMouseUpType = xmlDoc.GetElementsByTagName("MOUSE_UP").Item(0).InnerText;
            //Get Action
            if (EventAction != null)
            {
                // ACTION_ID must be integer text, or Int32.Parse throws. The first match in
                // document order is the one inside EVENT_PARAS.
                EventAction.IEventActionId = Int32.Parse(xmlDoc.GetElementsByTagName("ACTION_ID").Item(0).InnerText);
                // Unlike in the mouse-down event, neither this name nor MOUSE_UP is trimmed, so
                // trailing whitespace from the reply is kept.
                EventAction.StrActionName = xmlDoc.GetElementsByTagName("ACTION_NAME").Item(0).InnerText;
                // SelectSingleNode returns the first node matching StrActionParasPath, or null.
                // The action fills its own parameters from that node.
                XmlNode node = xmlDoc.SelectSingleNode(this.StrActionParasPath);
                EventAction.spliteServicePackage(node);
            }
            // This returns 1 regardless of the reply's content; a malformed reply surfaces only as
            // an exception.
            return 1;
        }
        /// <summary>
        /// This stores values for a later activatitionEvent without sending anything, and always
        /// returns 1.
        /// </summary>
        public virtual int setParas(int _iActorId, string _strActorName, int _iActorIndex, string _strMouseUpType)
        {
            this.IEventActorId = _iActorId;
            this.StrEventActorName = _strActorName;
            this.IEventActorCloneIndex = _iActorIndex;
            this.m_strMouseUpType = _strMouseUpType;
            return 1;
        }
        public override int activatitionEvent()
        {
            // This sends the stored values as an ADD with a null action, so ACTION_ID goes out as
            // 0 and the reply's action elements are skipped.
            Add(IEventActorId, StrEventActorName, IEventActorCloneIndex, null, m_strMouseUpType);
            return 1;
        }
        #region Invoke
        public int Add(int _iActorId, string _strActorName, int _iActorIndex
            , MCEventServiceAction _eventAction, string _strMouseUpType)
        {
            this.IEventActorId = _iActorId;
            this.StrEventActorName = _strActorName;
            this.IEventActorCloneIndex = _iActorIndex;
            this.EventAction = _eventAction;
            this.m_strMouseUpType = _strMouseUpType;

            // The state string fills SERVICE_STATE ({2}), so it must be set before the package is
            // built.
            this.StrServiceState = "ADD";
            //Service packing
            string strServicePackage = generateServicePackage();
            //Send Service
            string strReturn = ServiceNetRequester.getInstance().sendRequest(strServicePackage);
            // Parsing overwrites m_strMouseUpType, so MouseUpType afterwards reports the reply's
            // text.
            spliteServicePackage(strReturn);
            //Set Result
            return 0;
        }

        /// <summary>
        /// Delete sends the given values with state DELETE and returns 1 whatever the reply
        /// contains.
        /// </summary>
        public int Delete(int _iActorId, string _strActorName, int _iActorIndex
                    , MCEventServiceAction _eventAction, string _strMouseUpType)
        {
            this.IEventActorId = _iActorId;
            this.StrEventActorName = _strActorName;
            this.IEventActorCloneIndex = _iActorIndex;
            this.EventAction = _eventAction;
            this.m_strMouseUpType = _strMouseUpType;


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
                        , MCEventServiceAction _eventAction, string _strMouseUpType)
        {
            this.IEventActorId = _iActorId;
            this.StrEventActorName = _strActorName;
            this.IEventActorCloneIndex = _iActorIndex;
            this.EventAction = _eventAction;
            this.m_strMouseUpType = _strMouseUpType;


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
        /// Get returns the passed action after the reply has filled its id, name and parameters, or
        /// null if no action was passed.
        /// </summary>
        public MCEventServiceAction Get(int _iActorId, string _strActorName, int _iActorIndex
            , MCEventServiceAction _eventAction, string _strMouseUpType)
        {
            this.IEventActorId = _iActorId;
            this.StrEventActorName = _strActorName;
            this.IEventActorCloneIndex = _iActorIndex;
            this.EventAction = _eventAction;
            this.m_strMouseUpType = _strMouseUpType;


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
                    , MCEventServiceAction _eventAction, string _strMouseUpType)
        {
            this.IEventActorId = _iActorId;
            this.StrEventActorName = _strActorName;
            this.IEventActorCloneIndex = _iActorIndex;
            this.EventAction = _eventAction;
            this.m_strMouseUpType = _strMouseUpType;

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
