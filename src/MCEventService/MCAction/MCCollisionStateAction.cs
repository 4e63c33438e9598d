/*
 * Builds and reads the XML parameter block for an action that turns an actor's collision on or
 * off. The constructor sets the action name and type, registers the instance with the shared
 * action manager and stores a format template. The fields are filled either by SetParas or by
 * spliteServicePackage reading an ACTION_PARAS element. generateServicePackage writes the current
 * field values into the template and keeps the result in m_strActionService.
 */
namespace SyleTec.MiveNor.MCEventService.MCAction
{
    /// <summary>
    /// CollisionState Action class
    /// </summary>
    public class MCCollisionStateAction : global::MiveNor.MCEventServiceAction
    {
        #region Declarations

        // Changed Actor Id & Name & CloneIndex
        private int m_iChangedActorId;
        /// <summary>
        /// Holds the literal text "null" until SetParas or spliteServicePackage assigns a name, so
        /// an actor that was never set is written out with that text.
        /// </summary>
        private string m_strChangedActorName = "null";
        /// <summary>
        /// SetParas never touches this, so it keeps the constructor's NORMALEDIT_ACTOR unless a
        /// parsed package replaces it.
        /// </summary>
        private ServiceList.enumActorType m_enumChangedActorType;
        private int m_iChangedCloneIndex;
        // EnumEnableCollisionState
        private int m_iEnableCollisionState;

        #region public para get methods

        public string ActorName
        {
            get { return this.m_strChangedActorName; }
        }

        public int CloneIndex
        {
            get { return this.m_iChangedCloneIndex; }
        }

        public bool CollisionState
        {
            // Any nonzero stored value reads as enabled: 1 or 2 both give true, and only 0 gives
            // false.
            get { return this.m_iEnableCollisionState == 0 ? false : true; }
        }

        #endregion

        #endregion

        #region Init and exit

        public MCCollisionStateAction()
        {
            this.StrActionName = "CollisionStateAction";
            this.m_enumActionType = MiveNor.ServiceList.enumEventAction.COLLISION_STATE;
            m_iChangedCloneIndex = 0;
            m_enumChangedActorType = ServiceList.enumActorType.NORMALEDIT_ACTOR;

            // Hands this instance to the shared action manager as soon as it is built.
            global::MiveNor.MCEventActionManager.getInstance().addMCEventAction(this);

            this.m_strActionFormat = @"
            <!--Action Paras-->
            <ACTION_PARAS>
              <CHANGEACTOR_TYPE>{0}</CHANGEACTOR_TYPE>
              <CHANGEACTOR_ID>{1}</CHANGEACTOR_ID>
              <CHANGEACTOR_NAME>{2}</CHANGEACTOR_NAME>
              <CHANGEACTOR_CLONEINDEX>{3}</CHANGEACTOR_CLONEINDEX>
              <COLLISION_STATE>{4}</COLLISION_STATE>
            </ACTION_PARAS>
            ";
        }

        #endregion

        #region implement MiveNor.MCEventServiceAction virtual func

        public override string generateServicePackage()
        {
            // The name is escaped, so markup characters such as '<' or '&' in it come back from
            // spliteServicePackage as they were.
            m_strActionService = string.Format(this.m_strActionFormat, (int)this.m_enumChangedActorType, this.m_iChangedActorId, System.Security.SecurityElement.Escape(this.m_strChangedActorName), this.m_iChangedCloneIndex, this.m_iEnableCollisionState);

            return m_strActionService;
        }

        public override int spliteServicePackage(System.Xml.XmlNode _actionParasNode)
        {
            string strPath = "ACTION_PARAS/";
            // Each value is read from a child of ACTION_PARAS under the given node. If an element
            // is missing, SelectSingleNode returns null and the InnerText access throws.
            // Non-numeric text makes int.Parse throw, and fields read before the failure keep
            // their new values.
            this.m_enumChangedActorType = (ServiceList.enumActorType)int.Parse(_actionParasNode.SelectSingleNode(strPath + "CHANGEACTOR_TYPE").InnerText);
            this.m_iChangedActorId = int.Parse(_actionParasNode.SelectSingleNode(strPath + "CHANGEACTOR_ID").InnerText);
            // Only trailing whitespace is removed from the name. Leading spaces stay.
            this.m_strChangedActorName = _actionParasNode.SelectSingleNode(strPath + "CHANGEACTOR_NAME").InnerText.TrimEnd();
            this.m_iChangedCloneIndex = int.Parse(_actionParasNode.SelectSingleNode(strPath + "CHANGEACTOR_CLONEINDEX").InnerText);

            this.m_iEnableCollisionState = int.Parse(_actionParasNode.SelectSingleNode(strPath + "COLLISION_STATE").InnerText);

            // Returns 0 whenever parsing completes. Bad input shows up as an exception, not as a
            // return code.
            return 0;
        }

        #endregion

        #region Auxiliary set method

        /// <summary>
        /// Sets everything except the actor type. The state is stored as given, so CollisionState
        /// later treats any nonzero value as enabled.
        /// </summary>
        public void SetParas(int _iChangedActorId, string _strChangedActorName, int _iChangedCloneIndex, int _iEnableCollisionState)
        {
            this.m_iChangedActorId = _iChangedActorId;
            this.m_strChangedActorName = _strChangedActorName;
            this.m_iChangedCloneIndex = _iChangedCloneIndex;

            this.m_iEnableCollisionState = _iEnableCollisionState;
        }

        #endregion
    }
}
