/*
 * Holds one CAN channel's settings (channel, baud rate, frame cache size, CANopen node id and CAN
 * type) and converts baud rates between plain bit-per-second integers and the CanBusBaudRate enum.
 * The five-argument constructor sends its integer baud rate through ConvertBaudRate(int), while
 * the channel and cache size are cast directly. ConvertBaudRate(CanBusBaudRate) does the reverse
 * lookup, so callers can store the enum and still report a numeric rate. The two lookups are not
 * exact inverses for every value, as noted at the individual cases.
 */
using System;
/// <summary>  
/// CAN通信相关函数定义
/// </summary>
namespace CanControlAPI
{
    /// <summary>
    /// CAN通讯相关信息
    /// </summary>
    public class CanBus
    {
        /// <summary>
        /// CAN通讯线号
        /// </summary>
        public CanBusStation CannelIndex;
        /// <summary>
        /// 波特率
        /// </summary>
        public CanBusBaudRate BaudRate;
        /// <summary>
        /// CAN缓存区空间中最多保留的帧数
        /// </summary>
        public CanBusCacheBit CacheBit;
        /// <summary>
        /// Canopen NodeID
        /// </summary>
        public int NodeId;
        /// <summary>
        /// Can类型
        /// </summary>
        public CanType Type;
        /// <summary>
        /// 构造函数
        /// </summary>
        public CanBus()
        {
        }
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="cannelIndex"></param>
        /// <param name="baudRate"></param>
        /// <param name="cacheBit"></param>
        /// <param name="nodeId"></param>
        /// <param name="type"></param>
        public CanBus(int cannelIndex, int baudRate, int cacheBit, int nodeId, CanType type)
        {
            // A C# enum cast does not check the value, so an integer with no named CanBusStation
            // member is stored as it is, without error.
            this.CannelIndex = (CanBusStation)cannelIndex;
            // Unlike the other enum fields, the baud rate is looked up by its value in bits per
            // second rather than cast from an underlying number: 500000 becomes
            // ZLG_CAN_CAN_BAUDRATE_500k.
            this.BaudRate = ConvertBaudRate(baudRate);
            // This is cast without a check, like the channel, so the integer must already be a
            // CanBusCacheBit underlying value.
            this.CacheBit = (CanBusCacheBit)cacheBit;
            this.NodeId = nodeId;
            this.Type = type;
        }
        /// <summary>
        /// 根据波特率int类型获取枚举类型
        /// </summary>
        /// <param name="baudRate"></param>
        /// <returns></returns>
        public CanBusBaudRate ConvertBaudRate(int baudRate)
        {
            // Only exact bit-per-second values match a case. A nearby rate such as 499999 matches
            // nothing and drops to the default below.
            switch(baudRate)
            {
                case 10000:
                    return CanBusBaudRate.ZLG_CAN_CAN_BAUDRATE_10k;
                case 12500:
                    return CanBusBaudRate.ZLG_CAN_CAN_BAUDRATE_12k5;
                case 20000:
                    return CanBusBaudRate.ZLG_CAN_CAN_BAUDRATE_20k;
                case 25000:
                    return CanBusBaudRate.ZLG_CAN_CAN_BAUDRATE_25k;
                case 31250:
                    return CanBusBaudRate.ZLG_CAN_CAN_BAUDRATE_31k25;
                case 33000:
                    return CanBusBaudRate.ZLG_CAN_CAN_BAUDRATE_33k33;
                case 40000:
                    return CanBusBaudRate.ZLG_CAN_CAN_BAUDRATE_40k;
                case 50000:
                    return CanBusBaudRate.ZLG_CAN_CAN_BAUDRATE_50k;
                case 62000:
                // Both 62000 and 62500 select the 62.5k member, so either spelling of this rate is
                // accepted.
                case 62500:
                    return CanBusBaudRate.ZLG_CAN_CAN_BAUDRATE_62k5;
                case 80000:
                    return CanBusBaudRate.ZLG_CAN_CAN_BAUDRATE_80k;
                case 83000:
                    return CanBusBaudRate.ZLG_CAN_CAN_BAUDRATE_83k33;
                case 100000:
                    return CanBusBaudRate.ZLG_CAN_CAN_BAUDRATE_100k;
                case 125000:
                    return CanBusBaudRate.ZLG_CAN_CAN_BAUDRATE_125k;
                case 200000:
                    return CanBusBaudRate.ZLG_CAN_CAN_BAUDRATE_200k;
                case 250000:
                    return CanBusBaudRate.ZLG_CAN_CAN_BAUDRATE_250k;
                case 400000:
                    return CanBusBaudRate.ZLG_CAN_CAN_BAUDRATE_400k;
                case 500000:
                    return CanBusBaudRate.ZLG_CAN_CAN_BAUDRATE_500k;
                case 666000:
                    return CanBusBaudRate.ZLG_CAN_CAN_BAUDRATE_666k;
                case 1000000:
                    return CanBusBaudRate.ZLG_CAN_CAN_BAUDRATE_1M;
                case 2000000:
                    return CanBusBaudRate.ZLG_CAN_CAN_BAUDRATE_2M;
                case 5000000:
                    return CanBusBaudRate.ZLG_CAN_CAN_BAUDRATE_5M;
            }
            // Any unlisted rate, including 0 or a negative number, silently becomes 250k instead
            // of raising an error.
            return CanBusBaudRate.ZLG_CAN_CAN_BAUDRATE_250k;
        }
        /// <summary>
        /// 根据波特率枚举类型获取int类型
        /// </summary>
        /// <param name="baudRate"></param>
        /// <returns></returns>
        public int ConvertBaudRate(CanBusBaudRate baudRate)
        {
            // This reverses the integer overload. The fractional members return shortened figures:
            // 33k33 gives 33000 and 83k33 gives 83000.
            switch (baudRate)
            {
                case CanBusBaudRate.ZLG_CAN_CAN_BAUDRATE_10k:
                    return 10000;
                case CanBusBaudRate.ZLG_CAN_CAN_BAUDRATE_12k5:
                    return 12500;
                case CanBusBaudRate.ZLG_CAN_CAN_BAUDRATE_20k:
                    return 20000;
                case CanBusBaudRate.ZLG_CAN_CAN_BAUDRATE_25k:
                    return 25000;
                case CanBusBaudRate.ZLG_CAN_CAN_BAUDRATE_31k25:
                    return 31250;
                case CanBusBaudRate.ZLG_CAN_CAN_BAUDRATE_33k33:
                    return 33000;
                case CanBusBaudRate.ZLG_CAN_CAN_BAUDRATE_40k:
                    return 40000;
                case CanBusBaudRate.ZLG_CAN_CAN_BAUDRATE_50k:
                    return 50000;
                // This returns 62000 rather than 62500, so a rate of 62500 passed to the
                // constructor reads back here as 62000.
                case CanBusBaudRate.ZLG_CAN_CAN_BAUDRATE_62k5:
                    return 62000;
                case CanBusBaudRate.ZLG_CAN_CAN_BAUDRATE_80k:
                    return 80000;
                case CanBusBaudRate.ZLG_CAN_CAN_BAUDRATE_83k33:
                    return 83000;
                case CanBusBaudRate.ZLG_CAN_CAN_BAUDRATE_100k:
                    return 100000;
                case CanBusBaudRate.ZLG_CAN_CAN_BAUDRATE_125k:
                    return 125000;
                case CanBusBaudRate.ZLG_CAN_CAN_BAUDRATE_200k:
                    return 200000;
                case CanBusBaudRate.ZLG_CAN_CAN_BAUDRATE_250k:
                    return 250000;
                case CanBusBaudRate.ZLG_CAN_CAN_BAUDRATE_400k:
                    return 400000;
                case CanBusBaudRate.ZLG_CAN_CAN_BAUDRATE_500k:
                    return 500000;
                case CanBusBaudRate.ZLG_CAN_CAN_BAUDRATE_666k:
                    return 666000;
                case CanBusBaudRate.ZLG_CAN_CAN_BAUDRATE_1M:
                    return 1000000;
                case CanBusBaudRate.ZLG_CAN_CAN_BAUDRATE_2M:
                    return 2000000;
                case CanBusBaudRate.ZLG_CAN_CAN_BAUDRATE_5M:
                    return 5000000;
            }
            // Only an enum value with no case above reaches this line, such as one produced by an
            // unchecked cast. It returns 0 in place of a rate.
            return 0;
        }
    }
}
