// Stand-in for the game engine, a host this machine lacks. It answers each request from the
// request itself and from what earlier requests sent: by default the request's XML with RESULT
// set to 1, and each element left to the engine (the text "null") filled with the value that an
// earlier request sent in an element of the same name, else 0. Services whose parse reads
// another shape get a handler of their own under their SERVICE_NAME.
using System;
using System.Collections.Generic;
using System.Xml;

namespace EngineStub
{
    public partial class Engine
    {
        /// <summary>
        /// Every value that requests have sent, by element name; the latest wins.
        /// </summary>
        private Dictionary<string, string> m_dicValues = new Dictionary<string, string>();

        /// <summary>
        /// Every request answered so far, as its handler left it (filled in where it answered in
        /// place), oldest first.
        /// </summary>
        private List<XmlDocument> m_lsAnswered = new List<XmlDocument>();

        private Dictionary<string, Func<XmlDocument, string>> m_dicHandlers = new Dictionary<string, Func<XmlDocument, string>>();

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
            m_lsAnswered.Add(doc);
            return strReply;
        }

        /// <summary>
        /// The requests answered so far under this SERVICE_NAME, oldest first.
        /// </summary>
        public List<XmlDocument> Answered(string _strServiceName)
        {
            return m_lsAnswered.FindAll(delegate (XmlDocument doc) { return Text(doc, "SERVICE/SERVICE_NAME") == _strServiceName; });
        }

        /// <summary>
        /// The default answer: RESULT set to 1, each "null" filled from earlier requests, and every
        /// value sent kept.
        /// </summary>
        public string Echo(XmlDocument _doc)
        {
            foreach (XmlElement element in _doc.SelectNodes("//*[not(*)]"))
            {
                string strText = element.InnerText.Trim();
                if (element.Name == "RESULT")
                {
                    element.InnerText = "1";
                }
                else if (strText == "null")
                {
                    element.InnerText = Value(element.Name, "0");
                }
                else if (strText.Length > 0)
                {
                    m_dicValues[element.Name] = strText;
                }
            }
            return _doc.OuterXml;
        }

        /// <summary>
        /// The latest value sent under this element name, else the given default.
        /// </summary>
        public string Value(string _strName, string _strDefault)
        {
            string strValue;
            return m_dicValues.TryGetValue(_strName, out strValue) ? strValue : _strDefault;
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
