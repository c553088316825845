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

    /// <summary>Helpers for X-Net device data (named by 006's ConfigParaFrom).</summary>
    public static class XNetUtility
    {
        /// <summary>
        /// Device ID text of a 10-byte device ID, as XNetClient.DeviceInfo writes it:
        /// ddd-ddd-ddd-xxxx-dddd (bytes 0-1, 2, 3, 4-5 in hex, 6-7 of the ID in network order).
        /// bigEndian false: each 16-bit word of id comes low byte first (as 006's ConfigParaFrom hands it over).
        /// </summary>
        public static void ToDevIDString(bool bigEndian, byte[] id, out string devId)
        {
            byte[] b = (byte[])id.Clone();
            for (int i = 0; !bigEndian && i + 1 < b.Length; i += 2)
            {
                byte t = b[i]; b[i] = b[i + 1]; b[i + 1] = t;
            }
            devId = (b[0] * 256 + b[1]).ToString("d3") + "-" + b[2].ToString("d3") + "-" + b[3].ToString("d3") + "-"
                  + b[4].ToString("x2") + b[5].ToString("x2") + "-" + (b[6] * 256 + b[7]).ToString("d4");
        }
    }
}
