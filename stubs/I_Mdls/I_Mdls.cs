// Stand-in for the module interface of the vendor's host configuration program (I_Mdls),
// which is not in the repo: the members that the modules ABox and COBox implement and use.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace I_Mdls
{
    /// <summary>A configuration module: the host shows one button per module.</summary>
    public interface IConfigModule
    {
        Image ButtonImg { get; }
        string ButtonName { get; }
        string ButtonText { get; }
        int LocationIndex { get; }
        double ScalingWinX { get; set; }
        double ScalingWinY { get; set; }
        double ScalingInX { get; set; }
        double ScalingInY { get; set; }
        Form MainFormInstance { get; set; }
        void button_Click(object sender, EventArgs e);
    }

    public enum WorkMode
    {
        EditMode,
        LinkMode,
    }

    public enum E_ProtocolType
    {
        modbusABoxClient,
    }
}
