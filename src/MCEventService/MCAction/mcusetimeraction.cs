/*
 * Describes a start-timer action that links an actor, given by type, id, name and clone index, to
 * a timer, given by id and name, and converts these to and from an ACTION_PARAS XML fragment. The
 * timer fields sit in a nested TIMER_PROPS element. The constructor sets clone index 0 and the
 * NORMALEDIT_ACTOR type, registers the instance with the shared action manager and stores the
 * template. SetParas or the properties fill the fields, and generateServicePackage and
 * spliteServicePackage write and read them.
 */
using System.Security;
using System.Xml;

using SyleTec.MiveNor.ServiceList;
using MiveNor;
using Common.Net;

namespace SyleTec.MiveNor.MCEventService.MCAction
{
    /// <summary>
    /// 【MCEventAction】 使用状态机组件动作。
    /// </summary>
    public class MCUseTimerAction : MCEventServiceAction
    {
        // ChangedActor
        private string m_strActorName = "null"; // 演员名字
        private enumActorType m_enumActorType; // 演员类型
        /// <summary>
        /// Only SetParas and parsing set the actor id; no property exposes it.
        /// </summary>
        private int m_iActorId; // 演员Id
        private int m_iCloneIndex; // 演员克隆体索引

        // UseTimer
        private int m_iTimerId = 0; // 计时器Id
        private string m_strTimerName = "null"; // 状态机名称
        #region 属性封装
        /** 计时器管理面板 游戏对象名称 
         */
        public string StrActorName
        {
            get { return m_strActorName; }
            set { m_strActorName = value; }
        }

        /** 计时器管理面板 游戏对象克隆体索引 
         */
        public int ICloneIndex
        {
            get { return m_iCloneIndex; }
            set { m_iCloneIndex = value; }
        }

        /** 计时器管理面板 计时器名称 
         */
        public string StrTimerName
        {
            get { return m_strTimerName; }
            set { m_strTimerName = value; }
        }

        /** 计时器管理面板 计时器ID 
         */
        public int ITimerID
        {
            get { return m_iTimerId; }
            set { m_iTimerId = value; }
        }


        /// <summary>
        /// The first argument fills the actor id. The actor type is not a parameter and stays as
        /// constructed or parsed.
        /// </summary>
        public void SetParas(int _iChangedActorId, string _strActorName, int _iCloneIndex, int _iTimerId, string _strTimerName)
        {
            m_iActorId = _iChangedActorId;
            m_strActorName = _strActorName;
            m_iCloneIndex = _iCloneIndex;
            m_iTimerId = _iTimerId;
            m_strTimerName = _strTimerName;
        }
        #endregion

        /**
         * 构造函数。
         */
        public MCUseTimerAction()
        {
            StrActionName = "UseTimerAction";
            m_enumActionType = enumEventAction.USE_TIMER;
            m_iCloneIndex = 0;
            m_enumActorType = enumActorType.NORMALEDIT_ACTOR;

            MCEventActionManager.getInstance().addMCEventAction( this );

            // Placeholders {4} and {5} sit inside TIMER_PROPS, so reading them needs the
            // TIMER_PROPS/ prefix used in spliteServicePackage.
            m_strActionFormat = @"
            <ACTION_PARAS>
                <ACTOR_TYPE>{0}</ACTOR_TYPE>
                <ACTOR_ID>{1}</ACTOR_ID>
                <ACTOR_NAME>{2}</ACTOR_NAME>
                <ACTOR_CLONEINDEX>{3}</ACTOR_CLONEINDEX>
                <TIMER_PROPS>
                    <TIMER_ID>{4}</TIMER_ID>
                    <TIMER_NAME>{5}</TIMER_NAME>
                </TIMER_PROPS>
            </ACTION_PARAS>";
		}
        /**
         * 生成动作业务包的virtual方法。
         */
        public override string generateServicePackage()
        {
            // Example: actor 3 named Hero, clone 0 and timer 7 named Tick give ACTOR_ID 3,
            // ACTOR_NAME Hero, ACTOR_CLONEINDEX 0, TIMER_ID 7 and TIMER_NAME Tick, with ACTOR_TYPE
            // holding the integer of the stored type.
            m_strActionService = string.Format(m_strActionFormat,
                (int)m_enumActorType, m_iActorId, SecurityElement.Escape(m_strActorName), m_iCloneIndex,
                m_iTimerId, SecurityElement.Escape(m_strTimerName));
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
            // Neither name is trimmed, so any whitespace inside the tags is kept.
            m_strActorName = _actionParasNode.SelectSingleNode(strServicePrefix + "ACTOR_NAME").InnerText;
            m_iCloneIndex = int.Parse(_actionParasNode.SelectSingleNode(strServicePrefix + "ACTOR_CLONEINDEX").InnerText);
            m_iTimerId = int.Parse(_actionParasNode.SelectSingleNode(strServicePrefix + "TIMER_PROPS/TIMER_ID").InnerText);
            m_strTimerName = _actionParasNode.SelectSingleNode(strServicePrefix + "TIMER_PROPS/TIMER_NAME").InnerText;
            return 0;
        }

    }

}
