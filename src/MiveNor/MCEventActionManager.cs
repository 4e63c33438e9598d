/*
 * Keeps one MCEventServiceAction per enumEventAction value in a Hashtable, reached through a
 * shared instance that is created on first request. Adding under a key already present replaces
 * the earlier action, and lookups of an absent key yield null. Replacing the whole set clears the
 * table before re-adding.
 */
using System;
using System.Collections;

namespace MiveNor
{
	/// <summary>
	/// Summary description for MCEventActionManager.
	/// </summary>
	public class MCEventActionManager
	{
		private static MCEventActionManager static_instance = null;
		/// <summary>
		/// Creates the shared instance only on first call, but the public constructor still allows
		/// separate instances with their own tables.
		/// </summary>
		public static MCEventActionManager getInstance() {
			if (static_instance==null)
			{
				static_instance = new MCEventActionManager();
			}
			return static_instance;
		}

		public Hashtable	m_htEventAction = new Hashtable();

		public MCEventActionManager()
		{
		}

		~MCEventActionManager()
		{
		}

		public int addMCEventAction(MCEventServiceAction _eventAction)
		{
			SyleTec.MiveNor.ServiceList.enumEventAction enumKey = _eventAction.EnumActionType;
			// Indexer assignment overwrites any action already stored under this type, so at most
			// one action per type survives.
			m_htEventAction[enumKey] = _eventAction;

			return 0;
		}

		///<summary>
		///获取\r\n事件方法
		///</summary>
		///<return>MCEventServiceAction</return>
		public MCEventServiceAction getMCEventAction(SyleTec.MiveNor.ServiceList.enumEventAction _enumEventActionType)
		{
			// The Hashtable indexer returns null for a missing key, so the caller gets null rather
			// than an exception.
			return (MCEventServiceAction)m_htEventAction[_enumEventActionType];
		}

		public Hashtable getMCServiceEventAction(){
			if(m_htEventAction == null){
				m_htEventAction = new Hashtable();
			}
			return m_htEventAction;
		}

		public void setMCServiceEventAction(Hashtable newMCServiceEventAction){
			removeAllMCServiceEventAction();
			// Each value is re-keyed by its own EnumActionType; the argument's keys are ignored.
			foreach (MCEventServiceAction act in newMCServiceEventAction.Values)
			{

				addMCEventAction(act);
			}
		}
		
		public void  removeMCServiceEventAction(MCEventServiceAction oldMCServiceEventAction)
		{
			if (oldMCServiceEventAction == null)
			{
				return;
			}
			if (m_htEventAction != null)
			{
				// Removal goes by type key, so whichever action currently holds that type is
				// removed, even a different instance.
				SyleTec.MiveNor.ServiceList.enumEventAction enumKey = oldMCServiceEventAction.EnumActionType;
				if (m_htEventAction.Contains(enumKey))
					m_htEventAction.Remove(enumKey);
			}
		}
		
		public void removeAllMCServiceEventAction()
		{
			if (m_htEventAction != null)
			{
				m_htEventAction.Clear();
			} 
		}
	}
}
