// Stand-in for the engine's list services (src/MCListService/): each list is made from the items
// that stand in the store (see Engine.cs): actor instances and their clone indexes, children from
// the parents their property updates set, region actors by the type they were created with,
// animations, paths and their nodes, timers, custom variables, code pages and actor scripts;
// fonts and files from the values sent under those names; activation lines from the
// NotifyActivatedEventTo links that stand, drawn between the actors' positions, which the hit
// line check also reads. The engine's own functions are a small table of this stand-in's own.
// The actor name, actor variable and variable group lists come laid out as their templates lay
// out the element's text.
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
            m_dicHandlers.Add("GetActorNameList", doc => LaidOut(doc, "ACTOR_LIST", string.Join("|",
                Keys("CreateActor").Select(arrKey => arrKey[0]).Distinct().Select(strName => string.Join(",", new[] { strName }.Concat(CloneIndexes(strName)))))));
            // An actor with no clones is answered "null", which the service reads as an empty list.
            m_dicHandlers.Add("GetActorCloneList", doc =>
            {
                List<string> lsCloneIndex = CloneIndexes(Text(doc, "//ACTOR_NAME"));
                return Reply(doc, "CLONE_LIST", lsCloneIndex.Count == 0 ? "null" : string.Join(",", lsCloneIndex));
            });
            m_dicHandlers.Add("GetChildActorNameList", doc => Reply(doc, "ACTOR_CHILDNAMELIST", string.Join(",",
                Keys("CreateActor").Where(arrKey => Recall(Actor(arrKey[0], arrKey[1]), "PARENT_NAME") == Text(doc, "//ACTOR_NAME")
                    && Recall(Actor(arrKey[0], arrKey[1]), "PARENT_INDEX") == Text(doc, "//ACTOR_CLONEINDEX")).Select(arrKey => arrKey[0]).Distinct())));
            m_dicHandlers.Add("GetAnimationNameList", doc => Reply(doc, "ANIMATION_LIST", "ANIMATION_NAME",
                Keys("AddActorAnimation").Where(arrKey => arrKey[0] == Text(doc, "//ACTOR_NAME")).Select(arrKey => arrKey[1])));

            m_dicHandlers.Add("GetActorMemVarListService", doc => LaidOut(doc, "MEMVAR_LIST",
                string.Join(",", CustomVars("Actor variable").Select(docVar => Text(docVar, "//CUSTOMVAR_NAME")))));
            m_dicHandlers.Add("GetGlobalVarListService", doc => Reply(doc, "GLOBALVAR_LIST",
                string.Join(",", CustomVars("Global").Select(docVar => Text(docVar, "//CUSTOMVAR_NAME")))));
            // CUSTOMVAR_DESCTYPE 1 is enumCustomVarDescType.DESC_ONLYNAME, names joined by ',';
            // other types get the details, joined by '|'.
            m_dicHandlers.Add("GetCustomVarListService", doc => Reply(doc, "CUSTOMVAR_NAME", Text(doc, "//CUSTOMVAR_DESCTYPE") == "1"
                ? string.Join(",", CustomVars(null).Select(docVar => Text(docVar, "//CUSTOMVAR_NAME")))
                : string.Join("|", CustomVars(null).Select(CustomVarDetail))));
            m_dicHandlers.Add("GetCustomVarGroupNameListService", doc => LaidOut(doc, "CUSTOMVARGROUPNAME_LIST", string.Join(",",
                CustomVars(null).Select(docVar => Text(docVar, "//CUSTOMVAR_SAVETOGROUP")).Where(strGroup => strGroup != "null").Distinct())));

            m_dicHandlers.Add("GetPathNameList", doc => Reply(doc, "PATH_LIST", "PATH_NAME", Keys("PathActorService").Select(arrKey => arrKey[0])));
            m_dicHandlers.Add("GetPathSubPointList", PathSubPointList);
            m_dicHandlers.Add("GetMulFileList", MulFileList);
            m_dicHandlers.Add("GetFontNameList", FontNameList);
            m_dicHandlers.Add("GetSystemFontNameList", FontNameList);
            m_dicHandlers.Add("GetTimerNameList", doc => Reply(doc, "TIMER_LIST", "TIMER_NAME", Keys("TimerActorService").Select(arrKey => arrKey[0])));
            m_dicHandlers.Add("GetGlobalCodePageNameList", doc => Reply(doc, "GLOBALCODEPAGENAME_LIST",
                string.Join(",", Keys("GlobalScript").Select(arrKey => arrKey[0]))));
            m_dicHandlers.Add("GetActivationEventLinesService", ActivationEventLines);
            m_dicHandlers.Add("CheckHitLineService", HitLine);
            // enumActorType 4 and 5: WIREREGION_ACTOR and FILLEDREGION_ACTOR.
            m_dicHandlers.Add("GetRegionNameList", doc => Reply(doc, "REGION_NAMELIST", string.Join("|", Keys("CreateActor")
                .Where(arrKey => new[] { "4", "5" }.Contains(Text(Actor(arrKey[0], arrKey[1]).First(), "//ACTOR_TYPE"))).Select(arrKey => arrKey[0]).Distinct())));
            m_dicHandlers.Add("GetActorScriptActionDescList", doc => Reply(doc, "ACTORSCRIPTACTION_LIST",
                string.Join("|", ActorScripts().Select(pair => pair.Key + ": " + pair.Value))));
            m_dicHandlers.Add("GetSystemFuncListService", doc => Reply(doc, "SYSTEMFUNC_LIST", string.Join(",", s_dicSystemFuncs.Keys)));
            m_dicHandlers.Add("GetFuncDesc", doc =>
            {
                string strDesc;
                return Reply(doc, "FUNC_DESC", s_dicSystemFuncs.TryGetValue(Text(doc, "//FUNC_NAME"), out strDesc) ? strDesc : "");
            });
            // The custom functions are defined in the scripts, whose language the stand-in does not read.
            m_dicHandlers.Add("GetCustomFuncListService", doc => Reply(doc, "CUSTOMFUNC_LIST", ""));
        }

        /// <summary>
        /// The engine's own functions, with a description each: data that only the engine has, of
        /// which this stand-in holds a small table of its own.
        /// </summary>
        private static readonly Dictionary<string, string> s_dicSystemFuncs = new Dictionary<string, string>
        {
            { "abs", "abs(x): the absolute value of x" },
            { "max", "max(a, b): the greater of a and b" },
            { "min", "min(a, b): the lesser of a and b" },
            { "random", "random(n): a whole number from 0 to n - 1, drawn at random" },
        };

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
        /// Answers like Reply, with the text laid out in the whitespace that the request's
        /// template puts around the element's "null".
        /// </summary>
        private string LaidOut(XmlDocument _doc, string _strElement, string _strText)
        {
            return Reply(_doc, _strElement, _doc.SelectSingleNode("//" + _strElement).InnerText.Replace("null", _strText));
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
        /// The clone indexes of the instances of this actor that stand, in order.
        /// </summary>
        private List<string> CloneIndexes(string _strActorName)
        {
            return Keys("CreateActor").Where(arrKey => arrKey[0] == _strActorName).Select(arrKey => arrKey[1]).OrderBy(int.Parse).ToList();
        }

        /// <summary>
        /// The ADD requests of the custom variables that stand, of the given scope (null: any).
        /// </summary>
        private IEnumerable<XmlDocument> CustomVars(string _strScope)
        {
            return Latest("CustomVarService").Where(doc => _strScope == null || Text(doc, "//CUSTOMVAR_SCOPE") == _strScope);
        }

        /// <summary>
        /// A custom variable's detail text "name,type,isarray,size,scope,group", made from what its
        /// ADD sent.
        /// </summary>
        private static string CustomVarDetail(XmlDocument _doc)
        {
            return string.Join(",", new[] { "NAME", "TYPE", "ISARRAY", "SIZE", "SCOPE", "SAVETOGROUP" }
                .Select(strField => Text(_doc, "//CUSTOMVAR_" + strField)));
        }

        /// <summary>
        /// The nodes "x,y|x,y" of the standing path of the request's name; none for a path that
        /// does not stand.
        /// </summary>
        private string PathSubPointList(XmlDocument _doc)
        {
            List<XmlDocument> lsPath = Stored("PathActorService|" + Text(_doc, "//PATH_NAME"));
            return Reply(_doc, "SUBPOINT_LIST", lsPath == null ? "" : string.Join("|",
                lsPath.Last().SelectNodes("//NODE").Cast<XmlNode>().Select(node => Text(node, "X") + "," + Text(node, "Y"))));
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
        /// The activation lines: one per link that stands between two actor instances that stand,
        /// from the event actor's position to the receiving actor's, each "x,y".
        /// </summary>
        private List<string[]> Lines()
        {
            return Links().Select(doc => new[] { Position(Text(doc, "//EVENTACTOR_NAME"), Text(doc, "//EVENTACTOR_CLONEINDEX")),
                Position(Text(doc, "//RECIVEEVENTACTOR_NAME"), Text(doc, "//RECIVEEVENTACTOR_CLONEINDEX")) })
                .Where(arrLine => arrLine[0] != null && arrLine[1] != null).ToList();
        }

        /// <summary>
        /// "x,y" where the actor instance stands, or null when it does not.
        /// </summary>
        private string Position(string _strActorName, string _strCloneIndex)
        {
            List<XmlDocument> lsActor = Stored(ActorKey(_strActorName, _strCloneIndex));
            return lsActor == null ? null : (Recall(lsActor, "LOCAL_X") ?? "0") + "," + (Recall(lsActor, "LOCAL_Y") ?? "0");
        }

        /// <summary>
        /// One LINE per activation line, each point an ITEM.
        /// </summary>
        private string ActivationEventLines(XmlDocument _doc)
        {
            Echo(_doc);
            XmlNode nodeParas = _doc.SelectSingleNode("SERVICE/SERVICE_PARAS");
            nodeParas.RemoveAll();
            foreach (string[] arrLine in Lines())
            {
                XmlNode nodeLine = nodeParas.AppendChild(_doc.CreateElement("LINE"));
                nodeLine.AppendChild(_doc.CreateElement("ITEM")).InnerText = arrLine[0];
                nodeLine.AppendChild(_doc.CreateElement("ITEM")).InnerText = arrLine[1];
            }
            return _doc.OuterXml;
        }

        /// <summary>
        /// RESULT 1 when the point lies within 3 pixels of an activation line, else 0.
        /// </summary>
        private string HitLine(XmlDocument _doc)
        {
            double dX = double.Parse(Text(_doc, "//HIT_X")), dY = double.Parse(Text(_doc, "//HIT_Y"));
            bool bHit = Lines().Any(arrLine =>
            {
                double[] arrXY = arrLine.SelectMany(strPoint => strPoint.Split(',')).Select(double.Parse).ToArray();
                double dDX = arrXY[2] - arrXY[0], dDY = arrXY[3] - arrXY[1];
                double dLength = dDX * dDX + dDY * dDY;
                // The nearest point of the segment, as a fraction of the way from its start.
                double dT = dLength == 0 ? 0 : Math.Max(0, Math.Min(1, ((dX - arrXY[0]) * dDX + (dY - arrXY[1]) * dDY) / dLength));
                return Math.Sqrt(Math.Pow(dX - arrXY[0] - dT * dDX, 2) + Math.Pow(dY - arrXY[1] - dT * dDY, 2)) <= 3;
            });
            Echo(_doc);
            _doc.SelectSingleNode("SERVICE/RESULT").InnerText = bHit ? "1" : "0";
            return _doc.OuterXml;
        }
    }
}
