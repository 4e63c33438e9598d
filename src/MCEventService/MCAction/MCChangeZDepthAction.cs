/*
 * Carries the parameters of an action that sets an actor's Z depth, and converts them to and from
 * an ACTION_PARAS XML fragment. The constructor sets the action name and type, registers the
 * instance with the event action manager and stores a five-placeholder template. Values arrive
 * through SetParas or the property setters, generateServicePackage fills the template in
 * placeholder order, and spliteServicePackage reads the elements back into the same fields. The
 * depth is the only non-integer value and is both formatted and parsed with the invariant culture.
 */
using System;
using System.Globalization;
using System.Security;
using System.Xml;
using MiveNor;
using SyleTec.MiveNor.ServiceList;

namespace SyleTec.MiveNor.MCEventService.MCAction
{
    public class MCChangeZDepthAction : MCEventServiceAction
    {
        private string m_strChangedActorName = "null";

        //ActorActions
        private int m_iChangedActorId;	//角色ID
        /// <summary>
        /// No setter or SetParas argument reaches this field; it stays NORMALEDIT_ACTOR until
        /// spliteServicePackage parses a value.
        /// </summary>
        private SyleTec.MiveNor.ServiceList.enumActorType m_enumChangedActorType;//角色类型
        private int m_iChangedCloneIndex;	//角色索引
        /// <summary>
        /// Stored exactly as given through SetParas, the setter or parsing; no range is enforced.
        /// </summary>
        private float m_fZDepth;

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

        public float ZDepth
        {
            get
            {
                return m_fZDepth;
            }
            set
            {
                m_fZDepth = value;
            }
        }

        public MCChangeZDepthAction()
        {
            StrActionName = "ChangeZDepthAction";
            m_enumActionType = enumEventAction.CHANGE_ZDEPTH;
            m_iChangedCloneIndex = 0;
            m_enumChangedActorType = enumActorType.NORMALEDIT_ACTOR;

            // The manager receives the instance before m_strActionFormat is assigned below.
            MCEventActionManager.getInstance().addMCEventAction(this);

            m_strActionFormat = @"
            <!--Action Paras-->
            <ACTION_PARAS>
	            <CHANGEACTOR_TYPE>{0}</CHANGEACTOR_TYPE>
	            <CHANGEACTOR_ID>{1}</CHANGEACTOR_ID>
	            <CHANGEACTOR_NAME>{2}</CHANGEACTOR_NAME>
	            <CHANGEACTOR_CLONEINDEX>{3}</CHANGEACTOR_CLONEINDEX>
	            <ZDEPTH>{4}</ZDEPTH>
            </ACTION_PARAS>
            ";
        }

        public void SetParas(int _iChangedActorId, string _strChangedActorName, int _iChangedCloneIndex,float _fZDepth)
        {
            m_iChangedActorId = _iChangedActorId;
            m_strChangedActorName = _strChangedActorName;
            m_iChangedCloneIndex = _iChangedCloneIndex;
            m_fZDepth = _fZDepth;
        }

        /// <summary>
        /// Unlike the transparency action, this method does not replace a null or empty name, so
        /// the name goes straight to SecurityElement.Escape.
        /// </summary>
        public override string generateServicePackage()
        {
            // The depth fills {4} using invariant-culture number formatting.
            m_strActionService = string.Format(CultureInfo.InvariantCulture, m_strActionFormat,
                                                (int)m_enumChangedActorType,
                                                m_iChangedActorId,
                                                SecurityElement.Escape(m_strChangedActorName),
                                                m_iChangedCloneIndex,
                                                m_fZDepth);
            return m_strActionService;
        }

        /// <summary>
        /// Expects ACTION_PARAS under the given node with all five elements. A missing element, or
        /// text that int.Parse or float.Parse cannot read, throws after earlier fields have been
        /// replaced. Returns 0 on success.
        /// </summary>
        public override int spliteServicePackage(XmlNode _actionParasNode)
        {
            string strXPathPrefix = "ACTION_PARAS/";
            //action_paras
            m_enumChangedActorType = (enumActorType)int.Parse(_actionParasNode.SelectSingleNode(strXPathPrefix + "CHANGEACTOR_TYPE").InnerText);
            m_iChangedActorId = int.Parse(_actionParasNode.SelectSingleNode(strXPathPrefix + "CHANGEACTOR_ID").InnerText);
            m_strChangedActorName = _actionParasNode.SelectSingleNode(strXPathPrefix + "CHANGEACTOR_NAME").InnerText.TrimEnd();
            m_iChangedCloneIndex = int.Parse(_actionParasNode.SelectSingleNode(strXPathPrefix + "CHANGEACTOR_CLONEINDEX").InnerText);
            // float.Parse uses the invariant culture, as the depth was written.
            m_fZDepth = float.Parse(_actionParasNode.SelectSingleNode(strXPathPrefix + "ZDEPTH").InnerText, CultureInfo.InvariantCulture);

            return 0;
        }
    }
}
