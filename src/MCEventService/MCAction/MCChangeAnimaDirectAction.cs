/*
 * Carries the parameters of an action that changes an actor's animation play mode, and turns them
 * into an ACTION_PARAS XML fragment and back. The constructor fixes the action name and type,
 * registers the instance with the event action manager and sets a five-placeholder template.
 * SetParas or the setters fill the fields, generateServicePackage writes them into the template in
 * placeholder order, and spliteServicePackage overwrites the same fields from a parsed node. Text
 * is XML-escaped on the way out and comes back unescaped through InnerText, so "A&B" is written as
 * A&amp;B and read back as A&B.
 */
using System;
using System.Security;
using System.Xml;
using MiveNor;
using SyleTec.MiveNor.ServiceList;

namespace SyleTec.MiveNor.MCEventService.MCAction
{
    public class MCChangeAnimaDirectAction : MCEventServiceAction
    {
        /// <summary>
        /// Starts as the literal text "null", not a null reference, so a package built before any
        /// SetParas call writes the word null into CHANGEACTOR_NAME.
        /// </summary>
        private string m_strChangedActorName = "null";
        private string m_strPlayMode = "null";

        //ActorActions
        private int m_iChangedActorId;	//角色ID
        /// <summary>
        /// SetParas does not set this field, so it keeps NORMALEDIT_ACTOR from the constructor
        /// until spliteServicePackage reads a value; it is written out as its integer value.
        /// </summary>
        private SyleTec.MiveNor.ServiceList.enumActorType m_enumChangedActorType;//角色类型
        private int m_iChangedCloneIndex;	//角色索引

        public string ActorName
        {
            get
            {
                return m_strChangedActorName;
            }
            set
            {
                m_strChangedActorName = value;
            }
        }

        public int CloneIndex
        {
            get
            {
                return m_iChangedCloneIndex;
            }
            set
            {
                m_iChangedCloneIndex = value;
            }
        }

        public string PlayMode
        {
            get
            {
                return m_strPlayMode;
            }
            set
            {
                m_strPlayMode = value;
            }
        }

        public MCChangeAnimaDirectAction() 
        {
            StrActionName = "ChangeAnimationDirectAction";
            m_enumActionType = enumEventAction.CHANGE_ANIMATIONDIRECTION;
            m_iChangedCloneIndex = 0;
            m_enumChangedActorType = enumActorType.NORMALEDIT_ACTOR;

            // Registration happens before m_strActionFormat is assigned below, so this constructor
            // has not yet set the template when the manager receives the instance.
            MCEventActionManager.getInstance().addMCEventAction(this);

            m_strActionFormat = @"
            <!--Action Paras-->
            <ACTION_PARAS>
	            <CHANGEACTOR_TYPE>{0}</CHANGEACTOR_TYPE>
	            <CHANGEACTOR_ID>{1}</CHANGEACTOR_ID>
	            <CHANGEACTOR_NAME>{2}</CHANGEACTOR_NAME>
	            <CHANGEACTOR_CLONEINDEX>{3}</CHANGEACTOR_CLONEINDEX>
	            <ANIMATION_PLAYMODE>{4}</ANIMATION_PLAYMODE>
            </ACTION_PARAS>
            ";
        }

        public void SetParas(int _iChangedActorId, string _strChangedActorName, int _iChangedActorCloneIndex, string _strPlayMode)
        {
            m_iChangedActorId = _iChangedActorId;
            
            m_strChangedActorName = _strChangedActorName;
            m_iChangedCloneIndex = _iChangedActorCloneIndex;
            m_strPlayMode = _strPlayMode;
        }

        public override string generateServicePackage()
        {
            m_strActionService = string.Format(m_strActionFormat,
                                                (int)m_enumChangedActorType,
                                                m_iChangedActorId,
                                                SecurityElement.Escape(m_strChangedActorName),
                                                m_iChangedCloneIndex,
                                                SecurityElement.Escape(m_strPlayMode));
            return m_strActionService;
        }

        /// <summary>
        /// Expects the node that holds ACTION_PARAS as a child. A missing element makes
        /// SelectSingleNode return null and the InnerText access throw, and non-numeric text makes
        /// int.Parse throw, in both cases after earlier fields were already replaced. Names lose
        /// trailing whitespace only, and any integer is accepted as the actor type because the enum
        /// cast does not check it.
        /// </summary>
        public override int spliteServicePackage(XmlNode _actionParasNode)
        {
            string strXPathPrefix = "ACTION_PARAS/";
            //action_paras
            m_enumChangedActorType = (enumActorType)int.Parse(_actionParasNode.SelectSingleNode(strXPathPrefix + "CHANGEACTOR_TYPE").InnerText);
            m_iChangedActorId = int.Parse(_actionParasNode.SelectSingleNode(strXPathPrefix + "CHANGEACTOR_ID").InnerText);
            m_strChangedActorName = _actionParasNode.SelectSingleNode(strXPathPrefix + "CHANGEACTOR_NAME").InnerText.TrimEnd();
            m_iChangedCloneIndex = int.Parse(_actionParasNode.SelectSingleNode(strXPathPrefix + "CHANGEACTOR_CLONEINDEX").InnerText);
            m_strPlayMode = _actionParasNode.SelectSingleNode(strXPathPrefix + "ANIMATION_PLAYMODE").InnerText.TrimEnd();

            return 0;
        }
    }
}
