/*
 * Builds and reads the XML parameter block for an action that moves an actor toward a destination
 * point at a given velocity. A relative-to mode and a collision-ignore setting are stored
 * alongside, both as text. The constructor registers the instance with the shared action manager
 * and stores the template. SetParas or spliteServicePackage fills the fields.
 * generateServicePackage writes them into XML and keeps the result in m_strActionService, while
 * spliteServicePackage reads the same tag names back.
 */
namespace SyleTec.MiveNor.MCEventService.MCAction
{
    /// <summary>
    /// MoveTo Action class
    /// </summary>
    public class MCMoveToAction : global::MiveNor.MCEventServiceAction
    {
        #region Declarations

        // Moved Actor Id & Name & CloneIndex
        private int m_iActorId;
        /// <summary>
        /// The three strings default to the literal text "null" and are written out that way if
        /// never set.
        /// </summary>
        private string m_strActorName = "null";
        /// <summary>
        /// SetParas does not take an actor type, so this keeps NORMALEDIT_ACTOR unless a parsed
        /// package replaces it.
        /// </summary>
        private ServiceList.enumActorType m_enumActorType;
        private int m_iCloneIndex;
        // EnumMoveRelativeTo
        private string m_strRelativeTo = "null";   //  Enums.enumMoveRelativeTo
        // IgnorCollision
        private string m_strIgnorCollision = "null";

        // Dest X & Y & Velocity
        private int m_iDestX;
        /// <summary>
        /// Destination coordinates and velocity are plain ints and are written out in their default
        /// numeric form.
        /// </summary>
        private int m_iDestY;
        private int m_iVelocity;

        #region public para get methods

        public string ActorName
        {
            get { return this.m_strActorName; }
        }

        public int CloneIndex
        {
            get { return this.m_iCloneIndex; }
        }

        /// <summary>
        /// Returned as stored text. It is not converted to an enum here.
        /// </summary>
        public string RelativeTo
        {
            get { return this.m_strRelativeTo; }
        }

        /// <summary>
        /// Holds whatever text was set or parsed for the IGENORE_COLLISIONACTOR element.
        /// </summary>
        public string IgnorCollision
        {
            get { return this.m_strIgnorCollision; }
        }

        public int DestX
        {
            get { return this.m_iDestX; }
        }

        public int DestY
        {
            get { return this.m_iDestY; }
        }

        public int Velocity
        {
            get { return this.m_iVelocity; }
        }

        #endregion

        #endregion

        #region Init and exit

        public MCMoveToAction()
        {
            this.StrActionName = "MoveToAction";
            this.m_enumActionType = MiveNor.ServiceList.enumEventAction.MOVE_TO;
            m_iCloneIndex = 0;
            m_enumActorType = ServiceList.enumActorType.NORMALEDIT_ACTOR;

            // Registers the instance with the shared action manager during construction.
            global::MiveNor.MCEventActionManager.getInstance().addMCEventAction(this);

            // The tag names here, including the spelling IGENORE_COLLISIONACTOR, must match the
            // names spliteServicePackage looks up. If a tag is renamed in only one place, parsing
            // throws.
            this.m_strActionFormat = @"
            <!--Action Paras-->
            <ACTION_PARAS>
              <ACTOR_TYPE>{0}</ACTOR_TYPE>
              <ACTOR_ID>{1}</ACTOR_ID>
              <ACTOR_NAME>{2}</ACTOR_NAME>
              <ACTOR_CLONEINDEX>{3}</ACTOR_CLONEINDEX>
              
              <MOVE_RELATIVETO>{4}</MOVE_RELATIVETO>
              <IGENORE_COLLISIONACTOR>{5}</IGENORE_COLLISIONACTOR>
              <DEST_X>{6}</DEST_X>
              <DEST_Y>{7}</DEST_Y>
              <VELOCITY>{8}</VELOCITY>
            </ACTION_PARAS>
            ";
        }

        #endregion

        #region implement MiveNor.MCEventServiceAction virtual func

        public override string generateServicePackage()
        {
            // The three string values are escaped so markup characters in them survive the parse.
            // The numbers need no escaping.
            m_strActionService = string.Format(this.m_strActionFormat, (int)this.m_enumActorType, this.m_iActorId, System.Security.SecurityElement.Escape(this.m_strActorName), this.m_iCloneIndex,
                System.Security.SecurityElement.Escape(this.m_strRelativeTo), System.Security.SecurityElement.Escape(this.m_strIgnorCollision), this.m_iDestX, this.m_iDestY, this.m_iVelocity);

            return m_strActionService;
        }

        public override int spliteServicePackage(System.Xml.XmlNode _actionParasNode)
        {
            string strPath = "ACTION_PARAS/";
            // The actor type, id and clone index must be integer text, or int.Parse throws.
            this.m_enumActorType = (ServiceList.enumActorType)int.Parse(_actionParasNode.SelectSingleNode(strPath + "ACTOR_TYPE").InnerText);
            this.m_iActorId = int.Parse(_actionParasNode.SelectSingleNode(strPath + "ACTOR_ID").InnerText);
            this.m_strActorName = _actionParasNode.SelectSingleNode(strPath + "ACTOR_NAME").InnerText.TrimEnd();
            this.m_iCloneIndex = int.Parse(_actionParasNode.SelectSingleNode(strPath + "ACTOR_CLONEINDEX").InnerText);

            // Unlike the actor name, these two strings are not trimmed, so trailing whitespace in
            // the element text is kept.
            this.m_strRelativeTo = _actionParasNode.SelectSingleNode(strPath + "MOVE_RELATIVETO").InnerText;
            this.m_strIgnorCollision = _actionParasNode.SelectSingleNode(strPath + "IGENORE_COLLISIONACTOR").InnerText;

            // An empty or non-numeric value throws FormatException, and a number outside the int
            // range throws OverflowException. Fields assigned earlier in this method keep their
            // new values.
            this.m_iDestX = int.Parse(_actionParasNode.SelectSingleNode(strPath + "DEST_X").InnerText.TrimEnd());
            this.m_iDestY = int.Parse(_actionParasNode.SelectSingleNode(strPath + "DEST_Y").InnerText.TrimEnd());
            this.m_iVelocity = int.Parse(_actionParasNode.SelectSingleNode(strPath + "VELOCITY").InnerText.TrimEnd());

            return 0;
        }

        #endregion

        #region Auxiliary set method

        /// <summary>
        /// Assigns every field except the actor type. The string settings are stored exactly as
        /// given.
        /// </summary>
        public void SetParas(int _iMovedActorId, string _strMovedActorName, int _iCloneIndex, string _strMovedRelativeTo, string _strIgnorCollision,
                              int _iDestX, int _iDestY, int _iVelocity)
        {
            this.m_iActorId = _iMovedActorId;
            this.m_strActorName = _strMovedActorName;
            this.m_iCloneIndex = _iCloneIndex;
            this.m_strRelativeTo = _strMovedRelativeTo;
            this.m_strIgnorCollision = _strIgnorCollision;
            this.m_iDestX = _iDestX;
            this.m_iDestY = _iDestY;
            this.m_iVelocity = _iVelocity;
        }

        #endregion
    }
}
