// Stand-in for the engine's config menu services (src/MiveNorConfigService/). Requests whose reply
// is read under a RESPONSE root get the echoed request under that root. Open project answers with
// the path of the project file it was asked to open, and combine game with the game file it was
// asked to combine. Gets answer from the latest earlier request for the same key: a global script
// page's added or updated file (a delete takes it away), an actor script's updated file, a custom
// variable added under its name as description, a template generated at that path; with none,
// RESULT is 0.
using System.IO;
using System.Xml;

namespace EngineStub
{
    public partial class Engine
    {
        partial void RegisterConfigHandlers()
        {
            foreach (string strName in new string[] { "NewProject", "SaveProject", "ExportGame", "ExitEditor", "GameConfig", "ExportScript", "MCGenerateTemplate" })
            {
                m_dicHandlers.Add(strName, delegate (XmlDocument doc) { return AsResponse(doc).OuterXml; });
            }
            m_dicHandlers.Add("OpenProject", delegate (XmlDocument doc) { return Text(doc, "SERVICE/SERVICE_PARAS/PROJECT_PATH"); });
            m_dicHandlers.Add("CombinGame", CombinGame);
            m_dicHandlers.Add("GlobalScript", GlobalScript);
            m_dicHandlers.Add("ActorScriptMenu", ActorScript);
            m_dicHandlers.Add("CustomVarService", CustomVar);
            m_dicHandlers.Add("MCLoadTemplate", LoadTemplate);
        }

        /// <summary>
        /// The request answered by Echo, under a RESPONSE root, with RESULT 1 where it sent none.
        /// </summary>
        private XmlElement AsResponse(XmlDocument _doc)
        {
            Echo(_doc);
            XmlElement response = _doc.CreateElement("RESPONSE");
            response.InnerXml = _doc.DocumentElement.InnerXml;
            if (response["RESULT"] == null)
            {
                response.AppendChild(_doc.CreateElement("RESULT")).InnerText = "1";
            }
            return response;
        }

        /// <summary>
        /// The latest earlier request under this SERVICE_NAME in one of the states, whose text at
        /// the path is the key; null when there is none.
        /// </summary>
        private XmlDocument Latest(string _strServiceName, string _strPath, string _strKey, params string[] _arrStates)
        {
            return Answered(_strServiceName).FindLast(delegate (XmlDocument doc)
            {
                return Text(doc, _strPath) == _strKey && System.Array.IndexOf(_arrStates, Text(doc, "SERVICE/SERVICE_STATE")) >= 0;
            });
        }

        /// <summary>
        /// Sets each leaf under _nodeTo to the text of the element of the same name under _nodeFrom.
        /// </summary>
        private static void CopyLeaves(XmlNode _nodeFrom, XmlNode _nodeTo)
        {
            foreach (XmlElement element in _nodeTo.SelectNodes(".//*[not(*)]"))
            {
                XmlNode node = _nodeFrom.SelectSingleNode(".//" + element.Name);
                if (node != null)
                {
                    element.InnerText = node.InnerText;
                }
            }
        }

        private string CombinGame(XmlDocument _doc)
        {
            string strPath = Text(_doc, "SERVICE/SERVICE_PARAS/PROJECT_PATH");
            return File.Exists(strPath) ? File.ReadAllText(strPath) : "<RESPONSE><RESULT>0</RESULT></RESPONSE>";
        }

        private string GlobalScript(XmlDocument _doc)
        {
            XmlElement response = AsResponse(_doc);
            if (Text(_doc, "SERVICE/SERVICE_STATE") == "GET")
            {
                XmlDocument docSet = Latest("GlobalScript", "SERVICE/SERVICE_PARAS/CODEPAGE_NAME",
                    Text(_doc, "SERVICE/SERVICE_PARAS/CODEPAGE_NAME"), "ADD", "UPDATE", "DELETE");
                string strPath = docSet == null ? "" : Text(docSet, "SERVICE/SERVICE_PARAS/SCRIPTFILE_PATH");
                response["RESULT"].InnerText = strPath == "" ? "0" : "1";
                response.AppendChild(_doc.CreateElement("PATH")).InnerText = strPath;
            }
            return response.OuterXml;
        }

        private string ActorScript(XmlDocument _doc)
        {
            Echo(_doc);
            if (Text(_doc, "SERVICE/SERVICE_STATE") == "GET")
            {
                XmlDocument docUpdate = Latest("ActorScriptMenu", "SERVICE/SERVICE_PARAS/ACTORSCRIPTACTION_ID",
                    Text(_doc, "SERVICE/SERVICE_PARAS/ACTORSCRIPTACTION_ID"), "UPDATE");
                if (docUpdate == null)
                {
                    _doc.SelectSingleNode("SERVICE/SERVICE_PARAS/RESULT").InnerText = "0";
                }
                else
                {
                    CopyLeaves(docUpdate.SelectSingleNode("SERVICE/SERVICE_PARAS"), _doc.SelectSingleNode("SERVICE/SERVICE_PARAS"));
                }
            }
            return _doc.OuterXml;
        }

        private string CustomVar(XmlDocument _doc)
        {
            string strState = Text(_doc, "SERVICE/SERVICE_STATE");
            if (strState == "DELETE")
            {
                return AsResponse(_doc).OuterXml;
            }
            if (strState == "ADD")
            {
                // Kept as sent, "null" meaning none, with its name as description.
                _doc.SelectSingleNode("SERVICE/SERVICE_PARAS/CUSTOMVAR_DESC").InnerText = Text(_doc, "SERVICE/SERVICE_PARAS/CUSTOMVAR_NAME");
                _doc.SelectSingleNode("SERVICE/RESULT").InnerText = "1";
                return _doc.OuterXml;
            }
            Echo(_doc);
            if (strState == "GET")
            {
                XmlDocument docAdd = Latest("CustomVarService", "SERVICE/SERVICE_PARAS/CUSTOMVAR_DESC",
                    Text(_doc, "SERVICE/SERVICE_PARAS/CUSTOMVAR_DESC"), "ADD", "DELETE");
                if (docAdd == null || Text(docAdd, "SERVICE/SERVICE_STATE") == "DELETE")
                {
                    _doc.SelectSingleNode("SERVICE/RESULT").InnerText = "0";
                }
                else
                {
                    CopyLeaves(docAdd.SelectSingleNode("SERVICE/SERVICE_PARAS"), _doc.SelectSingleNode("SERVICE/SERVICE_PARAS"));
                }
            }
            return _doc.OuterXml;
        }

        private string LoadTemplate(XmlDocument _doc)
        {
            Echo(_doc);
            XmlDocument docGenerate = Answered("MCGenerateTemplate").FindLast(delegate (XmlDocument doc)
            {
                return Text(doc, "SERVICE/SERVICE_PARAS/TEMP_PARAM/LOCAL_PATH") == Text(_doc, "SERVICE/SERVICE_PARAS/TEMP_PARAM/LOCAL_PATH");
            });
            if (docGenerate == null)
            {
                _doc.SelectSingleNode("SERVICE/RESULT").InnerText = "0";
            }
            else
            {
                CopyLeaves(docGenerate.SelectSingleNode("SERVICE/SERVICE_PARAS"), _doc.SelectSingleNode("SERVICE/SERVICE_PARAS"));
                _doc.SelectSingleNode("SERVICE/SERVICE_PARAS/TEMP_PARAM").InnerXml +=
                    "<ACTOR_LIST/><PATH_LIST/><SCRIPT_LIST/><REGINOS_LIST/>";
            }
            return _doc.OuterXml;
        }
    }
}
