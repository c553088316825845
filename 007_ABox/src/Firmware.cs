/*
 * Declares enums naming firmware tags, hardware tags and ABox models, whose underlying values
 * follow declaration order from zero.
 */
using System.Windows.Forms;




namespace ABox
{
    #region FirmwareTags

    public enum FirmwareTags
    {
        Tag1_0_23,
        Tag1_0_24,
        Tag1_0_25,
    }

    #endregion

    #region HardwareTags

    public enum HardwareTags
    {
        TagH1,
        TagH2
    }

    #endregion

    #region ABoxModels

    public enum ABoxModels
    {
        ABox,
        ABox_4G,
        ABox_Wifi
    }
    #endregion
}
