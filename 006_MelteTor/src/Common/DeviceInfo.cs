namespace MelteTor.Common
{
    /// <summary>
    /// 网口扫描到的设备
    /// </summary>
    public class DeviceInfo
    {
        /// <summary>扫描所用的本机网卡IP</summary>
        public string LocalIp;
        /// <summary>扫描所用的本机网卡名</summary>
        public string LocalNetworkName;
        /// <summary>
        /// Device-side identity from the scan, as opposed to the local-adapter fields above.
        /// </summary>
        public string DevId;
        public string DevIp;
        public string DevName;
    }
}
