/*
 * Base for event services. It holds the actor an event is attached to (type, id, name, clone
 * index), the action the event runs, the request state and the XPath to the action node, as fields
 * that subclasses fill before building a request. Its virtual methods only return fixed values.
 * The event classes derived from it override generateServicePackage and spliteServicePackage with
 * the XML build and parse, and activatitionEvent with a call that sends an ADD request.
 */
using Common.Net;
using MiveNor.MCService;
using SyleTec.MiveNor.ServiceList;
using MiveNor.MCService;
using MiveNor;

namespace SyleTec.MiveNor.MCEventService
{
    //事件服务基类
    public class EventService : MCService
    {
        //服务参数

        private enumActorType m_enumEventActorType;     //服务作用对象类型
        protected enumActorType EnumEventActorType
        {
            get { return m_enumEventActorType; }
            set { m_enumEventActorType = value; }
        }

        private int m_iEventActorId;                   //通过布局属性面板给事件默认添加的对象时候，所用的参数
        protected int IEventActorId
        {
            get { return m_iEventActorId; }
            set { m_iEventActorId = value; }
        }

        private string m_strEventActorName;            //同上
        protected string StrEventActorName
        {
            get { return m_strEventActorName; }
            set { m_strEventActorName = value; }
        }

        private int m_iEventActorCloneIndex;            //同上，克隆复制产生的演员集中，指定演员在集合中的唯一编号
        protected int IEventActorCloneIndex
        {
            get { return m_iEventActorCloneIndex; }
            set { m_iEventActorCloneIndex = value; }
        }

        private MCEventServiceAction m_eventAction;     //本服务执行的事件
        public MCEventServiceAction EventAction
        {
            get { return m_eventAction; }
            set { m_eventAction = value; }
        }

        /// <summary>
        /// Selected from the root of the reply document, so it finds the EVENT_ACTION element
        /// inside SERVICE_EVENT. The action then reads its own ACTION_PARAS child below that node.
        /// </summary>
        private string m_strActionParasPath = "SERVICE/SERVICE_EVENT/EVENT_ACTION";    //action服务节点的协议路径
        public string StrActionParasPath
        {
            get { return m_strActionParasPath; }
            set { m_strActionParasPath = value; }
        }
        //服务的分拆网包时的状态名，用来判断本服务是做什么类型的操作，如Add，UPDATE，DELETE
        private string m_strServiceState;
        /// <summary>
        /// The request methods set this to ADD, DELETE, UPDATE, GET or OVERRIDE just before the
        /// request is built, and it is written into SERVICE_STATE.
        /// </summary>
        protected string StrServiceState
        {
            get { return m_strServiceState; }
            set { m_strServiceState = value; }
        }

        //服务运作方法，运作执行指定Event的Action
        public virtual int execute(int _iActorId, string _strActorName, MCEventServiceAction _serviceEventAction)
        {
            return 0;
        }

        //激活事件方法，将事件服务参数传递过来，然后调用发送到服务器端
        public virtual int activatitionEvent()
        {
            return 1;
        }

        //生成服务请求包
        protected override string generateServicePackage()
        {
            return "";
        }

        //分拆服务反馈包
        protected override int spliteServicePackage(string _strXmlStream)
        {
            return 0;
        }
    }
}
