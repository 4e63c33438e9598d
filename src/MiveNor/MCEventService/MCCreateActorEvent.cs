/*
 * Registers a general event service named CreateActorEvent with enum EV_CREATE_ACTOR in the
 * service manager when constructed; the base constructor runs first.
 */
using SyleTec.MiveNor.MCEventService.MCGenerateEventService;

namespace MiveNor.MCEventService
{
    using MCService;
    using SyleTec.MiveNor.ServiceList;

    public class MCCreateActorEvent : MCBaseGeneralEvent
    {
        public MCCreateActorEvent()
            : base()
        {
            m_strServiceName = "CreateActorEvent";
            m_enumServiceName = enumService.EV_CREATE_ACTOR;
            MCServiceManager.getInstance().addMCService(this);
        }



    }
}
