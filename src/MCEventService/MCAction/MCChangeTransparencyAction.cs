/*
 * Carries the parameters of an action that sets an actor's transparency rate, and converts them to
 * and from an ACTION_PARAS XML fragment. The constructor sets the action name and type, registers
 * the instance with the event action manager and stores a five-placeholder template. SetParas
 * fills the fields, generateServicePackage formats them into the template, and
 * spliteServicePackage reads them back into the same fields. The rate is the only float, and the
 * write and read sides both pin its text form to the invariant culture.
 */
using System;
using System.Globalization;
using System.Security;
using System.Xml;
using MiveNor;
using SyleTec.MiveNor.ServiceList;

namespace SyleTec.MiveNor.MCEventService.MCAction
{
    public class MCChangeTransparencyAction : MCEventServiceAction
    {
        //ActorActions
        private int m_iChangedActorId;	//角色ID
        /// <summary>
        /// Not set by SetParas: it is NORMALEDIT_ACTOR until spliteServicePackage parses
        /// CHANGEACTOR_TYPE, and it is written out as its integer value.
        /// </summary>
        private SyleTec.MiveNor.ServiceList.enumActorType m_enumChangedActorType;//角色类型
        private int m_iChangedCloneIndex;	//角色索引
        private string m_strChangedActorName = "null";
        /// <summary>
        /// No range check is made here; whatever float SetParas or parsing supplies is stored and
        /// written unchanged.
        /// </summary>
        private float m_fTrans;

        public string ActorName { get { return m_strChangedActorName; } }
        public int CloneIndex { get { return m_iChangedCloneIndex; } }
        public float Trans { get { return m_fTrans; } }

        public MCChangeTransparencyAction() 
        {
            StrActionName = "ChangeTransparencyAction";
            m_enumActionType = enumEventAction.CHANGE_TRANSPARENCY;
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
	            <TRANS_RATE>{4}</TRANS_RATE>
            </ACTION_PARAS>
            ";
        }

        public void SetParas(int _iChangedActorId, string _strChangedActorName, int _iChangedCloneIndex, float _fTrans)
        {
            m_iChangedActorId = _iChangedActorId;

            m_strChangedActorName = _strChangedActorName;
            m_iChangedCloneIndex = _iChangedCloneIndex;
            m_fTrans = _fTrans;
        }

        public override string generateServicePackage()
        {
            // A null or empty name is replaced in the field itself with the text "null". As a
            // result, ActorName also returns "null" after a package is built, and parsing that
            // package gives back "null" rather than an empty name.
            if (m_strChangedActorName == null || m_strChangedActorName == string.Empty)
            {
                m_strChangedActorName = "null";
            }

            // The float is formatted with the invariant culture, and float.Parse when reading uses
            // it too, so the decimal separator is always a point.
            m_strActionService = string.Format(CultureInfo.InvariantCulture, m_strActionFormat,
                                                (int)m_enumChangedActorType,
                                                m_iChangedActorId,
                                                SecurityElement.Escape(m_strChangedActorName),
                                                m_iChangedCloneIndex,
                                                m_fTrans);
            return m_strActionService;
        }

        public override int spliteServicePackage(XmlNode _actionParasNode)
        {
            string strXPathPrefix = "ACTION_PARAS/";
            //action_paras
            m_enumChangedActorType = (enumActorType)int.Parse(_actionParasNode.SelectSingleNode(strXPathPrefix + "CHANGEACTOR_TYPE").InnerText);
            m_iChangedActorId = int.Parse(_actionParasNode.SelectSingleNode(strXPathPrefix + "CHANGEACTOR_ID").InnerText);
            m_strChangedActorName = _actionParasNode.SelectSingleNode(strXPathPrefix + "CHANGEACTOR_NAME").InnerText.TrimEnd();
            m_iChangedCloneIndex = int.Parse(_actionParasNode.SelectSingleNode(strXPathPrefix + "CHANGEACTOR_CLONEINDEX").InnerText);
            // Parses with the same invariant culture used for writing, so a rate of 0.25 is
            // written as 0.25 and parses back to 0.25 whatever the machine's culture; text that is
            // not a number throws.
            m_fTrans = float.Parse(_actionParasNode.SelectSingleNode(strXPathPrefix + "TRANS_RATE").InnerText, CultureInfo.InvariantCulture);

            return 0;
        }
    }
}
