/*
 * Describes a show/hide action for one actor, identified by type, id, name and clone index, with
 * its visibility state held as text, and converts these to and from an ACTION_PARAS XML fragment.
 * The constructor sets clone index 0 and the NORMALEDIT_ACTOR type, registers the instance with
 * the shared action manager and stores the template. SetParas or the properties fill the fields,
 * and generateServicePackage and spliteServicePackage write and read them.
 */
using System;
using System.Security;
using System.Xml;

using SyleTec.MiveNor.ServiceList;
using MiveNor;
using Common.Net;

namespace SyleTec.MiveNor.MCEventService.MCAction
{
    /// <summary>
    /// 【MCEventAction】 演员显隐改变行为。
    /// </summary>
    public class MCVisibilityStateAction : MCEventServiceAction
    {
        // ChangedActor
        private string m_strActorName = "null"; // 演员名字
        private enumActorType m_enumActorType; // 演员类型
        private int m_iActorId; // 演员Id
        private int m_iCloneIndex; // 演员克隆体索引
        /// <summary>
        /// Stored and sent as a string, so nothing here limits it to particular values.
        /// </summary>
        private string m_strActorVisiState = "null"; // 显隐状态(0/1)

        #region 属性封装
        /** 返回或设置演员名字 */		
        public string ActorName
        {
            get { return m_strActorName; }
            set { m_strActorName = value; }
        }

        /** 返回或设置游戏对象克隆体索引 */		
        public int CloneIndex
        {
            get { return m_iCloneIndex; }
            set { m_iCloneIndex = value; }
        }

        /** 返回或设置显隐状态 */		
        public string ActorVisiState
        {
            get { return m_strActorVisiState; }
            set { m_strActorVisiState = value; }
        }


        public void SetParas(int _iActorId, string _strActorName, int _iCloneIndex,
            string _strActorVisiState)
        {
            m_iActorId = _iActorId;
            m_strActorName = _strActorName;
            m_iCloneIndex = _iCloneIndex;
            m_strActorVisiState = _strActorVisiState;
        }
        #endregion

        /**
         * 构造函数。
         */
        public MCVisibilityStateAction()
        {
            StrActionName = "VisibilityStateAction";
            m_enumActionType = enumEventAction.VISIBILITY_STATE;
            m_iCloneIndex = 0;
            m_enumActorType = enumActorType.NORMALEDIT_ACTOR;

            MCEventActionManager.getInstance().addMCEventAction( this );
			
            // The tag is spelled VISIABLITY_STATE here and in spliteServicePackage. XPath matches
            // names literally, so both must stay identical.
            m_strActionFormat = @"
            <ACTION_PARAS>
	            <ACTOR_TYPE>{0}</ACTOR_TYPE>
	            <ACTOR_ID>{1}</ACTOR_ID>
                <ACTOR_NAME>{2}</ACTOR_NAME>
	            <ACTOR_CLONEINDEX>{3}</ACTOR_CLONEINDEX>
	            <VISIABLITY_STATE>{4}</VISIABLITY_STATE>
            </ACTION_PARAS>";
		}
        /**
         * 生成动作业务包的virtual方法。
         */
        public override string generateServicePackage()
        {
            // Both string fields are escaped, and the actor type goes out as its integer value.
            m_strActionService = string.Format(m_strActionFormat, (int)m_enumActorType,
                m_iActorId,SecurityElement.Escape(m_strActorName),m_iCloneIndex, SecurityElement.Escape(m_strActorVisiState));
            return m_strActionService;
        }

        /**
         * 分隔动作业务包的virtual方法。
         */
        public override int spliteServicePackage(XmlNode _actionParasNode)
        {
             string strServicePrefix = "ACTION_PARAS/";
			m_enumActorType = (enumActorType)int.Parse(_actionParasNode.SelectSingleNode(strServicePrefix + "ACTOR_TYPE").InnerText);
            m_iActorId = int.Parse(_actionParasNode.SelectSingleNode(strServicePrefix + "ACTOR_ID").InnerText);
            m_strActorName = _actionParasNode.SelectSingleNode(strServicePrefix + "ACTOR_NAME").InnerText.TrimEnd();
			m_iCloneIndex = int.Parse(_actionParasNode.SelectSingleNode(strServicePrefix + "ACTOR_CLONEINDEX").InnerText);
			// Name and state are trimmed at the end, so a state value of "1 " is read back as "1".
			m_strActorVisiState = _actionParasNode.SelectSingleNode(strServicePrefix + "VISIABLITY_STATE").InnerText.TrimEnd();

			// Returns 0 whenever no lookup or parse throws.
			return 0;
        }
    }
}
