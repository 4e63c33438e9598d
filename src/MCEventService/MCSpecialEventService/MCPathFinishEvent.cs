/*
 * Sets up a path-finish event service and exchanges it with a remote service as XML. The request
 * carries a path id and a path name. Add, Delete, Update, Get and Override each copy their
 * arguments into shared instance fields and set the service state. Each then builds a request with
 * generateServicePackage, sends it through the ServiceNetRequester singleton, and parses the
 * returned text back into those fields with spliteServicePackage. setParas stores values without
 * sending, and activatitionEvent then sends them as an ADD with no action.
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
    public class MCPathFinishEvent : EventService
    {
        #region Parameter
        /// <summary>
        /// This field has no public accessor. It changes only through setParas, the invoke methods
        /// or a parsed reply, and it is sent in PATH_ID. Its default is 0.
        /// </summary>
        int m_iPathId;
        /// <summary>
        /// This field starts as null, so PATH_NAME goes out empty until a name is set.
        /// </summary>
        string m_strPathName;
        public string PathName
        {
            get
            {
                return m_strPathName;
            }
        }
        #endregion
        public MCPathFinishEvent()
        {
            this.m_strServiceType = "MCSpecialEventService";
            this.m_strServiceName = "PathFinishEvent";
            this.m_enumServiceName = enumService.EV_PATH_FINISH;
            // Every new instance registers itself with the MCServiceManager singleton. This
            // happens before m_strServiceFormat is assigned below.
            MCServiceManager.getInstance().addMCService(this);
            // Placeholders {0} to {11} must match the argument order in generateServicePackage.
            // Placeholder {11} takes the action's XML directly inside EVENT_ACTION.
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
                        <PATH_ID>{7}</PATH_ID>
                        <PATH_NAME>{8}</PATH_NAME>
                        <ACTION_ID>{9}</ACTION_ID>
                        <ACTION_NAME>{10}</ACTION_NAME>
                    </EVENT_PARAS>
                    <EVENT_ACTION>{11}</EVENT_ACTION>
                </SERVICE_EVENT>
                <RESULT>null</RESULT>
            </SERVICE>";
        }
        protected override String generateServicePackage()
        {
            // When EventAction is null, the request carries ACTION_ID 0 and the literal "null" for
            // ACTION_NAME and EVENT_ACTION.
            string actionString = "null";
            int iActionId = 0;
            string strActionName = "null";
            if (this.EventAction != null)
            {
                // The action builds its own XML, which is inserted unescaped as markup. Its name
                // at {10} also goes in as it is.
                actionString = this.EventAction.generateServicePackage();
                iActionId = this.EventAction.IEventActionId;
                strActionName = this.EventAction.StrActionName;
            }
            // Only the actor name and the path name are escaped; for example, a path name "A&B" is
            // sent as "A&amp;B". The path id is written as a plain integer.
            this.m_strService = String.Format(this.m_strServiceFormat
                            , this.m_strServiceType
                            , this.m_strServiceName
                            , StrServiceState
                            , EnumEventActorType
                            , IEventActorId
                            , SecurityElement.Escape(StrEventActorName)
                            , IEventActorCloneIndex
                            , m_iPathId
                            , SecurityElement.Escape(m_strPathName)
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
            m_iPathId = Convert.ToInt32(xmlDoc.GetElementsByTagName("PATH_ID").Item(0).InnerText);
            // On the line above, Convert.ToInt32 throws FormatException on empty or non-numeric
            // PATH_ID text. If an element is missing, Item(0) returns null and reading InnerText
            // throws. The name is taken untrimmed.
            m_strPathName = xmlDoc.GetElementsByTagName("PATH_NAME").Item(0).InnerText;
            //Get Action
            if (EventAction != null)
            {
                // The first ACTION_ID in document order comes from EVENT_PARAS, because
                // EVENT_PARAS precedes EVENT_ACTION. Text such as "null" makes Int32.Parse throw.
                EventAction.IEventActionId = Int32.Parse(xmlDoc.GetElementsByTagName("ACTION_ID").Item(0).InnerText);
                EventAction.StrActionName = xmlDoc.GetElementsByTagName("ACTION_NAME").Item(0).InnerText;
                // SelectSingleNode returns the first node matching StrActionParasPath, or null.
                // The action then reads its own parameters from it.
                XmlNode node = xmlDoc.SelectSingleNode(this.StrActionParasPath);
                EventAction.spliteServicePackage(node);
            }
            // This returns 1 whatever the reply held; parsing failures surface only as exceptions.
            return 1;
        }
        /// <summary>
        /// This stores values for a later activatitionEvent without sending anything, and always
        /// returns 1.
        /// </summary>
        public virtual int setParas(int _iActorId, string _strActorName, int _iActorIndex, int _iPathId, string _strPathName)
        {
            this.IEventActorId = _iActorId;
            this.StrEventActorName = _strActorName;
            this.IEventActorCloneIndex = _iActorIndex;
            this.m_iPathId = _iPathId;
            this.m_strPathName = _strPathName;
            return 1;
        }
        public override int activatitionEvent()
        {
            // This sends the stored path values as an ADD with a null action, so ACTION_ID goes
            // out as 0 and the reply's action elements are skipped.
            Add(IEventActorId, StrEventActorName, IEventActorCloneIndex, null,
                m_iPathId, m_strPathName);
            return 1;
        }
        #region Invoke
        public int Add(int _iActorId, string _strActorName, int _iActorIndex
            , MCEventServiceAction _eventAction
            , int _iPathId, string _strPathName)
        {
            this.IEventActorId = _iActorId;
            this.StrEventActorName = _strActorName;
            this.IEventActorCloneIndex = _iActorIndex;
            this.EventAction = _eventAction;
            this.m_iPathId = _iPathId;
            this.m_strPathName = _strPathName;

            // The state string fills SERVICE_STATE ({2}), so it must be set before the package is
            // built.
            this.StrServiceState = "ADD";
            //Service packing
            string strServicePackage = generateServicePackage();
            //Send Service
            string strReturn = ServiceNetRequester.getInstance().sendRequest(strServicePackage);
            // Parsing overwrites m_iPathId and m_strPathName, so PathName afterwards reports the
            // reply's value rather than the argument.
            spliteServicePackage(strReturn);
            //Set Result
            return 0;
        }

        /// <summary>
        /// Delete sends the given path values with state DELETE and returns 1 whatever the reply
        /// says.
        /// </summary>
        public int Delete(int _iActorId, string _strActorName, int _iActorIndex
                    , MCEventServiceAction _eventAction
                    , int _iPathId, string _strPathName)
        {
            this.IEventActorId = _iActorId;
            this.StrEventActorName = _strActorName;
            this.IEventActorCloneIndex = _iActorIndex;
            this.EventAction = _eventAction;
            this.m_iPathId = _iPathId;
            this.m_strPathName = _strPathName;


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
                        , int _iPathId, string _strPathName)
        {
            this.IEventActorId = _iActorId;
            this.StrEventActorName = _strActorName;
            this.IEventActorCloneIndex = _iActorIndex;
            this.EventAction = _eventAction;
            this.m_iPathId = _iPathId;
            this.m_strPathName = _strPathName;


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
            , MCEventServiceAction _eventAction
            , int _iPathId, string _strPathName)
        {
            this.IEventActorId = _iActorId;
            this.StrEventActorName = _strActorName;
            this.IEventActorCloneIndex = _iActorIndex;
            this.EventAction = _eventAction;
            this.m_iPathId = _iPathId;
            this.m_strPathName = _strPathName;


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
                    , int _iPathId, string _strPathName)
        {
            this.IEventActorId = _iActorId;
            this.StrEventActorName = _strActorName;
            this.IEventActorCloneIndex = _iActorIndex;
            this.EventAction = _eventAction;
            this.m_iPathId = _iPathId;
            this.m_strPathName = _strPathName;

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
