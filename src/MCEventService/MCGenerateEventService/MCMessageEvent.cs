/*
 * Registers a general event service named MessageEvent with enum EV_MESSAGE in the service manager
 * on construction, after first setting its event actor type to NORMALEDIT_ACTOR.
 */
namespace SyleTec.MiveNor.MCEventService.MCGenerateEventService
{
    using SyleTec.SolutionPlatform;
    using global::MiveNor.MCService;
    using ServiceList;

    public class MCMessageEvent : MCBaseGeneralEvent
    {
        public MCMessageEvent()
            : base()
        {
            m_strServiceName = "MessageEvent";
            this.EnumEventActorType = enumActorType.NORMALEDIT_ACTOR;
            m_enumServiceName = enumService.EV_MESSAGE;
            MCServiceManager.getInstance().addMCService(this);
        }

    }

}
