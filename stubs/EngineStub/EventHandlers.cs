// Stand-in for the engine's event services. Each event is an item of the store (see Engine.cs) by
// its service and its event actor's name and clone index, so an event's GET answers with what its
// latest ADD, UPDATE or OVERRIDE sent, parameters and action together. NotifyActivatedEventTo's
// reply lists in NOTIFYEVENTS the events that the same event actor notifies to the same receiving
// actor: each ADD links the event whose request came just before it (the service activates that
// event first), and each DELETE drops the link at its ACTIVATE_INDEX.
using System.Collections.Generic;
using System.Linq;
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
                "ContactEvent", "GetFocusEvent", "LostFocusEvent", "NetFinishEvent", "MultiGestureEvent", "GestureFlipingEvent",
                "ReciveActivationEvent", "AnimationFinishEvent", "PathFinishEvent", "CollisionEvent", "CollisionFinishEvent",
                "KeyDownEvent", "KeyUpEvent", "MouseDownEvent", "MouseUpEvent", "TimerProcEvent" })
            {
                Item(strEvent, new[] { "SERVICE/SERVICE_EVENT/ACTOR_NAME | SERVICE/SERVICE_EVENT/EVENTACTOR_NAME",
                    "SERVICE/SERVICE_EVENT/ACTOR_CLONEINDEX | SERVICE/SERVICE_EVENT/EVENTACTOR_CLONEINDEX" }, strEvent);
            }
        }

        private string NotifyActivatedEventTo(XmlDocument _doc)
        {
            Echo(_doc);
            XmlNode nodeNotifyEvents = _doc.SelectSingleNode("SERVICE/SERVICE_EVENT/EVENT_PARAS/NOTIFYEVENTS");
            if (nodeNotifyEvents != null)
            {
                nodeNotifyEvents.RemoveAll();
                foreach (XmlDocument docLink in Links().Where(doc => LinkedActors(doc) == LinkedActors(_doc)))
                {
                    nodeNotifyEvents.AppendChild(_doc.CreateElement("EVENT")).InnerText = Text(m_lsAnswered[m_lsAnswered.IndexOf(docLink) - 1], "SERVICE/SERVICE_NAME");
                }
            }
            return _doc.OuterXml;
        }

        /// <summary>
        /// The event actor and the receiving actor of a notification, each by name and clone index.
        /// </summary>
        private static string LinkedActors(XmlDocument _doc)
        {
            return string.Join("|", new[] { "EVENTACTOR_NAME", "EVENTACTOR_CLONEINDEX", "RECIVEEVENTACTOR_NAME", "RECIVEEVENTACTOR_CLONEINDEX" }
                .Select(strName => Text(_doc, "SERVICE/SERVICE_EVENT//" + strName)));
        }

        /// <summary>
        /// The NotifyActivatedEventTo ADD requests whose link stands, oldest first.
        /// </summary>
        private List<XmlDocument> Links()
        {
            List<XmlDocument> lsLinks = new List<XmlDocument>();
            foreach (XmlDocument doc in Answered("NotifyActivatedEventTo"))
            {
                string strState = Text(doc, "SERVICE/SERVICE_STATE");
                List<XmlDocument> lsPair = lsLinks.Where(docLink => LinkedActors(docLink) == LinkedActors(doc)).ToList();
                if (strState == "ADD")
                {
                    lsLinks.Add(doc);
                }
                else if (strState == "DELETE" && int.Parse(Text(doc, "//ACTIVATE_INDEX")) < lsPair.Count)
                {
                    lsLinks.Remove(lsPair[int.Parse(Text(doc, "//ACTIVATE_INDEX"))]);
                }
            }
            return lsLinks;
        }
    }
}
