/*
 * Describes one network adapter by its name, IP text and MAC bytes.
 */
using System.Net.Sockets;
namespace Bus_UdpScan
{
    public class NetAdapterInfo
    {
        public string Name;
        public string Ip;
        public byte[] Mac;
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal NetAdapterInfo(string _name, string _ip, byte[] _mac)
        {
            // Hands this instance and a matching XNetClient.NetAdapterInfo to UdpScan.Join; no
            // field is set here.
            UdpScan.Join(this, new XNetClient.NetAdapterInfo(_name, _ip, _mac));
        }
    }
}
