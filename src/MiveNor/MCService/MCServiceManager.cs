/*
 * Keeps one shared registry that maps each enumService value to a service object. getInstance
 * creates it on first use, and services add themselves to it from their constructors. A later
 * instance with the same value replaces the earlier entry. Lookup, removal and whole-table
 * replacement all work on the same Hashtable, m_htService.
 */
using System.Collections;
using System.Collections.Generic;

using SyleTec.MiveNor.ServiceList;

namespace MiveNor.MCService
{
    public class MCServiceManager
    {
        private static MCServiceManager static_instance;

        public static MCServiceManager getInstance()
        {
            if (static_instance == null)
            {
                static_instance = new MCServiceManager();
            }
            return static_instance;
        }

        /// <summary>
        /// Keyed by each service's EnumServiceName, read at the moment the service is added.
        /// </summary>
        public Hashtable m_htService = new Hashtable();


        public int addMCService(MCService _mcService)
        {
            SyleTec.MiveNor.ServiceList.enumService name = _mcService.EnumServiceName;
            this.m_htService[name] = _mcService;
            return 1;
        }

        public MCService getMCService(SyleTec.MiveNor.ServiceList.enumService _enumServiceType)
        {
            // Returns null when nothing is registered under the value, because the Hashtable
            // indexer gives null for a missing key.
            return (MCService)this.m_htService[_enumServiceType];
        }

        public Hashtable getMCService()
        {
            if (m_htService == null)
            {
                m_htService = new Hashtable();
            }
            return this.m_htService;
        }

        /// <summary>
        /// Copies the new table, then clears, so the registry's own table from getMCService() keeps
        /// its services; duplicate keys keep the last one enumerated.
        /// </summary>
        public void setMCService(Hashtable _newMCService)
        {
            _newMCService = new Hashtable(_newMCService);
            this.removeAllMCService();
            // Entries are re-keyed by each service's own EnumServiceName, not by the keys of the
            // table passed in.
            IEnumerator ie = _newMCService.Values.GetEnumerator();
            while (ie.MoveNext())
            {
                MCService temp = ie.Current as MCService;
                this.addMCService(temp);
            }

        }

        public void removeMCService(MCService _oldMCService)
        {
            if (_oldMCService == null)
            {
                return;
            }
            SyleTec.MiveNor.ServiceList.enumService name = _oldMCService.EnumServiceName;
            // Comparing as object checks reference identity. If another instance of the same
            // service has already replaced this one, its entry is left in place.
            if ((this.m_htService != null) && this.m_htService[name] == _oldMCService)
            {
                this.m_htService.Remove(name);
            }
        }

        public void removeAllMCService()
        {
            if (this.m_htService != null)
            {
                this.m_htService.Clear();
            }
        }

    }
}
