/*
 * Declares what a bus protocol supplies: its data formats, its bit, byte, word and double-word
 * object lists, read-only checks and per-format increments.
 */
using System.Collections.Generic;

namespace ABox
{
    //////////////////////////////////////////////////////
    //IBus
    //////////////////////////////////////////////////////
    interface IBus
    {
        string RealProtocol { get; set; }

        List<string> Formats { get; }

        List<string> Bits { get; }

        List<string> Bytes { get; }

        List<string> Words { get; }

        List<string> DWords { get; }
        
        bool IfReadOnly(string _dataFormat, string _obj);

        float FormatIncrement(string _dataFormat);

        /// <summary>
        /// This method and RealCmdToViewCmd convert one command unit string in opposite directions.
        /// </summary>
        string ViewCmdToRealCmd(string _cmdUnit);

        string RealCmdToViewCmd(string _cmdUnit);

        void CheckViewCmd(string _obj, string _offset, string _num);
    }
}
