/*
 * Text box for a dotted four-number address. It reads its text back as normalized text or as a
 * 32-bit number, and writes either form into the text. Reading validates the text every time. The
 * UInt32 reader goes through the string reader, so both follow the same rules. In Mask mode both
 * also reject masks whose one bits are not contiguous.
 */
using System;
using System.Windows.Forms;

namespace IPBox
{
    /// <summary>
    /// IP地址/子网掩码输入框，格式 a.b.c.d
    /// </summary>
    public class IPTextBox : TextBox
    {
        public enum TextBoxType
        {
            IP,
            Mask
        }

        /// <summary>
        /// 输入框类型：IP或掩码
        /// </summary>
        public TextBoxType textBoxType { get; set; }

        public IPTextBox()
        {
            // 15 characters fit the longest form, 255.255.255.255.
            MaxLength = 15;
        }

        /// <summary>
        /// 输出IP/掩码字符串，输入不合法时返回""
        /// </summary>
        public string OutPutStrIPorMask()
        {
            string[] parts = Text.Trim().Split('.');
            if (parts.Length != 4)
            {
                return "";
            }
            byte[] bytes = new byte[4];
            for (int i = 0; i < 4; i++)
            {
                // Each part must be 1 to 3 characters long and parse as a byte (0 to 255); "010"
                // passes and is returned as "10".
                if (parts[i].Length == 0 || parts[i].Length > 3 || !byte.TryParse(parts[i], out bytes[i]))
                {
                    return "";
                }
            }
            if (textBoxType == TextBoxType.Mask)
            {
                //掩码必须为连续的1
                UInt32 mask = ((UInt32)bytes[0] << 24) | ((UInt32)bytes[1] << 16) | ((UInt32)bytes[2] << 8) | bytes[3];
                if ((~mask & (~mask + 1)) != 0)
                {
                    return "";
                }
            }
            return bytes[0] + "." + bytes[1] + "." + bytes[2] + "." + bytes[3];
        }

        /// <summary>
        /// 输入IP/掩码字符串
        /// </summary>
        public void InPutStrIPorMask(string _str)
        {
            Text = _str;
        }

        /// <summary>
        /// 输出IP/掩码数值（a为最高字节），输入不合法时返回0
        /// </summary>
        public UInt32 OutPutUInt32IPorMask()
        {
            string str = OutPutStrIPorMask();
            if (str == "")
            {
                // 0 stands for invalid text, and it is also the value of a valid 0.0.0.0.
                return 0;
            }
            string[] parts = str.Split('.');
            return (UInt32.Parse(parts[0]) << 24) | (UInt32.Parse(parts[1]) << 16) | (UInt32.Parse(parts[2]) << 8) | UInt32.Parse(parts[3]);
        }

        /// <summary>
        /// 输入IP/掩码数值（a为最高字节）
        /// </summary>
        public void InPutUInt32IPorMask(UInt32 _value)
        {
            Text = (_value >> 24) + "." + ((_value >> 16) & 0xff) + "." + ((_value >> 8) & 0xff) + "." + (_value & 0xff);
        }
    }
}
