/*
 * Holds one device's identity both as readable values and as raw byte arrays, though the internal
 * constructor receives only the raw arrays.
 */
using System;
using Bus_UdpScan;
namespace Bus_UdpScan
{
    public class DeviceInfo
    {
        public string DeviceId;
        public string DeviceIp;
        public string DeviceName;
        public int DeviceType;
        public int DeviceSerial;
        public int DeviceModel;
        public byte[] Id ;
        public byte[] Ip ;
        public byte[] Name ;
        public byte[] Type ;
        public byte[] Serial ;
        public byte[] Model ;
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal DeviceInfo(byte[] _id, byte[] _ip, byte[] _name, byte[] _type, byte[] _serial, byte[] _model)
		{
			// Passes this instance to UdpScan.Join, with the same six arrays in the same order
			// wrapped in an XNetClient.DeviceInfo; no field is assigned here.
			UdpScan.Join(this, new XNetClient.DeviceInfo(_id, _ip, _name, _type, _serial, _model));
		}
	}
}
