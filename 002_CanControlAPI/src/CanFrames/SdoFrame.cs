/*
 * Holds the fields of one SDO request as public mutable values, with no logic or checks.
 */
namespace CanFrames
{
    internal class SdoFrame
    {
        public byte NodeId;
        public ushort ObjectIndex;
        public byte SubIndex;
        public ushort DataSize;
        public uint Timeout;
        public bool IsRead;
        public uint Offset;
        public uint Value;
    }
}
