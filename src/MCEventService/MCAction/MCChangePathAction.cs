/*
 * Carries the parameters of an action that puts an actor on a named path with an effect axis, and
 * converts them to and from an ACTION_PARAS XML fragment. The constructor sets the action name and
 * type, registers the instance with the event action manager and stores a six-placeholder
 * template. Values come in through SetParas or the property setters, generateServicePackage writes
 * them into the template in order, and spliteServicePackage reads them back. MCChangeParentAction
 * derives from this class; it runs this constructor first and then replaces the name, type and
 * template.
 */
using System;
using System.Security;
using System.Xml;
using MiveNor;
using SyleTec.MiveNor.ServiceList;

namespace SyleTec.MiveNor.MCEventService.MCAction
{
    public class MCChangePathAction : MCEventServiceAction
    {
        /// <summary>
        /// This field is private, so MCChangeParentAction keeps its own separate copy, and the
        /// ActorName property declared here always reads this one.
        /// </summary>
        private string m_strChangedActorName = "null";
        private string m_strPathName = "null";
        private string m_strEffectAxis = "null";
        //ActorActions
        private int m_iChangedActorId;	//角色ID
        /// <summary>
        /// Set only by the constructor and spliteServicePackage, since neither SetParas nor any
        /// property changes it; it is written out as its integer value.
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

        public string PathName
        {
            get
            {
                return m_strPathName;
            }
            set
            {
                m_strPathName = value;
            }
        }

        public string EffectAxis
        {
            get
            {
                return m_strEffectAxis;
            }
            set
            {
                m_strEffectAxis = value;
            }
        }

        public MCChangePathAction()
        {
            StrActionName = "ChangePathAction";
            m_enumActionType = enumEventAction.CHANGE_PATHACTION;
            m_iChangedCloneIndex = 0;
            m_enumChangedActorType = enumActorType.NORMALEDIT_ACTOR;

            // The instance is handed over before m_strActionFormat is set below. For a
            // MCChangeParentAction, this call runs for the same object that the derived
            // constructor registers again.
            MCEventActionManager.getInstance().addMCEventAction(this);

            m_strActionFormat = @"
            <!--Action Paras-->
            <ACTION_PARAS>
	            <CHANGEACTOR_TYPE>{0}</CHANGEACTOR_TYPE>
	            <CHANGEACTOR_ID>{1}</CHANGEACTOR_ID>
	            <CHANGEACTOR_NAME>{2}</CHANGEACTOR_NAME>
	            <CHANGEACTOR_CLONEINDEX>{3}</CHANGEACTOR_CLONEINDEX>
	            <PATH_NAME>{4}</PATH_NAME>
	            <PATH_EFFECTAXIS>{5}</PATH_EFFECTAXIS>
            </ACTION_PARAS>
            ";
        }

        public void SetParas(int _iChangedActorId, string _strChangedActorName, int _iChangedCloneIndex,
                            string _strPathName, string _strEffectAxis)
        {
            m_iChangedActorId = _iChangedActorId;
            this.m_strChangedActorName = _strChangedActorName;
            m_iChangedCloneIndex = _iChangedCloneIndex;
            m_strPathName = _strPathName;
            m_strEffectAxis = _strEffectAxis;
        }

        public override string generateServicePackage()
        {
            // The actor name, path name and effect axis are escaped so that characters such as &
            // and < stay element text; for example, a path name a<b is written as a&lt;b.
            m_strActionService = string.Format(m_strActionFormat,
                                                (int)m_enumChangedActorType,
                                                m_iChangedActorId,
                                                SecurityElement.Escape(m_strChangedActorName),
                                                m_iChangedCloneIndex,
                                                SecurityElement.Escape(m_strPathName),
                                                SecurityElement.Escape(m_strEffectAxis));
            return m_strActionService;
        }

        /// <summary>
        /// Each element must exist under ACTION_PARAS and the numeric ones must parse; otherwise an
        /// exception leaves the earlier fields already replaced. Strings lose trailing whitespace
        /// only, and the method returns 0 whenever it finishes.
        /// </summary>
        public override int spliteServicePackage(XmlNode _actionParasNode)
        {
            string strXPathPrefix = "ACTION_PARAS/";
            //action_paras
            m_enumChangedActorType = (enumActorType)int.Parse(_actionParasNode.SelectSingleNode(strXPathPrefix + "CHANGEACTOR_TYPE").InnerText);
            m_iChangedActorId = int.Parse(_actionParasNode.SelectSingleNode(strXPathPrefix + "CHANGEACTOR_ID").InnerText);
            m_strChangedActorName = _actionParasNode.SelectSingleNode(strXPathPrefix + "CHANGEACTOR_NAME").InnerText.TrimEnd();
            m_iChangedCloneIndex = int.Parse(_actionParasNode.SelectSingleNode(strXPathPrefix + "CHANGEACTOR_CLONEINDEX").InnerText);
            m_strPathName = _actionParasNode.SelectSingleNode(strXPathPrefix + "PATH_NAME").InnerText.TrimEnd();
            m_strEffectAxis = _actionParasNode.SelectSingleNode(strXPathPrefix + "PATH_EFFECTAXIS").InnerText.TrimEnd();

            return 0;
        }
    }
}
