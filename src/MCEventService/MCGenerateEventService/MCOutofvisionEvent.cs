/*
 * Registers a general event service named OutofvisionEvent with enum EV_OUT_OF_VISION in the
 * service manager each time an instance is constructed.
 */
namespace SyleTec.MiveNor.MCEventService.MCGenerateEventService
{
    using global::MiveNor.MCService;
    using ServiceList;
    public class MCOutofvisionEvent : MCBaseGeneralEvent
    {
        public MCOutofvisionEvent()
        {
            m_strServiceName = "OutofvisionEvent";
            m_enumServiceName = enumService.EV_OUT_OF_VISION;
            MCServiceManager.getInstance().addMCService(this);
        }
    }
}
