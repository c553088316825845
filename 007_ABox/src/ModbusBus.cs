/*
 * Modbus bus that fixes the bit and word object lists and limits per-command counts.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;

namespace ABox
{
    public class ModbusBus : BusBase
    {
        public ModbusBus(XmlDocument _xmlBus)
            : base(_xmlBus)
        {

        }

        /// <summary>
        /// A new list on each call: coils 0x and discrete inputs 1x.
        /// </summary>
        public override List<string> Bits
        {
            get
            {
                return new List<string>() { "0x", "1x" };
            }
        }

        /// <summary>
        /// A new list on each call: input registers 3x and holding registers 4x.
        /// </summary>
        public override List<string> Words 
        {
            get
            {
                return new List<string>() { "3x", "4x" };
            }
        }

        /// <summary>
        /// Only 0x and 4x counts are limited; 1x, 3x and the offset are not checked, and a
        /// non-numeric count makes int.Parse throw FormatException.
        /// </summary>
        public override void CheckViewCmd(string _obj, string _offset, string _num)
        {
            if (_obj == "0x")
            {
                if (int.Parse(_num) > 1900)
                {
                    throw new Exception(MultiLanguage.Language.GetString("指令异常：单条Modbus指令，最对读写线圈的数量此处限制为1900个。", "Num error: Modbus coil obj num should be no more then 1900."));
                }
            }
            else if (_obj == "4x")
            {
                // Example: 4x with count "121" throws, while "120" passes.
                if (int.Parse(_num) > 120)
                {
                    throw new Exception(MultiLanguage.Language.GetString("指令异常：单条Modbus指令，最对读写寄存器的数量此处限制为120个。", "Num error: Modbus reg obj num should be no more then 120."));
                }
            }
        }
    }
}
