namespace Support.InstInfoNS
{
    public enum InstPermitType
    {
        /// <summary>
        /// 无效类型
        /// </summary>
        None,
        /// <summary>
        /// 全部允许
        /// </summary>
        AllPermit,
        /// <summary>
        /// 主列禁止
        /// </summary>
        MainListForbid,
        /// <summary>
        /// 分支列禁止
        /// </summary>
        BlockListForbid,
        /// <summary>
        /// 全部禁止
        /// </summary>
        AllForbid
    }
}
