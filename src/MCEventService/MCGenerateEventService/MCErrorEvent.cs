/*
 * Registers a general event service named ErrorEvent with enum EV_ERROR in the service manager
 * each time an instance is constructed.
 */
namespace SyleTec.MiveNor.MCEventService.MCGenerateEventService
{
    using global::MiveNor.MCService;
    using ServiceList;
    public class MCErrorEvent : MCBaseGeneralEvent
    {
        public MCErrorEvent()
        {
            m_strServiceName = "ErrorEvent";
            m_enumServiceName = enumService.EV_ERROR;
            MCServiceManager.getInstance().addMCService(this);
        }
    
    }
}
