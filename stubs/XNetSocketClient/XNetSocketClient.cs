// Stand-in for the PLC IDE's own XNetSocketClient assembly (not to be had here):
// only the names that 005_PeltaRoXDPLCPluginsUtility and 006_MelteTor use.
namespace XNetSocketClient
{
    /// <summary>PLC register type (named by PeltaRo.XDPLC.Plugins.Utility.IComm).</summary>
    public enum PLCRegType
    {
    }

    /// <summary>Device type (named by IXDPProPluginEnv.FindLocalDevice).</summary>
    public enum DeviceType
    {
    }

    /// <summary>Bus configuration read/write interface (named by IComm.XNetConfigRW).</summary>
    public interface IXNetConfigReadWrite
    {
    }
}
