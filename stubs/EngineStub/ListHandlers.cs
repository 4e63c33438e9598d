// Stand-in for the engine's list services (src/MCListService/): each list is made from the
// requests answered before it: actors and their clone indexes from CreateActor, children from the
// parents UpdateActorProps set, animations from AddActorAnimation, paths and their nodes from
// PathActorService, timers from TimerActorService, custom variables from CustomVarService, code
// pages from GlobalScript, fonts and files from the values sent under those names, and activation
// lines from NotifyActivatedEventTo, drawn between the created actors' positions.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml;

namespace EngineStub
{
    public partial class Engine
    {
        partial void RegisterListHandlers()
        {
            m_dicHandlers.Add("GetActorNameList", doc => Reply(doc, "ACTOR_LIST", string.Join("|",
                Answered("CreateActor").Select(docActor => Text(docActor, "//ACTOR_NAME")).Distinct()
                    .Select(strName => string.Join(",", new[] { strName }.Concat(CloneIndexes(strName)))))));
            // An actor with no clones is answered "null", which the service reads as an empty list.
            m_dicHandlers.Add("GetActorCloneList", doc =>
            {
                List<string> lsCloneIndex = CloneIndexes(Text(doc, "//ACTOR_NAME"));
                return Reply(doc, "CLONE_LIST", lsCloneIndex.Count == 0 ? "null" : string.Join(",", lsCloneIndex));
            });
            m_dicHandlers.Add("GetChildActorNameList", doc => Reply(doc, "ACTOR_CHILDNAMELIST", string.Join(",",
                Answered("UpdateActorProps").Where(docChild => Text(docChild, "//PARENT_NAME") == Text(doc, "//ACTOR_NAME")
                    && Text(docChild, "//PARENT_INDEX") == Text(doc, "//ACTOR_CLONEINDEX"))
                    .Select(docChild => Text(docChild, "//ACTOR_NAME")).Distinct())));
            m_dicHandlers.Add("GetAnimationNameList", doc => Reply(doc, "ANIMATION_LIST", "ANIMATION_NAME",
                Answered("AddActorAnimation").Where(docAnima => Text(docAnima, "//ACTOR_NAME") == Text(doc, "//ACTOR_NAME"))
                    .Select(docAnima => Text(docAnima, "//ANIMATION_NAME")).Distinct()));

            m_dicHandlers.Add("GetActorMemVarListService", doc => Reply(doc, "MEMVAR_LIST",
                string.Join(",", CustomVars("Actor variable").Select(docVar => Text(docVar, "//CUSTOMVAR_NAME")))));
            m_dicHandlers.Add("GetGlobalVarListService", doc => Reply(doc, "GLOBALVAR_LIST",
                string.Join(",", CustomVars("Global").Select(docVar => Text(docVar, "//CUSTOMVAR_NAME")))));
            // CUSTOMVAR_DESCTYPE 1 is enumCustomVarDescType.DESC_ONLYNAME, names joined by ',';
            // other types get the details, joined by '|'.
            m_dicHandlers.Add("GetCustomVarListService", doc => Reply(doc, "CUSTOMVAR_NAME", Text(doc, "//CUSTOMVAR_DESCTYPE") == "1"
                ? string.Join(",", CustomVars(null).Select(docVar => Text(docVar, "//CUSTOMVAR_NAME")))
                : string.Join("|", CustomVars(null).Select(CustomVarDetail))));
            m_dicHandlers.Add("GetCustomVarGroupNameListService", doc => Reply(doc, "CUSTOMVARGROUPNAME_LIST", string.Join(",",
                CustomVars(null).Select(docVar => Text(docVar, "//CUSTOMVAR_SAVETOGROUP")).Where(strGroup => strGroup != "null").Distinct())));

            m_dicHandlers.Add("GetPathNameList", doc => Reply(doc, "PATH_LIST", "PATH_NAME", StandingNames("PathActorService", "PATH_NAME")));
            m_dicHandlers.Add("GetPathSubPointList", PathSubPointList);
            m_dicHandlers.Add("GetMulFileList", MulFileList);
            m_dicHandlers.Add("GetFontNameList", FontNameList);
            m_dicHandlers.Add("GetSystemFontNameList", FontNameList);
            m_dicHandlers.Add("GetTimerNameList", doc => Reply(doc, "TIMER_LIST", "TIMER_NAME", StandingNames("TimerActorService", "TIMER_NAME")));
            m_dicHandlers.Add("GetGlobalCodePageNameList", doc => Reply(doc, "GLOBALCODEPAGENAME_LIST",
                string.Join(",", StandingNames("GlobalScript", "CODEPAGE_NAME"))));
            m_dicHandlers.Add("GetActivationEventLinesService", ActivationEventLines);
        }

        /// <summary>
        /// Answers with Echo, then puts the text in place of the element's content.
        /// </summary>
        private string Reply(XmlDocument _doc, string _strElement, string _strText)
        {
            Echo(_doc);
            _doc.SelectSingleNode("//" + _strElement).InnerText = _strText;
            return _doc.OuterXml;
        }

        /// <summary>
        /// Answers with Echo, then puts one child element per item in place of the list's content.
        /// </summary>
        private string Reply(XmlDocument _doc, string _strList, string _strItem, IEnumerable<string> _items)
        {
            Echo(_doc);
            XmlNode nodeList = _doc.SelectSingleNode("//" + _strList);
            nodeList.RemoveAll();
            foreach (string strItem in _items)
            {
                nodeList.AppendChild(_doc.CreateElement(_strItem)).InnerText = strItem;
            }
            return _doc.OuterXml;
        }

        /// <summary>
        /// The clone indexes the CreateActor requests of this actor were answered with, oldest first;
        /// an answer without one adds none.
        /// </summary>
        private List<string> CloneIndexes(string _strActorName)
        {
            return Answered("CreateActor").Where(doc => Text(doc, "//ACTOR_NAME") == _strActorName)
                .Select(doc => Text(doc, "//ACTOR_CLONEINDEX")).Where(strCloneIndex => strCloneIndex.Length > 0).ToList();
        }

        /// <summary>
        /// The requests of this service that still stand, oldest first: each ADD or UPDATE, less
        /// those that a later DELETE or UPDATE names by the same key.
        /// </summary>
        private List<XmlDocument> Standing(string _strServiceName, Func<XmlDocument, string> _key)
        {
            List<XmlDocument> lsStanding = new List<XmlDocument>();
            foreach (XmlDocument doc in Answered(_strServiceName))
            {
                string strState = Text(doc, "//SERVICE_STATE");
                if (strState == "DELETE" || strState == "UPDATE")
                {
                    lsStanding.RemoveAll(docAdded => _key(docAdded) == _key(doc));
                }
                if (strState == "ADD" || strState == "UPDATE")
                {
                    lsStanding.Add(doc);
                }
            }
            return lsStanding;
        }

        /// <summary>
        /// The names (the element's text, also the key) of the standing requests of this service.
        /// </summary>
        private IEnumerable<string> StandingNames(string _strServiceName, string _strElement)
        {
            return Standing(_strServiceName, doc => Text(doc, "//" + _strElement)).Select(doc => Text(doc, "//" + _strElement));
        }

        /// <summary>
        /// The custom variables added and not deleted since, of the given scope (null: any).
        /// </summary>
        private IEnumerable<XmlDocument> CustomVars(string _strScope)
        {
            return Standing("CustomVarService", CustomVarDetail)
                .Where(doc => _strScope == null || Text(doc, "//CUSTOMVAR_SCOPE") == _strScope);
        }

        /// <summary>
        /// A custom variable's detail text "name,type,isarray,size,scope,group", made from what its
        /// ADD sent; a DELETE names the variable by this text in CUSTOMVAR_DESC.
        /// </summary>
        private static string CustomVarDetail(XmlDocument _doc)
        {
            if (Text(_doc, "//SERVICE_STATE") == "DELETE")
            {
                return Text(_doc, "//CUSTOMVAR_DESC");
            }
            return string.Join(",", new[] { "NAME", "TYPE", "ISARRAY", "SIZE", "SCOPE", "SAVETOGROUP" }
                .Select(strField => Text(_doc, "//CUSTOMVAR_" + strField)));
        }

        /// <summary>
        /// The nodes "x,y|x,y" of the standing path of the request's name; none for a path never
        /// added.
        /// </summary>
        private string PathSubPointList(XmlDocument _doc)
        {
            XmlDocument docPath = Standing("PathActorService", doc => Text(doc, "//PATH_NAME"))
                .LastOrDefault(doc => Text(doc, "//PATH_NAME") == Text(_doc, "//PATH_NAME"));
            return Reply(_doc, "SUBPOINT_LIST", docPath == null ? "" : string.Join("|",
                docPath.SelectNodes("//NODE").Cast<XmlNode>().Select(node => Text(node, "X") + "," + Text(node, "Y"))));
        }

        /// <summary>
        /// The file paths sent so far (in elements whose name ends in PATH) that match the request's
        /// expression, where '*' stands for any text and '?' for one character.
        /// </summary>
        private string MulFileList(XmlDocument _doc)
        {
            Regex regexExpress = new Regex("^" + Regex.Escape(Text(_doc, "//FILEPATH_EXPRESS")).Replace(@"\*", ".*").Replace(@"\?", ".") + "$",
                RegexOptions.IgnoreCase);
            return Reply(_doc, "FILEPATH_LIST", string.Join(",", m_lsAnswered
                .SelectMany(doc => doc.SelectNodes("//*[not(*)]").Cast<XmlNode>()).Where(node => node.Name.EndsWith("PATH"))
                .Select(node => node.InnerText.Trim()).Where(strPath => regexExpress.IsMatch(strPath)).Distinct()));
        }

        /// <summary>
        /// Every font name sent so far.
        /// </summary>
        private string FontNameList(XmlDocument _doc)
        {
            return Reply(_doc, "FONT_LIST", "FONT_NAME", m_lsAnswered
                .SelectMany(doc => doc.SelectNodes("//FONT_NAME").Cast<XmlNode>()).Select(node => node.InnerText.Trim())
                .Where(strFont => strFont.Length > 0 && strFont != "null").Distinct());
        }

        /// <summary>
        /// One LINE per NotifyActivatedEventTo ADD, from the event actor's position to the receiving
        /// actor's, each an ITEM "x,y" as the actor was created; a link to an actor never created
        /// draws no line.
        /// </summary>
        private string ActivationEventLines(XmlDocument _doc)
        {
            Echo(_doc);
            XmlNode nodeParas = _doc.SelectSingleNode("SERVICE/SERVICE_PARAS");
            nodeParas.RemoveAll();
            foreach (XmlDocument docLink in Answered("NotifyActivatedEventTo").Where(doc => Text(doc, "//SERVICE_STATE") == "ADD"))
            {
                string strFrom = Position(Text(docLink, "//EVENTACTOR_NAME"), Text(docLink, "//EVENTACTOR_CLONEINDEX"));
                string strTo = Position(Text(docLink, "//RECIVEEVENTACTOR_NAME"), Text(docLink, "//RECIVEEVENTACTOR_CLONEINDEX"));
                if (strFrom != null && strTo != null)
                {
                    XmlNode nodeLine = nodeParas.AppendChild(_doc.CreateElement("LINE"));
                    nodeLine.AppendChild(_doc.CreateElement("ITEM")).InnerText = strFrom;
                    nodeLine.AppendChild(_doc.CreateElement("ITEM")).InnerText = strTo;
                }
            }
            return _doc.OuterXml;
        }

        /// <summary>
        /// "x,y" where the latest CreateActor of this actor and clone index put it, else null.
        /// </summary>
        private string Position(string _strActorName, string _strCloneIndex)
        {
            XmlDocument docActor = Answered("CreateActor").LastOrDefault(doc => Text(doc, "//ACTOR_NAME") == _strActorName
                && Text(doc, "//ACTOR_CLONEINDEX") == _strCloneIndex);
            return docActor == null ? null : Text(docActor, "//LOC_X") + "," + Text(docActor, "//LOC_Y");
        }
    }
}
