/*
 * Byte-sized codes for register kinds, split into two numeric ranges.
 */
namespace Support.InstInfoNS
{
    public enum InternalRegTypeEnum : byte
    {
        None = 0, X = 1, Y, M, S, T, C, ET, HM, HS, HT, HC, HSC, SM, SSM, TG, HTG, PF, SEM,
        /// <summary>
        /// D starts at 128; ETD skips 132.
        /// </summary>
        MFD = 146, D = 128, TD, CD, SD, ETD = 133, ID, QD, HD, HTD, HCD, HSCD, HSD, FD, SFD, SSFD, SSD, FS
    }
}
