/*
 * Numeric code tables for the XNet client: register and coil area codes, device kinds, safe-mode
 * levels, object classes and file numbers, with no logic of their own.
 */
using System.Net.NetworkInformation;

namespace XNetClient
{
    /// <summary>
    /// Register codes start at 0x80, with the two system entries at 0xf0 and 0xf1, so they never
    /// overlap the coil codes below, which stay under 0x13.
    /// </summary>
    public enum XNetRegs
    {
        D = 0X80,
        TD = 0x81,
        CD = 0X82,
        SD = 0X83,
        ETD = 0X85,
        ID = 0x86,
        QD = 0x87,
        HD = 0X88,
        HTD = 0x89,
        HCD = 0x8a,
        HSCD = 0x8b,
        HSD = 0x8c,
        FD = 0x8d,
        SFD = 0x8e,
        XNET_Reg_SYSPara = 0xf1,   //设备系统参数
        TX = 0xf0
    }

    public enum XNetCoils
    {
        X = 0X01,
        Y = 0X02,
        M = 0X03,
        S = 0X04,
        T = 0x05,
        C = 0X06,
        ET = 0x07,
        HM = 0X08,
        HS = 0X09,
        HT = 0X0a,
        HC = 0X0b,
        HSC = 0X0c,
        SM = 0X0d,
        SEM = 0X12,
    }

    /// <summary>
    /// No explicit values are given, so members count up from 0 in declaration order, and inserting
    /// or reordering one shifts every later value.
    /// </summary>
    public enum XNetDevice
    {
        PLC_XD,             //惠进小型plc
        PLC_XE,             //共进小型plc
        TouchWin,           //触摸屏
        WBox,               //wifi模块
        _4GBox,             //4G模块
        ABox,               //模拟量扩展
        COBox,              //串口扩展
    }

    /// <summary>
    /// Declared without an access modifier, so it is internal to this assembly.
    /// </summary>
    enum E_SafeMode
    {
        SafeMode1 = 0X01,
        SafeMode2 = 0X02,
        SafeMode3 = 0X03
    }

    /// <summary>
    /// 三种对象
    /// </summary>
    public enum SO_Class
    {
        SO_SC = 0,  //系统控制
        SO_UC = 1,  //用户控制
        SO_PV = 2,  //过程值
        SO_FL = 3,  //文件
    }

    /// <summary>
    /// 文件编号
    /// </summary>
    public enum FL_No
    {
        FL_EDS = 0,     //EDS文件
    }
}
