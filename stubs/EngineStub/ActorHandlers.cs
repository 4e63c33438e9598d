// Stand-in for the engine's actor control side: actors and their clones, properties, animations
// and sequences, paths, timers, edit boxes, names, templates, tile drawing and the event lists
// of an actor. Each is an item of the store (see Engine.cs): an actor instance by name and clone
// index, made by CreateActor or by a clone and set by its property and size updates; an animation
// or a sequence by actor and name; a template by its path; a path or a timer by name; an edit box
// by actor instance. Each reply is the request in the shape its service parses, filled from the
// item's own requests, never from fixed data.
using System.Collections.Generic;
using System.Linq;
using System.Security;
using System.Xml;

namespace EngineStub
{
    public partial class Engine
    {
        partial void RegisterActorHandlers()
        {
            string[] arrActor = { "//ACTOR_NAME", "//ACTOR_CLONEINDEX" };
            Item("CreateActor", arrActor, "CreateActor", "UpdateActorProps", "UpdateActorSize", "DeleteActor",
                "GetActorProps", "GetActorPosition", "GetActorTrans", "GetActorScaleRotate");
            Item("AddActorAnimation", new[] { "//ACTOR_NAME", "//ANIMATION_NAME | //ACTORANIMATION_NAME" },
                "AddActorAnimation", "UpdateActorAnimation", "GetActorAnimation", "DeleteActorAnimation");
            Item("AddActorAnimationSequence", new[] { "//ACTOR_NAME", "//ANIMASEQUENCE_NAME" },
                "AddActorAnimationSequence", "UpdateActorAnimationSequence", "GetActorAnimationSequence");
            Item("MCGenerateTemplate", new[] { "//LOCAL_PATH" }, "MCGenerateTemplate", "MCGetTempInfo", "MCLoadTemplate");
            Item("PathActorService", new[] { "//PATH_NAME" }, "PathActorService");
            Item("TimerActorService", new[] { "//TIMER_NAME" }, "TimerActorService");
            foreach (string strBox in new[] { "SingleEditBoxService", "MulitiEditBoxService", "PasswordEditBoxService" })
            {
                Item(strBox, arrActor, strBox);
            }
            m_dicHandlers.Add("CreateActor", CreateActor);
            m_dicHandlers.Add("CloneActor", Clone);
            m_dicHandlers.Add("SerialCloneActor", Clone);
            m_dicHandlers.Add("PathCloneActor", Clone);
            m_dicHandlers.Add("UpdateEditActorName", Rename);
            m_dicHandlers.Add("DeleteActorAnimation", DeleteActorAnimation);
            m_dicHandlers.Add("GetAnimaNameByActorList", GetAllActorAnimations);
            m_dicHandlers.Add("GetActorProps", ActorProps);
            m_dicHandlers.Add("CheckName", CheckName);
            m_dicHandlers.Add("MCCheckTempConflict", Conflict);
            m_dicHandlers.Add("CheckMCDConflict", Conflict);
            m_dicHandlers.Add("AddTile", Tile);
            m_dicHandlers.Add("RemoveTile", Tile);
            m_dicHandlers.Add("BeginDrawTile", Tile);
            m_dicHandlers.Add("EndDrawTile", Tile);
            m_dicHandlers.Add("GetEventAction", EventActions);
            m_dicHandlers.Add("GetEventAction2", EventActions);
            m_dicHandlers.Add("GetEventsAction2", EventsActions);
        }

        /// <summary>
        /// The store's key of an actor instance.
        /// </summary>
        private static string ActorKey(string _strActorName, string _strCloneIndex)
        {
            return "CreateActor|" + _strActorName + "|" + _strCloneIndex;
        }

        /// <summary>
        /// The requests that stand for an actor instance, none when it does not stand.
        /// </summary>
        private List<XmlDocument> Actor(string _strActorName, string _strCloneIndex)
        {
            return Stored(ActorKey(_strActorName, _strCloneIndex)) ?? new List<XmlDocument>();
        }

        /// <summary>
        /// How many actor instances this request makes: one by CreateActor and CloneActor, rows
        /// times columns by SerialCloneActor, CLONE_NUM by PathCloneActor.
        /// </summary>
        private static int Made(XmlDocument _doc)
        {
            switch (Text(_doc, "SERVICE/SERVICE_NAME"))
            {
                case "CreateActor":
                case "CloneActor":
                    return 1;
                case "SerialCloneActor":
                    return int.Parse(Text(_doc, "//HCLONE_NUM")) * int.Parse(Text(_doc, "//VCLONE_NUM"));
                case "PathCloneActor":
                    return int.Parse(Text(_doc, "//CLONE_NUM"));
            }
            return 0;
        }

        /// <summary>
        /// The count of instances made so far under this name, deleted ones too: the next clone
        /// index.
        /// </summary>
        private int NextCloneIndex(string _strActorName)
        {
            return m_lsAnswered.Where(doc => Text(doc, "//ACTOR_NAME") == _strActorName).Sum(doc => Made(doc));
        }

        /// <summary>
        /// A new actor gets the next clone index under its name.
        /// </summary>
        private string CreateActor(XmlDocument _doc)
        {
            _doc.SelectSingleNode("SERVICE/SERVICE_PARAS/ACTOR_CLONEINDEX").InnerText = NextCloneIndex(Text(_doc, "//ACTOR_NAME")).ToString();
            return Echo(_doc);
        }

        /// <summary>
        /// Each clone is an actor instance under the next clone index, made by this request.
        /// </summary>
        private string Clone(XmlDocument _doc)
        {
            string strName = Text(_doc, "//ACTOR_NAME");
            for (int i = NextCloneIndex(strName), iEnd = i + Made(_doc); i < iEnd; i++)
            {
                m_dicItems[ActorKey(strName, i.ToString())] = new List<XmlDocument> { _doc };
            }
            return Echo(_doc);
        }

        /// <summary>
        /// The actor instance takes its new name and clone index.
        /// </summary>
        private string Rename(XmlDocument _doc)
        {
            string strKey = ActorKey(Text(_doc, "//ACTOR_NAME"), Text(_doc, "//ACTOR_CLONEINDEX"));
            List<XmlDocument> lsActor = Stored(strKey);
            if (lsActor != null)
            {
                m_dicItems.Remove(strKey);
                m_dicItems[ActorKey(Text(_doc, "//NEWACTOR_NAME"), Text(_doc, "//NEWACTOR_CLONEINDEX"))] = lsActor;
            }
            return Echo(_doc);
        }

        /// <summary>
        /// Whether an instance of an actor of this name stands.
        /// </summary>
        private bool Exists(string _strActorName)
        {
            return Keys("CreateActor").Any(arrKey => arrKey[0] == _strActorName);
        }

        /// <summary>
        /// A name is free (RESULT 1) unless an actor instance has it; then RESULT 0 and INFO names it.
        /// </summary>
        private string CheckName(XmlDocument _doc)
        {
            string strName = Text(_doc, "SERVICE/SERVICE_PARAS/CHECKED_NAME");
            Echo(_doc);
            if (Exists(strName))
            {
                Refuse(_doc, "SERVICE/", strName);
            }
            return _doc.OuterXml;
        }

        /// <summary>
        /// Sets the RESULT under the path to 0 and its INFO to why.
        /// </summary>
        private static void Refuse(XmlDocument _doc, string _strPath, string _strWhy)
        {
            _doc.SelectSingleNode(_strPath + "RESULT").InnerText = "0";
            _doc.SelectSingleNode(_strPath + "INFO").InnerText = _strWhy;
        }

        /// <summary>
        /// The name of the template at this file path, when an actor instance has it.
        /// </summary>
        private string Conflict(XmlDocument _doc)
        {
            List<XmlDocument> lsTemplate = Stored("MCGenerateTemplate|" + Text(_doc, "//TEMPFILE_PATH"));
            string strName = lsTemplate == null ? "" : Text(lsTemplate.Last(), "//NAME");
            Echo(_doc);
            _doc.SelectSingleNode("//CONFLICTACTOR_NAME").InnerText = Exists(strName) ? strName : "";
            return _doc.OuterXml;
        }

        /// <summary>
        /// DELETECHECK answers RESULT 1 when the actor has the animation, else 0 with its name in
        /// INFO.
        /// </summary>
        private string DeleteActorAnimation(XmlDocument _doc)
        {
            string strAnim = Text(_doc, "//ACTORANIMATION_NAME");
            bool bHas = Stored("AddActorAnimation|" + Text(_doc, "//ACTOR_NAME") + "|" + strAnim) != null;
            Echo(_doc);
            if (Text(_doc, "SERVICE/SERVICE_STATE") == "DELETECHECK" && !bHas)
            {
                Refuse(_doc, "SERVICE/", strAnim);
            }
            return _doc.OuterXml;
        }

        /// <summary>
        /// One ACTORANIM per actor that has animations: NAME, and ANIM as a comma-separated list.
        /// </summary>
        private string GetAllActorAnimations(XmlDocument _doc)
        {
            XmlNode nodeParas = _doc.SelectSingleNode("SERVICE/SERVICE_PARAS");
            foreach (IGrouping<string, string[]> actor in Keys("AddActorAnimation").GroupBy(arrKey => arrKey[0]))
            {
                XmlElement element = _doc.CreateElement("ACTORANIM");
                element.AppendChild(_doc.CreateElement("NAME")).InnerText = actor.Key;
                element.AppendChild(_doc.CreateElement("ANIM")).InnerText = string.Join(",", actor.Select(arrKey => arrKey[1]));
                nodeParas.AppendChild(element);
            }
            return Echo(_doc);
        }

        /// <summary>
        /// GetActorProps answers as a get of its actor instance, with the actor's animations in
        /// ANIMATIONNAME_LIST.
        /// </summary>
        private string ActorProps(XmlDocument _doc)
        {
            string strActor = Text(_doc, "//ACTOR_NAME");
            Echo(_doc);
            XmlNode nodeList = _doc.SelectSingleNode("//ANIMATIONNAME_LIST");
            foreach (string[] arrKey in Keys("AddActorAnimation").Where(arrKey => arrKey[0] == strActor))
            {
                nodeList.AppendChild(_doc.CreateElement("NAME")).InnerText = arrKey[1];
            }
            return _doc.OuterXml;
        }

        /// <summary>
        /// Tile drawing: BeginDrawTile opens a drawing on its actor and EndDrawTile closes it;
        /// AddTile and RemoveTile succeed only on the actor of the open drawing. The reply is a
        /// RESPONSE root, as BaseResponse reads it.
        /// </summary>
        private string Tile(XmlDocument _doc)
        {
            string strService = Text(_doc, "SERVICE/SERVICE_NAME");
            string strOpen = null;
            foreach (XmlDocument doc in m_lsAnswered)
            {
                string strName = Text(doc, "SERVICE/SERVICE_NAME");
                if (strName == "BeginDrawTile" || strName == "EndDrawTile")
                {
                    strOpen = strName == "BeginDrawTile" ? Text(doc, "//ACTOR_NAME") : null;
                }
            }
            bool bResult = strService == "BeginDrawTile" || (strService == "EndDrawTile" ? strOpen != null : strOpen == Text(_doc, "//ACTOR_NAME"));
            return "<RESPONSE><SERVICE_NAME>" + strService + "</SERVICE_NAME><RESULT>" + (bResult ? "1" : "0") + "</RESULT></RESPONSE>";
        }

        /// <summary>
        /// The actions of the events of the request's actor instance that stand, as DOACTION
        /// elements by event name (type 1: one action, not a sequence).
        /// </summary>
        private Dictionary<string, string> Actions(XmlDocument _doc)
        {
            Dictionary<string, string> dicActions = new Dictionary<string, string>();
            string strActor = "|" + Text(_doc, "//ACTOR_NAME") + "|" + Text(_doc, "//ACTOR_CLONEINDEX");
            foreach (KeyValuePair<string, List<XmlDocument>> pair in m_dicItems)
            {
                XmlDocument doc = pair.Value.Last();
                string strEvent = Text(doc, "SERVICE/SERVICE_NAME");
                string strAction = Text(doc, "SERVICE/SERVICE_EVENT/EVENT_PARAS/ACTION_NAME");
                if (pair.Key == strEvent + strActor && strAction != "" && strAction != "null")
                {
                    dicActions[strEvent] = string.Format("<DOACTION id='{0}' uuid='{1}' desc='{2}' type='1'/>",
                        Text(doc, "SERVICE/SERVICE_EVENT/EVENT_PARAS/ACTION_ID"), m_lsAnswered.IndexOf(doc), SecurityElement.Escape(strAction));
                }
            }
            return dicActions;
        }

        /// <summary>
        /// GetEventAction and GetEventAction2: the actions of the named event of the actor.
        /// </summary>
        private string EventActions(XmlDocument _doc)
        {
            string strActions;
            Actions(_doc).TryGetValue(Text(_doc, "//EVENT_NAME"), out strActions);
            Echo(_doc);
            _doc.SelectSingleNode("//EVENT/ACTION_LIST").InnerXml = strActions ?? "";
            return _doc.OuterXml;
        }

        /// <summary>
        /// GetEventsAction2: one EVENT per event of the actor with its actions, and the actor that
        /// its property updates last set it to inherit events from.
        /// </summary>
        private string EventsActions(XmlDocument _doc)
        {
            string strInherit = Recall(Actor(Text(_doc, "//ACTOR_NAME"), Text(_doc, "//ACTOR_CLONEINDEX")), "INHERI_FROM");
            Dictionary<string, string> dicActions = Actions(_doc);
            Echo(_doc);
            XmlNode nodeProps = _doc.SelectSingleNode("SERVICE/SERVICE_PARAS/ACTOR_PROPS");
            nodeProps.SelectSingleNode("INHERITTEDACTOR_NAME").InnerText = strInherit ?? "null";
            nodeProps.RemoveChild(nodeProps.SelectSingleNode("EVENT"));
            foreach (KeyValuePair<string, string> pair in dicActions)
            {
                XmlElement element = _doc.CreateElement("EVENT");
                element.InnerXml = "<EVENT_NAME>" + SecurityElement.Escape(pair.Key) + "</EVENT_NAME><ACTION_LIST>" + pair.Value + "</ACTION_LIST>";
                nodeProps.AppendChild(element);
            }
            return _doc.OuterXml;
        }
    }
}
