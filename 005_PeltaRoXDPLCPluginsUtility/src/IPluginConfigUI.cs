using System;
using System.Drawing;
using System.ComponentModel.Design;
using System.Windows.Forms;

namespace PeltaRo.XDPLC.Plugins.Utility
{
    /// <summary>
    /// 编程建交互界面时所用接口
    /// </summary>
    public interface IPluginConfigUI
    {
        /// <summary>
        /// 配置界面中的图标
        /// </summary>
        Image Icon { get; }

        /// <summary>
        /// 配置界面中模块标题
        /// </summary>
        string Caption { get; }

        /// <summary>
        /// 模块插件DLL的文件名(不含路径和扩展名)
        /// </summary>
        string PluginName { get; }

        /// <summary>
        /// 将一个配置界面配置好的数据取下来(用于从UI编辑后写入模块配置数据时调用)
        /// </summary>
        /// <param name="data">配置界面的数据接口</param>
        void ControlsToVals(out IConfigData data);

        /// <summary>
        /// 将模块配置数据显示到一个配置界面上(用于从模块读得配置数据后写入配置界面中时调用)
        /// </summary>
        /// <param name="data">配置数据</param>
        void ValsToControls(IConfigData data);

        /// <summary>
        /// 编程界面用户控件实例
        /// </summary>
        Control UI { get; }

        /// <summary>
        /// IConfigData的具体类型
        /// </summary>
        Type ConfigDataType { get; }
    }
}
