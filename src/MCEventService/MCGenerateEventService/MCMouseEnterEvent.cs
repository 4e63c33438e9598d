/*
 * Registers a general event service named MouseEnterEvent with enum EV_MOUSE_ENTER in the service
 * manager each time an instance is constructed.
 */
namespace SyleTec.MiveNor.MCEventService.MCGenerateEventService
{
    using global::MiveNor.MCService;
    using ServiceList;
    public class MCMouseEnterEvent : MCBaseGeneralEvent
    {
        public MCMouseEnterEvent()
        {
            m_strServiceName = "MouseEnterEvent";
            m_enumServiceName = enumService.EV_MOUSE_ENTER;
            MCServiceManager.getInstance().addMCService(this);
        }
    }
}
