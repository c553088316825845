namespace Support.InstInfoNS
{
    /// <summary>
    /// 指令的分类
    /// </summary>
    public enum OperatorClassEnum
    {
      
        None,
        /// <summary>
        /// 触点
        /// </summary>
        LD,
        /// <summary>
        /// 串联
        /// </summary>
        AND,
        /// <summary>
        /// 并联
        /// </summary>
        OR,
        /// <summary>
        /// 串联电路块
        /// </summary>
        ANDLD,
        /// <summary>
        /// 并联电路块
        /// </summary>
        ORLD,
        /// <summary>
        /// 主控
        /// </summary>
        MCS,
        /// <summary>
        /// 主控复位
        /// </summary>
        MCR,
        /// <summary>
        /// 其它指令
        /// </summary>
        Other,
        Out

    }
}
