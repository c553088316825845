#pragma warning disable 1591

using System.Collections.Generic;
using Newtonsoft.Json;

namespace ProtocolCommands
{
    /// <summary>
    /// Runs one kind of PLC test command against a server and reports the outcome as text.
    /// </summary>
    internal interface ICommandRunner
    {
        /// <summary>
        /// PLCTestCMDType starts at 1, so a default value of 0 matches no named command type.
        /// </summary>
        DLTestSever.ProtocolLayer.PLCTestCMDType CommandType();

        /// <summary>
        /// Takes the command as a single string and the server to act on. The result also goes back
        /// as a string, so both directions need an agreed text form.
        /// </summary>
        string Run(string command, DLTestSever.IPLCTestServer server);
    }
}

namespace DLTestSever
{
    /// <summary>
    /// Each method pairs with a CMDType member of similar name. WriteReg and ReadReg map to
    /// separate _short and _ushort members, one per overload. CMDType's Result and Max have no
    /// method here.
    /// </summary>
    public interface IDownloadSever
    {
        string OpenPrj(string filePath);

        /// <summary>
        /// The four flags have the same names as the DLParams fields, so a DLParams value supplies
        /// them field for field.
        /// </summary>
        string DownloadPrj(bool IsSerectDL, bool IsModbusDL, bool IsOnlineDL, bool DLUserData);

        string WriteClock();

        string ReleaseSerialPort();

        string PLCInit();

        string RunPLC();

        string StopPLC();

        string DownLoadUserData(int DataIndex);

        /// <summary>
        /// With a constant argument that fits both types, C# prefers the signed short overload.
        /// WriteReg(addr, 5) binds here, but WriteReg(addr, 40000) fits only ushort and binds to
        /// the next overload. A plain int variable fits neither without a cast.
        /// </summary>
        string WriteReg(int FstRegAddr, short Val);

        string WriteReg(int FstRegAddr, ushort Val);

        /// <summary>
        /// Out arguments must match exactly, so the declared type of the variable passed, short or
        /// ushort, picks the overload.
        /// </summary>
        string ReadReg(int FstRegAddr, out short Val);

        string ReadReg(int FstRegAddr, out ushort Val);

        string WriteCoil(int FstCoilAddr, bool Val);

        string ReadCoil(int FstCoilAddr, out bool Val);

        string Eth_Scan();

        string Eth_Download();

        string Eth_Active();
    }

    /// <summary>
    /// Methods follow PLCTestCMDType. Download, DownloadProject, DownloadInst, WriteArray,
    /// ReadArray, ReadRegIno, Enable_DisableTrans_V2, ReadTrans_V2CompareResult, GramChk and
    /// TestCompileTime each have a counterpart here. Write and Read have none of their own.
    /// </summary>
    public interface IPLCTestServer
    {
        string Download();

        string DownloadPrj(string filePath);

        string DownloadInst(string instStr);

        /// <summary>
        /// The address travels as text and the values as raw bytes. num is passed separately from
        /// value.Length, and nothing in this signature ties the two together.
        /// </summary>
        string WriteArray(string regAddr, int num, byte[] value);

        string ReadArray(string regAddr, int num, out byte[] value);

        /// <summary>
        /// One register type may report several RegSection ranges, hence a list per RegInfo.
        /// </summary>
        string ReadRegInfo(string regType, out List<global::DLTestSever.ProtocolLayer.RegInfo> regInfoLst);

        /// <summary>
        /// One flag drives both directions: true and false select the two states of the action
        /// module.
        /// </summary>
        string Enable_DisableTrans_V2(bool enable_disable);

        string ReadTrans_V2CompareResult(out string result);

        /// <summary>
        /// Unlike every other member here, the outcome comes back as an int rather than a status
        /// string.
        /// </summary>
        int GramChk(string instStr);

        /// <summary>
        /// The stage timings come back in CompileTimeStruct, beside the usual status string.
        /// </summary>
        string TestCompileTile(string instStr, bool isX86, string testinfoPath, out global::DLTestSever.ProtocolLayer.CompileTimeStruct time);
    }
}

#region 枚举类型

namespace DLTestSever.ProtocolLayer
{
    /// <summary>
    /// 基础数据类型枚
    /// </summary>
    public enum BaseDataTypeEnum
    {
        /// <summary>
        /// 布尔型
        /// </summary>
        BOOL = 1,
        /// <summary>
        /// 8位有符号整型
        /// </summary>
        INT8,
        /// <summary>
        /// 16位有符号整型
        /// </summary>
        INT16,
        /// <summary>
        /// 32位有符号整型
        /// </summary>
        INT32,
        /// <summary>
        /// 64位有符号整型
        /// </summary>
        INT64,
        /// <summary>
        /// 8位无符号整型
        /// </summary>
        UINT8,
        /// <summary>
        /// 16位无符号整型
        /// </summary>
        UINT16,
        /// <summary>
        /// 32位无符号整型
        /// </summary>
        UINT32,
        /// <summary>
        /// 64位无符号整型
        /// </summary>
        UINT64,
        /// <summary>
        /// 32位浮点型
        /// </summary>
        FLOAT,
        /// <summary>
        /// 64位浮点型
        /// </summary>
        DOUBLE,
    }

    /// <summary>
    /// 命令类别
    /// </summary>
    public enum CMDType
    {
        /// <summary>
        /// 命令执行结果
        /// </summary>
        Result,
        /// <summary>
        /// 打开工程文件
        /// </summary>
        OpenProject,
        /// <summary>
        /// 下载工程文件
        /// </summary>
        DownloadProject,
        /// <summary>
        ///  写时钟
        /// </summary>
        WriteClock,
        /// <summary>
        /// 释放串口
        /// </summary>
        ReleaseSerialPort,
        /// <summary>
        /// PLC初始化
        /// </summary>
        PLCInit,
        /// <summary>
        /// 写short型寄存器
        /// </summary>
        WriteReg_short,
        /// <summary>
        /// 写ushort型寄存器
        /// </summary>
        WriteReg_ushort,
        /// <summary>
        /// 读short型寄存器
        /// </summary>
        ReadReg_short,
        /// <summary>
        /// 读ushort型寄存器
        /// </summary>
        ReadReg_ushort,
        /// <summary>
        /// 写线圈
        /// </summary>
        WriteCoil,
        /// <summary>
        /// 读线圈
        /// </summary>
        ReadCoil,
        /// <summary>
        /// 运行PLC
        /// </summary>
        RunPLC,
        /// <summary>
        /// 停止PLC
        /// </summary>
        StopPLC,
        /// <summary>
        /// 下载用户数据
        /// </summary>
        DownloadUserData,
        /// <summary>
        /// 以太网扫描
        /// </summary>
        Eth_Scan,
        /// <summary>
        /// 以太网下载
        /// </summary>
        Eth_Download,
        /// <summary>
        /// 以太网激活
        /// </summary>
        Eth_Active,

        /// <summary>
        /// 命令最大值
        /// </summary>
        Max
    }

    /// <summary>
    /// 指令结果枚举
    /// </summary>
    public enum ResultCodeEnum
    {
        /// <summary>
        /// 成功
        /// </summary>
        Success,
        /// <summary>
        /// 失败
        /// </summary>
        Error,
        /// <summary>
        /// 未知命令
        /// </summary>
        UnknownCMD,
        /// <summary>
        /// 忙
        /// </summary>
        IsBusy
    }

    /// <summary>
    /// PLC测试指令类型枚举
    /// </summary>
    public enum PLCTestCMDType
    {
        /// <summary>
        /// 下载工程文件
        /// </summary>
        DownloadProject = 1,
        /// <summary>
        /// 下载指令串
        /// </summary>
        DownloadInst,
        /// <summary>
        /// 写
        /// </summary>
        Write,
        /// <summary>
        /// 读
        /// </summary>
        Read,
        /// <summary>
        /// 写数组
        /// </summary>
        WriteArray,
        /// <summary>
        /// 读数组
        /// </summary>
        ReadArray,
        /// <summary>
        /// 开/关动作模块
        /// </summary>
        Enable_DisableTrans_V2,
        /// <summary>
        /// 读动作模块比较结果
        /// </summary>
        ReadTrans_V2CompareResult,
        /// <summary>
        /// 读寄存器信息
        /// </summary>
        ReadRegIno,
        /// <summary>
        /// 语法分析
        /// </summary>
        GramChk,
        /// <summary>
        /// 测试编译时间
        /// </summary>
        TestCompileTime,
        /// <summary>
        /// 下载新工程
        /// </summary>
        Download,
    }

    #endregion

    #region 结构体类型

    /// <summary>
    /// Every stage time is a string, so its unit and format are whatever the producer writes.
    /// Summing stages needs parsing first.
    /// </summary>
    public struct CompileTimeStruct
    {
        /// <summary>
        /// 中间代码生成时间
        /// </summary>
        public string InterCodeTime;
        /// <summary>
        /// 语法分析耗时
        /// </summary>
        public string GramChkTime;
        /// <summary>
        /// 流程代码时间
        /// </summary>
        public string FlowCodeTime;
        /// <summary>
        /// 执行代码生成时间
        /// </summary>
        public string ExeCodeTime;
        /// <summary>
        /// 编译时间
        /// </summary>
        public string CompileTime;
        /// <summary>
        /// link时间
        /// </summary>
        public string LinkTime;
        /// <summary>
        /// 总时间
        /// </summary>
        public string TotalTime;
    }

    /// <summary>
    /// 读取出来的数据结构体
    /// </summary>
    public struct ImplementResult
    {

        /// <summary>
        /// 读取出来的结果类型
        /// </summary>
        public string ResultType;

        /// <summary>
        /// 异常描述
        /// </summary>
        public string ErrDescription;

        /// <summary>
        /// 读取地址结果
        /// </summary>
        public int ReadResultAddr;

        /// <summary>
        /// 读取内容结果
        /// </summary>
        public int ReadResultValue;

    }

    /// <summary>
    /// 命令结构体
    /// </summary>
    public struct DLParams
    {
        /// <summary>
        /// 工程路径
        /// </summary>
        public string ProjectPath;

        /// <summary>
        /// RS232下载
        /// </summary>
        public bool IsSerectDL;

        /// <summary>
        /// Modbus下载
        /// </summary>
        public bool IsModbusDL;

        /// <summary>
        /// Modbus在线下载
        /// </summary>
        public bool IsOnlineDL;

        /// <summary>
        /// 下载用户数据区
        /// </summary>
        public bool DLUserData;

        /// <summary>
        /// 要写入的寄存器地址（0-单个 1-多个）
        /// </summary>
        public int WriteAddr;

        /// <summary>
        /// 要写入的数据
        /// </summary>
        public int WriteValue;
    }
    /// <summary>
    /// Nothing here enforces NumMin &lt;= NumMax or ties Count to the span between them.
    /// </summary>
    public struct RegSection
    {
        public int Count;
        public int NumMin;
        public int NumMax;
    }

    /// <summary>
    /// In a default RegInfo, RegSections is null, not an empty list, so check before iterating.
    /// </summary>
    public struct RegInfo
    {
        public string RegType;
        public List<RegSection> RegSections;
    }

    public struct PLCTestReadRegInfo
    {
        public bool Result;
        public string ErrMsg;
        public string Value;
    }

    public struct PLCTestReadResult
    {
        public bool Result;
        public string ErrMsg;
        public string Value;
    }

    /// <summary>
    /// Unlike the single-value results, Value holds one string per element read.
    /// </summary>
    public struct PLCTestReadArrayResult
    {
        public bool Result;
        public string ErrMsg;
        public string[] Value;
    }

    public struct PLCTestReadTrans_V2CompareResult
    {
        public bool Result;
        public string ErrMsg;
        public string Value;
    }
    #endregion
}

#region PLCTest协议指令

namespace DLTestSever.ProtocolLayer
{
    /// <summary>
    /// 下载工程指令
    /// </summary>
    public struct DownloadProjectCMD
    {
        /// <summary>
        /// 指令ID
        /// </summary>
        public int ID;
        /// <summary>
        /// 工程文件路径
        /// </summary>
        public string Path;
    }
    /// <summary>
    /// 下载指令串指令
    /// </summary>
    public struct DownloadInstCMD
    {
        /// <summary>
        /// 指令ID
        /// </summary>
        public int ID;
        /// <summary>
        /// 指令Unicode字符串
        /// </summary>
        public string InstStr;
    }
    /// <summary>
    /// 写指令
    /// </summary>
    public struct WriteCMD
    {
        /// <summary>
        /// 指令ID
        /// </summary>
        public int ID;
        /// <summary>
        /// 寄存器地址
        /// </summary>
        public string RegAddr;
        /// <summary>
        /// 写入数值
        /// </summary>
        public string Value;
        /// <summary>
        /// 寄存器的数据类型
        /// </summary>
        public int DataType;
    }
    /// <summary>
    /// 读指令
    /// </summary>
    public struct ReadCMD
    {
        /// <summary>
        /// 指令ID
        /// </summary>
        public int ID;
        /// <summary>
        /// 寄存器地址
        /// </summary>
        public string RegAddr;
        /// <summary>
        /// 寄存器的数据类型
        /// </summary>
        public int DataType;
    }
    /// <summary>
    /// 写数组指令
    /// </summary>
    public struct WriteArrayCMD
    {
        /// <summary>
        /// 指令ID
        /// </summary>
        public int ID;
        /// <summary>
        /// 写入起始地址
        /// </summary>
        public string RegAddr;
        /// <summary>
        /// 写入个数
        /// </summary>
        public int Num;
        /// <summary>
        /// 写入数值
        /// </summary>
        public string[] Value;
        /// <summary>
        /// 寄存器的数据类型
        /// </summary>
        public int DataType;
    }
    /// <summary>
    /// 读数组指令
    /// </summary>
    public struct ReadArrayCMD
    {
        /// <summary>
        /// 指令ID
        /// </summary>
        public int ID;
        /// <summary>
        /// 起始地址
        /// </summary>
        public string RegAddr;
        /// <summary>
        /// 读取个数
        /// </summary>
        public int Num;
        /// <summary>
        /// 寄存器的数据类型
        /// </summary>
        public int DataType;
    }

    /// <summary>
    /// 读寄存器信息指令
    /// </summary>
    public struct ReadRegInfoCMD
    {
        /// <summary>
        /// 指令ID
        /// </summary>
        public int ID;
        /// <summary>
        /// 寄存器类型
        /// </summary>
        public string RegType;
    }
    /// <summary>
    /// 动作模块指令
    /// </summary>
    public struct Enable_DisableTrans_V2CMD
    {
        /// <summary>
        /// 指令ID
        /// </summary>
        public int ID;
        /// <summary>
        /// 开/关动作模块
        /// </summary>
        public bool Enable_Disable;
    }
    /// <summary>
    /// 读动作模块比较结果指令
    /// </summary>
    public struct ReadTrans_V2CompareResultCMD
    {
        /// <summary>
        /// 指令ID
        /// </summary>
        public int ID;
    }
    /// <summary>
    /// 语法分析指令
    /// </summary>
    public struct GramChkCMD
    {
        /// <summary>
        /// 指令ID
        /// </summary>
        public int ID;
        /// <summary>
        /// 指令Unicode字符串
        /// </summary>
        public string InstStr;
    }
    /// <summary>
    /// 编译测试指令
    /// </summary>
    public struct TestComlileTimeCMD
    {
        /// <summary>
        /// 指令ID
        /// </summary>
        public int ID;
        /// <summary>
        /// 指令Unicode字符串所在的路径
        /// </summary>
        public string InstStrPath;
        /// <summary>
        /// 是否是X86架构
        /// </summary>
        public bool IsX86;
        /// <summary>
        /// 编译记录Path路径
        /// </summary>
        public string TestInfoPath;
    }
    /// <summary>
    /// 操作下位机指令
    /// </summary>
    public struct DownloadCMD
    {
        /// <summary>
        /// 指令ID
        /// </summary>
        public int ID;
        /// <summary>
        /// 指令Unicode字符串
        /// </summary>
        public string InstStr;
    }
}

#endregion PLCTest协议指令

namespace DataCodecs
{
    /// <summary>
    /// 上下文接口
    /// </summary>
    internal interface IDataCodec
    {
        /// <summary>
        /// 基础类型枚举
        /// </summary>
        DLTestSever.ProtocolLayer.BaseDataTypeEnum DataType
        {
            // Names the base type this codec converts. BaseDataTypeEnum starts at BOOL = 1, so 0
            // names no type.
            get;
        }

        /// <summary>
        /// 获取具体的undefined数据，然后翻译成一个字节数组byte[]
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        byte[] Encode(string value);

        /// <summary>
        /// 从下位机反馈回来的字节数组转换成String的值
        /// </summary>
        /// <param name="data"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        string Decode(byte[] data, int index);

        /// <summary>
        /// 字节数
        /// </summary>
        int Size
        {
            // Byte width of one encoded value. Going by the enum's own bit widths, an INT32 codec
            // gives 32 / 8 = 4 and a DOUBLE codec 64 / 8 = 8.
            get;
        }
    }
}
