/*
 * Builds, sends and parses the XML request for an animation-finish event, which names an event
 * actor, its clone index, an animation and an optional action. setParas only stores values;
 * activatitionEvent then sends them as an ADD request with no action. Each of the five request
 * methods stores all its arguments, including the clone index, and sets StrServiceState. It then
 * builds the package with generateServicePackage, sends it through ServiceNetRequester and hands
 * the reply to spliteServicePackage. That method overwrites the animation name and, when an action
 * is attached, the action's fields.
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

    //<class AnimationFinishEvent>
    public class MCAnimationFinishEvent : EventService 
    {
        
        //<member data>

        private string m_strAnimationName;

        //<end member data>

        public string AnimationName
        {
            // Read-only; set by setParas, the request methods or a parsed reply.
            get { return this.m_strAnimationName; }
        }

        ///<summary>Constructor</summary>
        public MCAnimationFinishEvent()
            : base()
        {
            this.m_strServiceType = "MCSpecialEventService";
            this.m_strServiceName = "AnimationFinishEvent";
            this.m_enumServiceName = enumService.EV_ANIMATION_FINISH;
            MCServiceManager.getInstance().addMCService(this);

            // Template with placeholders {0} to {10}; ANIMATION_NAME is {7} and EVENT_ACTION
            // receives the action's XML unescaped.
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
                        <ANIMATION_NAME>{7}</ANIMATION_NAME>
                        <ACTION_ID>{8}</ACTION_ID>
                        <ACTION_NAME>{9}</ACTION_NAME>
                    </EVENT_PARAS>
                    <EVENT_ACTION>{10}</EVENT_ACTION>
                </SERVICE_EVENT>
                <RESULT>null</RESULT>
            </SERVICE>";
        }

        /// <summary>
        /// Stores the actor and animation for a later activatitionEvent call without sending
        /// anything; always returns iMCER_sure.
        /// </summary>
        public virtual int setParas(
                int _iActorId,
                string _strActorName,
                int _iActorIndex,
                string _animationName
            )
        {
            base.IEventActorId = _iActorId;
            base.StrEventActorName = _strActorName;
            base.IEventActorCloneIndex = _iActorIndex;
            this.m_strAnimationName = _animationName;
            return SystemConst.iMCER_sure;
        }

        /// <summary>
        /// Sends the values stored by setParas as an ADD request with a null action, so EventAction
        /// becomes null and the package carries ACTION_ID 0 and EVENT_ACTION null. Call setParas
        /// first, or earlier field values are sent. Returns iMCER_sure, not Add's result.
        /// </summary>
        public override int activatitionEvent()
        {
            this.Add
            (
               IEventActorId,
               StrEventActorName,
               IEventActorCloneIndex,
               null,
               m_strAnimationName
            );
            return SystemConst.iMCER_sure;
        }
        /// <summary>
        /// Fills the template from the current fields into m_strService. The actor and animation
        /// names pass through SecurityElement.Escape, so an animation named Run&lt;2&gt; becomes
        /// Run&amp;lt;2&amp;gt;. The enum actor type is written by name, and the action's id, name
        /// and XML go in unescaped.
        /// </summary>
        protected override string generateServicePackage()
        {
            //<step1> Generate the XML-sT of action_paras element
            string strAction_package = "null";
            int iAction_id = 0;
            string strAction_name = "null";
            // No action: ACTION_ID 0, ACTION_NAME null and EVENT_ACTION null.
            if (EventAction != null)
            {
                strAction_package = EventAction.generateServicePackage();
                iAction_id =  EventAction.IEventActionId;
                strAction_name = EventAction.StrActionName;
            }
            //<end step1> Generate the XML-sT of action_paras element

            //<step2> Forming all services together.
            this.m_strService = string.Format(
                this.m_strServiceFormat,
                this.m_strServiceType,       //0
                this.m_strServiceName,       //1
                this.StrServiceState,        //2
                this.EnumEventActorType,     //3
                this.IEventActorId,          //4
                SecurityElement.Escape(this.StrEventActorName),      //5
                this.IEventActorCloneIndex,  //6
                SecurityElement.Escape(this.m_strAnimationName),     //7
                iAction_id,                  //8
                strAction_name,              //9
                strAction_package            //10
            );
            //<end step2> 

            return this.m_strService;
        }

        /// <summary>
        /// Reads a reply into the fields and returns iMCER_sure. ANIMATION_NAME must exist in every
        /// reply, even without an action, because Item(0) returns null when it is missing and the
        /// InnerText access then throws.
        /// </summary>
        protected override int spliteServicePackage(string _strXmlStream)
        {

            #region get animation event paras mess

            XmlDocument doc = new XmlDocument();
            // Keeps the parser from fetching external resources named in the reply; LoadXml below
            // throws on malformed text before any field changes.
            doc.XmlResolver = null;
            doc.LoadXml(_strXmlStream);

            m_strAnimationName = doc.GetElementsByTagName("ANIMATION_NAME").Item(0).InnerText;
            //</Animation Event Paras from animation_event msg>
            #endregion

            //<Action paras from action_package>

            if (EventAction != null)
            {
                // ACTION_ID, parsed with int.Parse, and ACTION_NAME are required only when an
                // action is attached.
                EventAction.IEventActionId = int.Parse(doc.GetElementsByTagName("ACTION_ID").Item(0).InnerText);
                EventAction.StrActionName = doc.GetElementsByTagName("ACTION_NAME").Item(0).InnerText;
                // The node found at StrActionParasPath is passed to the action to read its own
                // parameters; MCCreateActorAction expects an ACTION_PARAS child under it.
                XmlNode node = doc.SelectSingleNode(StrActionParasPath);

                EventAction.spliteServicePackage(node);
            }


            //<end Action paras from action_package>

            return SystemConst.iMCER_sure;
        }



        /// <summary>
        /// Sends an ADD request and returns 0; a reply that cannot be parsed makes
        /// spliteServicePackage throw instead.
        /// </summary>
        public int Add(
            int _iActorId,
            string _strActorName,
            int _iActorCloneIndex,
            MCEventServiceAction _eventAction,
            string _animationName
        )
        {
            this.IEventActorId = _iActorId;
            this.StrEventActorName = _strActorName;
            this.IEventActorCloneIndex = _iActorCloneIndex;
            this.EventAction = _eventAction;
            this.m_strAnimationName = _animationName;


            this.StrServiceState = "ADD";

            // The fields must be set before the package is built, since generateServicePackage
            // reads only fields, and the reply then overwrites them.
            string sServicePackage = this.generateServicePackage();
            string strResponse = ServiceNetRequester.getInstance().sendRequest(sServicePackage);
            spliteServicePackage(strResponse);

            return 0;
        }

        /// <summary>
        /// Same sequence with state DELETE; returns iMCER_sure.
        /// </summary>
        public int Delete(
            int _iActorId,
            string _strActorName,
            int _iActorCloneIndex,
            MCEventServiceAction _eventAction,
            string _animationName
        )
        {
            this.IEventActorId = _iActorId;
            this.StrEventActorName = _strActorName;
            this.IEventActorCloneIndex = _iActorCloneIndex;
            this.EventAction = _eventAction;
            this.m_strAnimationName = _animationName;


            this.StrServiceState = "DELETE";

            string sServicePackage = this.generateServicePackage();
            string strResponse = ServiceNetRequester.getInstance().sendRequest(sServicePackage);
            spliteServicePackage(strResponse);

            return SystemConst.iMCER_sure;
        }

        /// <summary>
        /// Same sequence with state UPDATE; returns iMCER_sure.
        /// </summary>
        public int  Update(
            int _iActorId,
            string _strActorName,
            int _iActorCloneIndex,
            MCEventServiceAction _eventAction,
            string _animationName
        )
        {
            this.IEventActorId = _iActorId;
            this.StrEventActorName = _strActorName;
            this.IEventActorCloneIndex = _iActorCloneIndex;
            this.EventAction = _eventAction;
            this.m_strAnimationName = _animationName;


            this.StrServiceState = "UPDATE";

            string sServicePackage = this.generateServicePackage();
            string strResponse = ServiceNetRequester.getInstance().sendRequest(sServicePackage);
            spliteServicePackage(strResponse);

            return SystemConst.iMCER_sure;
        }

        /// <summary>
        /// Sends a GET request and returns the passed action after the reply has filled it, or null
        /// when none was passed.
        /// </summary>
        public MCEventServiceAction Get(
            int _iActorId,
            string _strActorName,
            int _iActorCloneIndex,
            MCEventServiceAction _eventAction,
            string _animationName
        )
        {
            this.IEventActorId = _iActorId;
            this.StrEventActorName = _strActorName;
            this.IEventActorCloneIndex = _iActorCloneIndex;
            this.EventAction = _eventAction;
            this.m_strAnimationName = _animationName;


            this.StrServiceState = "GET";

            string sServicePackage = this.generateServicePackage();
            string strResponse = ServiceNetRequester.getInstance().sendRequest(sServicePackage);
            spliteServicePackage(strResponse);

            return EventAction;
        }



        /// <summary>
        /// Same as Get with state OVERRIDE, returning the action filled from the reply.
        /// </summary>
        public MCEventServiceAction Override(
           int _iActorId,
           string _strActorName,
           int _iActorIndex,
           MCEventServiceAction _eventAction,
           string _animationName
       )
        {
            this.IEventActorId = _iActorId;
            this.StrEventActorName = _strActorName;
            this.IEventActorCloneIndex = _iActorIndex;
            this.EventAction = _eventAction;
            this.m_strAnimationName = _animationName;


            this.StrServiceState = "OVERRIDE";

            string sServicePackage = this.generateServicePackage();
            string strResponse = ServiceNetRequester.getInstance().sendRequest(sServicePackage);
            spliteServicePackage(strResponse);

            return EventAction;
        }

    
    }

    //<end class AnimationFinishEvent>
}
