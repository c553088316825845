namespace PeltaRo.XDPLC.Plugins.Utility
{
    /// <summary>
    /// 模块配置数据信息
    /// </summary>
    public interface IConfigData
    {
        /// <summary>
        /// 数据是否为有效配置
        /// </summary>
        bool IsConfig { get; }

        /// <summary>
        /// 读模块配置数据
        /// </summary>
        void ReadFromDevice();

        /// <summary>
        /// 写模块配置数据
        /// </summary>
        void WriteToDevice();
    }
}
