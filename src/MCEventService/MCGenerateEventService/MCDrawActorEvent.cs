/*
 * Registers a general event service named AnimationEvent with enum EV_DRAW_ACTOR in the service
 * manager each time an instance is constructed.
 */
namespace SyleTec.MiveNor.MCEventService.MCGenerateEventService
{
    using global::MiveNor.MCService;
    using ServiceList;
    public class MCDrawActorEvent : MCBaseGeneralEvent
    {
        public MCDrawActorEvent()
        {
            m_strServiceName = "AnimationEvent";
            m_enumServiceName = enumService.EV_DRAW_ACTOR;
            MCServiceManager.getInstance().addMCService(this);
        }
    }
}
