/*
 * Abstract base for event actions. It holds the action type, id and name, the format template and
 * cached output that subclasses fill, and an optional override actor name. Subclasses must
 * implement spliteServicePackage to read their parameters, and they override
 * generateServicePackage to write them.
 */
using SyleTec.MiveNor.ServiceList;
using System.Xml;
using MiveNor.MCEventService;
using SyleTec.MiveNor.MCEventService.MCAction;

namespace MiveNor
{
    //! 事件动作类
    public abstract class MCEventServiceAction
    {
        protected enumEventAction m_enumActionType;
        public enumEventAction EnumActionType
        {
            set { m_enumActionType = value; }
            get { return m_enumActionType; }
        }
        protected int m_iEventActionId;
        public int IEventActionId
        {
            set { m_iEventActionId = value; }
            get { return m_iEventActionId; }
        }
        protected string m_strActionName;
        public string StrActionName
        {
            set { m_strActionName = value; }
            get { return m_strActionName; }
        }

        //!Action参数 生成配置包
        protected string m_strActionFormat;
        /// <summary>
        /// Holds the text from the last generateServicePackage call, in subclasses that store it
        /// there.
        /// </summary>
        protected string m_strActionService;
        //!解析Action参数
        //retrun: 返回结果
        public abstract int spliteServicePackage(XmlNode _actionParasNode);
    
        //类型转换接口
        public MCConditionalAction ToMCConditionalAction()
        {
            // A direct cast. Calling this on an instance that is not an MCConditionalAction throws
            // InvalidCastException.
            return (MCConditionalAction)(this);
        }

        //!重载Action参数
        public void SetOverrideParas(string _overrideActorName)
        {
            this.m_overrideActorName = _overrideActorName;
        }
        protected string m_overrideActorName = "null";
        public string GetOverrideParas()
        {
            return this.m_overrideActorName;
        }

        /// <summary>
        /// The base version returns the literal text "null", not a null reference.
        /// </summary>
        public virtual string generateServicePackage()
        {
            return "null";
        }
       
    }
}
