/*
 * Holds one command's settings as plain public fields with no methods or checks, so
 * numeric-looking values such as offsets and counts stay as text.
 */
using System.Collections.Generic;

namespace ABox
{
    public class CommandPair
    {
        /// <summary>
        /// Defaults to null, like every other string field here, until something assigns it.
        /// </summary>
        public  string IDNo;                //新增的ID编号 [+]
        /// <summary>
        /// Starts as an empty list, so it is not null unless reassigned, and duplicate entries are
        /// not prevented.
        /// </summary>
        public List<string> CmdPowers = new List<string>();             //ABox额外加上的指令权限 [+]
        public string DeviceName;           //设备名称
        public string CmdName;              //指令名称
        public string Interface;            //接口
        public string DeviceAddr;           //设备地址
        public string ShowProtocol;         //显示协议
        public string DataFormat;           //数据规格
        public string DataObj;              //设备对象
        public string StartOffset;          //设备对象起始偏移
        public string ObjNum;               //数量
        public string ABoxObj;              //ABox对象
        public string ABoxStartOffset;      //ABox对象起始偏移
        public string HdaTime;              //历史数据时间
        public string LinkFlag;             //连接标志
        public string ShowInfo;             //指令信息文本
        /// <summary>
        /// Defaults to false, as does DevCardInfoEnable.
        /// </summary>
        public bool DevLinkFlagEnable;      //连接标志使能
        public string DevLinkFlagDataFormat;//连接标志数据格式
        public string DevLinkFlagObjName;   //连接标志对象
        public string DevLinkFlagOffset;    //连接标志指针偏移

        public bool DevCardInfoEnable;      //卡件类型使能
        public string DevCardInfoDataFormat;//卡件类型数据格式
        public string DevCardInfoObjName;   //卡件类型对象
        public string DevCardInfoOffset;    //卡件类型指针偏移
    }
}
