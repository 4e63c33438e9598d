/*
 * Builds and reads the XML parameter block for an action that enables a named event on an actor.
 * The constructor registers the instance with the shared action manager and stores the template.
 * The fields come from SetParas or from spliteServicePackage reading ACTION_PARAS.
 * generateServicePackage writes them into the template and keeps the result in m_strActionService.
 */
namespace SyleTec.MiveNor.MCEventService.MCAction
{
    /// <summary>
    /// EventEnable Action class
    /// </summary>
    public class MCEventEnableAction : global::MiveNor.MCEventServiceAction
    {
        #region Declarations

        // Object ActorId & Name & EventEnableName      
        private int m_iActorId;
        /// <summary>
        /// Both names hold the literal text "null" until assigned, and that text is written out if
        /// they are never set.
        /// </summary>
        private string m_strActorName = "null";
        private string m_strEventEnableName = "null";

        /// <summary>
        /// Not covered by SetParas. It changes only when a package is parsed.
        /// </summary>
        private ServiceList.enumActorType m_enumActorType;
        private int m_iCloneIndex;
        #region public para get methods

        public string ActorName
        {
            get { return this.m_strActorName; }
        }

        public int CloneIndex
        {
            get { return this.m_iCloneIndex; }
        }

        public string EventEnableName
        {
            get { return this.m_strEventEnableName; }
        }

        #endregion

        #endregion

        #region Init and exit

        public MCEventEnableAction()
        {
            this.StrActionName = "EventEnableAction";
            this.m_enumActionType = MiveNor.ServiceList.enumEventAction.EVENT_ENABLE;
            m_iCloneIndex = 0;
            m_enumActorType = ServiceList.enumActorType.NORMALEDIT_ACTOR;

            // The instance is registered with the shared action manager during construction.
            global::MiveNor.MCEventActionManager.getInstance().addMCEventAction(this);

            this.m_strActionFormat = @"
            <!--Action Paras-->
            <ACTION_PARAS>
              <ACTOR_TYPE>{0}</ACTOR_TYPE>
              <ACTOR_ID>{1}</ACTOR_ID>
              <ACTOR_NAME>{2}</ACTOR_NAME>
              <ACTOR_CLONEINDEX>{3}</ACTOR_CLONEINDEX>
              <EVENT_ENABLE>{4}</EVENT_ENABLE>
            </ACTION_PARAS>
            ";
        }

        #endregion

        #region implement MiveNor.MCEventServiceAction virtual func

        public override string generateServicePackage()
        {
            // String values are placed into the XML escaped.
            m_strActionService = string.Format(this.m_strActionFormat, (int)this.m_enumActorType, this.m_iActorId, System.Security.SecurityElement.Escape(this.m_strActorName), this.m_iCloneIndex, System.Security.SecurityElement.Escape(this.m_strEventEnableName));

            return m_strActionService;
        }

        public override int spliteServicePackage(System.Xml.XmlNode _actionParasNode)
        {
            string strPath = "ACTION_PARAS/";

            // Reading throws if an element is missing or a numeric field holds non-integer text.
            // Values read before the failure remain assigned.
            this.m_enumActorType = (ServiceList.enumActorType)int.Parse(_actionParasNode.SelectSingleNode(strPath + "ACTOR_TYPE").InnerText);
            this.m_iActorId = int.Parse(_actionParasNode.SelectSingleNode(strPath + "ACTOR_ID").InnerText);
            // Trailing whitespace is removed from the actor name, and likewise from the event name
            // below.
            this.m_strActorName = _actionParasNode.SelectSingleNode(strPath + "ACTOR_NAME").InnerText.TrimEnd();
            this.m_iCloneIndex = int.Parse(_actionParasNode.SelectSingleNode(strPath + "ACTOR_CLONEINDEX").InnerText);

            this.m_strEventEnableName = _actionParasNode.SelectSingleNode(strPath + "EVENT_ENABLE").InnerText.TrimEnd();

            // Always 0 on success. Failures are exceptions.
            return 0;
        }

        #endregion

        #region Auxiliary set method

        /// <summary>
        /// Assigns id, name, clone index and event name. The actor type keeps its current value.
        /// </summary>
        public void SetParas(int _iActorId, string _strActorName, int _iCloneIndex, string _strEventEnableName)
        {
            this.m_iActorId = _iActorId;
            this.m_strActorName = _strActorName;
            this.m_iCloneIndex = _iCloneIndex;
            this.m_strEventEnableName = _strEventEnableName;
        }

        #endregion
    }
}
