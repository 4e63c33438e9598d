using System;
using System.Globalization;
using System.IO;
using System.Linq;
using MiveNor.MCEventService;
using SyleTec.MiveNor.MCEventService.MCAction;
using SyleTec.MiveNor.MiveNorConfigService;
using SyleTec.MiveNor.MiveNorConfigService.Response;
using SyleTec.MiveNor.ServiceList;
using Xunit;

namespace MiveNor.Tests
{
    [Collection("Engine")]
    public class ConfigTests
    {
        private readonly EngineFixture m_fixture;

        public ConfigTests(EngineFixture _fixture)
        {
            m_fixture = _fixture;
        }

        /// <summary>
        /// Fetches the menu registered under this key and casts it. Asking for a type that does not
        /// match the key's menu throws InvalidCastException here, rather than inside the test's
        /// assertions.
        /// </summary>
        private static T Menu<T>(MENUS _menu) where T : BaseRequest
        {
            return (T)MenuFactory.GetInstance().GetMenu(_menu);
        }

        /// <summary>
        /// Writes a file of its own into the temp folder and returns its path.
        /// </summary>
        private static string TempFile(string _strText)
        {
            // A GUID in the N format (32 hex digits, no hyphens) keeps every call's path distinct,
            // so tests sharing the temp folder and the engine never read each other's files.
            string strPath = Path.Combine(Path.GetTempPath(), "issue6_" + Guid.NewGuid().ToString("N"));
            File.WriteAllText(strPath, _strText);
            return strPath;
        }

        /// <summary>
        /// Turns space-separated element names into sibling XML leaves that all hold the same text;
        /// for example Leaves("A B", "1") gives "&lt;A&gt;1&lt;/A&gt;&lt;B&gt;1&lt;/B&gt;". Names
        /// must be separated by single spaces, since two spaces in a row would yield an element
        /// with an empty name. The value is inserted as it stands, without escaping.
        /// </summary>
        private static string Leaves(string _strNames, string _strValue)
        {
            return string.Concat(_strNames.Split(' ').Select(n => "<" + n + ">" + _strValue + "</" + n + ">"));
        }

        /// <summary>
        /// A small project as the engine keeps it: one actor with a clone, a path, a script and a region.
        /// </summary>
        private static string ProjectFile(string _strGameName)
        {
            // Every actor leaf holds 1, which makes ACTOR_TYPE 1. Tests that need another type or
            // value rewrite the finished text with string.Replace on the exact "<TAG>value<"
            // fragment.
            string strActor = Leaves("ACTOR_TYPE ACTOR_X ACTOR_Y ACTOR_W ACTOR_H ORIGINAL_FRAME_SIZEX ORIGINAL_FRAME_SIZEY ORIGINAL_HOT_SPOTX "
                + "ORIGINAL_HOT_SPOTY DELTA_HOTTO_ORIGINX DELTA_HOTTO_ORIGINY TRANSPARENCY ZDEPTH SCALE_X SCALE_Y ANGLE FILLTYPE IS_LOCK", "1");
            // WIDTH is written apart from the zero-filled GAME_SET leaves so it reads 640, and the
            // game name goes in unescaped. The two ACTOR entries share the name hero with indexes
            // 0 and 1, which the open test expects to come back as one actor whose clone list
            // holds index 1. Every region leaf holds 2, so the region name read back is "2".
            return TempFile("<RESPONSE><GAME_SET><GAME_NAME>" + _strGameName + "</GAME_NAME><WIDTH>640</WIDTH>"
                + Leaves("GAMEICON_FULLPATH BGIMG COLOR_R COLOR_G COLOR_B COLOR_A GAME_FPS GAME_MODE OVERVISION_RANGE MOUSE_SHOW "
                    + "LOSTFOUCE_SUPENDGAME EXITGAME_ESCKEY DYN_HELP HEIGHT FREQUENCY TRACK MAXPLAY_NUM AUTO_CONNECT NET_PROTOCOL "
                    + "SERVER_ADDRESS SERVER_PORT ENABLEBOX2D FLOORY GRAVITYX GRAVITYY", "0")
                + "</GAME_SET><EDITOR_SET>" + Leaves("GRID_SHOW GRID_SNAP ENABLETOOLTIPS PERSISTENTUNDO MAINCOLORR MAINCOLORG MAINCOLORB "
                    + "RESOLUTIONCOLORR RESOLUTIONCOLORG RESOLUTIONCOLORB GRIDX GRIDY MAXUNDOLEVELS", "1")
                + "</EDITOR_SET><ACTOR_LIST><ACTOR><ACTOR_NAME>hero</ACTOR_NAME><ACTOR_INDEX>0</ACTOR_INDEX>" + strActor
                + "</ACTOR><ACTOR><ACTOR_NAME>hero</ACTOR_NAME><ACTOR_INDEX>1</ACTOR_INDEX>" + strActor + "</ACTOR></ACTOR_LIST>"
                + "<PATH_LIST><PATH>walk</PATH></PATH_LIST><SCRIPT_LIST><SCRIPT>main.c</SCRIPT></SCRIPT_LIST><REGINOS_LIST><REGION>"
                + Leaves("REGION_NAME REGION_INDEX REGION_X REGION_Y REGION_W REGION_H", "2")
                + "</REGION></REGINOS_LIST><RESULT>1</RESULT></RESPONSE>");
        }

        [Fact]
        public void ProjectMenusGetTheEnginesResult()
        {
            NewProjectMenu newProject = Menu<NewProjectMenu>(MENUS.NEWPROJECT);
            newProject.SetAttribute();
            newProject.execute();
            // Saves right after NEWPROJECT. This first result is checked on its own because the
            // next save replaces save.response.
            SaveProjectMenu save = Menu<SaveProjectMenu>(MENUS.SAVEPROJECT);
            save.SetAttribute("/tmp/issue6_saved.mcp");
            save.execute();
            Assert.True(save.response.result);
            // A path with a space and an ampersand, which the request has to carry intact; its
            // result is the one checked at the end.
            save.SetAttribute("/tmp/issue21_Tom & Jerry.mcp");
            save.execute();
            ExportGameMenu export = Menu<ExportGameMenu>(MENUS.EXPORTGAME);
            // The export type is sent as the enum member's name, ANDROID, as produced by ToString.
            export.SetAttribute("/tmp/issue6_saved.mcp", ExportGameMenu.EXPORTTYPE.ANDROID.ToString());
            export.execute();
            ExitEditorMenu exit = Menu<ExitEditorMenu>(MENUS.EXITEDITOR);
            exit.SetAttribute();
            exit.execute();
            Assert.True(newProject.response.result && save.response.result && export.response.result && exit.response.result);
        }

        [Fact]
        public void OpenProjectReadsTheProjectFileAndFillsTheGameConfig()
        {
            OpenProjectMenu open = Menu<OpenProjectMenu>(MENUS.OPENPROJECT);
            open.SetAttribute(ProjectFile("issue6_opened"));
            open.execute();
            Assert.True(open.response.result);
            // Both ACTOR entries are named hero, so the reply folds them into a single actor and
            // the entry with index 1 is its only clone.
            Assert.Equal(1, open.response.actor_list.Single().cloneList.Single().actorIndex);
            Assert.Equal(new[] { "walk", "main.c", "2" }, new[] { open.response.path_list.Single(), open.response.script_list.Single(),
                open.response.reginos_list.Single().regionName });
            // The game config is read without executing it: opening the project is expected to
            // have filled it from GAME_SET.
            GameConfigMenu config = Menu<GameConfigMenu>(MENUS.GAMECONFIG);
            Assert.Equal("issue6_opened", config.game_name);
            Assert.Equal(640, config.width);
            // Moves a fresh project to a name holding a space and an ampersand, with a GUID suffix
            // to keep it unique. Reopening with the same menu must replace the game name with the
            // new file's.
            string strMarked = Path.Combine(Path.GetTempPath(), "issue21_Tom & Jerry_" + Guid.NewGuid().ToString("N"));
            File.Move(ProjectFile("issue21_marked"), strMarked);
            open.SetAttribute(strMarked);
            open.execute();
            Assert.Equal("issue21_marked", config.game_name);
            CultureInfo culture = CultureInfo.CurrentCulture;
            // Under de-DE the decimal separator is a comma, so reading "9.5" with the current
            // culture would not give 9.5. The assertion below therefore checks that GRAVITYX is
            // parsed independently of culture.
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                open.SetAttribute(TempFile(File.ReadAllText(ProjectFile("issue21_gravity")).Replace("<GRAVITYX>0<", "<GRAVITYX>9.5<")));
                open.execute();
            }
            finally
            {
                // Restored in finally so a failed open cannot leave the German culture on this
                // thread for later tests.
                CultureInfo.CurrentCulture = culture;
            }
            Assert.Equal(9.5f, config.Gravity_x);
        }

        [Fact]
        public void OpenProjectOfAMissingFileLeavesTheGameConfig()
        {
            GameConfigMenu config = Menu<GameConfigMenu>(MENUS.GAMECONFIG);
            // Marks the config so the assertion after the failed open can tell whether anything
            // overwrote it.
            config.game_name = "issue6_kept";
            OpenProjectMenu open = Menu<OpenProjectMenu>(MENUS.OPENPROJECT);
            open.SetAttribute("/tmp/issue6_no_such_project.mcp");
            // The missing file's FileNotFoundException is expected to surface from execute, and
            // the game config must keep the marked name afterwards.
            Assert.Throws<FileNotFoundException>(() => open.execute());
            Assert.Equal("issue6_kept", config.game_name);
        }

        [Fact]
        public void CombinGameParsesTheCombinedGame()
        {
            CombinMenu combin = Menu<CombinMenu>(MENUS.COMBINGAME);
            combin.SetAttribute(ProjectFile("issue6_combined"));
            combin.execute();
            Assert.True(combin.response.result);
            // Combining reads the same project format as opening, so the reply must carry the game
            // name from GAME_SET.
            Assert.Equal("issue6_combined", combin.response.game_name);
        }

        [Fact]
        public void GameConfigSendsTheProperties()
        {
            GameConfigMenu config = Menu<GameConfigMenu>(MENUS.GAMECONFIG);
            config.game_name = "issue6_config";
            config.width = 800;
            config.Enable_box2d = true;
            // Sends the changed properties, including the physics flag; only the engine's result
            // is checked.
            config.execute();
            Assert.True(config.response.result);
        }

        [Fact]
        public void GlobalScriptsAreAddedUpdatedGotAndDeleted()
        {
            GlobalScriptMenu menu = Menu<GlobalScriptMenu>(MENUS.GLOBALSCRIPT);
            // The page name is unique because the shared engine keeps the pages left by earlier
            // tests.
            string strPage = "issue6_page_" + Guid.NewGuid().ToString("N");
            string strFile = TempFile("int a;");
            // Before the page exists, an ADD check passes with 1 and an UPDATE check fails with 0.
            Assert.Equal(1, menu.CheckScript(strPage, strFile, enumCheckScript.CHECKSCRIPT_ADD).IRet);
            Assert.Equal(0, menu.CheckScript(strPage, strFile, enumCheckScript.CHECKSCRIPT_UPDATE).IRet);
            Assert.True(menu.Add(strPage, strFile).result);
            // Once the page is added, a second ADD of the same page is refused with 0, and StrRet
            // names the page.
            CheckScriptResponse refused = menu.CheckScript(strPage, strFile, enumCheckScript.CHECKSCRIPT_ADD);
            Assert.Equal(0, refused.IRet);
            Assert.Contains(strPage, refused.StrRet);
            // An UPDATE check also needs the script file to exist: a path that was never written
            // gives 0.
            Assert.Equal(0, menu.CheckScript(strPage, strFile + "_missing", enumCheckScript.CHECKSCRIPT_UPDATE).IRet);
            Assert.Equal(1, menu.CheckScript(strPage, strFile, enumCheckScript.CHECKSCRIPT_UPDATE).IRet);
            // Get returns the file's text, not its path.
            Assert.Equal("int a;", menu.Get(strPage).globalscript);
            // Update points the page at a new file; Get then returns the new text, int b;.
            UpdateGSResponse update = menu.Update(strPage, TempFile("int b;"));
            Assert.Equal(new object[] { true, "UpdateGSResponse" }, new object[] { update.result, update.service_name });
            Assert.Equal("int b;", menu.Get(strPage).globalscript);
            // DELETE checks pass only while the page exists: 1 here, and 0 after Delete, when Get
            // also reports no result.
            Assert.Equal(1, menu.CheckScript(strPage, "", enumCheckScript.CHECKSCRIPT_DELETE).IRet);
            Assert.True(menu.Delete(strPage).result);
            Assert.False(menu.Get(strPage).result);
            Assert.Equal(0, menu.CheckScript(strPage, "", enumCheckScript.CHECKSCRIPT_DELETE).IRet);
        }

        [Fact]
        public void ActorScriptsAreCheckedUpdatedGotAndExported()
        {
            ActorScriptMenu menu = Menu<ActorScriptMenu>(MENUS.ACTORSCRIPT);
            string strFile = TempFile("void f();");
            MCScriptEditorAction action = (MCScriptEditorAction)MCEventActionManager.getInstance().getMCEventAction(enumEventAction.SCRIPT_EDITOR);
            // The menu's check must agree with the script editor action's own check of the same
            // file, whatever that value is.
            Assert.Equal(action.CheckScript(strFile), menu.CheckScript(strFile, enumCheckScript.CHECKSCRIPT_UPDATE).IRet);
            // Random ids from 100000 to 199999 (Next excludes its upper bound) keep clear of the
            // fixed ids other tests use. The never-updated test draws from 200000 to 299999, so
            // the two ranges never meet.
            int iId = new Random().Next(100000, 200000);
            // Update and Get both answer with the path stored for the id, not the file's text.
            Assert.Equal(strFile, menu.Update(iId, strFile).filepath);
            Assert.Equal(strFile, menu.Get(iId).filepath);
            // ExportScriptMenu is constructed directly instead of through the factory.
            ExportScriptMenu export = new ExportScriptMenu();
            export.SetAttribute(strFile);
            export.execute();
            Assert.True(export.response.result);
        }

        [Fact]
        public void ActorScriptNeverUpdatedGivesNoPath()
        {
            // An id no test has updated gives iResult 0 and an empty path rather than an error.
            GetASResponse get = Menu<ActorScriptMenu>(MENUS.ACTORSCRIPT).Get(new Random().Next(200000, 300000));
            Assert.Equal(0, get.iResult);
            Assert.Equal("", get.filepath);
        }

        [Fact]
        public void CustomVarsAreCheckedAddedUpdatedGotAndDeleted()
        {
            MCCustomVarService service = Menu<MCCustomVarService>(MENUS.CUSTOMVARSERVICE);
            // GUID-suffixed so the name is new to the shared engine; both checks below depend on
            // it being absent.
            string strName = "issue6_var_" + Guid.NewGuid().ToString("N");
            // Both checks give 0 while the variable does not exist, and 1 once Add has created it.
            Assert.Equal(0, service.CheckDeleteService(strName).IResult);
            Assert.Equal(0, service.CheckUpdateService(strName, strName, "int", false, 1, "GLOBAL", "").IResult);
            Assert.Equal(1, service.Add(strName, "int", false, 1, "GLOBAL", "").IResult);
            Assert.Equal(1, service.CheckDeleteService(strName).IResult);
            Assert.Equal(1, service.CheckUpdateService(strName, strName, "int", false, 1, "GLOBAL", "").IResult);
            // Renames the variable to the _b name while changing its type, array flag, size and
            // group. Get and Delete therefore use the new name.
            service.Update(strName, strName + "_b", "float", true, 4, "GLOBAL", "group");
            GetCustomVarResponse get = service.Get(strName + "_b");
            Assert.Equal(new object[] { "float", true, 4, "group" }, new object[] { get.StrCustomVarType, get.BIsArray, get.ISize, get.StrGroupName });
            Assert.Equal(1, service.Delete(strName + "_b").IResult);
        }

        [Fact]
        public void EditorServicesGetTheEnginesResult()
        {
            // Each service is executed once and only the engine's reply is checked; MCUpdateCheck
            // answers with a bool rather than a response object.
            Assert.Equal(1, Menu<MCTestGameService>(MENUS.TESTGAME).execute().IResult);
            Assert.True(Menu<MCUpdateCheck>(MENUS.MCUPDATECHECK).execute());
            Assert.Equal(1, Menu<MCUndoService>(MENUS.MCUNDO).execute().IResult);
            Assert.Equal(1, Menu<MCRedoService>(MENUS.MCREDO).execute().IResult);
            Assert.Equal(1, Menu<MCGetMCDCRC>(MENUS.MCGETMCDCRC).execute().IResult);
        }

        [Fact]
        public void GlobalCheckRefusesAScriptFileThatDoesNotExist()
        {
            EngineFixture.WithOwnEngine(() =>
            {
                MCGlobalCheckService check = Menu<MCGlobalCheckService>(MENUS.MCGLOBALCHECK);
                Menu<GlobalScriptMenu>(MENUS.GLOBALSCRIPT).Add("issue11_page", TempFile("int a;"));
                // With only a page whose file exists, the check passes.
                Assert.Equal(1, check.execute().IResult);
                // Actor script 7 points at a path that was never created, so the next check fails
                // with 0 and names that path in StrResult.
                Menu<ActorScriptMenu>(MENUS.ACTORSCRIPT).Update(7, "/tmp/issue11_missing.script");
                MCGlobalCheckResponse refused = check.execute();
                Assert.Equal(new object[] { 0, "/tmp/issue11_missing.script" }, new object[] { refused.IResult, refused.StrResult });
            });
        }

        [Fact]
        public void GeneratedTemplateLoadsFromItsPath()
        {
            // A unique .mct path, so the load reads the template this run generated.
            string strPath = "/tmp/issue6_" + Guid.NewGuid().ToString("N") + ".mct";
            MCGenerateTempService generate = Menu<MCGenerateTempService>(MENUS.MCGENERATETEMP);
            generate.execute(TEMPTYPE.WINDOW, "issue6_temp", "intro", "me", "2026-12-13", "77", true, "url", strPath);
            Assert.True(generate.response.result);
            MCLoadTempService load = Menu<MCLoadTempService>(MENUS.MCLOADTEMP);
            load.execute(strPath);
            MCLoadTempResponse loaded = (MCLoadTempResponse)load.response;
            // TYPENAME is expected to be the enum member's name, WINDOW, alongside the values
            // passed to generate.
            Assert.Equal(new object[] { TEMPTYPE.WINDOW, "WINDOW", "issue6_temp", "me", "77", true }, new object[] { loaded.CODE,
                loaded.TYPENAME, loaded.NAME, loaded.AUTHOR, loaded.CRC, loaded.SHARE });
        }

        [Fact]
        public void MenuFactoryRefusesAMenuItHasNoCaseFor()
        {
            // -1 is cast to MENUS to reach the factory's fallback. Assert.Throws wants exactly
            // Exception, not a subclass, and the message is compared character for character.
            Exception e = Assert.Throws<Exception>(() => MenuFactory.GetInstance().GetMenu((MENUS)(-1)));
            Assert.Equal("没有这个类型，客户端实例创建失败！", e.Message);
        }

        [Fact]
        public void GlobalScriptSetAttributeBuildsTheRequestOfTheMenusState()
        {
            GlobalScriptMenu menu = Menu<GlobalScriptMenu>(MENUS.GLOBALSCRIPT);
            string strPage = "issue12_named_" + Guid.NewGuid().ToString("N");
            menu.Add(strPage, TempFile("int e;"));
            // Add leaves the menu holding this page's request. SetAttribute with the same page
            // must build an identical request, compared through ToString.
            string strAdded = menu.ToString();
            menu.SetAttribute(strPage);
            Assert.Equal(strAdded, menu.ToString());
        }

        [Fact]
        public void OpenProjectReadsAnMCControlActor()
        {
            OpenProjectMenu open = Menu<OpenProjectMenu>(MENUS.OPENPROJECT);
            // Replace rewrites the ACTOR_TYPE of both hero entries, so the single folded actor
            // reads type 6, which the test expects as MCCONTROL.
            open.SetAttribute(TempFile(File.ReadAllText(ProjectFile("issue12_control")).Replace("<ACTOR_TYPE>1<", "<ACTOR_TYPE>6<")));
            open.execute();
            Assert.Equal(enumActorType.MCCONTROL, open.response.actor_list.Single().actorType);
        }

        [Fact]
        public void SecondCombinGameListsOnlyItsOwnGame()
        {
            CombinMenu combin = Menu<CombinMenu>(MENUS.COMBINGAME);
            combin.SetAttribute(ProjectFile("issue12_first"));
            combin.execute();
            combin.SetAttribute(ProjectFile("issue12_second"));
            combin.execute();
            // The same menu combines a second project, and each list must hold one entry, so
            // nothing from the first combine is carried into the second reply.
            Assert.Equal(new[] { 1, 1, 1, 1 }, new[] { combin.response.actor_list.Count, combin.response.path_list.Count,
                combin.response.script_list.Count, combin.response.reginos_list.Count });
        }
    }
}
