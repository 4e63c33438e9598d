using SyleTec.MiveNor.MCEventService;
using MiveNor.MCEventService;

namespace MiveNor.MCEventService
{
    internal class MCServiceEventControl
    {
        private static MCServiceEventControl static_instance;

        /// <summary>
        /// Lazy singleton with no locking, so it assumes access from a single thread. Two threads
        /// racing on the first call could each create their own instance.
        /// </summary>
        public static MCServiceEventControl GetInstance()
        {
            if (static_instance == null)
            {
                static_instance = new MCServiceEventControl();
            }
            return static_instance;
        }
        /// <summary>
        /// 添加一个服务事件
        /// </summary>
        /// <param name="_serviceEvent">服务事件对象</param>
        /// <param name="_serviceAction">要添加的服务动作</param>
        /// <returns></returns>
        public int addEvent(EventService _serviceEvent, MCEventServiceAction _serviceAction)
        {
            // Every method of this class returns 0 without using its arguments.
            return 0;
        }

        /// <summary>
        /// 此函数用来删除一个事件对象
        /// </summary>
        /// <param name="_iActorId">Actor的ID编号</param>
        /// <param name="_strActorName">要删除的对象的名字</param>
        /// <param name="_iServiceEventId">要删除的Event对象的编号</param>
        /// <returns>0:</returns>
        public int deleteEvent(int _iActorId, string _strActorName, int _iServiceEventId)
        {
            return 0;
        }

        /// <summary>
        /// 此函数是用来更新event对象
        /// </summary>
        /// <param name="_iActorId">Event对象所属actor对象的编号</param>
        /// <param name="_strActorName">要更新的event对象的名字</param>
        /// <param name="_iServiceEventId">要更新的Event对象的编号</param>
        /// <param name="_serviceEvent">要更新的服务名</param>
        /// <param name="_serviceAction">要更新的服务对象</param>
        /// <returns></returns>
        public int updateEvent(int _iActorId, string _strActorName, int _iServiceEventId, EventService _serviceEvent, MCEventServiceAction _serviceAction)
        {
            return 0;
        }


        /// <summary>
        /// 函数中可以调用EventService中的Get函数，返回结果力的至保存在参数
        /// _serviceEvent，和_serviceAction，或者返回一组事件，
        /// </summary>
        /// <param name="_iActorId">Actor的ID编号</param>
        /// <param name="_strActorName">要查询的对象的名字</param>
        /// <param name="_iServiceEventId">要查询的Event对象的编号</param>
        /// <param name="_serviceEvent">事件对象</param>
        /// <param name="_serviceAction">事件动作对象</param>
        /// <returns></returns>
        public int getEvent(int _iActorId, string _strActorName, int _iServiceEventId, EventService _serviceEvent, MCEventServiceAction _serviceAction)
        {
            return 0;
        }
    }
}
