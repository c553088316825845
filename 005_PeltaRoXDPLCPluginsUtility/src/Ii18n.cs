namespace PeltaRo.XDPLC.Plugins.Utility
{
    /// <summary>
    /// 多语言文本资源接口
    /// </summary>
    public interface Ii18n
    {
        /// <summary>
        /// 初始化
        /// </summary>
        void Init();
    }
}
