namespace Support.LadNodeNS
{
    public enum ConnectLineTypeEnum : byte
    {
        /// <summary>
        /// 无连接线
        /// </summary>
        NONE = 0,
        /// <summary>
        /// 上连接线
        /// </summary>
        UP = 1,
        /// <summary>
        /// 下连接线
        /// </summary>
        DOWN = 2,
        /// <summary>
        /// 上下连接线
        /// </summary>
        BOTH = 3,
    }
}
