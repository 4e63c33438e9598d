/*
 * Base event service whose members do nothing: execute and spliteServicePackage return 0 and
 * generateServicePackage returns an empty string. It holds protected fields for the event actor
 * id, actor name and event name.
 */
namespace MiveNor.MCEventService
{
    using MCService;

    public class MCEventService : MCService
    {

        //<member_data>
        protected int m_iEventActorId;
        protected string m_strEventActorName;
        protected string m_strEventName;
        //<end member_data>

        public virtual int execute(int _iActorId, string _strActorName, MCEventServiceAction _serviceEventAction)
        {
            return 0;
        }

        protected override string generateServicePackage()
        {
            return "";
        }
        
        protected override int spliteServicePackage(string _strXmlStream)
        {
            return 0;
        }
    
    }
}
