/*
 * Finds devices on the local network through the XNetClient library. GetAdapterMap copies the
 * library's adapters into this library's NetAdapterInfo records, keyed by adapter name. Scan runs
 * a scan on the adapter given by IP and MAC, then cuts the reply into fixed 82-byte device
 * records. Each call opens its own XNet instance and closes it before returning, so no connection
 * is kept between calls.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using XNetClient;

namespace Bus_UdpScan
{
    /// <summary>
    /// 网口设备扫描：通过本机 X-Net 服务器（XNet.XmpScan，扫描命令0x09）在一块网卡上广播查找设备
    /// </summary>
    public static class UdpScan
    {
        /// <summary>扫描应答中一台设备的记录：ID(10) IP(4) 名称(64) 类型(2) 系列(1) 机型(1)，同 XNetClient.DeviceInfo 的构造参数</summary>
        private const int RecordLength = 82;

        /// <summary>
        /// 本机已连接且有IPv4地址的网卡：网卡名 → 网卡信息
        /// </summary>
        public static Dictionary<string, NetAdapterInfo> GetAdapterMap()
        {
            Dictionary<string, NetAdapterInfo> adapterMap = new Dictionary<string, NetAdapterInfo>();
            XNet xnet = new XNet();
            foreach (XNetClient.NetAdapterInfo adapter in xnet.GetAdapterMap().Values)
            {
                // Adapters that share a name overwrite each other, so the last one returned wins.
                adapterMap[adapter.Name] = new NetAdapterInfo(adapter.Name, adapter.Ip, adapter.Mac);
            }
            xnet.CloseXNet();
            return adapterMap;
        }

        /// <summary>
        /// 在IP为 ip、MAC为 mac 的网卡上扫描设备：设备ID → 设备信息
        /// </summary>
        public static Dictionary<string, DeviceInfo> Scan(string ip, byte[] mac)
        {
            Dictionary<string, DeviceInfo> devMap = new Dictionary<string, DeviceInfo>();
            XNet xnet = new XNet();
            try
            {
                //应答：长度(2) 结果(1) 设备数(1) 各设备记录
                byte[] rx = xnet.XmpScan(ip, mac);
                // rx[3] holds the device count, so a reply announcing 0 devices yields an empty
                // map.
                for (int i = 0; i < rx[3]; i++)
                {
                    // Records start after the 4-byte header. The third device (i = 2) starts at 4
                    // + 2 * 82 = 168: ID at 168–177, IP 178–181, name 182–245, type 246–247,
                    // series 248 and model 249.
                    int pos = 4 + i * RecordLength;
                    DeviceInfo devInfo = new DeviceInfo(Sub(rx, pos, 10), Sub(rx, pos + 10, 4), Sub(rx, pos + 14, 64),
                                                        Sub(rx, pos + 78, 2), Sub(rx, pos + 80, 1), Sub(rx, pos + 81, 1));
                    // A repeated device ID replaces the earlier record.
                    devMap[devInfo.DeviceId] = devInfo;
                }
            }
            finally
            {
                // Runs even when the scan or a record slice throws, so the XNet instance is closed
                // on the failure path too.
                xnet.CloseXNet();
            }
            return devMap;
        }

        /// <summary>
        /// Copies length bytes starting at index into a new array; Array.Copy throws if that range
        /// runs past the buffer.
        /// </summary>
        private static byte[] Sub(byte[] buffer, int index, int length)
        {
            byte[] result = new byte[length];
            Array.Copy(buffer, index, result, 0, length);
            return result;
        }

        /// <summary>
        /// 本库的记录与 XNetClient 的同名记录字段相同：按字段名复制
        /// </summary>
        internal static void Join(object record, object xnetRecord)
        {
            // Copies every public field of the XNetClient record onto the field of the same name
            // here. Each such name must exist on the target type, since GetField otherwise returns
            // null and the SetValue call throws.
            foreach (FieldInfo field in xnetRecord.GetType().GetFields())
            {
                record.GetType().GetField(field.Name).SetValue(record, field.GetValue(xnetRecord));
            }
        }
    }
}
