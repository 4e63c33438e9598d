// Stand-in for the engine's actor control side: actors and their clones, properties, animations
// and sequences, paths, timers, edit boxes, names, templates, tile drawing and the event lists
// of an actor. Each reply is the request in the shape its service parses, filled from what
// earlier requests sent (the answered requests, oldest first), never from fixed data.
using System;
using System.Collections.Generic;
using System.Security;
using System.Xml;

namespace EngineStub
{
    public partial class Engine
    {
        partial void RegisterActorHandlers()
        {
            m_dicHandlers.Add("CreateActor", CreateActor);
            m_dicHandlers.Add("GetActorProps", delegate (XmlDocument doc) { return Recall(doc, new[] { "ACTOR_NAME", "ACTOR_CLONEINDEX" }, false, "UpdateActorProps"); });
            m_dicHandlers.Add("GetActorPosition", delegate (XmlDocument doc) { return Recall(doc, new[] { "ACTOR_NAME", "ACTOR_CLONEINDEX" }, false, "UpdateActorProps"); });
            m_dicHandlers.Add("GetActorTrans", delegate (XmlDocument doc) { return Recall(doc, new[] { "ACTOR_NAME", "ACTOR_CLONEINDEX" }, true, "UpdateActorProps"); });
            m_dicHandlers.Add("GetActorAnimation", delegate (XmlDocument doc) { return Recall(doc, new[] { "ACTOR_NAME", "ANIMATION_NAME" }, false, "AddActorAnimation", "UpdateActorAnimation"); });
            m_dicHandlers.Add("GetActorAnimationSequence", delegate (XmlDocument doc) { return Recall(doc, new[] { "ACTOR_NAME", "ANIMASEQUENCE_NAME" }, false, "AddActorAnimationSequence", "UpdateActorAnimationSequence"); });
            m_dicHandlers.Add("MCGetTempInfo", delegate (XmlDocument doc) { return Recall(doc, new[] { "LOCAL_PATH" }, true, "MCGenerateTemplate"); });
            m_dicHandlers.Add("DeleteActorAnimation", DeleteActorAnimation);
            m_dicHandlers.Add("GetAnimaNameByActorList", GetAllActorAnimations);
            m_dicHandlers.Add("PathActorService", delegate (XmlDocument doc) { return Stored(doc, "SERVICE/SERVICE_PARAS/PATH_PROPS", "PATH_NAME"); });
            m_dicHandlers.Add("TimerActorService", delegate (XmlDocument doc) { return Stored(doc, "SERVICE/SERVICE_PARAS/TIMER_PROPS", "TIMER_NAME"); });
            m_dicHandlers.Add("SingleEditBoxService", delegate (XmlDocument doc) { return Stored(doc, "SERVICE/SERVICE_PARAS", "ACTOR_NAME", "ACTOR_CLONEINDEX"); });
            m_dicHandlers.Add("MulitiEditBoxService", delegate (XmlDocument doc) { return Stored(doc, "SERVICE/SERVICE_PARAS", "ACTOR_NAME", "ACTOR_CLONEINDEX"); });
            m_dicHandlers.Add("PasswordEditBoxService", delegate (XmlDocument doc) { return Stored(doc, "SERVICE/SERVICE_PARAS", "ACTOR_NAME", "ACTOR_CLONEINDEX"); });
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
        /// The earlier ADD/UPDATE (or stateless) requests of these services that sent the same
        /// key values, since the last DELETE of them, oldest first.
        /// </summary>
        private List<XmlDocument> Kept(XmlDocument _doc, string[] _arrKeys, params string[] _arrServiceNames)
        {
            List<XmlDocument> lsKept = new List<XmlDocument>();
            foreach (XmlDocument doc in m_lsAnswered)
            {
                if (Array.IndexOf(_arrServiceNames, Text(doc, "SERVICE/SERVICE_NAME")) < 0
                    || !Array.TrueForAll(_arrKeys, delegate (string strKey) { return Text(doc, "//" + strKey) == Text(_doc, "//" + strKey); }))
                {
                    continue;
                }
                string strState = Text(doc, "SERVICE/SERVICE_STATE");
                if (strState == "DELETE")
                {
                    lsKept.Clear();
                }
                else if (strState == "" || strState == "ADD" || strState == "UPDATE")
                {
                    lsKept.Add(doc);
                }
            }
            return lsKept;
        }

        /// <summary>
        /// Fills each "null" leaf (each leaf when _bAll) with the latest value that a kept request
        /// sent under the same element name; the rest as Echo does.
        /// </summary>
        private string Recall(XmlDocument _doc, string[] _arrKeys, bool _bAll, params string[] _arrServiceNames)
        {
            List<XmlDocument> lsKept = Kept(_doc, _arrKeys, _arrServiceNames);
            foreach (XmlElement element in _doc.SelectNodes("SERVICE/SERVICE_PARAS//*[not(*)]"))
            {
                for (int i = lsKept.Count - 1; i >= 0 && (_bAll || element.InnerText.Trim() == "null"); i--)
                {
                    string strValue = Text(lsKept[i], "//" + element.Name);
                    if (strValue != "" && strValue != "null")
                    {
                        element.InnerText = strValue;
                        break;
                    }
                }
            }
            return Echo(_doc);
        }

        /// <summary>
        /// Paths, timers and edit boxes: ADD, UPDATE and DELETE are echoed; GET answers with the
        /// props that the latest kept request sent, or with empty lists when none is kept.
        /// </summary>
        private string Stored(XmlDocument _doc, string _strPropsPath, params string[] _arrKeys)
        {
            if (Text(_doc, "SERVICE/SERVICE_STATE") == "GET")
            {
                List<XmlDocument> lsKept = Kept(_doc, _arrKeys, Text(_doc, "SERVICE/SERVICE_NAME"));
                XmlNode nodeProps = _doc.SelectSingleNode(_strPropsPath);
                if (lsKept.Count > 0)
                {
                    nodeProps.InnerXml = lsKept[lsKept.Count - 1].SelectSingleNode(_strPropsPath).InnerXml;
                }
                else
                {
                    foreach (XmlNode node in nodeProps.SelectNodes("*[contains(name(), '_LIST')]"))
                    {
                        node.InnerXml = "";
                    }
                }
            }
            return Echo(_doc);
        }

        /// <summary>
        /// The clone index of a new actor is the count of instances made so far under its name.
        /// </summary>
        private string CreateActor(XmlDocument _doc)
        {
            string strName = Text(_doc, "SERVICE/SERVICE_PARAS/ACTOR_NAME");
            int iCount = 0;
            foreach (XmlDocument doc in m_lsAnswered)
            {
                if (Text(doc, "//ACTOR_NAME") != strName)
                {
                    continue;
                }
                switch (Text(doc, "SERVICE/SERVICE_NAME"))
                {
                    case "CreateActor":
                    case "CloneActor":
                        iCount++;
                        break;
                    case "SerialCloneActor":
                        iCount += int.Parse(Text(doc, "//HCLONE_NUM")) * int.Parse(Text(doc, "//VCLONE_NUM"));
                        break;
                    case "PathCloneActor":
                        iCount += int.Parse(Text(doc, "//CLONE_NUM"));
                        break;
                }
            }
            _doc.SelectSingleNode("SERVICE/SERVICE_PARAS/ACTOR_CLONEINDEX").InnerText = iCount.ToString();
            return Echo(_doc);
        }

        /// <summary>
        /// Whether an actor of this name was created (or renamed to it) and not deleted (or
        /// renamed away) since.
        /// </summary>
        private bool Exists(string _strActorName)
        {
            bool bExists = false;
            foreach (XmlDocument doc in m_lsAnswered)
            {
                string strService = Text(doc, "SERVICE/SERVICE_NAME");
                if (Text(doc, "//ACTOR_NAME") == _strActorName && (strService == "CreateActor" || strService == "DeleteActor" || strService == "UpdateEditActorName"))
                {
                    bExists = strService == "CreateActor";
                }
                if (strService == "UpdateEditActorName" && Text(doc, "//NEWACTOR_NAME") == _strActorName)
                {
                    bExists = true;
                }
            }
            return bExists;
        }

        /// <summary>
        /// A name is free (RESULT 1) unless an actor has it; then RESULT 0 and INFO names it.
        /// </summary>
        private string CheckName(XmlDocument _doc)
        {
            string strName = Text(_doc, "SERVICE/SERVICE_PARAS/CHECKED_NAME");
            Echo(_doc);
            if (Exists(strName))
            {
                _doc.SelectSingleNode("SERVICE/RESULT").InnerText = "0";
                _doc.SelectSingleNode("SERVICE/INFO").InnerText = strName;
            }
            return _doc.OuterXml;
        }

        /// <summary>
        /// The templates generated at this file path whose name an existing actor already has,
        /// '|'-separated.
        /// </summary>
        private string Conflict(XmlDocument _doc)
        {
            List<string> lsNames = new List<string>();
            foreach (XmlDocument doc in Answered("MCGenerateTemplate"))
            {
                string strName = Text(doc, "//NAME");
                if (Text(doc, "//LOCAL_PATH") == Text(_doc, "//TEMPFILE_PATH") && Exists(strName) && !lsNames.Contains(strName))
                {
                    lsNames.Add(strName);
                }
            }
            _doc.SelectSingleNode("//CONFLICTACTOR_NAME").InnerText = string.Join("|", lsNames);
            return Echo(_doc);
        }

        /// <summary>
        /// The animations added to each actor and not deleted since, by actor name.
        /// </summary>
        private Dictionary<string, List<string>> Animations()
        {
            Dictionary<string, List<string>> dicAnims = new Dictionary<string, List<string>>();
            foreach (XmlDocument doc in m_lsAnswered)
            {
                string strService = Text(doc, "SERVICE/SERVICE_NAME");
                string strActor = Text(doc, "//ACTOR_NAME");
                if (strService == "AddActorAnimation")
                {
                    if (!dicAnims.ContainsKey(strActor))
                    {
                        dicAnims[strActor] = new List<string>();
                    }
                    dicAnims[strActor].Add(Text(doc, "//ANIMATION_NAME"));
                }
                else if (strService == "DeleteActorAnimation" && Text(doc, "SERVICE/SERVICE_STATE") == "DELETE" && dicAnims.ContainsKey(strActor))
                {
                    dicAnims[strActor].Remove(Text(doc, "//ACTORANIMATION_NAME"));
                }
            }
            return dicAnims;
        }

        /// <summary>
        /// DELETECHECK answers RESULT 1 when the actor has the animation, else 0 with its name in
        /// INFO.
        /// </summary>
        private string DeleteActorAnimation(XmlDocument _doc)
        {
            string strAnim = Text(_doc, "//ACTORANIMATION_NAME");
            List<string> lsAnims;
            bool bHas = Animations().TryGetValue(Text(_doc, "//ACTOR_NAME"), out lsAnims) && lsAnims.Contains(strAnim);
            Echo(_doc);
            if (Text(_doc, "SERVICE/SERVICE_STATE") == "DELETECHECK" && !bHas)
            {
                _doc.SelectSingleNode("SERVICE/RESULT").InnerText = "0";
                _doc.SelectSingleNode("SERVICE/INFO").InnerText = strAnim;
            }
            return _doc.OuterXml;
        }

        /// <summary>
        /// One ACTORANIM per actor that has animations: NAME, and ANIM as a comma-separated list.
        /// </summary>
        private string GetAllActorAnimations(XmlDocument _doc)
        {
            XmlNode nodeParas = _doc.SelectSingleNode("SERVICE/SERVICE_PARAS");
            foreach (KeyValuePair<string, List<string>> pair in Animations())
            {
                if (pair.Value.Count > 0)
                {
                    XmlElement element = _doc.CreateElement("ACTORANIM");
                    element.AppendChild(_doc.CreateElement("NAME")).InnerText = pair.Key;
                    element.AppendChild(_doc.CreateElement("ANIM")).InnerText = string.Join(",", pair.Value);
                    nodeParas.AppendChild(element);
                }
            }
            return Echo(_doc);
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
        /// The actions that earlier event ADD requests attached to this actor, as DOACTION
        /// elements by event name (type 1: one action, not a sequence).
        /// </summary>
        private Dictionary<string, string> Actions(string _strActorName)
        {
            Dictionary<string, string> dicActions = new Dictionary<string, string>();
            for (int i = 0; i < m_lsAnswered.Count; i++)
            {
                XmlDocument doc = m_lsAnswered[i];
                string strAction = Text(doc, "SERVICE/SERVICE_EVENT/EVENT_PARAS/ACTION_NAME");
                if (Text(doc, "SERVICE/SERVICE_STATE") != "ADD" || Text(doc, "SERVICE/SERVICE_EVENT/ACTOR_NAME") != _strActorName || strAction == "" || strAction == "null")
                {
                    continue;
                }
                string strEvent = Text(doc, "SERVICE/SERVICE_NAME");
                string strDo = string.Format("<DOACTION id='{0}' uuid='{1}' desc='{2}' type='1'/>",
                    Text(doc, "SERVICE/SERVICE_EVENT/EVENT_PARAS/ACTION_ID"), i, SecurityElement.Escape(strAction));
                dicActions[strEvent] = (dicActions.ContainsKey(strEvent) ? dicActions[strEvent] : "") + strDo;
            }
            return dicActions;
        }

        /// <summary>
        /// GetEventAction and GetEventAction2: the actions of the named event of the actor.
        /// </summary>
        private string EventActions(XmlDocument _doc)
        {
            string strActions;
            Actions(Text(_doc, "//ACTOR_NAME")).TryGetValue(Text(_doc, "//EVENT_NAME"), out strActions);
            Echo(_doc);
            _doc.SelectSingleNode("//EVENT/ACTION_LIST").InnerXml = strActions ?? "";
            return _doc.OuterXml;
        }

        /// <summary>
        /// GetEventsAction2: one EVENT per event of the actor with its actions, and the actor that
        /// its latest property update inherits events from.
        /// </summary>
        private string EventsActions(XmlDocument _doc)
        {
            List<XmlDocument> lsKept = Kept(_doc, new[] { "ACTOR_NAME" }, "UpdateActorProps");
            string strInherit = lsKept.Count > 0 ? Text(lsKept[lsKept.Count - 1], "//INHERI_FROM") : "";
            Echo(_doc);
            XmlNode nodeProps = _doc.SelectSingleNode("SERVICE/SERVICE_PARAS/ACTOR_PROPS");
            nodeProps.SelectSingleNode("INHERITTEDACTOR_NAME").InnerText = strInherit == "" ? "null" : strInherit;
            nodeProps.RemoveChild(nodeProps.SelectSingleNode("EVENT"));
            foreach (KeyValuePair<string, string> pair in Actions(Text(_doc, "//ACTOR_NAME")))
            {
                XmlElement element = _doc.CreateElement("EVENT");
                element.InnerXml = "<EVENT_NAME>" + SecurityElement.Escape(pair.Key) + "</EVENT_NAME><ACTION_LIST>" + pair.Value + "</ACTION_LIST>";
                nodeProps.AppendChild(element);
            }
            return _doc.OuterXml;
        }
    }
}
