/*
 * Registers a general event service named DestroyActorEvent with enum EV_DESTROY_ACTOR in the
 * service manager each time an instance is constructed.
 */
namespace SyleTec.MiveNor.MCEventService.MCGenerateEventService
{
    using global::MiveNor.MCService;
    using ServiceList;
    public class MCDestroyActorEvent : MCBaseGeneralEvent
    {
        public MCDestroyActorEvent()
        {
            m_strServiceName = "DestroyActorEvent";
            m_enumServiceName = enumService.EV_DESTROY_ACTOR;
            MCServiceManager.getInstance().addMCService(this);
        }
    }
}
