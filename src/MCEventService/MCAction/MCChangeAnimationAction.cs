/*
 * Holds the parameters of an action that switches an actor to a named animation with a play mode,
 * and converts them to and from an ACTION_PARAS XML fragment. The constructor sets the action name
 * and type, registers the object with the event action manager and installs a six-placeholder
 * template. SetParas fills the fields, generateServicePackage writes them into the template in
 * placeholder order, and spliteServicePackage reads them back into the same fields. The properties
 * are read-only, so after construction the values change only through SetParas or parsing.
 */
using System;
using System.Security;
using System.Xml;
using MiveNor;
using SyleTec.MiveNor.ServiceList;

namespace SyleTec.MiveNor.MCEventService.MCAction
{
    public class MCChangeAnimationAction : MCEventServiceAction
    {
        //ActorActions
        private int m_iChangedActorId;	//角色ID
        /// <summary>
        /// Never set by SetParas, so it stays NORMALEDIT_ACTOR until spliteServicePackage parses
        /// CHANGEACTOR_TYPE; it is written out as its integer value.
        /// </summary>
        private SyleTec.MiveNor.ServiceList.enumActorType m_enumChangedActorType;//角色类型
        private int m_iChangedCloneIndex;	//角色索引
        private string m_strChangedActorName = "null";
        private string m_strAnimName = "null";
        private string m_strPlayMode = "null";


        public string ActorName { get { return m_strChangedActorName; } }
        public string AnimName { get { return m_strAnimName; } }
        public string PlayMode { get { return m_strPlayMode; } }
        public int CloneIndex { get { return m_iChangedCloneIndex; } }

        public MCChangeAnimationAction()
        {
            StrActionName = "ChangeAnimationAction";
            m_enumActionType = enumEventAction.CHANGE_ANIMATION;
            m_iChangedCloneIndex = 0;
            m_enumChangedActorType = enumActorType.NORMALEDIT_ACTOR;

            MCEventActionManager.getInstance().addMCEventAction(this);

            m_strActionFormat = @"
            <!--Action Paras-->
            <ACTION_PARAS>
	            <CHANGEACTOR_TYPE>{0}</CHANGEACTOR_TYPE>
	            <CHANGEACTOR_ID>{1}</CHANGEACTOR_ID>
	            <CHANGEACTOR_NAME>{2}</CHANGEACTOR_NAME>
	            <CHANGEACTOR_CLONEINDEX>{3}</CHANGEACTOR_CLONEINDEX>
	            <ANIMATION_NAME>{4}</ANIMATION_NAME>
	            <ANIMATION_PLAYMODE>{5}</ANIMATION_PLAYMODE>
            </ACTION_PARAS>
            ";
        }

        public void SetParas(int _iChangedActorId, string _strChangedActorName, int _iChangedCloneIndex,
                            string _strAnimaName, string _strPlayMode)
        {
            m_iChangedActorId = _iChangedActorId;

            m_strChangedActorName = _strChangedActorName;
            m_iChangedCloneIndex = _iChangedCloneIndex;
            m_strAnimName = _strAnimaName;
            m_strPlayMode = _strPlayMode;
        }

        public override string generateServicePackage()
        {
            // The actor name, animation name and play mode go through SecurityElement.Escape, so
            // characters such as < and & stay text inside their elements; a name a<b is written as
            // a&lt;b.
            m_strActionService = string.Format(m_strActionFormat,
                                                (int)m_enumChangedActorType,
                                                m_iChangedActorId,
                                                SecurityElement.Escape(m_strChangedActorName),
                                                m_iChangedCloneIndex,
                                                SecurityElement.Escape(m_strAnimName),
                                                SecurityElement.Escape(m_strPlayMode));
            return m_strActionService;
        }

        /// <summary>
        /// Overwrites the fields in template order and stops with an exception at the first missing
        /// element or non-integer text, so fields read before the failure keep their new values.
        /// Strings lose trailing whitespace only, and the return value is 0 whenever parsing
        /// finishes.
        /// </summary>
        public override int spliteServicePackage(XmlNode _actionParasNode)
        {
            string strXPathPrefix = "ACTION_PARAS/";
            //action_paras
            m_enumChangedActorType = (enumActorType)int.Parse(_actionParasNode.SelectSingleNode(strXPathPrefix + "CHANGEACTOR_TYPE").InnerText);
            m_iChangedActorId = int.Parse(_actionParasNode.SelectSingleNode(strXPathPrefix + "CHANGEACTOR_ID").InnerText);
            m_strChangedActorName = _actionParasNode.SelectSingleNode(strXPathPrefix + "CHANGEACTOR_NAME").InnerText.TrimEnd();
            m_iChangedCloneIndex = int.Parse(_actionParasNode.SelectSingleNode(strXPathPrefix + "CHANGEACTOR_CLONEINDEX").InnerText);
            m_strAnimName = _actionParasNode.SelectSingleNode(strXPathPrefix + "ANIMATION_NAME").InnerText.TrimEnd();
            m_strPlayMode = _actionParasNode.SelectSingleNode(strXPathPrefix + "ANIMATION_PLAYMODE").InnerText.TrimEnd();

            return 0;
        }
    }
}
