// Stand-in for the engine's event services. Each event's reply is the default Echo, but a general
// event's GET answers with the action that the latest ADD or UPDATE of that event on that actor
// sent, and NotifyActivatedEventTo's reply lists in NOTIFYEVENTS the events that the same event actor
// notifies to the same receiving actor. Each ADD links the event whose request came just before it
// (the service activates that event first), and each DELETE drops the link at its ACTIVATE_INDEX.
using System.Collections.Generic;
using System.Xml;

namespace EngineStub
{
    public partial class Engine
    {
        partial void RegisterEventHandlers()
        {
            m_dicHandlers.Add("NotifyActivatedEventTo", NotifyActivatedEventTo);
            foreach (string strEvent in new[] { "CreateActorEvent", "ClickEvent", "LongPressEvent", "DestroyActorEvent", "AnimationEvent",
                "ErrorEvent", "MessageEvent", "MouseEnterEvent", "MouseLeaveEvent", "MoveFinishEvent", "OutofvisionEvent", "CustMessage",
                "ContactEvent", "GetFocusEvent", "LostFocusEvent", "NetFinishEvent" })
            {
                m_dicHandlers.Add(strEvent, GeneralEvent);
            }
        }

        private string GeneralEvent(XmlDocument _doc)
        {
            List<XmlDocument> lsKept = Kept(_doc, new[] { "ACTOR_NAME" }, Text(_doc, "SERVICE/SERVICE_NAME"));
            if (Text(_doc, "SERVICE/SERVICE_STATE") == "GET" && lsKept.Count > 0)
            {
                string strPath = "SERVICE/SERVICE_EVENT/EVENT_ACTION";
                _doc.SelectSingleNode(strPath).InnerXml = lsKept[lsKept.Count - 1].SelectSingleNode(strPath).InnerXml;
            }
            return Echo(_doc);
        }

        private string NotifyActivatedEventTo(XmlDocument _doc)
        {
            Echo(_doc);
            XmlNode nodeNotifyEvents = _doc.SelectSingleNode("SERVICE/SERVICE_EVENT/EVENT_PARAS/NOTIFYEVENTS");
            if (nodeNotifyEvents != null)
            {
                nodeNotifyEvents.RemoveAll();
                foreach (string strEvent in NotifiedEvents(_doc))
                {
                    nodeNotifyEvents.AppendChild(_doc.CreateElement("EVENT")).InnerText = strEvent;
                }
            }
            return _doc.OuterXml;
        }

        /// <summary>
        /// The events linked so far between the request's event actor and receiving actor, oldest
        /// first.
        /// </summary>
        private List<string> NotifiedEvents(XmlDocument _doc)
        {
            string strParas = "SERVICE/SERVICE_EVENT/EVENT_PARAS/";
            List<string> lsEvents = new List<string>();
            for (int i = 1; i < m_lsAnswered.Count; i++)
            {
                XmlDocument doc = m_lsAnswered[i];
                if (Text(doc, "SERVICE/SERVICE_NAME") != "NotifyActivatedEventTo"
                    || Text(doc, "SERVICE/SERVICE_EVENT/EVENTACTOR_NAME") != Text(_doc, "SERVICE/SERVICE_EVENT/EVENTACTOR_NAME")
                    || Text(doc, strParas + "RECIVEEVENTACTOR_NAME") != Text(_doc, strParas + "RECIVEEVENTACTOR_NAME"))
                {
                    continue;
                }
                string strState = Text(doc, "SERVICE/SERVICE_STATE");
                if (strState == "ADD")
                {
                    lsEvents.Add(Text(m_lsAnswered[i - 1], "SERVICE/SERVICE_NAME"));
                }
                else if (strState == "DELETE" && int.Parse(Text(doc, strParas + "ACTIVATE_INDEX")) < lsEvents.Count)
                {
                    lsEvents.RemoveAt(int.Parse(Text(doc, strParas + "ACTIVATE_INDEX")));
                }
            }
            return lsEvents;
        }
    }
}
