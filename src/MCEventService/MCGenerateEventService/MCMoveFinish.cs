/*
 * Registers a general event service named MoveFinishEvent with enum EV_MOVE_FINISH in the service
 * manager each time an instance is constructed.
 */
namespace SyleTec.MiveNor.MCEventService.MCGenerateEventService
{
    using global::MiveNor.MCService;
    using ServiceList;
    public class MCMoveFinish : MCBaseGeneralEvent
    {
        public MCMoveFinish()
        {
            m_strServiceName = "MoveFinishEvent";
            m_enumServiceName = enumService.EV_MOVE_FINISH;
            MCServiceManager.getInstance().addMCService(this);
        }
    }
}
