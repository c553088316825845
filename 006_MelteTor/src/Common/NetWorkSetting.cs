/*
 * Chooses a local address in the device's segment and stores the pair in Appconfig, wrapping the
 * store between the caller's start and end callbacks; restoring does nothing.
 */
using System;

namespace MelteTor.Common
{
    /// <summary>
    /// 网口升级前把本机网卡设到设备的网段。
    /// 本机网卡地址只在 Windows 上可改；这里只记下地址（Appconfig.LocalIP / RemoteIP）并调用回调，不改网卡。
    /// </summary>
    internal static class NetWorkSetting
    {
        /// <summary>
        /// 与设备 ip 同一网段的本机地址（主机号为2，设备为2时取3）
        /// </summary>
        internal static void GetIpInSameNetworkSegment(string ip, bool checkUsed, out string localIp, out string remoteIp)
        {
            remoteIp = ip;
            // Keeps everything up to and including the last dot, so x.y.z.7 gives a local x.y.z.2
            // and x.y.z.2 gives x.y.z.3.
            string segment = ip.Substring(0, ip.LastIndexOf('.') + 1);
            localIp = segment + (ip == segment + "2" ? "3" : "2");
        }

        internal static void SetNetWorkConfig(string localIp, string remoteIp, Action startSet, Action endSet)
        {
            startSet();
            Appconfig.LocalIP = localIp;
            Appconfig.RemoteIP = remoteIp;
            endSet();
        }

        /// <summary>
        /// 还原网卡设置：网卡未被改动，无须还原
        /// </summary>
        internal static void RecoverNetWorkConfig()
        {
        }
    }
}
