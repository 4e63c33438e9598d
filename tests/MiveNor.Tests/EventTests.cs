using System;
using System.Collections.Generic;
using MiveNor.MCService;
using MiveNor.MCEventService.MCSpecialEventService;
using SyleTec.MiveNor.MCEventService.MCAction;
using SyleTec.MiveNor.MCEventService.MCGenerateEventService;
using SyleTec.MiveNor.MCEventService.MCSpecialEventService;
using SyleTec.MiveNor.MiveNorConfigService;
using SyleTec.MiveNor.ServiceList;
using Xunit;
using static MiveNor.Tests.EngineFixture;

namespace MiveNor.Tests
{
    /// <summary>
    /// Event services and event actions as the editor calls them. A "null" sent with GET is filled
    /// by the engine from what the ADD before it sent.
    /// </summary>
    [Collection("Engine")]
    public class EventTests
    {
        public EventTests(EngineFixture _fixture)
        {
        }

        /// <summary>
        /// The manager's action is cast through object so any T compiles; a T that does not match
        /// the key's action throws InvalidCastException.
        /// </summary>
        private static T EventAction<T>(enumEventAction _enumAction)
        {
            return (T)(object)MCEventActionManager.getInstance().getMCEventAction(_enumAction);
        }

        [Fact]
        public void GeneralEventsAddGetUpdateDeleteOverrideAndActivate()
        {
            // One change-path action is reused as the payload for every general event kind below.
            MCChangePathAction action = EventAction<MCChangePathAction>(enumEventAction.CHANGE_PATHACTION);
            foreach (enumService kind in new[] { enumService.EV_CREATE_ACTOR, enumService.EV_CLICK, enumService.EV_LONG_PRESS,
                enumService.EV_DESTROY_ACTOR, enumService.EV_DRAW_ACTOR, enumService.EV_ERROR, enumService.EV_MESSAGE,
                enumService.EV_MOUSE_ENTER, enumService.EV_MOUSE_LEAVE, enumService.EV_MOVE_FINISH, enumService.EV_OUT_OF_VISION,
                enumService.EV_CUSTMESSAGE, enumService.EV_CONTACT, enumService.EV_FOCUS, enumService.EV_LOST_FOCUS, enumService.EV_NETFINISH })
            {
                // Each of the sixteen kinds is fetched from the service manager and handled as a
                // general event, so one call pattern covers them all.
                MCBaseGeneralEvent generalEvent = Service<MCBaseGeneralEvent>(kind);
                // The actor name carries the kind, so each round sends a different value and a
                // reply left over from an earlier kind would fail the check.
                action.SetParas(1, "General" + kind, 2, "GeneralPath", "X");
                generalEvent.Add(1, "GeneralActor", 0, action);
                // Clearing the name to "null" means only Get can put the right name back.
                action.ActorName = "null";
                // Get fills the passed action in place and returns that same instance, as Override
                // does below.
                Assert.Same(action, generalEvent.Get(1, "GeneralActor", 0, action));
                Assert.Equal("General" + kind, action.ActorName);
                generalEvent.Update(1, "GeneralActor", 0, action);
                Assert.Same(action, generalEvent.Override(1, "GeneralActor", 0, action));
                // Delete, setParas and activatitionEvent only have to complete without throwing;
                // their results are not checked.
                generalEvent.Delete(1, "GeneralActor", 0, action);
                generalEvent.setParas(1, "GeneralActor", 0);
                generalEvent.activatitionEvent();
            }

            MCBaseGeneralEvent click = Service<MCBaseGeneralEvent>(enumService.EV_CLICK);
            action.SetParas(1, "Tom & Jerry", 2, "GeneralPath", "X");
            // Actor and action names with an ampersand and angle brackets; the action name must
            // come back unchanged.
            click.Add(1, "Tom & <Jerry>", 0, action);
            action.ActorName = "null";
            click.Get(1, "Tom & <Jerry>", 0, action);
            Assert.Equal("Tom & Jerry", action.ActorName);
        }

        [Fact]
        public void GestureEventsGetTheirTypesBack()
        {
            MCMultigestureEvent multigesture = Service<MCMultigestureEvent>(enumService.EV_MULTIGESTURE);
            // The second Add, under another actor and id, must not replace the first, so the Get
            // with a "null" gesture type reads back GestureZoomIn.
            multigesture.Add(3, "GestureActor", 0, null, "GestureZoomIn");
            multigesture.Add(4, "GestureOther", 0, null, "GestureZoomOut");
            multigesture.Get(3, "GestureActor", 0, null, "null");
            Assert.Equal("GestureZoomIn", multigesture.GestureType);

            MCGestureFlipingEvent fliping = Service<MCGestureFlipingEvent>(enumService.EV_FLIPINGEVENT);
            // Flipping entries are registered by setParas followed by activatitionEvent, not by
            // Add.
            fliping.setParas(3, "GestureActor", 0, "GestureFlipLeft");
            fliping.activatitionEvent();
            fliping.setParas(4, "GestureOther", 0, "GestureFlipRight");
            fliping.activatitionEvent();
            fliping.Get(3, "GestureActor", 0, null);
            Assert.Equal("GestureFlipLeft", fliping.FlipType);
            // Reuses id 3 under a name with an ampersand; the flip type, which itself holds markup
            // characters, must come back intact.
            fliping.setParas(3, "Tom & Jerry", 0, "<Left & Up>");
            fliping.activatitionEvent();
            fliping.Get(3, "Tom & Jerry", 0, null);
            Assert.Equal("<Left & Up>", fliping.FlipType);
        }

        [Fact]
        public void ActivationEventAndTheEventsNotifiedToAnActor()
        {
            MCActivationEvent activation = Service<MCActivationEvent>(enumService.EV_ACTIVATION_EVENT);
            // Two activation entries; the Get for id 5 passes "null" as notifier and must read the
            // first entry's notifier.
            activation.Add(5, "ActivatedActor", null, 0, "NotifierActor", 2);
            activation.Add(6, "ActivatedOther", null, 0, "NotifierOther", 2);
            activation.Get(5, "ActivatedActor", null, "null", 2);
            Assert.Equal("NotifierActor", activation.StrNotifierActor);

            MCNotifyActivatedEventTo notify = Service<MCNotifyActivatedEventTo>(enumService.SET_ACTIVATION_EVENT);
            MCKeyUpEvent keyUp = Service<MCKeyUpEvent>(enumService.EV_KEY_UP);
            // The key-up service gets its parameters first, because the service itself is passed
            // as the event to notify.
            keyUp.setParas(6, "NotifySender", 0, 0, "NotifyKey");
            notify.Add(6, "NotifySender", 0, Service<MCBaseGeneralEvent>(enumService.EV_CLICK), 7, "NotifyReceiver", 0);
            notify.Add(6, "NotifySender", 0, keyUp, 7, "NotifyReceiver", 0);
            // Event names come back in the order the events were added.
            notify.Get(6, "NotifySender", 0, 7, "NotifyReceiver", 0);
            Assert.Equal(new[] { "ClickEvent", "KeyUpEvent" }, notify.LsNotifyEventNames);
            // After this Delete, only KeyUpEvent remains listed for the receiver.
            notify.Delete(6, "NotifySender", 0, 7, "NotifyReceiver", 0, 0);
            notify.Get(6, "NotifySender", 0, 7, "NotifyReceiver", 0);
            Assert.Equal(new[] { "KeyUpEvent" }, notify.LsNotifyEventNames);
        }

        [Fact]
        public void AnimationAndPathFinishEventsGetTheNamesOfTheirOwnCloneNotOfAnAction()
        {
            MCChangeAnimationAction animationAction = EventAction<MCChangeAnimationAction>(enumEventAction.CHANGE_ANIMATION);
            // An action naming a different actor and animation; the finish event must report its
            // own names, not these.
            animationAction.SetParas(2, "FinishChanged", 0, "ActionAnimation", "Loop");
            MCAnimationFinishEvent animationFinish = Service<MCAnimationFinishEvent>(enumService.EV_ANIMATION_FINISH);
            // Clone 0 has no action and clone 1 has one. The Get for clone 0 must return
            // FinishAnimation, neither clone 1's name nor the action's.
            animationFinish.Add(8, "FinishActor", 0, null, "FinishAnimation");
            animationFinish.Add(8, "FinishActor", 1, animationAction, "CloneOneAnimation");
            animationFinish.Get(8, "FinishActor", 0, null, "null");
            Assert.Equal("FinishAnimation", animationFinish.AnimationName);

            MCChangePathAction pathAction = EventAction<MCChangePathAction>(enumEventAction.CHANGE_PATHACTION);
            pathAction.SetParas(2, "FinishChanged", 0, "ActionPath", "X");
            MCPathFinishEvent pathFinish = Service<MCPathFinishEvent>(enumService.EV_PATH_FINISH);
            // Same check for path finish, with the second entry under another id and carrying the
            // path action.
            pathFinish.Add(8, "FinishActor", 0, null, 4, "FinishPath");
            pathFinish.Add(9, "FinishOther", 0, pathAction, 5, "OtherPath");
            pathFinish.Get(8, "FinishActor", 0, null, 4, "null");
            Assert.Equal("FinishPath", pathFinish.PathName);
        }

        [Fact]
        public void CollisionEventsReadTheColliderBack()
        {
            MCCollisionEvent collision = Service<MCCollisionEvent>(enumService.EV_COLLISION);
            // Add already leaves the collider type and repeat flag on the service's properties.
            collision.Add(9, "CollisionActor", 0, null, enumActorType.CANVAS_ACTOR, 10, "CollisionOther", 1, "CollisionHit", true);
            Assert.Equal(enumActorType.CANVAS_ACTOR, collision.EnumCollActorType);
            Assert.True(collision.Repeat);
            collision.Add(11, "CollisionSecond", 0, null, enumActorType.VIEW_ACTOR, 12, "CollisionThird", 0, "CollisionMiss", false);
            // Get passes placeholder collider values. The reply must restore the first entry's
            // collider name, type and repeat flag, not the second Add's.
            collision.Get(9, "CollisionActor", 0, null, enumActorType.NORMALEDIT_ACTOR, 0, "null", 0, "null", false);
            Assert.Equal(new object[] { "CollisionOther", enumActorType.CANVAS_ACTOR, true }, new object[] { collision.CollActorName, collision.EnumCollActorType, collision.Repeat });

            MCCollisionFinishEvent collisionFinish = Service<MCCollisionFinishEvent>(enumService.EV_COLLISION_FINISH);
            // Collision finish likewise exposes the collider's name straight after Add.
            collisionFinish.Add(9, "CollisionActor", 0, null, enumActorType.CANVAS_ACTOR, 10, "CollisionOther", 1);
            Assert.Equal("CollisionOther", collisionFinish.CollActorName);
        }

        [Fact]
        public void KeyEventsGetTheirKeysBack()
        {
            MCKeyDownEvent keyDown = Service<MCKeyDownEvent>(enumService.EV_KEY_DOWN);
            keyDown.Add(11, "KeyActor", 0, 0, "KeyDownSerial", enumKeyDownActionWhen.VK_KEYS_PRESSED_IN_ORDER, 1, null);
            // Adding with an empty key serial leaves KeyDownSerial as the literal "null". Only the
            // Get below can restore the first entry's serial.
            keyDown.Add(12, "KeyOther", 0, 1, "", enumKeyDownActionWhen.VK_KEYS_PRESSED_IN_ORDER, 1, null);
            Assert.Equal("null", keyDown.KeyDownSerial);
            keyDown.Get(11, "KeyActor", 0, null);
            Assert.Equal("KeyDownSerial", keyDown.KeyDownSerial);
            // ActionWhen is held as an int, hence the cast.
            Assert.Equal((int)enumKeyDownActionWhen.VK_KEYS_PRESSED_IN_ORDER, keyDown.ActionWhen);
            // The same id and clone under a name with an ampersand, whose key serial holds angle
            // brackets and an ampersand too.
            keyDown.Add(11, "Tom & Jerry", 0, 0, "<Ctrl> & A", enumKeyDownActionWhen.VK_KEYS_PRESSED_IN_ORDER, 1, null);
            keyDown.Get(11, "Tom & Jerry", 0, null);
            Assert.Equal("<Ctrl> & A", keyDown.KeyDownSerial);

            MCKeyUpEvent keyUp = Service<MCKeyUpEvent>(enumService.EV_KEY_UP);
            // Key-up follows the same round trip, first with plain text, then with markup
            // characters in both the name and the key.
            keyUp.Add(11, "KeyActor", 0, 1, "KeyUpKey", null);
            keyUp.Get(11, "KeyActor", 0, null);
            Assert.Equal("KeyUpKey", keyUp.KeyUp);
            keyUp.Add(11, "Tom & Jerry", 0, 1, "<Shift> & B", null);
            keyUp.Get(11, "Tom & Jerry", 0, null);
            Assert.Equal("<Shift> & B", keyUp.KeyUp);
        }

        [Fact]
        public void MouseButtonEventsGetTheirButtonsBack()
        {
            MCMouseDownEvent mouseDown = Service<MCMouseDownEvent>(enumService.EV_MOUSE_BUTTON_DOWN);
            // The second Add, under another actor and id, must not override the first, so the Get
            // passing "null" reads back MouseDownLeft.
            mouseDown.Add(12, "MouseActor", 0, null, "MouseDownLeft", 1, 2);
            mouseDown.Add(13, "MouseOther", 0, null, "MouseDownRight", 1, 2);
            mouseDown.Get(12, "MouseActor", 0, null, "null", 1, 2);
            Assert.Equal("MouseDownLeft", mouseDown.MouseDownType);

            MCMouseUpEvent mouseUp = Service<MCMouseUpEvent>(enumService.EV_MOUSE_BUTTON_UP);
            // Mouse-up has a single entry, so this checks only that its button type survives the
            // round trip.
            mouseUp.Add(12, "MouseActor", 0, null, "MouseUpRight");
            mouseUp.Get(12, "MouseActor", 0, null, "null");
            Assert.Equal("MouseUpRight", mouseUp.MouseUpType);
        }

        [Fact]
        public void TimerEventGetsItsTimerBack()
        {
            MCTimerProcEvent timer = Service<MCTimerProcEvent>(enumService.EV_TIMER);
            MCFollowMouseAction action = EventAction<MCFollowMouseAction>(enumEventAction.FOLLOW_MOUSE);
            // The follow-mouse action is reused by both timer entries.
            action.SetParas(13, "TimerFollower", 0, "X");
            timer.Add(13, "TimerActor", 0, 14, "TimerName", action);
            timer.Add(15, "TimerOther", 0, 16, "OtherTimer", action);
            // Reset so the timer name can only come from the Get reply.
            timer.StrTimerName = "null";
            timer.Get(13, "TimerActor", 0, action);
            Assert.Equal("TimerName", timer.StrTimerName);
            // Get also refills the passed action from the reply, restoring the follower name sent
            // with the first entry.
            Assert.Equal("TimerFollower", action.ActorName);
        }

        [Fact]
        public void EachActionKindComesBackFromTheReplyOfAnEventsAdd()
        {
            // The MOVE_TO action nested inside the conditional action's parameters below, so that
            // kind's package includes an inner action.
            MCMoveToAction innerAction = EventAction<MCMoveToAction>(enumEventAction.MOVE_TO);
            // Maps each action kind to a setter that writes all its parameters, with the string
            // prefixed to a text field, so two calls with different prefixes give different
            // packages.
            Dictionary<enumEventAction, Action<MCEventServiceAction, string>> dicSetParas = new Dictionary<enumEventAction, Action<MCEventServiceAction, string>>
            {
                { enumEventAction.CREATE_ACTOR, (a, s) => ((MCCreateActorAction)a).SetParas(1, 2, s + "RtCreated", 3, "RtAnima", 4, "RtParent", 5, "RtPath", 6, 7, 1) },
                { enumEventAction.CHANGE_ANIMATION, (a, s) => ((MCChangeAnimationAction)a).SetParas(2, s + "RtActor", 1, "RtAnima", "RtLoop") },
                { enumEventAction.CHANGE_ANIMATIONDIRECTION, (a, s) => ((MCChangeAnimaDirectAction)a).SetParas(2, s + "RtActor", 1, "RtBack") },
                { enumEventAction.CHANGE_PATHACTION, (a, s) => ((MCChangePathAction)a).SetParas(2, s + "RtActor", 1, "RtPath", "Y") },
                { enumEventAction.CHANGE_PARENT, (a, s) => ((MCChangeParentAction)a).SetParas(2, s + "RtActor", 1, 3, "RtParent", 4) },
                { enumEventAction.CHANGE_CURSOR, (a, s) => ((MCChangeCursorAction)a).SetParas(2, s + "RtActor", 1, "RtCursor.png", 3, 4, 5, 6) },
                { enumEventAction.CHANGE_HSV, (a, s) => ((MCChangeHsvAction)a).SetParas(2, s + "RtActor", 1, 0.5f, 0.25f, 2f) },
                { enumEventAction.CHANGE_PHYSICAL_ATTRIBUTES, (a, s) => ((MCChangePhysicalAttributesAction)a).SetParas(2, s + "RtActor", 1, true, false, true, 1.5f, 2.5f, 3.5f, 4.5f, 5.5f, 6.5f, 7.5f) },
                { enumEventAction.CHANGE_SCALE_ANGLE, (a, s) => ((MCChangeScaleAngleAction)a).SetParas(2, s + "RtActor", 1, 1.5f, 0.5f, 90) },
                { enumEventAction.CHANGE_TRANSPARENCY, (a, s) => ((MCChangeTransparencyAction)a).SetParas(2, s + "RtActor", 1, 0.75f) },
                { enumEventAction.CHANGE_ZDEPTH, (a, s) => ((MCChangeZDepthAction)a).SetParas(2, s + "RtActor", 1, 3.5f) },
                { enumEventAction.COLLISION_STATE, (a, s) => ((MCCollisionStateAction)a).SetParas(2, s + "RtActor", 1, 1) },
                { enumEventAction.DESTROY_ACTOR, (a, s) => ((MCDestroyActorAction)a).SetParas(2, s + "RtActor", 1) },
                { enumEventAction.EVENT_ENABLE, (a, s) => ((MCEventEnableAction)a).SetParas(2, s + "RtActor", 1, "RtEnabled") },
                { enumEventAction.EVENT_DISABLE, (a, s) => ((MCEventDisableAction)a).SetParas(2, s + "RtActor", 1, "RtDisabled") },
                { enumEventAction.FOLLOW_MOUSE, (a, s) => ((MCFollowMouseAction)a).SetParas(2, s + "RtActor", 1, "XY") },
                { enumEventAction.MOVE_TO, (a, s) => ((MCMoveToAction)a).SetParas(2, s + "RtActor", 1, "RtRelative", "RtIgnore", 3, 4, 5) },
                { enumEventAction.PHYSICAL_RESPONSE, (a, s) => ((MCPhysicalResponse)a).SetParas(s + "RtMoved", "RtMass", 1.5f, 2.5f, 3.5f, 4.5f) },
                { enumEventAction.PLAY_MUSIC, (a, s) => ((MCPlayMusicAction)a).SetParas(s + "RtMusic.ogg", 0.5f, 3, "RtHigh") },
                { enumEventAction.PLAY_SOUND, (a, s) => ((MCPlaySoundAction)a).SetParas(s + "RtSound.wav", 0.5f, 1.5f, 2) },
                { enumEventAction.SCRIPT_EDITOR, (a, s) => ((MCScriptEditorAction)a).SetParas(3, s + "RtScript.lua") },
                { enumEventAction.SET_TEXT, (a, s) => ((MCSetTextAction)a).SetTTFProps(2, s + "RtActor", 1, "RtText.txt", s + "RtFont.ttf", 12, 255, 0, 0, enumFontStyle.TTF_STYLE_NORMAL, 1) },
                { enumEventAction.TO_ANTERIOR_POSITION, (a, s) => ((MCToAnteriorPositionAction)a).SetParas(2, s + "RtActor", 1) },
                { enumEventAction.USE_TIMER, (a, s) => ((MCUseTimerAction)a).SetParas(2, s + "RtActor", 1, 3, "RtTimer") },
                { enumEventAction.UNUSE_TIMER, (a, s) => ((MCUnuseTimerAction)a).SetParas(3, s + "RtTimer") },
                { enumEventAction.VISIBILITY_STATE, (a, s) => ((MCVisibilityStateAction)a).SetParas(2, s + "RtActor", 1, "RtHidden") },
                { enumEventAction.CONDITIONAL_ACTION, (a, s) => { ((MCConditionalAction)a).SetParas(4, 2, s + "RtLeft", "hp", "GT", 3, "RtRight", "mp"); ((MCConditionalAction)a).SetAction(innerAction); } },
            };
            // Every kind is added to the same click entry, id 14 on RoundTripActor.
            MCBaseGeneralEvent click = Service<MCBaseGeneralEvent>(enumService.EV_CLICK);
            // First with a plain prefix, then with one holding an ampersand and angle brackets,
            // which must survive the round trip.
            foreach (string strAdded in new[] { "Added", "Tom & <Jerry>" })
            foreach (KeyValuePair<enumEventAction, Action<MCEventServiceAction, string>> kind in dicSetParas)
            {
                MCEventServiceAction action = MCEventActionManager.getInstance().getMCEventAction(kind.Key);
                // The manager must hand back an action of the kind asked for.
                Assert.Equal(kind.Key, action.EnumActionType);
                kind.Value(action, strAdded);
                // The serialized package is the reference. After the action is overwritten with
                // the Other values, Get must restore every field so the package matches character
                // for character.
                string strSent = action.generateServicePackage();
                click.Add(14, "RoundTripActor", 0, action);
                kind.Value(action, "Other");
                click.Get(14, "RoundTripActor", 0, action);
                Assert.Equal(strSent, action.generateServicePackage());
            }
        }

        [Fact]
        public void ActorScriptMenuChecksAScriptThroughTheScriptEditorAction()
        {
            // GetTempFileName creates an empty file. The ADD check refuses it with 0 and accepts
            // it once it has content.
            string strFile = System.IO.Path.GetTempFileName();
            // Constructed directly rather than through MenuFactory.
            ActorScriptMenu menu = new ActorScriptMenu();
            Assert.Equal(0, menu.CheckScript(strFile, enumCheckScript.CHECKSCRIPT_ADD).IRet);
            System.IO.File.WriteAllText(strFile, "x = 1");
            Assert.Equal(1, menu.CheckScript(strFile, enumCheckScript.CHECKSCRIPT_ADD).IRet);
            // A path that does not exist is refused, and StrRet names the path.
            SyleTec.MiveNor.MiveNorConfigService.Response.CheckScriptResponse refused =
                menu.CheckScript("/tmp/issue11_no_such_script.lua", enumCheckScript.CHECKSCRIPT_ADD);
            Assert.Equal(0, refused.IRet);
            Assert.Contains("/tmp/issue11_no_such_script.lua", refused.StrRet);
        }

        [Fact]
        public void TimerEventNotifiedToAnActorIsActivated()
        {
            MCTimerProcEvent timer = Service<MCTimerProcEvent>(enumService.EV_TIMER);
            // The timer's parameters are set first, because the timer service itself is passed as
            // the event to notify.
            timer.setParas(15, "TimerNotifySender", 0, 16, "TimerNotified");
            MCNotifyActivatedEventTo notify = Service<MCNotifyActivatedEventTo>(enumService.SET_ACTIVATION_EVENT);
            // Ids 15 and 17 differ from those in the other notify test, so the shared engine keeps
            // the two receivers' lists apart.
            notify.Add(15, "TimerNotifySender", 0, Service<MCBaseGeneralEvent>(enumService.EV_CLICK), 17, "TimerNotifyReceiver", 0);
            notify.Add(15, "TimerNotifySender", 0, timer, 17, "TimerNotifyReceiver", 0);
            notify.Get(15, "TimerNotifySender", 0, 17, "TimerNotifyReceiver", 0);
            // Listed in the order added: the click event, then the timer event.
            Assert.Equal(new[] { "ClickEvent", "TimerProcEvent" }, notify.LsNotifyEventNames);
        }
    }
}
