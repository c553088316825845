/*
 * Plain value type of public fields with no methods, so nothing checks or fills these values.
 */
namespace XNetClient
{
    public struct St_deviceInfo
    {
        public ushort net;
        public ushort station;
        public byte type;
        public byte serial;
        public byte model;
        public byte commNo;
        public string[] idArray;
        public string idStr;
    }
}
