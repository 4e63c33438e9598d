namespace SyleTec.MiveNor.MiveNorConfigService.Response
{
    /// <summary>
    /// 填充类型参考值
    /// </summary>   
    public enum EnumFillType
    {
        // 不变化
        NO_INFINITE,

        // X轴无限
        X_INFINITE,

        // Y轴无限
        Y_INFINITE,

        // 同时XY均无限
        BOTH_INFINITE
    };

}
