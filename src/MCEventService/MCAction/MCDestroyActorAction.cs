/*
 * Builds and reads the XML parameter block for an action that destroys an actor, identified by
 * type, id, name and clone index. The constructor registers the instance with the shared action
 * manager and stores the template. SetParas or spliteServicePackage fills the fields, and
 * generateServicePackage writes them back out as XML.
 */
namespace SyleTec.MiveNor.MCEventService.MCAction
{
    /// <summary>
    /// DestroyActor Action class
    /// </summary>
    public class MCDestroyActorAction : global::MiveNor.MCEventServiceAction
    {
        #region Declarations

        // Actor Id & Name
        private int m_iActorId;
        /// <summary>
        /// Stays the literal text "null" until a name is set or parsed, and is written out that
        /// way.
        /// </summary>
        private string m_strActorName = "null";
        // CloneIndex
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

        #endregion

        #endregion

        #region Init and exit

        public MCDestroyActorAction()
        {
            this.StrActionName = "DestroyActorAction";
            this.m_enumActionType = MiveNor.ServiceList.enumEventAction.DESTROY_ACTOR;
            m_iCloneIndex = 0;
            // SetParas does not change the actor type, so this default remains unless a parsed
            // package replaces it.
            m_enumActorType = ServiceList.enumActorType.NORMALEDIT_ACTOR;

            // Registers the instance with the shared action manager when it is constructed.
            global::MiveNor.MCEventActionManager.getInstance().addMCEventAction(this);

            this.m_strActionFormat = @"
                <!--Action Paras-->
                <ACTION_PARAS>
                  <ACTOR_TYPE>{0}</ACTOR_TYPE>
                  <ACTOR_ID>{1}</ACTOR_ID>
                  <ACTOR_NAME>{2}</ACTOR_NAME>
                  <ACTOR_CLONEINDEX>{3}</ACTOR_CLONEINDEX>
                </ACTION_PARAS>
            ";
        }

        #endregion

        #region implement MiveNor.MCEventServiceAction virtual func

        public override string generateServicePackage()
        {
            // The actor name is escaped, so markup characters in it survive the parse on the way
            // back.
            m_strActionService = string.Format(this.m_strActionFormat, (int)this.m_enumActorType, m_iActorId, System.Security.SecurityElement.Escape(m_strActorName), m_iCloneIndex);

            return m_strActionService;
        }

        public override int spliteServicePackage(System.Xml.XmlNode _actionParasNode)
        {
            string strPath = "ACTION_PARAS/";

            // Every value comes from a child of ACTION_PARAS. A missing element or non-numeric
            // number throws, and fields already assigned keep their new values.
            this.m_enumActorType = (ServiceList.enumActorType)int.Parse(_actionParasNode.SelectSingleNode(strPath + "ACTOR_TYPE").InnerText);
            this.m_iActorId = int.Parse(_actionParasNode.SelectSingleNode(strPath + "ACTOR_ID").InnerText);
            // Trailing whitespace is trimmed from the name. The numeric fields are parsed as-is.
            this.m_strActorName = _actionParasNode.SelectSingleNode(strPath + "ACTOR_NAME").InnerText.TrimEnd();
            this.m_iCloneIndex = int.Parse(_actionParasNode.SelectSingleNode(strPath + "ACTOR_CLONEINDEX").InnerText);

            return 0;
        }

        #endregion

        #region Auxiliary set method

        /// <summary>
        /// Sets id, name and clone index only. The actor type is left as it was.
        /// </summary>
        public void SetParas(int _iActorId, string _strActorName, int _iCloneIndex)
        {
            m_iActorId = _iActorId;
            m_strActorName = _strActorName;
            m_iCloneIndex = _iCloneIndex;
        }

        #endregion
    }
}
