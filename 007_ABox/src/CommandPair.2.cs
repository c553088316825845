/*
 * Holds one command's settings as public string fields, with no behaviour of its own; values that
 * look numeric, such as offsets and counts, are kept as text.
 */
using System.Collections.Generic;

namespace ABox
{
    public class CommandPair
    {
        public string DeviceName;
        public string Interface;
        public string IDNo;
        public string CmdName;
        public string DeviceAddr;
        public string ShowProtocol;
        public string DataFormat;
        public string DataObj;
        public string StartOffset;
        public string ObjNum;
        public string ABoxObj;
        public string ABoxStartOffset;
        public string HdaTime;
        public string LinkFlag;
        /// <summary>
        /// The DevLinkFlag and DevCardInfo fields form parallel sets of enable, object name, data
        /// format and offset.
        /// </summary>
        public string DevLinkFlagEnable;
        public string DevLinkFlagObjName;
        public string DevLinkFlagDataFormat;
        public string DevLinkFlagOffset;
        public string DevCardInfoEnable;
        public string DevCardInfoObjName;
        public string DevCardInfoDataFormat;
        public string DevCardInfoOffset;
        public string ShowInfo;
        /// <summary>
        /// Starts as an empty list rather than null, so a new instance can be enumerated or added
        /// to without a null check.
        /// </summary>
        public List<string> CmdPowers = new List<string>();
    }
}
