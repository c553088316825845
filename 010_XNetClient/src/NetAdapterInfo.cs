/*
 * Holds an adapter's name, its IP as text, and a MAC copied from the first six bytes of the given
 * array.
 */
namespace XNetClient
{
    public class NetAdapterInfo
    {
        public string Name;
        public string Ip;
        public byte[] Mac = new byte[6];
        public NetAdapterInfo(string _name, string _ip, byte[] _mac)
        {
            Name = _name;
            Ip = _ip;
            System.Array.Copy(_mac, 0, Mac, 0, 6);
        }
    }
}
