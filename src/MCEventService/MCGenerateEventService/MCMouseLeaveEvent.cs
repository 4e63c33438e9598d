/*
 * Registers a general event service named MouseLeaveEvent with enum EV_MOUSE_LEAVE in the service
 * manager each time an instance is constructed.
 */
namespace SyleTec.MiveNor.MCEventService.MCGenerateEventService
{
    using global::MiveNor.MCService;
    using ServiceList;
    public class MCMouseLeaveEvent : MCBaseGeneralEvent
    {
        public MCMouseLeaveEvent()
        {
            m_strServiceName = "MouseLeaveEvent";
            m_enumServiceName = enumService.EV_MOUSE_LEAVE;
            MCServiceManager.getInstance().addMCService(this);
        }
    }
}
