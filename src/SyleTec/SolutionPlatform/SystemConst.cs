namespace SyleTec.SolutionPlatform
{
    /// <summary>
    /// 系统常量
    /// </summary>
    public class SystemConst
    {
        /// <summary>
        /// 操作成功的返回码
        /// </summary>
        public const int iMCER_sure = 1;
    }
}
