// Stand-in for the game engine, a host this machine lacks. It answers each request from the
// requests that came before it about the same item, never from another item's or from fixed data.
// A service that keeps items is registered with its family (its own name, or the name of the
// service that makes the items of several: CreateActor, AddActorAnimation,
// AddActorAnimationSequence, MCGenerateTemplate) and the paths of the item's key values. One store
// holds, per item, the requests that still stand: ADD, UPDATE and OVERRIDE set the item, DELETE
// takes it away, GET reads it (see Role). The default answer is the request with RESULT set to 1;
// a GET answers with what the item's latest request sent, at the same place, or, for a family's
// get, field by field from the latest request that sent each field. When the item does not stand,
// every field but the keys is the engine's default (0, lists empty) and RESULT is 0. Services
// whose parse reads another shape get a handler of their own under their SERVICE_NAME.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace EngineStub
{
    public partial class Engine
    {
        /// <summary>
        /// Every request answered so far, as its handler left it (filled in where it answered in
        /// place), oldest first.
        /// </summary>
        private List<XmlDocument> m_lsAnswered = new List<XmlDocument>();

        private Dictionary<string, Func<XmlDocument, string>> m_dicHandlers = new Dictionary<string, Func<XmlDocument, string>>();

        /// <summary>
        /// The family and the key paths of the items that each registered service is about.
        /// </summary>
        private Dictionary<string, KeyValuePair<string, string[]>> m_dicItemKinds = new Dictionary<string, KeyValuePair<string, string[]>>();

        /// <summary>
        /// The items that stand, by key (the family and the key values, '|'-separated): the
        /// requests that set each one since it was made, oldest first.
        /// </summary>
        private Dictionary<string, List<XmlDocument>> m_dicItems = new Dictionary<string, List<XmlDocument>>();

        /// <summary>
        /// The names that a family's get reads and the other names its setters send them under.
        /// </summary>
        private static readonly Dictionary<string, string> s_dicSentAs = new Dictionary<string, string>
        {
            { "LOCAL_X", "LOC_X" }, { "LOCAL_Y", "LOC_Y" }, { "LOCAL_WIDTH", "ACTOR_WIDTH" }, { "LOCAL_HEIGHT", "ACTOR_HEIGHT" },
            { "SCALE_WIDTH", "SCALEX" }, { "SCALE_HEIGHT", "SCALEY" }, { "ROTATE", "ANGLE" },
        };

        public Engine()
        {
            RegisterActorHandlers();
            RegisterListHandlers();
            RegisterEventHandlers();
            RegisterConfigHandlers();
        }

        partial void RegisterActorHandlers();
        partial void RegisterListHandlers();
        partial void RegisterEventHandlers();
        partial void RegisterConfigHandlers();

        public string Answer(string _strRequest)
        {
            XmlDocument doc = new XmlDocument();
            try
            {
                doc.LoadXml(_strRequest);
            }
            catch (XmlException)
            {
                return "<SERVICE><RESULT>0</RESULT></SERVICE>";
            }
            Func<XmlDocument, string> handler;
            if (!m_dicHandlers.TryGetValue(Text(doc, "SERVICE/SERVICE_NAME"), out handler))
            {
                handler = Echo;
            }
            string strReply = handler(doc);
            Keep(doc);
            m_lsAnswered.Add(doc);
            return strReply;
        }

        /// <summary>
        /// Registers services whose requests are about the items of this family, keyed by the
        /// values at these paths.
        /// </summary>
        private void Item(string _strFamily, string[] _arrKeyPaths, params string[] _arrServiceNames)
        {
            foreach (string strServiceName in _arrServiceNames)
            {
                m_dicItemKinds.Add(strServiceName, new KeyValuePair<string, string[]>(_strFamily, _arrKeyPaths));
            }
        }

        /// <summary>
        /// What a request does to its item: its SERVICE_STATE; one without a state makes the item
        /// (ADD) when its service names the family, reads it (GET) when its name has Get or Load,
        /// takes it away (DELETE) when its name starts with Delete, and else updates it (UPDATE).
        /// </summary>
        private static string Role(XmlDocument _doc, string _strFamily)
        {
            string strState = Text(_doc, "SERVICE/SERVICE_STATE");
            string strService = Text(_doc, "SERVICE/SERVICE_NAME");
            if (strState != "")
            {
                return strState;
            }
            return strService == _strFamily ? "ADD" : strService.Contains("Get") || strService.Contains("Load") ? "GET"
                : strService.StartsWith("Delete") ? "DELETE" : "UPDATE";
        }

        /// <summary>
        /// The key of the item that a request of a registered service is about.
        /// </summary>
        private static string ItemKey(XmlDocument _doc, KeyValuePair<string, string[]> _kind)
        {
            return _kind.Key + "|" + string.Join("|", _kind.Value.Select(strPath => Text(_doc, strPath)));
        }

        /// <summary>
        /// The requests that stand for this item, oldest first, or null when it does not stand.
        /// </summary>
        private List<XmlDocument> Stored(string _strKey)
        {
            List<XmlDocument> lsItem;
            return m_dicItems.TryGetValue(_strKey, out lsItem) ? lsItem : null;
        }

        /// <summary>
        /// The key values of the items of this family that stand.
        /// </summary>
        private IEnumerable<string[]> Keys(string _strFamily)
        {
            return m_dicItems.Keys.Where(strKey => strKey.StartsWith(_strFamily + "|")).Select(strKey => strKey.Split('|').Skip(1).ToArray()).ToList();
        }

        /// <summary>
        /// The latest request of each item of this family that stands.
        /// </summary>
        private IEnumerable<XmlDocument> Latest(string _strFamily)
        {
            return m_dicItems.Where(pair => pair.Key.StartsWith(_strFamily + "|")).Select(pair => pair.Value.Last()).ToList();
        }

        /// <summary>
        /// Keeps what an answered request of a registered service did to its item. An UPDATE or
        /// OVERRIDE of an item that does not stand makes it only when the request has a state.
        /// </summary>
        private void Keep(XmlDocument _doc)
        {
            KeyValuePair<string, string[]> kind;
            if (!m_dicItemKinds.TryGetValue(Text(_doc, "SERVICE/SERVICE_NAME"), out kind))
            {
                return;
            }
            string strKey = ItemKey(_doc, kind);
            List<XmlDocument> lsItem = Stored(strKey);
            switch (Role(_doc, kind.Key))
            {
                case "ADD":
                    m_dicItems[strKey] = new List<XmlDocument> { _doc };
                    break;
                case "UPDATE":
                case "OVERRIDE":
                    if (lsItem != null)
                    {
                        lsItem.Add(_doc);
                    }
                    else if (Text(_doc, "SERVICE/SERVICE_STATE") != "")
                    {
                        m_dicItems[strKey] = new List<XmlDocument> { _doc };
                    }
                    break;
                case "DELETE":
                    m_dicItems.Remove(strKey);
                    break;
            }
        }

        /// <summary>
        /// The default answer: a GET of a registered service answered from its item (see Get),
        /// any other request with RESULT 1.
        /// </summary>
        public string Echo(XmlDocument _doc)
        {
            KeyValuePair<string, string[]> kind;
            if (m_dicItemKinds.TryGetValue(Text(_doc, "SERVICE/SERVICE_NAME"), out kind) && Role(_doc, kind.Key) == "GET")
            {
                return Get(_doc, kind.Value, Stored(ItemKey(_doc, kind)));
            }
            return Echo(_doc, "1", new[] { "ADD", "UPDATE", "OVERRIDE", "DELETE" }.Contains(Text(_doc, "SERVICE/SERVICE_STATE")));
        }

        /// <summary>
        /// A GET answered from its item's requests (see Fill) with RESULT 1, or, when the item
        /// does not stand (null), with the defaults and RESULT 0.
        /// </summary>
        private static string Get(XmlDocument _doc, string[] _arrKeyPaths, List<XmlDocument> _lsItem)
        {
            bool bAsSent = Fill(_doc, _arrKeyPaths, _lsItem ?? new List<XmlDocument>());
            return Echo(_doc, _lsItem == null ? "0" : "1", bAsSent);
        }

        /// <summary>
        /// Sets every RESULT, and answers each "null" leaf 0 unless the request's values stay as
        /// sent (an ADD, UPDATE, OVERRIDE or DELETE, and a GET answered with what its item sent).
        /// </summary>
        private static string Echo(XmlDocument _doc, string _strResult, bool _bAsSent)
        {
            foreach (XmlElement element in _doc.SelectNodes("//*[not(*)]"))
            {
                if (element.Name == "RESULT")
                {
                    element.InnerText = _strResult;
                }
                else if (!_bAsSent && element.InnerText.Trim() == "null")
                {
                    element.InnerText = "0";
                }
            }
            return _doc.OuterXml;
        }

        /// <summary>
        /// Answers a GET from its item's requests. When the latest is of the GET's own service,
        /// the GET takes all that it sent, at the same place, and true is returned. Else each
        /// leaf but the keys takes the value of the latest request that sent one under that name
        /// (or its other name), 0 where none did, and every list is emptied first.
        /// </summary>
        private static bool Fill(XmlDocument _doc, string[] _arrKeyPaths, List<XmlDocument> _lsItem)
        {
            XmlDocument docLatest = _lsItem.LastOrDefault();
            if (docLatest != null && Text(docLatest, "SERVICE/SERVICE_NAME") == Text(_doc, "SERVICE/SERVICE_NAME"))
            {
                string strState = Text(_doc, "SERVICE/SERVICE_STATE");
                _doc.DocumentElement.InnerXml = docLatest.DocumentElement.InnerXml;
                _doc.SelectSingleNode("SERVICE/SERVICE_STATE").InnerText = strState;
                return true;
            }
            List<XmlNode> lsKeys = _arrKeyPaths.Select(strPath => _doc.SelectSingleNode(strPath)).ToList();
            foreach (XmlNode node in _doc.SelectNodes("SERVICE/*//*[contains(name(), '_LIST')]"))
            {
                node.RemoveAll();
            }
            foreach (XmlElement element in _doc.SelectNodes("SERVICE/*//*[not(*) and not(contains(name(), '_LIST'))]"))
            {
                if (!lsKeys.Contains(element))
                {
                    element.InnerText = Recall(_lsItem, element.Name) ?? "0";
                }
            }
            return false;
        }

        /// <summary>
        /// The latest value that one of these requests sent under this name or its other name, or
        /// null when none did.
        /// </summary>
        private static string Recall(List<XmlDocument> _lsItem, string _strName)
        {
            string strSentAs;
            string strPath = "//" + _strName + (s_dicSentAs.TryGetValue(_strName, out strSentAs) ? " | //" + strSentAs : "");
            return _lsItem.Select(doc => Text(doc, strPath)).LastOrDefault(strValue => strValue != "" && strValue != "null");
        }

        /// <summary>
        /// The requests answered so far under this SERVICE_NAME, oldest first.
        /// </summary>
        public List<XmlDocument> Answered(string _strServiceName)
        {
            return m_lsAnswered.FindAll(delegate (XmlDocument doc) { return Text(doc, "SERVICE/SERVICE_NAME") == _strServiceName; });
        }

        /// <summary>
        /// The trimmed text at the path, or "" when there is none.
        /// </summary>
        public static string Text(XmlNode _node, string _strPath)
        {
            XmlNode node = _node.SelectSingleNode(_strPath);
            return node == null ? "" : node.InnerText.Trim();
        }
    }
}
