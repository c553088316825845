/*
 * Maps the parameters read from an ABox to enum labels for its model, firmware generation and
 * hardware generation.
 */
namespace ABox
{
    /// <summary>
    /// 由ABox系统参数（型号码、硬件版本、软件版本）得到型号及版本标签
    /// </summary>
    public static class VersionController
    {
        /// <summary>
        /// ABox型号：型号码 1=4G，2=Wifi，其余为ABox
        /// </summary>
        public static ABoxModels GetABoxModel()
        {
            switch (ABoxConfigForm.ABoxModelCode)
            {
                case 1:
                    return ABoxModels.ABox_4G;
                case 2:
                    return ABoxModels.ABox_Wifi;
                default:
                    return ABoxModels.ABox;
            }
        }

        /// <summary>
        /// 固件版本标签：1.0.23及以前，1.0.24，1.0.25及以后
        /// </summary>
        public static FirmwareTags GetFirmwareTag()
        {
            // Packs major, minor and patch into one comparable number: 1.0.24 gives 1000024, and
            // 1.1.0 gives 1001000, which maps to Tag1_0_25. The ordering holds while minor and
            // patch stay below 1000.
            int version = ABoxConfigForm.SoftVersion0 * 1000000 + ABoxConfigForm.SoftVersion1 * 1000 + ABoxConfigForm.SoftVersion2;
            if (version <= 1000023)
            {
                return FirmwareTags.Tag1_0_23;
            }
            if (version == 1000024)
            {
                return FirmwareTags.Tag1_0_24;
            }
            return FirmwareTags.Tag1_0_25;
        }

        /// <summary>
        /// 硬件版本标签：H1及以前，H2及以后
        /// </summary>
        public static HardwareTags GetHardwareTag()
        {
            // Version 0 and any negative value also count as H1.
            if (ABoxConfigForm.HardVersion <= 1)
            {
                return HardwareTags.TagH1;
            }
            return HardwareTags.TagH2;
        }
    }
}
