/*
 * Describes a stop-timer action by the timer's id and name and converts them to and from an
 * ACTION_PARAS XML fragment. The constructor registers the instance with the shared action manager
 * and stores the template. The id and name are set through the properties, SetParas or
 * spliteServicePackage, and generateServicePackage writes them in that order.
 */
using System.Security;
using System.Xml;

using SyleTec.MiveNor.ServiceList;
using MiveNor;
using Common.Net;

namespace SyleTec.MiveNor.MCEventService.MCAction
{
    /// <summary>
    /// 【MCEventAction】 停用状态机组件动作。
    /// </summary>
    public class MCUnuseTimerAction : MCEventServiceAction
    {
        private string m_strTimerType = "null";
        private int m_iTimerId = 0; // 计时器Id
        private string m_strTimerName = "null"; // 状态机名称
        
        #region 属性封装
        /** 计时器管理面板接受 计时器名称 
         */
        public string StrTimerName
        {
            get { return m_strTimerName; }
            set { m_strTimerName = value; }
        }

        /** 计时器管理面板接受 计时器ID 
         */
        public int ITimerID
        {
            get { return m_iTimerId; }
            set { m_iTimerId = value; }
        }

        public void SetParas(int _iTimerId, string _strTimerName)
        {
            m_iTimerId = _iTimerId;
            m_strTimerName = _strTimerName;
        }
        #endregion

        /**
         * 构造函数。
         */
        public MCUnuseTimerAction()
        {
            StrActionName = "UnuseTimerAction";
            m_enumActionType = enumEventAction.UNUSE_TIMER;

            MCEventActionManager.getInstance().addMCEventAction( this );
			
            m_strActionFormat = @"
            <ACTION_PARAS>
                <TIMER_ID>{0}</TIMER_ID>
                <TIMER_NAME>{1}</TIMER_NAME>
            </ACTION_PARAS>";
		}
        /**
         * 生成动作业务包的virtual方法。
         */
        public override string generateServicePackage()
        {
            // Only the name needs escaping, since the id is an integer.
            m_strActionService = string.Format(m_strActionFormat,
                m_iTimerId, SecurityElement.Escape(m_strTimerName));
            return m_strActionService;
        }

        /**
         * 分隔动作业务包的virtual方法。
         */
        public override int spliteServicePackage(XmlNode _actionParasNode)
        {
            string strServicePrefix = "ACTION_PARAS/";
            // The given node must contain ACTION_PARAS as a child. A missing TIMER_ID or
            // TIMER_NAME tag gives a null reference, and a non-integer id makes int.Parse throw.
            m_iTimerId = int.Parse(_actionParasNode.SelectSingleNode(strServicePrefix + "TIMER_ID").InnerText);
            // The name is kept untrimmed.
            m_strTimerName = _actionParasNode.SelectSingleNode(strServicePrefix + "TIMER_NAME").InnerText;

            return 0;
        }
    }
}
