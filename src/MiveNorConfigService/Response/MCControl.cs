namespace SyleTec.MiveNor.MiveNorConfigService.Response
{
    /// <summary>
    /// edit类型
    /// </summary>
   public enum MCControl
    {
        /// <summary>
        /// 单行
        /// </summary>
        SINGLE_EDITBOX,
        /// <summary>
        /// 多行
        /// </summary>
        MULITI_EDITBOX
    }
}
