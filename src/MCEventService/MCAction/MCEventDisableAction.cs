/*
 * Builds and reads the XML parameter block for an action that disables a named event on an actor.
 * The constructor registers the instance with the shared action manager and stores the template.
 * SetParas, the public property setters or spliteServicePackage fill the fields, and
 * generateServicePackage formats them into XML. Unlike the read-only properties of the sibling
 * actions, ActorName, CloneIndex and EventDisableName can be written directly.
 */
namespace SyleTec.MiveNor.MCEventService.MCAction
{
    /// <summary>
    /// EventDisable Action class
    /// </summary>
    public class MCEventDisableAction : global::MiveNor.MCEventServiceAction
    {
        #region Declarations

        // Object ActorId & Name & EventDisableName      
        private int m_iActorId;
        /// <summary>
        /// Both names default to the literal text "null" and are written out that way if never set.
        /// </summary>
        private string m_strActorName = "null";
        private string m_strEventDisableName = "null";

        /// <summary>
        /// Only spliteServicePackage changes this after construction; neither SetParas nor any
        /// property writes it.
        /// </summary>
        private ServiceList.enumActorType m_enumChangedActorType;
        private int m_iCloneIndex;

        #region public para get methods

        /// <summary>
        /// The setters store values untouched. A name set here keeps trailing spaces that
        /// spliteServicePackage would have trimmed.
        /// </summary>
        public string ActorName
        {
            get { return this.m_strActorName; }
            set { this.m_strActorName = value; }
        }

        public int CloneIndex
        {
            get { return this.m_iCloneIndex; }
            set { this.m_iCloneIndex = value; }
        }

        public string EventDisableName
        {
            get { return this.m_strEventDisableName; }
            set { this.m_strEventDisableName = value; }
        }

        #endregion

        #endregion

        #region Init and exit

        public MCEventDisableAction()
        {
            this.StrActionName = "EventDisableAction";
            this.m_enumActionType = MiveNor.ServiceList.enumEventAction.EVENT_DISABLE;
            m_iCloneIndex = 0;

            global::MiveNor.MCEventActionManager.getInstance().addMCEventAction(this);

            // The default actor type is assigned after the manager has received the instance, but
            // before the template is stored.
            this.m_enumChangedActorType = ServiceList.enumActorType.NORMALEDIT_ACTOR;

            this.m_strActionFormat = @"
            <!--Action Paras-->
            <ACTION_PARAS>
              <ACTOR_TYPE>{0}</ACTOR_TYPE>
              <ACTOR_ID>{1}</ACTOR_ID>
              <ACTOR_NAME>{2}</ACTOR_NAME>
              <ACTOR_CLONEINDEX>{3}</ACTOR_CLONEINDEX>
              <EVENT_DISABLE>{4}</EVENT_DISABLE>
            </ACTION_PARAS>
            ";
        }

        #endregion

        #region implement MiveNor.MCEventServiceAction virtual func

        public override string generateServicePackage()
        {
            // The names are escaped, so markup characters in them are parsed back as text.
            m_strActionService = string.Format(this.m_strActionFormat, (int)this.m_enumChangedActorType, this.m_iActorId, System.Security.SecurityElement.Escape(this.m_strActorName), this.m_iCloneIndex, System.Security.SecurityElement.Escape(this.m_strEventDisableName));

            return m_strActionService;
        }

        public override int spliteServicePackage(System.Xml.XmlNode _actionParasNode)
        {
            string strPath = "ACTION_PARAS/";
            // The type, id and clone index must be integer text, or int.Parse throws. A missing
            // element throws on the InnerText access.
            this.m_enumChangedActorType = (ServiceList.enumActorType)int.Parse(_actionParasNode.SelectSingleNode(strPath + "ACTOR_TYPE").InnerText);
            this.m_iActorId = int.Parse(_actionParasNode.SelectSingleNode(strPath + "ACTOR_ID").InnerText);
            this.m_strActorName = _actionParasNode.SelectSingleNode(strPath + "ACTOR_NAME").InnerText.TrimEnd();
            this.m_iCloneIndex = int.Parse(_actionParasNode.SelectSingleNode(strPath + "ACTOR_CLONEINDEX").InnerText);

            // Both string values lose trailing whitespace when parsed.
            this.m_strEventDisableName = _actionParasNode.SelectSingleNode(strPath + "EVENT_DISABLE").InnerText.TrimEnd();

            return 0;
        }

        #endregion

        #region Auxiliary set method

        /// <summary>
        /// Sets the four values in one call. The actor type stays unchanged.
        /// </summary>
        public void SetParas(int _iActorId, string _strActorName, int _iCloneIndex, string _strEventDisableName)
        {
            this.m_iActorId = _iActorId;
            this.m_strActorName = _strActorName;
            this.m_iCloneIndex = _iCloneIndex;
            this.m_strEventDisableName = _strEventDisableName;
        }

        #endregion
    }
}
