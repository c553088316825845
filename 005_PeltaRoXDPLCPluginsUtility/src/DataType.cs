namespace PeltaRo.XDPLC.Plugins.Utility
{
    /// <summary>
    /// 编程元件数据类型
    /// </summary>
    public enum DataType
    {
        /// <summary>
        /// 位
        /// </summary>
        BIT = 0,
        /// <summary>
        /// 位2
        /// </summary>
        BIT2 = 1,
        /// <summary>
        /// 8位整数
        /// </summary>
        SINT = 2,
        /// <summary>
        /// 8位无符号整数
        /// </summary>
        USINT = 3,
        /// <summary>
        /// 16位整数
        /// </summary>
        INT = 4, 
        /// <summary>
        /// 16位无符号整数
        /// </summary>
        UINT = 5,
        /// <summary>
        /// 32位整数
        /// </summary>
        DINT = 6,
        /// <summary>
        /// 32位无符号整数
        /// </summary>
        UDINT = 7,
        /// <summary>
        /// 单精度浮点数
        /// </summary>
        FLOAT = 8,
        /// <summary>
        /// 64位整数
        /// </summary>
        DDINT = 9,
        /// <summary>
        /// 双精度浮点数
        /// </summary>
        DOUBLE = 10
    }
}
