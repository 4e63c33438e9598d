/*
 * Abstract middle layer for the general events: it names the service type and supplies request
 * methods that do nothing and return fixed codes.
 */
using Common.Net;
using MiveNor;
using MiveNor.MCService;
using SyleTec.MiveNor.ServiceList;
using MiveNor.MCService;
using SyleTec.MiveNor.MCEventService;

namespace SyleTec.MiveNor.MCEventService.GenerateEventService
{
    public abstract class MCGeneralEventService : EventService
    {
        public MCGeneralEventService()
        {
            // MCBaseGeneralEvent sets the same value again in its own constructor.
            m_strServiceType = "MCGeneralEventService";
        }

        protected override string generateServicePackage()
        {
            return "";
        }

        protected override int spliteServicePackage(string _strXmlStream)
        {
            return 1;
        }

        protected string m_strResult;

        /// <summary>
        /// MCBaseGeneralEvent declares Add, Delete, Update and Get with other parameter lists, so
        /// these stubs remain separate overloads that still return 0.
        /// </summary>
        public virtual int Add(int _iActorId, string _strActorName, int _iEventId, string _strEventName, MCEventServiceAction _eventAction) { return 0; }

        public virtual int Delete(int _iActorId, string _strActorName, int _iEventId, string _strEventName) { return 0; }

        public virtual int Update(int _iActorId, string _strActorName, int _iEventId, string _strEventName, MCGeneralEventService _event, MCEventServiceAction _eventAction) { return 0; }

        public virtual int Get(int _iActorId, string _strActorName, int _iEventId, string _strEventName, MCEventServiceAction _eventAction) { return 0; }
    }
}
