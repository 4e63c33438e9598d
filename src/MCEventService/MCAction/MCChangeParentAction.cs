/*
 * Carries the parameters of an action that gives an actor a new parent actor, each side identified
 * by type, ID, name and clone index, and converts them to and from an ACTION_PARAS XML fragment.
 * It derives from MCChangePathAction, whose constructor runs first: it sets that class's name,
 * type and template and registers the same instance. This constructor then overwrites the name,
 * type and template and registers the instance again. The new ActorName and CloneIndex and the
 * overridden methods use only this class's fields, so the inherited path fields never reach the
 * package.
 */
using System;
using System.Security;
using System.Xml;
using MiveNor;
using SyleTec.MiveNor.ServiceList;

namespace SyleTec.MiveNor.MCEventService.MCAction
{
    public class MCChangeParentAction : MCChangePathAction
    {
        /// <summary>
        /// This is separate from the base class's private field of the same name. Through a
        /// MCChangePathAction reference, ActorName returns the base field instead, which SetParas
        /// and spliteServicePackage here never set.
        /// </summary>
        private string m_strChangedActorName = "null";
        private string m_strParentActorName = "null";

        //ActorActions
        private int m_iChangedActorId;	//角色ID
        private SyleTec.MiveNor.ServiceList.enumActorType m_enumChangedActorType;//角色类型
        private int m_iChangedCloneIndex;	//角色索引
        private int m_iParentActorId;//父角色ID
        /// <summary>
        /// Like the changed actor's type, this is not a SetParas argument: it stays
        /// NORMALEDIT_ACTOR until spliteServicePackage reads PARENTACTOR_TYPE.
        /// </summary>
        private SyleTec.MiveNor.ServiceList.enumActorType m_enumParentActorType;//父角色类型
        private int m_iParentCloneIndex;//父角色索引

        public new string ActorName
        {
            get
            {
                return m_strChangedActorName;
            }
        }

        public new int CloneIndex
        {
            get
            {
                return m_iChangedCloneIndex;
            }
        }

        public string ParentActorName
        {
            get
            {
                return m_strParentActorName;
            }
        }
        public int ParentCloneIndex
        {
            get
            {
                return m_iParentCloneIndex;
            }
        }

        public MCChangeParentAction() : base()
        {
            StrActionName = "ChangeParentAction";
            m_enumActionType = enumEventAction.CHANGE_PARENT;
            m_iChangedCloneIndex = 0;
            m_enumChangedActorType = enumActorType.NORMALEDIT_ACTOR;
            m_iParentCloneIndex = 0;
            m_enumParentActorType = enumActorType.NORMALEDIT_ACTOR;

            // The base constructor already passed this object to addMCEventAction, so the manager
            // receives the same instance a second time here.
            MCEventActionManager.getInstance().addMCEventAction(this);

            m_strActionFormat = @"
            <!--Action Paras-->
            <ACTION_PARAS>
	            <CHANGEACTOR_TYPE>{0}</CHANGEACTOR_TYPE>
	            <CHANGEACTOR_ID>{1}</CHANGEACTOR_ID>
	            <CHANGEACTOR_NAME>{2}</CHANGEACTOR_NAME>
	            <CHANGEACTOR_CLONEINDEX>{3}</CHANGEACTOR_CLONEINDEX>
	            
                <PARENTACTOR_TYPE>{4}</PARENTACTOR_TYPE>
	            <PARENTACTOR_ID>{5}</PARENTACTOR_ID>
	            <PARENTACTOR_NAME>{6}</PARENTACTOR_NAME>
	            <PARENTACTOR_CLONEINDEX>{7}</PARENTACTOR_CLONEINDEX>
            </ACTION_PARAS>
            ";
        }

        /// <summary>
        /// The last three arguments describe the new parent, so _iNewCloneIndex becomes the
        /// parent's clone index, not the changed actor's. The inherited five-argument SetParas can
        /// still be called, but it fills only the base class's fields.
        /// </summary>
        public void SetParas(int _iChangedActorId, string _strChangedActorName, int _iChangedCloneIndex,
                                int _iNewParentActorId, string _strNewParentActorName, int _iNewCloneIndex)
        {
            m_iChangedActorId = _iChangedActorId;
            this.m_strChangedActorName = _strChangedActorName;
            m_iChangedCloneIndex = _iChangedCloneIndex;
            m_iParentActorId = _iNewParentActorId;
            this.m_strParentActorName = _strNewParentActorName;
            m_iParentCloneIndex = _iNewCloneIndex;
        }

        public override string generateServicePackage()
        {
            // Placeholders {0} to {3} take the changed actor and {4} to {7} take the parent, each
            // as type, ID, escaped name and clone index.
            m_strActionService = string.Format(m_strActionFormat,
                                                (int)m_enumChangedActorType,
                                                m_iChangedActorId,
                                                SecurityElement.Escape(m_strChangedActorName),
                                                m_iChangedCloneIndex,
                                                (int)m_enumParentActorType,
                                                m_iParentActorId,
                                                SecurityElement.Escape(m_strParentActorName),
                                                m_iParentCloneIndex);

            return m_strActionService;
        }

        /// <summary>
        /// Reads the four changed-actor elements, then the four parent elements; a missing element
        /// or non-integer text throws, leaving the fields already read changed. PATH_NAME and
        /// PATH_EFFECTAXIS are not read, and 0 is returned on success.
        /// </summary>
        public override int spliteServicePackage(XmlNode _actionParasNode)
        {
            string strXPathPrefix = "ACTION_PARAS/";
            //action_paras
            m_enumChangedActorType = (enumActorType)int.Parse(_actionParasNode.SelectSingleNode(strXPathPrefix + "CHANGEACTOR_TYPE").InnerText);
            m_iChangedActorId = int.Parse(_actionParasNode.SelectSingleNode(strXPathPrefix + "CHANGEACTOR_ID").InnerText);
            m_strChangedActorName = _actionParasNode.SelectSingleNode(strXPathPrefix + "CHANGEACTOR_NAME").InnerText.TrimEnd();
            m_iChangedCloneIndex = int.Parse(_actionParasNode.SelectSingleNode(strXPathPrefix + "CHANGEACTOR_CLONEINDEX").InnerText);

            m_enumParentActorType = (enumActorType)int.Parse(_actionParasNode.SelectSingleNode(strXPathPrefix + "PARENTACTOR_TYPE").InnerText);
            m_iParentActorId = int.Parse(_actionParasNode.SelectSingleNode(strXPathPrefix + "PARENTACTOR_ID").InnerText);
            m_strParentActorName = _actionParasNode.SelectSingleNode(strXPathPrefix + "PARENTACTOR_NAME").InnerText.TrimEnd();
            m_iParentCloneIndex = int.Parse(_actionParasNode.SelectSingleNode(strXPathPrefix + "PARENTACTOR_CLONEINDEX").InnerText);

            return 0;
        }
    }
}
