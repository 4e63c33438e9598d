/*
 * Builds and reads the XML parameter block for an action that makes an actor follow the mouse
 * along an axis given as text. The constructor registers the instance with the shared action
 * manager and stores the template. SetParas or spliteServicePackage fills the actor fields and
 * axis, and generateServicePackage writes them into XML stored in m_strActionService.
 */
namespace SyleTec.MiveNor.MCEventService.MCAction
{
    /// <summary>
    /// FollowMouse Action class
    /// </summary>
    public class MCFollowMouseAction : global::MiveNor.MCEventServiceAction
    {
        #region Declarations

        // Changed Actor Id & Name & CloneIndex
        private int m_iChangedActorId;
        /// <summary>
        /// Defaults to the literal text "null", which is written out if no name is set.
        /// </summary>
        private string m_strChangedActorName = "null";
        /// <summary>
        /// SetParas leaves this alone, so it stays NORMALEDIT_ACTOR unless a parsed package
        /// replaces it.
        /// </summary>
        private ServiceList.enumActorType m_enumChangedActorType;
        private int m_iChangedCloneIndex;
        // EnumEffectAxis
        private string m_strEffectAxis = "null";

        #region public para get methods

        public string ActorName
        {
            get { return this.m_strChangedActorName; }
        }

        public int CloneIndex
        {
            get { return this.m_iChangedCloneIndex; }
        }

        /// <summary>
        /// The axis is kept and returned as free text. Nothing in this class checks its value.
        /// </summary>
        public string EffectAxis
        {
            get { return this.m_strEffectAxis; }
        }

        #endregion

        #endregion

        #region Init and exit

        public MCFollowMouseAction()
        {
            this.StrActionName = "FollowMouseAction";
            this.m_enumActionType = MiveNor.ServiceList.enumEventAction.FOLLOW_MOUSE;
            m_iChangedCloneIndex = 0;
            m_enumChangedActorType = ServiceList.enumActorType.NORMALEDIT_ACTOR;

            // Registers the new instance with the shared action manager.
            global::MiveNor.MCEventActionManager.getInstance().addMCEventAction(this);

            this.m_strActionFormat = @"
            <!--Action Paras-->
            <ACTION_PARAS>
	            <CHANGEACTOR_TYPE>{0}</CHANGEACTOR_TYPE>
	            <CHANGEACTOR_ID>{1}</CHANGEACTOR_ID>
	            <CHANGEACTOR_NAME>{2}</CHANGEACTOR_NAME>
	            <CHANGEACTOR_CLONEINDEX>{3}</CHANGEACTOR_CLONEINDEX>
	            <EFFECT_AXIS>{4}</EFFECT_AXIS>
            </ACTION_PARAS>
            ";
        }

        #endregion

        #region implement MiveNor.MCEventServiceAction virtual func

        public override string generateServicePackage()
        {
            // The actor name and axis are escaped, so characters such as '<' or '&' are parsed
            // back as the same text.
            m_strActionService = string.Format(this.m_strActionFormat, (int)this.m_enumChangedActorType, this.m_iChangedActorId, System.Security.SecurityElement.Escape(this.m_strChangedActorName),
                this.m_iChangedCloneIndex, System.Security.SecurityElement.Escape(this.m_strEffectAxis));

            return m_strActionService;
        }

        public override int spliteServicePackage(System.Xml.XmlNode _actionParasNode)
        {
            string strPath = "ACTION_PARAS/";
            // A missing element or non-integer text in the numeric fields throws. Fields already
            // read keep their new values.
            this.m_enumChangedActorType = (ServiceList.enumActorType)int.Parse(_actionParasNode.SelectSingleNode(strPath + "CHANGEACTOR_TYPE").InnerText);
            this.m_iChangedActorId = int.Parse(_actionParasNode.SelectSingleNode(strPath + "CHANGEACTOR_ID").InnerText);
            this.m_strChangedActorName = _actionParasNode.SelectSingleNode(strPath + "CHANGEACTOR_NAME").InnerText.TrimEnd();
            this.m_iChangedCloneIndex = int.Parse(_actionParasNode.SelectSingleNode(strPath + "CHANGEACTOR_CLONEINDEX").InnerText);

            // The axis loses trailing whitespace, as the actor name does.
            this.m_strEffectAxis = _actionParasNode.SelectSingleNode(strPath + "EFFECT_AXIS").InnerText.TrimEnd();

            return 0;
        }

        #endregion

        #region Auxiliary set method

        /// <summary>
        /// Sets id, name, clone index and axis. The actor type is left unchanged.
        /// </summary>
        public void SetParas(int _iChangedActorId, string _strChangedActorName, int _iCloneIndex, string _strEffectAxis)
        {
            this.m_iChangedActorId = _iChangedActorId;
            this.m_strChangedActorName = _strChangedActorName;
            this.m_iChangedCloneIndex = _iCloneIndex;
            this.m_strEffectAxis = _strEffectAxis;
        }

        #endregion
    }
}
