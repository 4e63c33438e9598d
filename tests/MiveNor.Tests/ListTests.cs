/*
 * Exercises the engine's list-query services through the shared engine fixture. Each test first
 * creates actors, variables, paths, resources or links through the editing services. It then reads
 * them back through the matching GET_ services, which it takes from the registry by enumService
 * key. Names carry per-test prefixes such as L1 or L3, and most checks use Contains or exclusion,
 * so entries made by other tests do not matter. Unknown names and names with spaces or ampersands
 * are checked to give empty or blank results, and returned names must already be trimmed.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using global::MiveNor.MCService;
using global::MiveNor.MCActorControlService;
using SyleTec.MiveNor.MCActorControlService;
using SyleTec.MiveNor.MCEventService.MCSpecialEventService;
using SyleTec.MiveNor.MCListService;
using SyleTec.MiveNor.MiveNorConfigService;
using SyleTec.MiveNor.ServiceList;
using Xunit;
using static MiveNor.Tests.EngineFixture;

namespace MiveNor.Tests
{
    /// <summary>
    /// Classes in the same xUnit collection never run in parallel with each other.
    /// </summary>
    [Collection("Engine")]
    public class ListTests
    {
        /// <summary>
        /// Taking the fixture as a parameter makes xUnit build it before these tests call the
        /// static helpers.
        /// </summary>
        public ListTests(EngineFixture _fixture)
        {
        }

        [Fact]
        public void ActorListsShowCreatedActorsTheirClonesChildrenAndAnimations()
        {
            int iFirst = CreateActor("L1Hero", 1, 2);
            int iSecond = CreateActor("L1Hero", 3, 4);
            int iKid = CreateActor("L1Kid", 5, 6);
            // Setting PARENT_NAME and PARENT_INDEX makes L1Kid a child of the first L1Hero clone,
            // which the child-name query below reads back.
            Service<MCUpdateActorPropsService>(enumService.UPDATE_ACTORPROPS).execute(2, "L1Kid", iKid, "PARENT_NAME", "L1Hero", "PARENT_INDEX", iFirst);
            Service<MCAddActorAnimService>(enumService.ADD_ACTORANIMATION).execute(1, "L1Hero", iFirst, "L1Walk", "walk.png", 0, 0, 1, 1, 10);

            List<ActorName> lsActorName = Service<MCGetActorNameListService>(enumService.GET_ACTORNAMELIST).execute();
            Assert.DoesNotContain(lsActorName, a => a.StrActorName != a.StrActorName.Trim());
            ActorName hero = lsActorName.Single(a => a.StrActorName == "L1Hero");
            // Both L1Hero actors appear as clone indexes of a single entry, in creation order.
            Assert.Equal(new[] { iFirst, iSecond }, hero.LsCloneIndex);
            Assert.Equal(new[] { iFirst, iSecond }, Service<MCGetActorCloneList>(enumService.GET_ACTORCLONELIST).execute("L1Hero"));
            Assert.Equal(new[] { "L1Kid" }, Service<MCGetChildActorNameList>(enumService.GET_CHILDACTORNAMELIST).execute("L1Hero", iFirst));
            Assert.Equal(new[] { "L1Walk" }, Service<MCGetAnimaListService>(enumService.GET_ANIMATIONNAMELIST).execute(1, "L1Hero"));
        }

        [Fact]
        public void VariableListsShowTheCustomVarsAddedByScopeAndGroup()
        {
            MCCustomVarService customVar = new MCCustomVarService();
            customVar.Add("L2Speed", enumCustomVarType.INTEGER, false, 0, enumCustomVarScope.ACTORVAR, "L2Group");
            customVar.Add("L2Score", enumCustomVarType.REAL, true, 4, enumCustomVarScope.GLOBAL, "L2Other");
            MCGetCustomVarListService customVarList = Service<MCGetCustomVarListService>(enumService.GET_CUSTOMVARLIST);

            Assert.Contains("L2Score", customVarList.execute(enumCustomVarDescType.DESC_ONLYNAME));
            // The detail row joins name, type, 1 for the true flag, the value 4, scope and group
            // with commas.
            Assert.Contains("L2Score,Real,1,4,Global,L2Other", customVarList.execute(enumCustomVarDescType.DESN_DETAIL));
            // The name list is taken before another detail call and checked after it, so that call
            // must not alter a list already returned.
            List<string> lsName = customVarList.execute(enumCustomVarDescType.DESC_ONLYNAME);
            customVarList.execute(enumCustomVarDescType.DESN_DETAIL);
            Assert.Contains("L2Score", lsName);
            List<string> lsMemVar = Service<MCGetActorMemVarListService>(enumService.GET_ACTORMEMVARLIST).execute();
            // ACTORVAR scope puts a variable only in the member-variable list, and GLOBAL only in
            // the global list.
            Assert.True(lsMemVar.Contains("L2Speed") && !lsMemVar.Contains("L2Score"));
            Assert.DoesNotContain(lsMemVar, strVar => strVar != strVar.Trim());
            List<string> lsGlobalVar = Service<MCGetGlobalVarListService>(enumService.GET_GLOBALVARLIST).execute();
            Assert.True(lsGlobalVar.Contains("L2Score") && !lsGlobalVar.Contains("L2Speed"));
            List<string> lsGroup = Service<MCGetCustomVarGroupNameListService>(enumService.GET_CUSTOMVARGROUPNAMELIST).execute();
            Assert.Contains("L2Group", lsGroup);
            Assert.DoesNotContain(lsGroup, strGroup => strGroup != strGroup.Trim());
        }

        [Fact]
        public void RegionListShowsTheRegionActorsAndFunctionListsTheEnginesFunctions()
        {
            MCCreateActorService create = Service<MCCreateActorService>(enumService.CREATE_ACTOR);
            create.execute((int)enumActorType.WIREREGION_ACTOR, 1, "L2Wire", 0, 0);
            create.execute((int)enumActorType.FILLEDREGION_ACTOR, 2, "L2Filled", 0, 0);
            create.execute((int)enumActorType.CANVAS_ACTOR, 3, "L2Canvas", 0, 0);
            List<string> lsRegions = Service<MCGetRegionNameList>(enumService.GET_REGIONNAMELIST).execute();
            // Wire and filled regions count as regions, while a canvas actor does not.
            Assert.True(lsRegions.Contains("L2Wire") && lsRegions.Contains("L2Filled") && !lsRegions.Contains("L2Canvas"));

            List<string> lsFuncs = Service<MCGetSystemFuncListService>(enumService.GET_SYSTEMFUNCLIST).execute();
            MCGetFuncDesc desc = Service<MCGetFuncDesc>(enumService.GET_FUNCDESC);
            Assert.True(lsFuncs.Count >= 2);
            // Each function's description must start with its name and an opening parenthesis,
            // like a signature.
            Assert.All(lsFuncs, strFunc => Assert.StartsWith(strFunc + "(", desc.execute(strFunc)));
            // Unknown names, including one with an ampersand, give an empty description.
            Assert.Equal("", desc.execute("L2NoSuchFunc"));
            Assert.Equal("", desc.execute("max & min"));
            // With no custom functions the list holds one empty string, not zero entries.
            Assert.Equal(new[] { "" }, Service<MCGetCustomFuncListService>(enumService.GET_CUSTOMFUNCLIST).execute());
        }

        [Fact]
        public void PathListsShowTheAddedPathAndItsNodes()
        {
            Service<MCPathActorService>(enumService.PATH_ACTOR).Add(1, "L3Path", 10,
                new List<MCPathNode> { new MCPathNode(0, 10, 20, 0), new MCPathNode(1, 30, 40, 1) });

            Assert.Contains("L3Path", Service<MCGetPathListService>(enumService.GET_PATHNAMELIST).execute());
            // Each node's second and third constructor values come back as a point, in node order.
            Assert.Equal(new[] { new Point(10, 20), new Point(30, 40) }, Service<MCGetPathSubPointList>(enumService.GET_PATHSUBPOINTLIST).execute("L3Path"));
        }

        [Fact]
        public void ResourceListsShowTheFilesFontsTimersAndCodePagesSent()
        {
            Service<MCAddActorAnimService>(enumService.ADD_ACTORANIMATION).execute(1, "L3Actor", 0, "L3Run", @"res\L3\run_1.png", 0, 0, 1, 1, 10);
            MCSetActorTextFontService font = Service<MCSetActorTextFontService>(enumService.SET_ACTORTEXTFONT);
            font.SetTTFProps("L3Font", 12, 0, 0, 0, enumFontStyle.TTF_STYLE_NORMAL, 0);
            font.execute(1, "L3Actor", 0);
            Service<MCTimerActorService>(enumService.TIME_ACTOR).Add(1, "L3Timer", "L3Type", 100, "L3RunType", 10, -1);
            new GlobalScriptMenu().Add("L3Page", "l3.script");

            MCGetMulFileList mulFile = Service<MCGetMulFileList>(enumService.GET_MULFILELIST);
            // The asterisk matches the frame number, so the one file added through the animation
            // is listed.
            Assert.Equal(new[] { @"res\L3\run_1.png" }, mulFile.execute(@"res\L3\run_*.png"));
            // A pattern that matches nothing yields one empty string, and the ampersand must not
            // break matching.
            Assert.Equal(new[] { "" }, mulFile.execute(@"res\L3\Tom & Jerry_*.png"));
            Assert.Contains("L3Font", Service<MCGetFontNameListService>(enumService.GET_FONTNAMELIST).execute());
            // The TTF font set above also appears in the system font list.
            Assert.Contains("L3Font", Service<MCGetSystemFontNameListService>(enumService.GET_SYSTEMFONTLIST).execute());
            Assert.Contains("L3Timer", Service<MCGetTimerListService>(enumService.GET_TIMERNAMELIST).execute());
            Assert.Contains("L3Page", Service<MCGetGlobalCodePageNameListService>(enumService.GET_GLOBALCODEPAGENAMELIST).execute());
        }

        /// <summary>
        /// Turns each activation line into "x1,y1,x2,y2" so tests can compare lines as plain
        /// strings.
        /// </summary>
        private static IEnumerable<string> ActivationLines()
        {
            return Service<MCGetActivationEventLinesService>(enumService.GET_ACTIVATIONEVENTLINES).execute().Select(line =>
            {
                int iX1 = 0, iY1 = 0, iX2 = 0, iY2 = 0;
                line.Get(ref iX1, ref iY1, ref iX2, ref iY2);
                return string.Join(",", iX1, iY1, iX2, iY2);
            });
        }

        [Fact]
        public void ActivationEventLinesJoinTheLinkedActorsPositionsUntilTheLinkIsDeleted()
        {
            int iFrom = CreateActor("L3From", 5, 6);
            int iTo = CreateActor("L3To", 70, 80);
            MCNotifyActivatedEventTo notify = Service<MCNotifyActivatedEventTo>(enumService.SET_ACTIVATION_EVENT);
            MCCheckHitLineService hit = Service<MCCheckHitLineService>(enumService.CHECK_HITLINE);
            notify.Add(1, "L3From", iFrom, Service<MCActivationEvent>(enumService.EV_ACTIVATION_EVENT), 2, "L3To", iTo);
            // The link draws a line from the source actor at 5,6 to the target at 70,80.
            Assert.Contains("5,6,70,80", ActivationLines());
            // At x 31 the line is 26 past 5, so y is about 6 + 26 × 74 / 65 ≈ 35.6; point 31,36
            // hits and 31,46, ten units off, does not.
            Assert.Equal(new[] { 1, 0 }, new[] { hit.execute(31, 36), hit.execute(31, 46) });
            notify.Delete(1, "L3From", iFrom, 2, "L3To", iTo, 0);
            Assert.DoesNotContain("5,6,70,80", ActivationLines());
            // Once the link is deleted, the point that hit before no longer hits any line.
            Assert.Equal(0, hit.execute(31, 36));
        }

        [Fact]
        public void ListsDropWhatTheEditorDeletedOrUpdatedAway()
        {
            MCCustomVarService customVar = new MCCustomVarService();
            customVar.Add("L5Old", enumCustomVarType.STRING, false, 0, enumCustomVarScope.GLOBAL, "L5Group");
            // Update finds the variable by its full detail row and renames it to L5New.
            customVar.Update("L5Old,String,0,0,Global,L5Group", "L5New", enumCustomVarType.STRING, false, 0, enumCustomVarScope.GLOBAL, "L5Group");
            MCPathActorService path = Service<MCPathActorService>(enumService.PATH_ACTOR);
            // A path with no nodes is added and deleted, and it must then be gone from the path
            // list.
            path.Add(5, "L5Path", 1, new List<MCPathNode>());
            path.Delete(5, "L5Path");

            List<string> lsGlobalVar = Service<MCGetGlobalVarListService>(enumService.GET_GLOBALVARLIST).execute();
            Assert.True(lsGlobalVar.Contains("L5New") && !lsGlobalVar.Contains("L5Old"));
            Assert.DoesNotContain("L5Path", Service<MCGetPathListService>(enumService.GET_PATHNAMELIST).execute());
        }

        [Fact]
        public void ListsWithNothingToShowAreEmpty()
        {
            Assert.Empty(Service<MCGetActorCloneList>(enumService.GET_ACTORCLONELIST).execute("L6Nobody"));
            // The DESC_FULL description type returns an empty list.
            Assert.Empty(Service<MCGetCustomVarListService>(enumService.GET_CUSTOMVARLIST).execute(enumCustomVarDescType.DESC_FULL));
            MCGetPathSubPointList subPoint = Service<MCGetPathSubPointList>(enumService.GET_PATHSUBPOINTLIST);
            Assert.Empty(subPoint.execute("L6NoPath"));
            // A path name with spaces and an ampersand also gives an empty list, not an error.
            Assert.Empty(subPoint.execute("L6 Tom & Jerry"));
        }

        [Fact]
        public void KeyNamesAreTheOnesTheEditorShows()
        {
            // Key names follow the editor's wording: the Windows keys read as left and right
            // super, and an unmapped code gives null.
            Assert.Equal("'", MapVKeyToName.GetName(VirtualKeys.VK_APOSTROPHE));
            Assert.Equal("left super", MapVKeyToName.GetName(VirtualKeys.VK_LWIN));
            Assert.Equal("right super", MapVKeyToName.GetName(VirtualKeys.VK_RWIN));
            Assert.Null(MapVKeyToName.GetName((VirtualKeys)0x07));
        }
    }
}
