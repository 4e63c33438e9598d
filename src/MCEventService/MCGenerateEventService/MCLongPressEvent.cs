/*
 * Registers a general event service named LongPressEvent with enum EV_LONG_PRESS in the service
 * manager each time an instance is constructed.
 */
namespace SyleTec.MiveNor.MCEventService.MCGenerateEventService
{
    using global::MiveNor.MCService;
    using ServiceList;

    public class MCLongPressEvent : MCBaseGeneralEvent
    {
        public MCLongPressEvent()
        {
            m_strServiceName = "LongPressEvent";
            m_enumServiceName = enumService.EV_LONG_PRESS;
            MCServiceManager.getInstance().addMCService(this);
        }
    }
}
