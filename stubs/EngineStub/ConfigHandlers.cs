// Stand-in for the engine's config menu services (src/MiveNorConfigService/). Requests whose reply
// is read under a RESPONSE root get the echoed request under that root. Open project answers with
// the path of the project file it was asked to open, and combine game with the game file it was
// asked to combine. Global script pages (by code page name), actor scripts (by action id), custom
// variables (by name) and templates (by path) are items of the store (see Engine.cs): a get
// answers from the item's own requests, and with RESULT 0 when it does not stand. The checks
// refuse (RESULT 0, INFO says why) what those items make wrong, and a script file that does not
// exist.
using System.Collections.Generic;
using System.Linq;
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
            Item("GlobalScript", new[] { "//CODEPAGE_NAME" }, "GlobalScript");
            Item("ActorScriptMenu", new[] { "//ACTORSCRIPTACTION_ID" }, "ActorScriptMenu");
            m_dicHandlers.Add("OpenProject", delegate (XmlDocument doc) { return Text(doc, "SERVICE/SERVICE_PARAS/PROJECT_PATH"); });
            m_dicHandlers.Add("CombinGame", CombinGame);
            m_dicHandlers.Add("GlobalScript", GlobalScript);
            m_dicHandlers.Add("CustomVarService", CustomVar);
            m_dicHandlers.Add("MCLoadTemplate", LoadTemplate);
            m_dicHandlers.Add("CheckActorScript", CheckActorScript);
            m_dicHandlers.Add("MCGlobalCheckService", GlobalCheck);
        }

        /// <summary>
        /// The script file of each actor script that stands, by action id: the script editor
        /// actions of the events that stand, and the files that ActorScriptMenu updates set.
        /// </summary>
        private Dictionary<string, string> ActorScripts()
        {
            Dictionary<string, string> dicScripts = new Dictionary<string, string>();
            foreach (XmlDocument doc in m_dicItems.Values.Select(lsItem => lsItem.Last())
                .Where(doc => Text(doc, "SERVICE/SERVICE_EVENT/EVENT_PARAS/ACTION_NAME") == "ScriptEditorAction"))
            {
                dicScripts[Text(doc, "SERVICE/SERVICE_EVENT/EVENT_PARAS/ACTION_ID")] = Text(doc, "SERVICE/SERVICE_EVENT/EVENT_ACTION//SCRIPTFILE_PATH");
            }
            foreach (XmlDocument doc in Latest("ActorScriptMenu"))
            {
                dicScripts[Text(doc, "//ACTORSCRIPTACTION_ID")] = Text(doc, "//SCRIPTFILE_PATH");
            }
            return dicScripts;
        }

        /// <summary>
        /// Refuses a script file that does not exist or is empty.
        /// </summary>
        private string CheckActorScript(XmlDocument _doc)
        {
            string strPath = Text(_doc, "//SCRIPTFILE_PATH");
            Echo(_doc);
            if (!File.Exists(strPath) || File.ReadAllText(strPath).Trim() == "")
            {
                Refuse(_doc, "SERVICE/SERVICE_PARAS/", "script file " + strPath + " does not exist or is empty");
            }
            return _doc.OuterXml;
        }

        /// <summary>
        /// Refuses when the script file of a global code page or of an actor script that stands
        /// does not exist; INFO names it.
        /// </summary>
        private string GlobalCheck(XmlDocument _doc)
        {
            string strMissing = Latest("GlobalScript").Select(doc => Text(doc, "//SCRIPTFILE_PATH")).Concat(ActorScripts().Values)
                .FirstOrDefault(strPath => !File.Exists(strPath));
            Echo(_doc);
            if (strMissing != null)
            {
                Refuse(_doc, "SERVICE/", strMissing);
            }
            return _doc.OuterXml;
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

        private string CombinGame(XmlDocument _doc)
        {
            string strPath = Text(_doc, "SERVICE/SERVICE_PARAS/PROJECT_PATH");
            return File.Exists(strPath) ? File.ReadAllText(strPath) : "<RESPONSE><RESULT>0</RESULT></RESPONSE>";
        }

        /// <summary>
        /// A GET answers the page's file in PATH. CHECKSCRIPT_ADD refuses a page that stands,
        /// CHECKSCRIPT_UPDATE and CHECKSCRIPT_DELETE one that does not, and CHECKSCRIPT_ADD and
        /// CHECKSCRIPT_UPDATE a script file that does not exist: RESULT 0, and INFO says why.
        /// </summary>
        private string GlobalScript(XmlDocument _doc)
        {
            string strState = Text(_doc, "SERVICE/SERVICE_STATE");
            string strPage = Text(_doc, "SERVICE/SERVICE_PARAS/CODEPAGE_NAME");
            string strFile = Text(_doc, "SERVICE/SERVICE_PARAS/SCRIPTFILE_PATH");
            bool bStands = Stored("GlobalScript|" + strPage) != null;
            XmlElement response = AsResponse(_doc);
            if (strState == "GET")
            {
                response["RESULT"].InnerText = bStands ? "1" : "0";
                response.AppendChild(_doc.CreateElement("PATH")).InnerText = bStands ? Text(_doc, "SERVICE/SERVICE_PARAS/SCRIPTFILE_PATH") : "";
            }
            string strWhy = strState == "CHECKSCRIPT_ADD" && bStands ? "code page " + strPage + " already stands"
                : (strState == "CHECKSCRIPT_UPDATE" || strState == "CHECKSCRIPT_DELETE") && !bStands ? "code page " + strPage + " does not stand"
                : (strState == "CHECKSCRIPT_ADD" || strState == "CHECKSCRIPT_UPDATE") && !File.Exists(strFile) ? "script file " + strFile + " does not exist"
                : null;
            if (strWhy != null)
            {
                response["RESULT"].InnerText = "0";
                response.AppendChild(_doc.CreateElement("INFO")).InnerText = strWhy;
            }
            return response.OuterXml;
        }

        /// <summary>
        /// A custom variable is an item by its name: an ADD names it in CUSTOMVAR_NAME, and takes
        /// the name as its description; the other requests name it by a description, the name or
        /// the detail text that starts with it.
        /// </summary>
        private string CustomVar(XmlDocument _doc)
        {
            string strState = Text(_doc, "SERVICE/SERVICE_STATE");
            string strName = strState == "ADD" ? Text(_doc, "SERVICE/SERVICE_PARAS/CUSTOMVAR_NAME")
                : Text(_doc, "SERVICE/SERVICE_PARAS/CUSTOMVAR_DESC").Split(',')[0];
            List<XmlDocument> lsVar = Stored("CustomVarService|" + strName);
            switch (strState)
            {
                case "ADD":
                    _doc.SelectSingleNode("SERVICE/SERVICE_PARAS/CUSTOMVAR_DESC").InnerText = strName;
                    m_dicItems["CustomVarService|" + strName] = new List<XmlDocument> { _doc };
                    break;
                case "DELETE":
                    m_dicItems.Remove("CustomVarService|" + strName);
                    return AsResponse(_doc).OuterXml;
                case "GET":
                    return Get(_doc, new string[0], lsVar);
            }
            Echo(_doc);
            if (strState.StartsWith("CHECK") && lsVar == null)
            {
                Refuse(_doc, "SERVICE/", "variable " + strName + " does not stand");
            }
            return _doc.OuterXml;
        }

        private string LoadTemplate(XmlDocument _doc)
        {
            Echo(_doc);
            if (Text(_doc, "SERVICE/RESULT") == "1")
            {
                // The template's lists are empty: the generate sends none.
                _doc.SelectSingleNode("SERVICE/SERVICE_PARAS/TEMP_PARAM").InnerXml += "<ACTOR_LIST/><PATH_LIST/><SCRIPT_LIST/><REGINOS_LIST/>";
            }
            return _doc.OuterXml;
        }
    }
}
