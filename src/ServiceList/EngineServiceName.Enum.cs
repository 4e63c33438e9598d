namespace SyleTec.MiveNor
{
    /// <summary>
    /// 服务类型；名字即发给引擎的 SERVICE_TYPE 文本
    /// </summary>
    public enum SERVICE_TYPE
    {
        MCActorControlService
    }
    /// <summary>
    /// 服务名；名字即发给引擎的 SERVICE_NAME 文本
    /// </summary>
    public enum SERVICE_NAME
    {
        PathActorService,
        PathCloneActor,
        SerialCloneActor,
        TimerActorService,
        UpdateActorAnimationSequence,
        GetSystemFuncListService,
        GetSystemFontNameList
    }
}
