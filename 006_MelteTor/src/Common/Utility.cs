/*
 * Provides the Modbus CRC used by ModBusUtility, plus helpers for combo boxes whose items are
 * ItemStruct objects. InitCombbox fills a box, SetUIControl selects by value, and GetComboxValue
 * looks up a value by its displayed text.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace MelteTor.Common
{
    internal static class Utility
    {
        /// <summary>
        /// Modbus CRC16（多项式0xA001，初值0xFFFF）：crc1 高字节，crc2 低字节（数据中低字节在前）
        /// </summary>
        internal static void CRC16(byte[] buffer, int len, out byte crc1, out byte crc2)
        {
            ushort crc = 0xFFFF;
            for (int i = 0; i < len; i++)
            {
                // Reflected form: each byte enters at the low end and bits shift right, applying
                // 0xA001 when a 1 falls out.
                crc ^= buffer[i];
                for (int j = 0; j < 8; j++)
                {
                    crc = (crc & 1) != 0 ? (ushort)((crc >> 1) ^ 0xA001) : (ushort)(crc >> 1);
                }
            }
            // Frames store crc2 before crc1, as ModBusUtility.AppendCRC does.
            crc1 = (byte)(crc >> 8);
            crc2 = (byte)crc;
        }

        /// <summary>
        /// 下拉框中显示为 text 的选项的值
        /// </summary>
        internal static object GetComboxValue(ComboBox cbx, string text)
        {
            // Every item is cast to ItemStruct, so any other item type throws
            // InvalidCastException. The first matching name wins, and no match returns null.
            foreach (ItemStruct item in cbx.Items)
            {
                if (item.Name == text)
                {
                    return item.Value;
                }
            }
            return null;
        }

        internal static void InitCombbox(ComboBox cbx, List<ItemStruct> items)
        {
            cbx.Items.Clear();
            cbx.Items.AddRange(items.ToArray());
        }

        /// <summary>
        /// 选中值为 value 的选项，没有则选中第一项
        /// </summary>
        internal static void SetUIControl(ComboBox cbx, object value)
        {
            int index = cbx.Items.Count > 0 ? 0 : -1;
            // The loop does not stop at a match, so if several items share the value the last one
            // is selected; an empty box gets -1.
            for (int i = 0; i < cbx.Items.Count; i++)
            {
                if (Equals(((ItemStruct)cbx.Items[i]).Value, value))
                {
                    index = i;
                }
            }
            cbx.SelectedIndex = index;
        }
    }

    /// <summary>
    /// 下拉框选项：显示文字与对应的值
    /// </summary>
    internal class ItemStruct
    {
        internal string Name;
        internal object Value;

        internal ItemStruct(string name, object value)
        {
            this.Name = name;
            this.Value = value;
        }

        /// <summary>
        /// The ComboBox shows each item's ToString, so this is the displayed text.
        /// </summary>
        public override string ToString()
        {
            return this.Name;
        }
    }
}
