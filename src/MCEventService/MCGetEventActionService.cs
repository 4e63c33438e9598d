/*
 * Asks the remote side which actions are attached to one event of one actor, and turns the reply
 * into MCDoDesc entries. A caller may set IActorType beforehand, because execute does not assign
 * it. execute stores the other actor fields and the event name, builds the request from the XML
 * template, sends it through the ServiceNetRequester singleton and parses the reply. Each call
 * fills the same list object again, and DoDescList exposes that list. Whenever execute returns, it
 * returns 1.
 */
using System;
using System.Collections.Generic;
using Common.Net;
using System.Security;
using System.Xml;
using MiveNor.MCService;
using SyleTec.MiveNor.ServiceList;

namespace SyleTec.MiveNor.MCEventService
{
    public class MCGetEventActionService : MCService
    {
        /// <summary>
        /// Sent as ACTOR_TYPE. Only the IActorType setter changes it, so it keeps its last set
        /// value across execute calls, and it is 0 until the setter is first called.
        /// </summary>
        private int m_iActorType;

        public int IActorType
        {
            get { return m_iActorType; }
            set { m_iActorType = value; }
        }
        private int m_iActorId;

        public int IActorId
        {
            get { return m_iActorId; }
            set { m_iActorId = value; }
        }
        private string m_strActorName;

        public string StrActorName
        {
            get { return m_strActorName; }
            set { m_strActorName = value; }
        }
        private int m_iCloneIndex;

        public int ICloneIndex
        {
            get { return m_iCloneIndex; }
            set { m_iCloneIndex = value; }
        }
        private string m_strEventName;
        private string m_strResult;

        /// <summary>
        /// Exposes the list that spliteServicePackage clears and refills in place, so a reference
        /// taken earlier changes on the next execute.
        /// </summary>
        public List<MCDoDesc> DoDescList
        {
            get { return this.m_lsDoDesc; }
            set { this.m_lsDoDesc = value; }
        }
        private List<MCDoDesc> m_lsDoDesc = new List<MCDoDesc>();

        /// <summary>
        /// The template has seven placeholders, {0} to {6}. generateServicePackage fills them in
        /// this order: service type, service name, actor type, id, actor name, clone index, event
        /// name. The request's ACTION_LIST holds one DOACTION whose attributes are empty.
        /// </summary>
        public MCGetEventActionService()
            : base()
        {
            this.m_strServiceType = "MCActorControlService";
            this.m_strServiceName = "GetEventAction";
            this.m_enumServiceName = enumService.GET_EVENTACTION;
            MCServiceManager.getInstance().addMCService(this);
            this.m_strServiceFormat = @"
            <SERVICE>
	            <SERVICE_TYPE>{0}</SERVICE_TYPE>
	            <SERVICE_NAME>{1}</SERVICE_NAME>

	            <SERVICE_PARAS>
		            <ACTOR_PROPS>
			            <BASE_PROPS>
			              <ACTOR_TYPE>{2}</ACTOR_TYPE>
				            <ACTOR_ID>{3}</ACTOR_ID>
				            <ACTOR_NAME>{4}</ACTOR_NAME>
				            <ACTOR_CLONEINDEX>{5}</ACTOR_CLONEINDEX>
			            </BASE_PROPS>
            			
			            <EVENT>
				          <EVENT_NAME>{6}</EVENT_NAME>
	                      <ACTION_LIST>
	                      	<DOACTION id='' uuid='' desc='' type=''/>
	                      </ACTION_LIST>
                        </EVENT>
		            </ACTOR_PROPS>
	            </SERVICE_PARAS>
            </SERVICE>
            ";
        }

        public int execute(int _iActorId, string _strActorName, int _iCloneIndex, string _strEventName)
        {
            this.m_iActorId = _iActorId;
            this.m_strActorName = _strActorName;
            this.m_iCloneIndex = _iCloneIndex;
            this.m_strEventName = _strEventName;
            // The fields must be set before this call, because generateServicePackage reads the
            // fields rather than the parameters.
            String Package = this.generateServicePackage();
            String returnPackage = ServiceNetRequester.getInstance().sendRequest(Package);
            spliteServicePackage(returnPackage);
            return 1;
        }

        protected override String generateServicePackage()
        {
            // The event name and actor name are escaped, so markup characters in them stay text.
            this.m_strService = string.Format(this.m_strServiceFormat, this.m_strServiceType, this.m_strServiceName,
                this.m_iActorType, this.m_iActorId, SecurityElement.Escape(this.m_strActorName), this.m_iCloneIndex, SecurityElement.Escape(this.m_strEventName));
            return this.m_strService;
        }

        protected override int spliteServicePackage(String _strXmlStream)
        {
            XmlDocument xmlDoc = new XmlDocument();
            // With no resolver, external entities or DTDs named in the reply are not fetched while
            // loading.
            xmlDoc.XmlResolver = null;
            xmlDoc.LoadXml(_strXmlStream);

            // Because the list is cleared before the loop, a reply with no DOACTION children
            // leaves it empty. If parsing throws part way, the entries added before the throw
            // remain.
            this.m_lsDoDesc.Clear();
            XmlNodeList actionListNodeList = xmlDoc.SelectSingleNode("SERVICE/SERVICE_PARAS/ACTOR_PROPS/EVENT/ACTION_LIST").ChildNodes;
            for (int i = 0; i < actionListNodeList.Count; ++i)
            {
                MCDoDesc _doDesc = new MCDoDesc();

                // GetNamedItem returns null for a missing attribute, so a DOACTION lacking id,
                // uuid, type or desc throws NullReferenceException in these four lines.
                String strDoId = actionListNodeList[i].Attributes.GetNamedItem("id").Value;
                String strDoUuid = actionListNodeList[i].Attributes.GetNamedItem("uuid").Value;
                String strDoType = actionListNodeList[i].Attributes.GetNamedItem("type").Value;
                String strDescribe = actionListNodeList[i].Attributes.GetNamedItem("desc").Value;

                // Entries with an empty id, desc or type are skipped, while an empty uuid is
                // accepted. For example, a DOACTION with all attributes empty adds nothing, while
                // id='3' uuid='u' desc='jump' type='2' leads to SetDoDesc(3, "u", "jump", 2).
                if (strDoId.Equals("") || strDescribe.Equals("") ||
                    (strDoType.Equals("")))
                {
                    strDoId = "-1";
                    continue;
                }
                // int.Parse throws FormatException when id or type is not an integer, for example
                // '3a'.
                _doDesc.SetDoDesc(int.Parse(strDoId), strDoUuid, strDescribe, int.Parse(strDoType));
                m_lsDoDesc.Add(_doDesc);
            }
            // The parsed document is kept only after every entry has been read without an
            // exception.
            this.m_xmlDoc = xmlDoc;

            return 1;
        }
    }
}
