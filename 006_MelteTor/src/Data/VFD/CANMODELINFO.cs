using System.Runtime.InteropServices;

namespace MelteTor.Data.VFD
{
    /// <summary>
    /// 变频器（CANopen）固件中的机型信息，存放在文件 0x800 处（见 CANopenFile）
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct CANMODELINFO
    {
        /// <summary>机型代码</summary>
        public ushort Serial;
        /// <summary>bootloader代码</summary>
        public ushort BootVer;
    }
}
