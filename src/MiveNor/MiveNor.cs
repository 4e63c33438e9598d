/*
 * Program entry point. It points the shared ServiceNetRequester at a loopback port taken from the
 * first argument. It then constructs one instance each of the event, action, actor-control,
 * configuration and list services, runs a project XML generation and prints its result. The shown
 * actor-control constructors register themselves with MCServiceManager, which is why objects are
 * created and immediately discarded. The endpoint is set before any service exists, so any request
 * made afterwards goes to that port.
 */
using System;

using SyleTec.MiveNor.MCEventService.MCSpecialEventService;
using SyleTec.MiveNor.MCEventService.MCGenerateEventService;
using SyleTec.MiveNor.ServiceList;

using MiveNor;
using MiveNor.MCService;
using MiveNor.MCEventService;
using MiveNor.MCEventService.MCSpecialEventService;
using MiveNor.MCActorControlService;
using SyleTec.MiveNor.MCActorControlService;
using SyleTec.MiveNor.MCEventService;
using SyleTec.MiveNor.MCEventService.MCAction;
using SyleTec.MiveNor.MCListService;
using SyleTec.MiveNor.MiveNorConfigService;
using Common.Net;
using SyleTec.MiveNor.MiveNorConfigService.Response;

namespace MiveNor
{
    /// <summary>
    /// Holds only static startup code; nothing here creates an instance of it.
    /// </summary>
    public class MiveNor
    {
        /// <summary>
        /// <returns>导入MC事件服务</returns>
        /// </summary>
        private static void importMCEventService()
        {
            // Each object is built only for what its constructor does, and the reference is
            // dropped at once.
            new MCCreateActorEvent();
            new MCCollisionFinishEvent();
            new MCAnimationFinishEvent();
            new MCTimerProcEvent();
            new MCKeyDownEvent();
            new MCLongPressEvent();
            new MCNotifyActivatedEventTo();
			new MCMouseDownEvent();
            new MCActivationEvent();
            new MCClickEvent();
            new MCGestureFlipingEvent();
            new MCCreateActorAction();
            new MCScriptEditorAction();
            new MCSetTextAction();
            new MCConditionalAction();
            new MCChangeParentAction();
            new MCChangeZDepthAction();
            new MCChangeTransparencyAction();
            new MCCustMsgEvent();
            new MCContactEvent();
            new MCFocusEvent();
            new MCLostFocusEvent();
            new MCNetFinishEvent();
            new MCDestroyActorEvent();
            new MCDrawActorEvent();
            new MCErrorEvent();
            new MCMessageEvent();
            new MCMouseEnterEvent();
            new MCMouseLeaveEvent();
            new MCMoveFinish();
            new MCOutofvisionEvent();
            new MCCollisionEvent();
            new MCKeyUpEvent();
            new MCMouseUpEvent();
            new MCPathFinishEvent();
            new MCChangePathAction();
            new MCChangeAnimationAction();
            new MCChangeAnimaDirectAction();
            new MCChangeCursorAction();
            new MCChangeHsvAction();
            new MCChangePhysicalAttributesAction();
            new MCChangeScaleAngleAction();
            new MCCollisionStateAction();
            new MCDestroyActorAction();
            new MCEventEnableAction();
            new MCEventDisableAction();
            new MCFollowMouseAction();
            new MCMoveToAction();
            new MCPhysicalResponse();
            new MCPlayMusicAction();
            new MCPlaySoundAction();
            new MCToAnteriorPositionAction();
            new MCUseTimerAction();
            new MCUnuseTimerAction();
            new MCVisibilityStateAction();
            
        }
        
        /// <summary>
        /// <returns> 导入MC角色控制服务 </returns>
        /// </summary>
        private static void importMCActorControlService()
        {
            // For constructors that register themselves, as the update services do, this order is
            // the order of registration.
            new MCCreateActorService();
            new MCDeleteActorService();
            new MCUpdateActorPropsService();
            new MCGetActorPropsService();
            new MCAddActorAnimService();
            new MCDeleteActorAnimService();
            new MCUpdateActorAnimService();
            new MCGetActorAnimService();
            new MCAddActorAnimaSeqService();
            new MCGetActorAnimaSeqService();
            new MCUpdateActorAnimaSeqService();
            new MCGetEventActionService();
            new MCGetEventsAction2Service();
            new MCCloneActorService();
            new MCSerialCloneActorService();
            new MCPathCloneActorService();
            new MCTimerActorService();
            new MCPathActorService();
            new MCGetEventAction2Service();
            new MCGetAllActorAnimations();

            new MCGetActorNameListService();
            new MCGetAnimaListService();
            new MCGetPathListService();

            new MCGetActorMemVarListService();
            new MCGetCustomVarListService();
            new MCGetGlobalVarListService();
            new MCGetCustomFuncListService();
            new MCGetSystemFuncListService();
            new MCGetCustomVarGroupNameListService();
            new MCGetActorScriptActionDescListService();

            new MCGetMulFileList();
            new MCGetActorPosService();
            new MCSetActorTextFontService();
            new MCUpdateActorSizeService();
            new MCUpdateEditActorNameService();
            new MCCheckName();
            new MCGetFuncDesc();
            new MCGetPathSubPointList();
            new MCGetActorScaleRotate();
            new MCGetTempInfo();
            new MCCheckTempConflict();
            new MCCheckMCDConflictService();
            new MCGetActorTrans();
            new MCSingleEditBoxService();
            new MCMulitiEditBoxService();
            new MCPasswordEditBoxService();
            new MCGetActivationEventLinesService();
            new MCCheckHitLineService();
            // The multigesture event is created here among the actor services rather than in
            // importMCEventService.
            new MCMultigestureEvent();

        }

        /// <summary>
        /// <returns> 导入MC客户端配置服务 </returns>
        /// </summary>
        private static void importMCConfig()
        {
            new MCCustomVarService();
            new MCTestGameService();
            new MCGlobalCheckService();

            // This instance is discarded; Main builds a separate generator below to run.
            new MCGenerateProjectXml();
        }
        
        /// <summary>
        /// 获取列表
        /// <returns>获取列表</returns>
        /// </summary>
        private static void importMCList()
        {
            // The list queries are created last among the services, just before the generator
            // runs.
            new MCGetActorCloneList();
            new MCGetRegionNameList();
            new MCGetChildActorNameList();
            new MCGetFontNameListService();
            new MCGetSystemFontNameListService();
            new MCGetTimerListService();
            new MCGetGlobalCodePageNameListService();
        }

        /// <summary>
        /// args[0] must be present and numeric. A missing argument throws IndexOutOfRangeException,
        /// and a non-number throws FormatException from int.Parse. A value above 65535 makes the
        /// IPEndPoint constructor throw ArgumentOutOfRangeException.
        /// </summary>
        public static void Main(string[] args)
        {
            // 引擎的 UDP 端口由启动参数给出
            ServiceNetRequester.getInstance().M_ipEndPoint = new System.Net.IPEndPoint(System.Net.IPAddress.Loopback, int.Parse(args[0]));

            // The services are created after the endpoint is set and before generation, so all of
            // them exist when the generator's request goes out.
            importMCEventService();

            importMCActorControlService();

            importMCConfig();

            importMCList();
            // A fresh generator writes the project XML to a fixed path on drive C, and execute
            // returns the response whose result text is printed.
            SyleTec.MiveNor.MiveNorConfigService.MCGenerateProjectXml generator = new SyleTec.MiveNor.MiveNorConfigService.MCGenerateProjectXml();
                GenerateProjectXmlResponse response = generator.execute(@"C:\mcxml.xml");
                // The result is written without a trailing newline.
                System.Console.Write(response.result);
        }
    }
}
