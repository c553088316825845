/*
 * Filters WinForms messages for USB device changes and reports arrival as true and removal as
 * false through the callback; other messages and other device-change events are ignored.
 */
using System;
using System.Windows.Forms;

namespace MelteTor.Common
{
    /// <summary>
    /// USB设备（串口）插拔消息
    /// </summary>
    internal static class USB_Insert_Remove_Event
    {
        private const int WM_DEVICECHANGE = 0x0219;
        private const int DBT_DEVICEARRIVAL = 0x8000;
        private const int DBT_DEVICEREMOVECOMPLETE = 0x8004;

        /// <summary>
        /// m 为设备插入/拔出消息时调用 onChange(true 插入 / false 拔出)
        /// </summary>
        internal static void Do(Message m, Action<bool> onChange)
        {
            if (m.Msg != WM_DEVICECHANGE)
            {
                return;
            }
            // WParam carries the device-change event code.
            int evt = m.WParam.ToInt32();
            if (evt == DBT_DEVICEARRIVAL || evt == DBT_DEVICEREMOVECOMPLETE)
            {
                onChange(evt == DBT_DEVICEARRIVAL);
            }
        }
    }
}
