/*
 * Byte codes for the kinds of diagram cell, such as horizontal lines, contacts, comparisons,
 * coil-style instructions and comments.
 */
namespace Support.LadNodeNS
{
    /// <summary>
    /// Values are implicit from zero, so inserting a member shifts every later code.
    /// </summary>
    public enum NodeTypeEnum : byte
    {
        /// <summary>
        /// 无效类型
        /// </summary>
        ND_NONE,
        /// <summary>
        /// 横线
        /// </summary>
        ND_LIN,
        ND_INML,
        ND_INOT,
        /// <summary>
        /// Each comparison has a Left and a Right member on adjacent values.
        /// </summary>
        ND_EQ_Left,
        ND_EQ_Right,
        ND_GE_Left,
        ND_GE_Right,
        ND_NEQ_Left,
        ND_NEQ_Right,
        ND_NGE_Left,
        ND_NGE_Right,
        ND_DI,
        ND_NDI,
        ND_LABEL,
        ND_TMR,
        ND_CN_Top2,
        ND_CN_Top3,
        ND_CN_Mid,
        ND_CN_Frame,
        ND_CN_Bottom,
        ND_BOX,
        ND_OUT_Inst,
        ND_SET_Inst,
        ND_RST_Inst,
        ND_COMMENT,
        /// <summary>
        /// The G and LE pairs follow ND_COMMENT, apart from the other comparisons.
        /// </summary>
        ND_G_Left,
        ND_G_Right,
        ND_LE_Left,
        ND_LE_Right,
        ND_UpPulse,
        ND_DownPulse,
        ND_OUTD_Inst,
        ND_DW_EQ_Left,
        ND_DW_EQ_Right,
        ND_DW_GE_Left,
        ND_DW_GE_Right,
        ND_DW_NEQ_Left,
        ND_DW_NEQ_Right,
        ND_DW_NGE_Left,
        ND_DW_NGE_Right,
        ND_DW_G_Left,
        ND_DW_G_Right,
        ND_DW_LE_Left,
        ND_DW_LE_Right,
    }
}
