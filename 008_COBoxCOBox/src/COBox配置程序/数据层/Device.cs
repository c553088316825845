namespace COBox.COBox配置程序.数据层
{
    /// <summary>
    /// CAN总线上的一个设备：EDS对象（当前配置）、EDS备份（原始配置）、站号和名称
    /// </summary>
    public class Device
    {
        /// <summary>当前配置的EDS</summary>
        public EDS Eds;
        /// <summary>EDS文件原样，用于恢复和比较修改</summary>
        public EDS EdsBackup;
        public byte NodeID;
        public bool IsMaster;
        /// <summary>用户给设备起的名字</summary>
        public string CustomName;

        private CanBus bus;

        public Device(EDS _eds, byte _nodeId, bool _isMaster, CanBus _bus, string _name)
        {
            Eds = _eds;
            // EdsBackup is a separate clone, so edits to Eds never reach it.
            EdsBackup = _eds.Clone();
            NodeID = _nodeId;
            IsMaster = _isMaster;
            bus = _bus;
            CustomName = _name;
        }

        /// <summary>界面上显示的名字（站号+名字），总线内唯一</summary>
        public string UIName
        {
            get { return "[" + NodeID.ToString() + "] " + CustomName; }
        }

        /// <summary>
        /// 克隆从站：复制PDO映射等配置，PDO的COB-ID恢复为EDS的原值（不继承连接）
        /// </summary>
        public Device SlaveClone()
        {
            Device clone = new Device(Eds.Clone(), NodeID, IsMaster, bus, CustomName);
            // This replaces the backup the constructor just made from the copied current EDS. The
            // clone therefore keeps the original file state as its baseline.
            clone.EdsBackup = EdsBackup.Clone();
            foreach (Section pdo in clone.Eds.GetPDOSections())
            {
                // The first five characters are "[" plus the 4-digit index; for example, "[1800]"
                // gives "[1800sub1]".
                string cobIdName = pdo.Name.Substring(0, 5) + "sub1]";
                clone.Eds.SetKeyValue(cobIdName, "DefaultValue", EdsBackup.GetKeyValue(cobIdName, "DefaultValue"));
            }
            return clone;
        }

        #region PLC寄存器映射范围（信捷主站）
        public string GetRpdoRegRange()
        {
            return Eds.GetRpdoRegRange_PELTARO();
        }

        public string GetTpdoRegRange()
        {
            return Eds.GetTpdoRegRange_PELTARO();
        }

        public string GetExInfoRegRange()
        {
            return Eds.GetExInfoRegRange_PELTARO();
        }

        public void SetRpdoRegRange(int _startOffset)
        {
            Eds.SetRpdoRegRange_PELTARO(NodeID, _startOffset);
        }

        public void SetTpdoRegRange(int _startOffset)
        {
            Eds.SetTpdoRegRange_PELTARO(NodeID, _startOffset);
        }

        public void SetExInfoRegRange(int _startOffset)
        {
            if (IsMaster)
            {
                Eds.SetExInfoRegRange_PELTARO_Mstr(_startOffset);
            }
            else
            {
                Eds.SetExInfoRegRange_PELTARO_Slav(_startOffset);
            }
        }

        /// <summary>
        /// PDO连接或映射改变后，按原起始地址重新计算主站的寄存器范围
        /// </summary>
        public void UpdateRegRanges()
        {
            // Only an EDS identified as that master gets register ranges. Start offsets are read
            // back from the EDS, so the start stays the same and only min and max move.
            if (Eds.IsPeltaroMaster() == false)
            {
                return;
            }
            SetRpdoRegRange((int)Eds.GetRxPdoPLCMapStartOffset_PELTARO());
            SetTpdoRegRange((int)Eds.GetTxPdoPLCMapStartOffset_PELTARO());
        }
        #endregion
    }
}
