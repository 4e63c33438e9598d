/*
 * Describes a bring-to-front action for one actor, identified by type, id, name and clone index,
 * and converts it to and from an ACTION_PARAS XML fragment. The constructor sets clone index 0 and
 * the NORMALEDIT_ACTOR type, registers the instance with the shared action manager and stores the
 * template. SetParas supplies the id, name and clone index, and generateServicePackage and
 * spliteServicePackage write and read the four fields in template order.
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
    /// 【MCEventAction】 演员拉到台前行为。
    /// </summary>
    public class MCToAnteriorPositionAction : MCEventServiceAction
    {
        // ChangedActor
        private string m_strActorName = "null"; // 演员名字
        private enumActorType m_enumActorType; // 演员类型
        /// <summary>
        /// Has no property; only SetParas or parsing sets it.
        /// </summary>
        private int m_iActorId; // 演员Id
        private int m_iCloneIndex; // 演员克隆体索引

        // AnteriorMove
        // 为空

        #region 属性封装
        /** 返回演员名字 */
        public string ActorName
        {
            get { return m_strActorName; }
        }

        /** 返回游戏对象克隆体索引 */
        public int CloneIndex
        {
            get { return m_iCloneIndex; }
        }

        public void SetParas(int _iActorId, string _strActorName, int _iCloneIndex)
        {
            m_iActorId = _iActorId;
            m_strActorName = _strActorName;
            m_iCloneIndex = _iCloneIndex;
        }
        #endregion

        /**
         * 构造函数。
         */
        public MCToAnteriorPositionAction()
        {
            StrActionName = "ToAnteriorPositionAction";
            m_enumActionType = enumEventAction.TO_ANTERIOR_POSITION;
            m_iCloneIndex = 0;
            m_enumActorType = enumActorType.NORMALEDIT_ACTOR;

            MCEventActionManager.getInstance().addMCEventAction( this );

            m_strActionFormat = @"
            <ACTION_PARAS>
	            <ACTOR_TYPE>{0}</ACTOR_TYPE>
	            <ACTOR_ID>{1}</ACTOR_ID>
                <ACTOR_NAME>{2}</ACTOR_NAME>
	            <ACTOR_CLONEINDEX>{3}</ACTOR_CLONEINDEX>
            </ACTION_PARAS>";
		}
        /**
         * 生成动作业务包的virtual方法。
         */
        public override string generateServicePackage()
        {
            // The actor type is written as its integer value, which spliteServicePackage casts
            // back to enumActorType.
            m_strActionService = string.Format(m_strActionFormat, (int)m_enumActorType, m_iActorId, SecurityElement.Escape(m_strActorName),m_iCloneIndex);
            return m_strActionService;
        }

        /**
         * 分隔动作业务包的virtual方法。
         */
        public override int spliteServicePackage(XmlNode _actionParasNode)
        {
            string strServicePrefix = "ACTION_PARAS/";
        	// The cast accepts any integer, even one that names no enumActorType member.
        	m_enumActorType = (enumActorType)int.Parse(_actionParasNode.SelectSingleNode(strServicePrefix + "ACTOR_TYPE").InnerText);
            m_iActorId = int.Parse(_actionParasNode.SelectSingleNode(strServicePrefix + "ACTOR_ID").InnerText);
            // Only the name is trimmed. The numeric tags go through int.Parse, which throws on
            // non-integer text.
            m_strActorName = _actionParasNode.SelectSingleNode(strServicePrefix + "ACTOR_NAME").InnerText.TrimEnd();
			m_iCloneIndex = int.Parse(_actionParasNode.SelectSingleNode(strServicePrefix + "ACTOR_CLONEINDEX").InnerText);

            return 0;
        }

    }

}
