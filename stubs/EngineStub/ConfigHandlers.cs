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
        /// The latest earlier request under this SERVICE_NAME in one of the states ("" for none
        /// sent), whose text at the path is the key; null when there is none.
        /// </summary>
        private XmlDocument Latest(string _strServiceName, string _strPath, string _strKey, params string[] _arrStates)
        {
            return Answered(_strServiceName).FindLast(delegate (XmlDocument doc)
            {
                return Text(doc, _strPath) == _strKey && System.Array.IndexOf(_arrStates, Text(doc, "SERVICE/SERVICE_STATE")) >= 0;
            });
        }

        /// <summary>
        /// Answers a get in place: each leaf under its SERVICE_PARAS from the element of the same
        /// name under the earlier request's, and the RESULT at the path 1; with no earlier request,
        /// the get as sent with that RESULT 0.
        /// </summary>
        private static string AnswerFrom(XmlDocument _doc, XmlDocument _docEarlier, string _strResultPath)
        {
            if (_docEarlier == null)
            {
                _doc.SelectSingleNode(_strResultPath).InnerText = "0";
                return _doc.OuterXml;
            }
            foreach (XmlElement element in _doc.SelectNodes("SERVICE/SERVICE_PARAS//*[not(*)]"))
            {
                XmlNode node = _docEarlier.SelectSingleNode("SERVICE/SERVICE_PARAS//" + element.Name);
                if (node != null)
                {
                    element.InnerText = node.InnerText;
                }
            }
            _doc.SelectSingleNode(_strResultPath).InnerText = "1";
            return _doc.OuterXml;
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
            if (Text(_doc, "SERVICE/SERVICE_STATE") == "GET")
            {
                return AnswerFrom(_doc, Latest("ActorScriptMenu", "SERVICE/SERVICE_PARAS/ACTORSCRIPTACTION_ID",
                    Text(_doc, "SERVICE/SERVICE_PARAS/ACTORSCRIPTACTION_ID"), "UPDATE"), "SERVICE/SERVICE_PARAS/RESULT");
            }
            return Echo(_doc);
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
            if (strState == "GET")
            {
                XmlDocument docAdd = Latest("CustomVarService", "SERVICE/SERVICE_PARAS/CUSTOMVAR_DESC",
                    Text(_doc, "SERVICE/SERVICE_PARAS/CUSTOMVAR_DESC"), "ADD", "DELETE");
                return AnswerFrom(_doc, docAdd != null && Text(docAdd, "SERVICE/SERVICE_STATE") == "ADD" ? docAdd : null, "SERVICE/RESULT");
            }
            return Echo(_doc);
        }

        private string LoadTemplate(XmlDocument _doc)
        {
            XmlDocument docGenerate = Latest("MCGenerateTemplate", "SERVICE/SERVICE_PARAS/TEMP_PARAM/LOCAL_PATH",
                Text(_doc, "SERVICE/SERVICE_PARAS/TEMP_PARAM/LOCAL_PATH"), "");
            if (docGenerate != null)
            {
                // The template's lists are empty: the generate sends none.
                _doc.SelectSingleNode("SERVICE/SERVICE_PARAS/TEMP_PARAM").InnerXml += "<ACTOR_LIST/><PATH_LIST/><SCRIPT_LIST/><REGINOS_LIST/>";
            }
            return AnswerFrom(_doc, docGenerate, "SERVICE/RESULT");
        }
    }
}
