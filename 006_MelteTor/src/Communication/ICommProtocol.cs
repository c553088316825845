namespace MelteTor.Communication
{
    /// <summary>
    /// 与设备通讯的端口（串口 / 网口）
    /// </summary>
    interface ICommProtocol
    {
        /// <summary>读超时（毫秒），0 为一直等待</summary>
        int ReadTimeOut { get; set; }

        bool Connect();

        /// <summary>
        /// 关闭端口；之后的读写都失败
        /// </summary>
        void DisConnect();

        bool Write(byte[] buffer, int count);

        /// <summary>
        /// 读到 count 个字节或超时为止，返回读到的字节数
        /// </summary>
        int Read(byte[] buffer, int count);
    }
}
