/*
 * Loads a bus-description XML file named after a communication protocol from the shared public
 * Documents folder. It picks a bus implementation by the file's Info/BusType text and forwards
 * every query and command conversion to it. The constructor must succeed before any member is
 * used, since all of them read the bus it sets. A static helper scans the same folder for
 * protocols declaring a given interface.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Runtime.InteropServices;
using System.Xml;

namespace ABox
{
    public class BusInfo
    {
        /// <summary>
        /// CSIDL value for the all-users Documents folder, passed to the shell call below.
        /// </summary>
        static int CSIDL_COMMON_DOCUMENTS = 0x002E;
        string BusPath = null;
        /// <summary>
        /// Set once by InitBus; every property and method below delegates to it.
        /// </summary>
        IBus bus = null;

        [DllImport("shell32.dll")]
        static extern bool SHGetSpecialFolderPath(
            IntPtr hwndOwner,
            [Out] StringBuilder lpszPath,
            int nFolder,
            bool fCreate);

        public BusInfo(string _commuProtocol)
        {
            StringBuilder path = new StringBuilder(260);
            // fCreate is false, so the folder is not created if it is absent.
            SHGetSpecialFolderPath(IntPtr.Zero, path, CSIDL_COMMON_DOCUMENTS, false);
            // For protocol "Modbus" this gives ...\BusInfo\Modbus.xml under the public Documents
            // folder; a missing file makes Load throw.
            BusPath = path.ToString() + "\\PELTARO\\XNET\\modules\\ABox\\BusInfo\\" + _commuProtocol + ".xml";

            XmlDocument doc = new XmlDocument();
            doc.Load(BusPath);
            InitBus(doc);
        }

        void InitBus(XmlDocument _xmlBus)
        {
            // Requires an Info/BusType element; its text is matched exactly and case-sensitively,
            // and any value not listed falls back to CustomBus.
            XmlElement xmlBusType = (XmlElement)_xmlBus.SelectSingleNode("Info/BusType");
            switch (xmlBusType.InnerText)
            {
                case "ModbusEx":
                    bus = new ModbusExBus(_xmlBus);
                    break;
                case "Modbus":
                    bus = ((new ModbusBus(_xmlBus)));
                    break;
                default:
                    bus = (new CustomBus(_xmlBus));
                    break;

            }
        }

        /// <summary>
        /// 通讯协议名称
        /// </summary>
        public string RealProtocol
        {
            get
            {
                return bus.RealProtocol;
            }
        }

        public List<string> Formats
        {
            get
            {
                return bus.Formats;
            }
        }

        public List<string> Bits
        {
            get
            {
                return bus.Bits;
            }
        }

        public List<string> Bytes
        {
            get
            {
                return bus.Bytes;
            }
        }

        public List<string> Words
        {
            get
            {
                return bus.Words;
            }
        }

        public List<string> DWords
        {
            get
            {
                return bus.DWords;
            }
        }

        public bool IfReadOnly(string _dataFormat, string _obj)
        {
            return bus.IfReadOnly(_dataFormat, _obj);
        }

        public float FormatIncrement(string _dataFormat)
        {
            return bus.FormatIncrement(_dataFormat);
        }



        public string ViewCmdToRealCmd(string _cmdUnit)
        {
            return bus.ViewCmdToRealCmd(_cmdUnit);
        }

        public string RealCmdToViewCmd(string _cmdUnit)
        {
            return bus.RealCmdToViewCmd(_cmdUnit);
        }

        public void CheckViewCmd(string _obj, string _offset, string _num)
        {
            bus.CheckViewCmd(_obj, _offset, _num);
        }


        #region "static"
        /// <summary>
        /// Opens every file in the BusInfo folder as XML, whatever its extension; a file that fails
        /// to parse or lacks Info/Interface stops the scan with an exception.
        /// </summary>
        public static List<string> GetCommuProtocolList(string _interface)
        {
            List<string> commuProtocolList = new List<string>();

            StringBuilder path = new StringBuilder(260);
            SHGetSpecialFolderPath(IntPtr.Zero, path, CSIDL_COMMON_DOCUMENTS, false);
            string folder = path.ToString() + "\\PELTARO\\XNET\\modules\\ABox\\BusInfo";

            DirectoryInfo direction = new DirectoryInfo(folder);
            FileInfo[] files = direction.GetFiles();
            foreach (FileInfo file in files)
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(folder + "\\" + file.Name);
                XmlElement xmlInterfaceType = (XmlElement)doc.SelectSingleNode("Info/Interface");
                if (xmlInterfaceType.InnerText == _interface)
                {
                    // Keeps the text before the first dot, so "Modbus.xml" yields "Modbus", the
                    // name the constructor turns back into a path; "a.b.xml" yields only "a".
                    commuProtocolList.Add(file.Name.Split('.')[0]);
                }
            }
            return commuProtocolList;
        }
        #endregion
    }
}
