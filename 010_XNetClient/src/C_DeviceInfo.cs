/*
 * Looks up a ComNum value for a device by its type, serial and model in an XML file under the
 * shared Documents folder. The constructor loads the file and maps types 3 and 4 to the "3/4"
 * group and type 20 to "20". FindComNum then walks the type, serial and model entries. A result of
 * 0 falls back to the DefaultComNum node, and any exception sets ComNum to 10.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using System.Xml;

namespace XNetClient
{
    public class C_DeviceInfo
    {
        private const int CSIDL_COMMON_DOCUMENTS = 0x002e;

        [DllImport("shell32.dll")]
        private static extern bool SHGetSpecialFolderPath(IntPtr hwndOwner, [Out] StringBuilder lpszPath, int nFolder, bool fCreate);

        public byte ComNum;

        public C_DeviceInfo(byte _type, byte _serial, byte _model)
        {
            try
            {
                StringBuilder path = new StringBuilder(260);
                // The Boolean result is not checked, so a failed lookup only shows up later when
                // the load fails.
                SHGetSpecialFolderPath(IntPtr.Zero, path, CSIDL_COMMON_DOCUMENTS, false);
                String sFilePath = path.ToString() + "\\PELTARO\\XNET\\DeviceInfo.xml";

                XmlDocument doc = new XmlDocument();
                doc.Load(sFilePath);
                XmlNode rootNode = doc.SelectSingleNode("DeviceInfo/DeviceClass");
                ComNum = 0;
                // Any other type skips the lookup and leaves ComNum at 0, so it goes straight to
                // the default.
                switch (_type)
                {
                    case 3:
                    case 4:
                        ComNum = FindComNum(rootNode, "3/4", _serial, _model);
                        break;
                    case 20:
                        ComNum = FindComNum(rootNode, "20", _serial, _model);
                        break;
                }
                // Zero means no match, so a model entry whose text is 0 also falls back to
                // DefaultComNum.
                if (ComNum == 0)
                {
                    XmlNode node3 = doc.SelectSingleNode("DeviceInfo/DefaultComNum");
                    ComNum = byte.Parse(node3.InnerText);
                }
            }
            catch
            {
                // Covers a missing file, an absent node or attribute, and text that is not a
                // number from 0 to 255.
                ComNum = 10;
            }
        }

        /// <summary>
        /// Scans every level without stopping early, so the last matching model entry wins, and it
        /// returns 0 when nothing matches. Serial and model are compared as plain decimal text, so
        /// serial 5 matches "5" but not "05".
        /// </summary>
        private static byte FindComNum(XmlNode rootNode, string typeNum, byte _serial, byte _model)
        {
            byte result = 0;
            foreach (XmlNode typeNode in rootNode.ChildNodes)
            {
                if (typeNode.Attributes["typeNum"].Value != typeNum) continue;

                foreach (XmlNode serialNode in typeNode.ChildNodes)
                {
                    if (serialNode.Attributes["serialNum"].Value != _serial.ToString()) continue;

                    foreach (XmlNode modelNode in serialNode.ChildNodes)
                    {
                        if (modelNode.Attributes["modelNum"].Value == _model.ToString())
                        {
                            result = byte.Parse(modelNode.InnerText);
                        }
                    }
                }
            }
            return result;
        }
    }
}
