/*
 * Tests the actor control, list, event and template services, each by sending requests and
 * checking what later gets, checks and lists answer. Every test is in the "Engine" collection, so
 * xUnit runs them one at a time over one shared EngineFixture, and they reach its helpers
 * (Service, CreateActor) through the static import. Most tests use actor, path and timer names of
 * their own, so what one test creates does not change another's counts. Helpers wrap actor
 * creation and the name check, and a third runs a tile request and returns whether it succeeded.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using MiveNor.MCActorControlService;
using MiveNor.MCService;
using SyleTec.MiveNor.MCActorControlService;
using SyleTec.MiveNor.MCEventService;
using SyleTec.MiveNor.MCEventService.MCAction;
using SyleTec.MiveNor.MCListService;
using SyleTec.MiveNor.MiveNorConfigService;
using SyleTec.MiveNor.ServiceList;
using Xunit;
using static MiveNor.Tests.EngineFixture;

namespace MiveNor.Tests
{
    /// <summary>
    /// xUnit creates one EngineFixture for the whole "Engine" collection and does not run the
    /// collection's tests in parallel.
    /// </summary>
    [Collection("Engine")]
    public class ActorControlTests
    {
        /// <summary>
        /// The fixture parameter makes xUnit build the shared fixture first; the instance is not
        /// needed here, as its helpers are reached statically.
        /// </summary>
        public ActorControlTests(EngineFixture _fixture)
        {
        }

        /// <summary>
        /// Creates one instance and returns the clone index it was given, which is read from the
        /// CREATE_ACTOR service after createActor answers 1.
        /// </summary>
        private static int CreatedCloneIndex(string _strActorName)
        {
            Assert.Equal(1, MCActorControl.GetInstance().createActor(1, 1, _strActorName));
            return Service<MCCreateActorService>(enumService.CREATE_ACTOR).ICloneIndex;
        }

        /// <summary>
        /// Returns 0 while any instance of the name stands and 1 once none does, as the delete and
        /// rename tests show.
        /// </summary>
        private static int CheckName(string _strName)
        {
            return Service<MCCheckName>(enumService.CHECK_NAME).CheckActorName(_strName);
        }

        /// <summary>
        /// Two creates of one new name give indexes 0 and then 1.
        /// </summary>
        [Fact]
        public void CreateActorTakesTheCloneIndexFromTheReply()
        {
            Assert.Equal(0, CreatedCloneIndex("actCreate"));
            Assert.Equal(1, CreatedCloneIndex("actCreate"));
        }

        /// <summary>
        /// Two instances, 0 and 1: deleting 0 leaves the name taken and 1 in both lists; deleting 1
        /// frees the name.
        /// </summary>
        [Fact]
        public void DeleteActorTakesOneInstanceAwayAndFreesTheNameWithTheLast()
        {
            CreatedCloneIndex("actDelete");
            CreatedCloneIndex("actDelete");
            Assert.Equal(1, MCActorControl.GetInstance().deleteActor(1, "actDelete", 0));
            Assert.Equal(0, CheckName("actDelete"));
            Assert.Equal(new[] { 1 }, Service<MCGetActorCloneList>(enumService.GET_ACTORCLONELIST).execute("actDelete"));
            Assert.Equal(new[] { 1 }, Service<MCGetActorNameListService>(enumService.GET_ACTORNAMELIST).execute()
                .Single(actor => actor.StrActorName == "actDelete").LsCloneIndex);
            Assert.Equal(1, MCActorControl.GetInstance().deleteActor(1, "actDelete", 1));
            Assert.Equal(1, CheckName("actDelete"));
        }

        /// <summary>
        /// Checks that updates sent to another actor do not leak into this one's properties.
        /// </summary>
        [Fact]
        public void ActorPropsComeFromThatActorsOwnCreateAndUpdates()
        {
            int iIndex = CreateActor("actProps", 11, 12);
            int iOther = CreateActor("actPropsOther", 21, 22);
            MCActorControl.GetInstance().updateActorProps(1, "actProps", iIndex, MCUpdateActorPropsService.LOCAL_X, 31, MCUpdateActorPropsService.PARENT_NAME, "actParent");
            MCActorControl.GetInstance().updateActorProps(2, "actPropsOther", iOther, "LOCAL_Y", 32, "DEPTH", 5, "LOCAL_WIDTH", 50);
            Service<MCUpdateActorSizeService>(enumService.UPDATE_ACTORSIZE).execute(1, 1, "actProps", iIndex, 1, 2, 30, 40);
            Service<MCAddActorAnimService>(enumService.ADD_ACTORANIMATION).execute(1, "actProps", iIndex, "walk", "walk.png", 1, 0, 2, 1, 10);
            MCGetActorPropsService props = MCActorControl.GetInstance().getActorProps(1, "actProps", iIndex);
            // LOCAL_X 31 comes from the update and LOCAL_Y 12 from the create; depth stays 0 and
            // width 30, height 40 come from the size service, not actPropsOther's DEPTH 5 and
            // LOCAL_WIDTH 50.
            Assert.Equal(new object[] { 31, 12, 0f, "actParent", 30, 40 },
                new object[] { props.ILocalX, props.ILocalY, props.FDepth, props.StrParentName, props.ILocalWidth, props.ILocalHeight });
            // The animation names are checked only after execute is called again on the returned
            // props object.
            props.execute(1, "actProps", iIndex);
            Assert.Equal(new[] { "walk" }, props.LsAnimName);
        }

        /// <summary>
        /// Adds walk and jump, updates walk's HFRAME, then deletes jump; DeleteCheck answers 1
        /// while jump stands and 0 after, with StrInfo naming it.
        /// </summary>
        [Fact]
        public void ActorAnimationsAreAddedUpdatedCheckedDeletedAndGot()
        {
            Service<MCAddActorAnimService>(enumService.ADD_ACTORANIMATION).execute(1, "actAnim", 0, "walk", "walk.png", 1, 0, 2, 1, 10);
            Service<MCAddActorAnimService>(enumService.ADD_ACTORANIMATION).execute(1, "actAnim", 0, "jump", "jump.png", 1, 0, 3, 1, 12);
            Service<MCUpdateActorAnimService>(enumService.UPDATE_ACTORANIMATION).execute(1, "actAnim", 0, "walk", "HFRAME", 5);
            MCDeleteActorAnimService delete = Service<MCDeleteActorAnimService>(enumService.DELETE_ACTORANIMATION);
            Assert.Equal(1, delete.DeleteCheck(1, "actAnim", 0, "jump"));
            delete.execute(1, "actAnim", 0, "jump");
            Assert.Equal(0, delete.DeleteCheck(1, "actAnim", 0, "jump"));
            Assert.Equal("jump", delete.StrInfo);

            MCGetActorAnimService get = Service<MCGetActorAnimService>(enumService.GET_ACTORANIMATION);
            get.execute(1, "actAnim", 0, "walk");
            // File path and frame rate 10 come from walk's add; HFRAME 5 comes from the later
            // update.
            Assert.Equal(new object[] { "walk.png", 5, 10, "1" }, new object[] { get.StrAnimationFilePath, get.IHFrame, get.IFrameRate, get.StrResult });
            // Adding a jump to a different actor must not bring back actAnim's deleted jump, so
            // its get answers "0" for both path and result.
            Service<MCAddActorAnimService>(enumService.ADD_ACTORANIMATION).execute(1, "actAnimOther", 0, "jump", "other.png", 1, 0, 3, 1, 12);
            get.execute(1, "actAnim", 0, "jump");
            Assert.Equal(new object[] { "0", "0" }, new object[] { get.StrAnimationFilePath, get.StrResult });
        }

        /// <summary>
        /// The update replaces walkSeq's frame rate and frames; adding runSeq leaves walkSeq alone;
        /// an unknown sequence answers frame rate 0.
        /// </summary>
        [Fact]
        public void AnimationSequencesAreAddedUpdatedAndGot()
        {
            Service<MCAddActorAnimaSeqService>(enumService.ADD_ACTORANIMATIONSEQ).execute(1, "actSeq", 0, "walk", "walkSeq", 10, "1,2,3", "walk");
            Service<MCUpdateActorAnimaSeqService>(enumService.UPDATE_ACTORANIMATIONSEQ).execute(1, "actSeq", 0, "walkSeq", 12, "3,2,1");
            Service<MCAddActorAnimaSeqService>(enumService.ADD_ACTORANIMATIONSEQ).execute(1, "actSeq", 0, "walk", "runSeq", 20, "4,5", "walk");
            MCGetActorAnimaSeqService seq = Service<MCGetActorAnimaSeqService>(enumService.GET_ACTORANIMATIONSEQ).execute(1, "actSeq", 0, "walkSeq");
            Assert.Equal(12, seq.IFrameRate);
            Assert.Equal("3,2,1", seq.StrFrameSeq);
            seq.execute(1, "actSeq", 0, "noSeq");
            Assert.Equal(0, seq.IFrameRate);
        }

        /// <summary>
        /// Each kind of clone takes indexes from the same count as creates do.
        /// </summary>
        [Fact]
        public void ClonesCountTowardsTheNextCloneIndex()
        {
            CreatedCloneIndex("actClone");
            Assert.Equal(1, Service<MCCloneActorService>(enumService.CLONE_ACTOR).execute(1, "actClone", 0));
            Assert.Equal(1, Service<MCSerialCloneActorService>(enumService.SERIALCLONE_ACTOR).execute(1, "actClone", 0, 2, 3, 10, 10, 0));
            Assert.Equal(1, Service<MCPathCloneActorService>(enumService.PATHCLONE_ACTOR).execute(1, "actClone", 0, 1, "path", 4));
            // The indexes taken are 1 create + 1 clone + 2 × 3 serial clones + 4 path clones = 12,
            // so the next create gets 12.
            Assert.Equal(12, CreatedCloneIndex("actClone"));
            // Indexes 0 to 12, thirteen in all, with no gaps.
            Assert.Equal(Enumerable.Range(0, 13), Service<MCGetActorCloneList>(enumService.GET_ACTORCLONELIST).execute("actClone"));
        }

        /// <summary>
        /// Position comes from the create and then the update; scale, rotation and transparency
        /// come from the update's text values.
        /// </summary>
        [Fact]
        public void PositionScaleRotationAndTransparencyAreGot()
        {
            int iIndex = CreateActor("actPos", 70, 71);
            MCGetActorPosService position = Service<MCGetActorPosService>(enumService.GET_ACTORPOSITION);
            POSITION pos = position.execute("actPos", iIndex);
            Assert.Equal(new[] { 70, 71 }, new[] { pos.ILocalX, pos.ILocalY });
            MCActorControl.GetInstance().updateActorProps(1, "actPos", iIndex, "LOCAL_X", 75, "TRANS_RATE", "0.25", "SCALEX", "1.5", "SCALEY", "2", "ANGLE", "90");
            pos = position.execute("actPos", iIndex);
            Assert.Equal(new[] { 75, 71 }, new[] { pos.ILocalX, pos.ILocalY });
            // An actor never created answers 0, 0 rather than failing.
            pos = position.execute("actPosNeverCreated", 0);
            Assert.Equal(new[] { 0, 0 }, new[] { pos.ILocalX, pos.ILocalY });
            MCGetActorTrans trans = Service<MCGetActorTrans>(enumService.GET_ACTORTRANS);
            trans.execute(1, "actPos", iIndex, false);
            Assert.Equal(0.25f, trans.FTranRate);
            MCGetActorScaleRotate scale = Service<MCGetActorScaleRotate>(enumService.GET_ACTORSCALEROTATE);
            Assert.Equal(1, scale.execute(1, "actPos", iIndex));
            Assert.Equal(new[] { 1.5f, 2f, 90f }, new[] { scale.FScaleWidth, scale.FScaleHeight, scale.FRotate });
            // The de-DE culture writes decimals with ',', so getting the same values again under
            // it shows that "1.5" and "0.25" are read the same whatever the thread's culture; the
            // finally puts the old culture back even if a get throws.
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                scale.execute(1, "actPos", iIndex);
                trans.execute(1, "actPos", iIndex, false);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
            Assert.Equal(new[] { 1.5f, 2f, 90f, 0.25f }, new[] { scale.FScaleWidth, scale.FScaleHeight, scale.FRotate, trans.FTranRate });
        }

        /// <summary>
        /// Font and size requests, then a rename that the name check must see, including a name
        /// with '&amp;'.
        /// </summary>
        [Fact]
        public void TextFontSizeAndRenameReachTheEngineAndTheNameCheck()
        {
            MCSetActorTextFontService font = Service<MCSetActorTextFontService>(enumService.SET_ACTORTEXTFONT);
            font.SetTTFProps("Sans", 12, 1, 2, 3, 0, 1);
            // The font request on an actor not yet created answers 0, while the size request on it
            // answers 1.
            Assert.Equal(0, font.execute(1, "actText", 0));
            Assert.Equal(1, Service<MCUpdateActorSizeService>(enumService.UPDATE_ACTORSIZE).execute(1, 1, "actText", 0, 1, 2, 30, 40));
            CreatedCloneIndex("actText");
            Assert.Equal(1, Service<MCUpdateEditActorNameService>(enumService.UPDATE_ACTORNAME).execute(1, "actText", 0, 1, "actTextRenamed"));
            MCCheckName check = Service<MCCheckName>(enumService.CHECK_NAME);
            Assert.Equal(0, check.CheckActorName("actTextRenamed"));
            Assert.Equal("actTextRenamed", check.StrInfo);
            Assert.Equal(1, check.CheckActorName("actText"));
            // '&' must be escaped in the XML request, so this checks that the name comes back
            // whole.
            Service<MCUpdateEditActorNameService>(enumService.UPDATE_ACTORNAME).execute(1, "actTextRenamed", 0, 1, "Tom & Jerry");
            Assert.Equal(0, check.CheckActorName("Tom & Jerry"));
            Assert.Equal("Tom & Jerry", check.StrInfo);
        }

        /// <summary>
        /// Update replaces the frame count and the node list; adding pathB leaves pathA unchanged;
        /// a deleted path gets no nodes and frame count 0.
        /// </summary>
        [Fact]
        public void PathsAreAddedUpdatedGotAndDeleted()
        {
            MCPathActorService path = Service<MCPathActorService>(enumService.PATH_ACTOR);
            path.Add(1, "pathA", 4, new List<MCPathNode> { new MCPathNode(1, 10, 20, 0) });
            path.Update(1, "pathA", 8, new List<MCPathNode> { new MCPathNode(1, 10, 20, 0), new MCPathNode(2, 30, 40, 1) });
            path.Add(2, "pathB", 2, new List<MCPathNode> { new MCPathNode(1, 5, 5, 0) });
            path.Get(1, "pathA");
            Assert.Equal(8, path.IPathFrameCount);
            Assert.Equal(new[] { 10, 20, 30, 40 }, new[] { path.LsPathNode[0].INodeX, path.LsPathNode[0].INodeY, path.LsPathNode[1].INodeX, path.LsPathNode[1].INodeY });
            path.Delete(1, "pathA");
            path.Get(1, "pathA");
            Assert.Empty(path.LsPathNode);
            Assert.Equal(0, path.IPathFrameCount);
            // A null node list is accepted, leaving LsPathNode empty rather than null.
            path.Add(3, "pathC", 2, null);
            Assert.Empty(path.LsPathNode);
        }

        /// <summary>
        /// Update replaces interval, run type and count; Delete answers 1; a deleted timer gets
        /// interval 0; a name with '&amp;' round-trips.
        /// </summary>
        [Fact]
        public void TimersAreAddedUpdatedGotAndDeleted()
        {
            MCTimerActorService timer = Service<MCTimerActorService>(enumService.TIME_ACTOR);
            timer.Add(1, "timerA", "loop", 5, "run", 1, -1);
            timer.Update(1, "timerA", "loop", 7, "step", 2, 3);
            timer.Add(2, "timerB", "loop", 9, "run", 1, -1);
            timer.Get(1, "timerA");
            Assert.Equal(new object[] { 7, "step", 3 }, new object[] { timer.ITimerRunInterval, timer.StrTimerRunType, timer.ITimerRunCount });
            Assert.Equal(1, timer.Delete(1, "timerA"));
            timer.Get(1, "timerA");
            Assert.Equal(0, timer.ITimerRunInterval);
            timer.Add(3, "Tom & Jerry", "loop", 5, "run", 1, -1);
            timer.Get(3, "Tom & Jerry");
            Assert.Equal(5, timer.ITimerRunInterval);
        }

        /// <summary>
        /// Runs the same add, update, get and delete steps on the single-line, multi-line and
        /// password edit boxes.
        /// </summary>
        [Fact]
        public void EditBoxesAreAddedUpdatedGotAndDeleted()
        {
            // dynamic lets one loop call the same member names on the three service types.
            dynamic[] arrBoxes = { Service<MCSingleEditBoxService>(enumService.SINGLE_EDITBOX),
                Service<MCMulitiEditBoxService>(enumService.MULITI_EDITBOX), Service<MCPasswordEditBoxService>(enumService.PASSWORD_EDITBOX) };
            foreach (dynamic box in arrBoxes)
            {
                MCCCursorDesc cursor = box.CursorDesc;
                box.Add(1, "editA", 0, 100, 20, new MCFontDesc { m_strFontName = "FontA", m_iFontSize = 9 }, cursor, "a.txt");
                box.Add(2, "editB", 0, 100, 20, new MCFontDesc { m_strFontName = "FontB", m_iFontSize = 9 }, cursor, "b.txt");
                box.Update(1, "editA", 0, 100, 20, new MCFontDesc { m_strFontName = "FontA2", m_iFontSize = 11 }, cursor, "a.txt");
                box.Get(1, "editA", 0, "");
                // The casts give Assert.Equal static argument types, so the typed overload is
                // chosen.
                Assert.Equal("FontA2", (string)box.FontDesc.m_strFontName);
                Assert.Equal("a.txt", (string)box.StrFilePath);
                Assert.Equal(1, (int)box.Delete(1, "editA", 0));
                // '&', '<' and '>' in the name, font and path must survive escaping in the XML
                // both ways.
                box.Add(3, "Tom & Jerry", 0, 100, 20, new MCFontDesc { m_strFontName = "Font <A>", m_iFontSize = 9 }, cursor, "c&d.txt");
                box.Get(3, "Tom & Jerry", 0, "");
                Assert.Equal(new[] { "Font <A>", "c&d.txt" }, new[] { (string)box.FontDesc.m_strFontName, (string)box.StrFilePath });
            }
        }

        /// <summary>
        /// Writes a template, reads its info back, then checks conflicts before and after an actor
        /// of the template's name exists.
        /// </summary>
        [Fact]
        public void TemplateInfoAndConflictsAreChecked()
        {
            new MCGenerateTempService().execute(TEMPTYPE.WINDOW, "actTemp", "intro", "me", "2024", "crc", true, "url", "/t/actTemp.tpl");
            MCGetTempInfo info = Service<MCGetTempInfo>(enumService.GET_TEMPINFO);
            Assert.Equal(1, info.execute("/t/actTemp.tpl"));
            Assert.Equal(new object[] { TEMPTYPE.WINDOW, "actTemp", "me", true }, new object[] { info.CODE, info.NAME, info.AUTHOR, info.SHARE });

            // With no actor of that name yet, the conflict list holds one empty string.
            Assert.Equal(new[] { "" }, Service<MCCheckTempConflict>(enumService.CHECK_TEMPCONFLICT).execute("/t/actTemp.tpl"));
            CreatedCloneIndex("actTemp");
            Assert.Equal(new[] { "actTemp" }, Service<MCCheckTempConflict>(enumService.CHECK_TEMPCONFLICT).execute("/t/actTemp.tpl"));
            Assert.Equal(new[] { "actTemp" }, Service<MCCheckMCDConflictService>(enumService.CHECK_MCDCONFLICT).execute("/t/actTemp.tpl"));
        }

        /// <summary>
        /// Runs the request and returns the result of the response it got back.
        /// </summary>
        private static bool Tile(BaseRequest _request)
        {
            _request.execute();
            return _request.response.result;
        }

        /// <summary>
        /// Add and remove succeed between begin and end; the same add fails once drawing has ended.
        /// </summary>
        [Fact]
        public void TilesAreDrawnOnlyBetweenBeginAndEnd()
        {
            MCBeginDrawTile begin = new MCBeginDrawTile();
            begin.SetAttribute("actTile", 0, "grass", true, false);
            MCAddTileRequest add = new MCAddTileRequest();
            add.SetAttribute("actTile", 0, 16, 32, 0);
            MCRemoveTileRequest remove = new MCRemoveTileRequest();
            remove.SetAttribute("actTile", 0, 16, 32, 0);
            MCEndDrawTile end = new MCEndDrawTile();
            // EndDraw only prepares the end request; it is executed by Tile(end) below.
            end.EndDraw();
            // Array elements are evaluated left to right, so the requests run as begin, add,
            // remove, end, add.
            Assert.Equal(new[] { true, true, true, true, false }, new[] { Tile(begin), Tile(add), Tile(remove), Tile(end), Tile(add) });
        }

        /// <summary>
        /// Requests missing their attributes or values fail on the client side.
        /// </summary>
        [Fact]
        public void RequestsThatCannotBeBuiltSendNothing()
        {
            // An add tile request with no SetAttribute call answers false.
            Assert.False(Tile(new MCAddTileRequest()));
            // An unknown property tag throws NullReferenceException.
            Assert.Throws<NullReferenceException>(() => MCActorControl.GetInstance().updateActorProps(1, "actBad", 0, "NO_SUCH_TAG", 1));
            // A tag with no value after it throws IndexOutOfRangeException, as the tag and value
            // arguments go in pairs.
            Assert.Throws<IndexOutOfRangeException>(() => MCActorControl.GetInstance().updateActorProps(1, "actBad", 0, "LOCAL_X"));
        }

        /// <summary>
        /// Event actions of one actor, then the animation and script lists that span all actors.
        /// </summary>
        [Fact]
        public void EventAndScriptListsOfAnActorAreGot()
        {
            MCEventServiceAction action = MCEventActionManager.getInstance().getMCEventAction(enumEventAction.CHANGE_ZDEPTH);
            action.IEventActionId = 7;
            action.StrActionName = "raise";
            var click = (SyleTec.MiveNor.MCEventService.MCGenerateEventService.MCBaseGeneralEvent)MCServiceManager.getInstance().getMCService(enumService.EV_CLICK);
            // One action object is reused: its id and name are changed between the two adds.
            click.Add(1, "actEvent", 0, action);
            action.IEventActionId = 8;
            action.StrActionName = "lower";
            click.Add(1, "actEventOther", 0, action);

            MCGetEventActionService get = Service<MCGetEventActionService>(enumService.GET_EVENTACTION);
            get.execute(1, "actEvent", 0, "ClickEvent");
            // actEvent still answers 7 and "raise", so its click kept the values it was added
            // with, not the 8 and "lower" set later for actEventOther.
            Assert.Equal(new object[] { 7, "raise" }, new object[] { get.DoDescList[0].m_id, get.DoDescList[0].m_desc });
            MCGetEventAction2Service get2 = Service<MCGetEventAction2Service>(enumService.GET_EVENTACTION2);
            get2.execute(1, "actEvent", 0, "ClickEvent");
            Assert.Single(get2.DoDescList);
            MCGetEventsAction2Service events = Service<MCGetEventsAction2Service>(enumService.GET_EVENTSACTION2);
            events.execute(1, "actEvent", 0);
            Assert.Equal(new[] { "ClickEvent" }, events.LsEvents.Keys);
            // The action now carries id 8, yet the delete still empties actEvent's click actions
            // and its event list.
            click.Delete(1, "actEvent", 0, action);
            get.execute(1, "actEvent", 0, "ClickEvent");
            Assert.Empty(get.DoDescList);
            events.execute(1, "actEvent", 0);
            Assert.Empty(events.LsEvents);

            Service<MCAddActorAnimService>(enumService.ADD_ACTORANIMATION).execute(1, "actEvent", 0, "idle", "idle.png", 1, 0, 1, 1, 10);
            // The animation list is a dictionary keyed by actor name.
            Assert.Equal(new[] { "idle" }, Service<MCGetAllActorAnimations>(enumService.GET_ALLACTORANIMATION).execute()["actEvent"]);
            MCScriptEditorAction script = (MCScriptEditorAction)MCEventActionManager.getInstance().getMCEventAction(enumEventAction.SCRIPT_EDITOR);
            // Script 31 arrives through a long press event's action, script 32 through
            // ActorScriptMenu.
            script.SetParas(31, "a31.lua");
            Service<SyleTec.MiveNor.MCEventService.MCGenerateEventService.MCBaseGeneralEvent>(enumService.EV_LONG_PRESS).Add(1, "actEvent", 0, script);
            new ActorScriptMenu().Update(32, "a32.lua");
            List<string> lsScripts = Service<MCGetActorScriptActionDescListService>(enumService.GET_ACTORSCRIPTACTIONDESCLIST).execute();
            // Contains is used so that other scripts in the list do not fail the test; each entry
            // is "id: file".
            Assert.True(lsScripts.Contains("31: a31.lua") && lsScripts.Contains("32: a32.lua"));
        }
    }
}
