/*
 * Builds, sends and reads back the XML request for an activation event, which ties an event actor,
 * a notifier actor and an optional action together. Each public request method (Add, Delete,
 * Update, Get, Override) stores its arguments in fields and sets StrServiceState. It then calls
 * generateServicePackage to fill m_strServiceFormat, sends the text through ServiceNetRequester
 * and passes the reply to spliteServicePackage. The reply overwrites the notifier fields and, when
 * an action is attached, the action's id, name and parameters. Fields persist between calls, so a
 * value a method does not set keeps whatever an earlier call or reply left.
 */
using System;
using System.Linq;
using System.Security;
using System.Xml;

namespace SyleTec.MiveNor.MCEventService.MCSpecialEventService
{
    using global::MiveNor;
    using global::Common.Net;
    using global::MiveNor.MCService;
    using ServiceList;
    using SolutionPlatform;

    //<class ActivationEvent>
    public class MCActivationEvent: EventService 
    {
        
        //<member data>

        private enumActorType m_enumNotifierActorType;
        /// <summary>
        /// Notifier actor name; XML-escaped when packaged and replaced by NOTIFIERACTOR_NAME from
        /// every parsed reply.
        /// </summary>
        private string m_strNotifierActor;
        /// <summary>
        /// Notifier clone index, written as placeholder {8} and read back from
        /// NOTIFIERACTOR_CLONEINDEX with int.Parse.
        /// </summary>
        private int m_iNotifierActorIndex;

        //<end member data>

        //<get, set>
        public enumActorType EnumNotifierActorType
        {
            get { return this.m_enumNotifierActorType; }
            set { this.m_enumNotifierActorType = value; }
        }
        public string StrNotifierActor
        {
            // Read-only here; it changes only through the request methods or a parsed reply.
            get { return this.m_strNotifierActor; }
        }
        public int INotifierIndex
        {
            get { return this.m_iNotifierActorIndex; }
        }
        //<end get, set>

        ///<summary>Constructor</summary>
        public MCActivationEvent()
            : base()
        {
            // Defaults that go into the package if no request method has set the notifier yet.
            this.m_strNotifierActor = "Event Actor";
            this.m_iNotifierActorIndex = 0;
            this.m_strServiceType = "MCSpecialEventService";
            this.m_strServiceName = "ReciveActivationEvent";
            this.m_enumServiceName = enumService.EV_ACTIVATION_EVENT;
            MCServiceManager.getInstance().addMCService(this);

            // Template with placeholders {0} to {11}; SERVICE_STATE carries ADD, DELETE, UPDATE,
            // GET or OVERRIDE, and EVENT_ACTION receives the action's own XML unescaped.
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
                        <NOTIFIERACTOR_NAME>{7}</NOTIFIERACTOR_NAME>
                        <NOTIFIERACTOR_CLONEINDEX>{8}</NOTIFIERACTOR_CLONEINDEX>
                        <ACTION_ID>{9}</ACTION_ID>
                        <ACTION_NAME>{10}</ACTION_NAME>
                    </EVENT_PARAS>
                    <EVENT_ACTION>{11}</EVENT_ACTION>
                </SERVICE_EVENT>
                <RESULT>null</RESULT>
            </SERVICE>";
        }

        /// <summary>
        /// Fills the template from the current fields and keeps the text in m_strService. Names
        /// pass through SecurityElement.Escape, so an actor named A&amp;B is written as
        /// A&amp;amp;B; the action id, action name and action XML are inserted as they are.
        /// EnumEventActorType is formatted by string.Format, which writes the enum member's name.
        /// </summary>
        protected override string generateServicePackage()
        {
            //<step1> Generate the XML-sT of action_paras element
            string strAction_package = "null";
            int iAction_id = 0;
            string strAction_name = "null";
            // With no action attached the package carries ACTION_ID 0, ACTION_NAME null and
            // EVENT_ACTION null.
            if (EventAction != null)
            {
                strAction_package = EventAction.generateServicePackage();
                iAction_id = EventAction.IEventActionId;
                strAction_name = EventAction.StrActionName;
            }
            //<end step1> Generate the XML-sT of action_paras element

            //<step2> Forming all services together.
            this.m_strService = string.Format(
                this.m_strServiceFormat,
                this.m_strServiceType,       //0
                this.m_strServiceName,       // 1
                this.StrServiceState,        // 2
                this.EnumEventActorType,     // 3
                this.IEventActorId,          // 4
                SecurityElement.Escape(this.StrEventActorName),      // 5
                this.IEventActorCloneIndex,  // 6
                SecurityElement.Escape(this.m_strNotifierActor),     // 7
                this.m_iNotifierActorIndex,  // 8
                iAction_id,                  // 9
                strAction_name,              // 10
                strAction_package            // 11
            );
            //<end step2> 

            return this.m_strService;
        }

        /// <summary>
        /// Reads a reply package into the fields and returns iMCER_sure. A missing
        /// NOTIFIERACTOR_NAME or NOTIFIERACTOR_CLONEINDEX element makes Item(0) return null and the
        /// InnerText access throw; a non-numeric index makes int.Parse throw; in both cases fields
        /// already assigned stay changed.
        /// </summary>
        protected override int spliteServicePackage(string _strXmlStream)
        {

            //<Action paras from action_package>
            #region get action paras mess

            XmlDocument doc = new XmlDocument();
            // Stops the parser from fetching external resources named in the reply.
            doc.XmlResolver = null;
            // LoadXml throws XmlException on malformed text, before any field is touched.
            doc.LoadXml(_strXmlStream);

            //<Source actor paras from Action msg>
            m_strNotifierActor = doc.GetElementsByTagName("NOTIFIERACTOR_NAME").Item(0).InnerText;
            m_iNotifierActorIndex = int.Parse(doc.GetElementsByTagName("NOTIFIERACTOR_CLONEINDEX").Item(0).InnerText);
            //</Event Action paras from Action msg>

            if (EventAction != null)
            {
                // Action fields are read only when an action is attached; ACTION_ID and
                // ACTION_NAME must then be present, and ACTION_ID must parse as int.
                EventAction.IEventActionId = int.Parse(doc.GetElementsByTagName("ACTION_ID").Item(0).InnerText);
                EventAction.StrActionName = doc.GetElementsByTagName("ACTION_NAME").Item(0).InnerText;
                // The node at StrActionParasPath is handed to the action; MCCreateActorAction, for
                // one, looks for an ACTION_PARAS child under it, and a null node makes its lookups
                // throw.
                XmlNode node = doc.SelectSingleNode(StrActionParasPath);

                EventAction.spliteServicePackage(node);
            }


            #endregion
            //<end Action paras from action_package>

            return SystemConst.iMCER_sure;
        }



        /// <summary>
        /// Sends an ADD request and returns 0 whatever the reply says, though a bad reply can still
        /// throw from spliteServicePackage. IEventActorCloneIndex is not set here, so the package
        /// carries the value from an earlier call.
        /// </summary>
        public int Add(
            int _iActorId,
            string _strActorName,
            MCEventServiceAction _eventAction,
            //<Animation Event Paras>
            int _iNotifierId,
            string _strNotifierActor,
            int _iNotifierIndex
            //<End Animation Event Paras>
        )
        {
            this.IEventActorId = _iActorId;
            this.StrEventActorName = _strActorName;
            this.EventAction = _eventAction;

            //<Animation Event Paras>
            this.m_strNotifierActor = _strNotifierActor;
            this.m_iNotifierActorIndex = _iNotifierIndex;
            //<end Animation Event Paras>


            this.StrServiceState = "ADD";

            // Order matters: the fields must be set before the package is built, and the reply is
            // parsed into the same fields afterwards.
            string sServicePackage = this.generateServicePackage();
            string strXmlStreamResponse = ServiceNetRequester.getInstance().sendRequest(sServicePackage);
            spliteServicePackage(strXmlStreamResponse);

            return 0;
        }

        /// <summary>
        /// Same sequence as Add with state DELETE; returns iMCER_sure, and the clone index is again
        /// left as it was.
        /// </summary>
        public int Delete(
            int _iActorId,
            string _strActorName,
            MCEventServiceAction _eventAction,
            //<Animation Event Paras>
            string _strNotifierActor,
            int _iNotifierIndex
            //<End Animation Event Paras>
        )
        {
            this.IEventActorId = _iActorId;
            this.StrEventActorName = _strActorName;
            this.EventAction = _eventAction;

            //<Animation Event Paras>
            this.m_strNotifierActor = _strNotifierActor;
            this.m_iNotifierActorIndex = _iNotifierIndex;
            //<end Animation Event Paras>


            this.StrServiceState = "DELETE";

            string sServicePackage = this.generateServicePackage();
            string strResponse = ServiceNetRequester.getInstance().sendRequest(sServicePackage);
            spliteServicePackage(strResponse);

            return SystemConst.iMCER_sure;
        }

        /// <summary>
        /// Same sequence with state UPDATE; returns iMCER_sure.
        /// </summary>
        public int Update(
            int _iActorId,
            string _strActorName,
            MCEventServiceAction _eventAction,
            //<Animation Event Paras>
            string _strNotifierActor,
            int _iNotifierIndex
            //<End Animation Event Paras>
        )
        {
            this.IEventActorId = _iActorId;
            this.StrEventActorName = _strActorName;
            this.EventAction = _eventAction;

            //<Animation Event Paras>
            this.m_strNotifierActor = _strNotifierActor;
            this.m_iNotifierActorIndex = _iNotifierIndex;
            //<end Animation Event Paras>

            this.StrServiceState = "UPDATE";

            string sServicePackage = this.generateServicePackage();
            string strResponse = ServiceNetRequester.getInstance().sendRequest(sServicePackage);
            spliteServicePackage(strResponse);

            return SystemConst.iMCER_sure;
        }

        /// <summary>
        /// Sends a GET request and returns the action passed in, now filled from the reply; with a
        /// null action it returns null.
        /// </summary>
        public MCEventServiceAction Get(
            int _iActorId,
            string _strActorName,
            MCEventServiceAction _eventAction,
            //<Animation Event Paras>
            string _strNotifierActor,
            int _iNotifierIndex
            //<End Animation Event Paras>
        )
        {
            this.IEventActorId = _iActorId;
            this.StrEventActorName = _strActorName;
            this.EventAction = _eventAction;

            //<Animation Event Paras>
            this.m_strNotifierActor = _strNotifierActor;
            this.m_iNotifierActorIndex = _iNotifierIndex;
            //<end Animation Event Paras>

            this.StrServiceState = "GET";

            string sServicePackage = this.generateServicePackage();
            string strResponse = ServiceNetRequester.getInstance().sendRequest(sServicePackage);
            spliteServicePackage(strResponse);

            return EventAction;
        }



        /// <summary>
        /// The only request method here that also sets IEventActorCloneIndex; it uses state
        /// OVERRIDE and returns the action as filled from the reply.
        /// </summary>
        public MCEventServiceAction Override(
           int _iActorId,
           string _strActorName,
           int _iActorIndex,
           MCEventServiceAction _eventAction,
            //<Animation Event Paras>
           string _strNotifierActor,
           int _iNotifierIndex
            //<End Animation Event Paras>
       )
        {
            this.IEventActorId = _iActorId;
            this.StrEventActorName = _strActorName;
            this.IEventActorCloneIndex = _iActorIndex;
            this.EventAction = _eventAction;

            //<Animation Event Paras>
            this.m_strNotifierActor = _strNotifierActor;
            this.m_iNotifierActorIndex = _iNotifierIndex;
            //<end Animation Event Paras>

            this.StrServiceState = "OVERRIDE";

            string sServicePackage = this.generateServicePackage();
            string strResponse = ServiceNetRequester.getInstance().sendRequest(sServicePackage);
            spliteServicePackage(strResponse);

            return EventAction;
        }
    }
    //<end class ActivationEvent>
}
