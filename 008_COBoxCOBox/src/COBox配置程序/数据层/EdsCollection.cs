/*
 * Builds a catalogue of device EDS files from the shared DeviceEds folder and keeps two indexes
 * over it: device identity to file path, and vendor code to that vendor's EDS objects keyed by
 * product name. The constructor scans the folder once, and AddCustomEds later registers a
 * user-supplied EDS in both indexes and copies its file into the same folder. Identity keys are
 * matched through DeviceIdInfoComparer, so only three of the five identity fields decide whether
 * two devices collide.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using static COBox.COBox配置程序.UI层.COBoxCfg;
using System.Windows.Forms;

namespace COBox.COBox配置程序.数据层
{
    public class EdsCollection
    {
        public Dictionary<DeviceIdInfo, string> DeviceIdInfoToEdsMap;
        /// <summary>
        /// uint是厂商码，VendorEDSList是该厂商的EDS列表
        /// </summary>
        public Dictionary<uint, VendorEDSList> VendorEdsMap = new Dictionary<uint, VendorEDSList>();

        public DeviceIdInfoComparer Diic = new DeviceIdInfoComparer();
        public EdsCollection()
        {
            // The comparer has to be passed in here, or lookups would compare DeviceIdInfo
            // references and never find a duplicate identity.
            DeviceIdInfoToEdsMap = new Dictionary<DeviceIdInfo, string>(Diic);
            LoadType2EdsMap();
        }
        public void LoadType2EdsMap()
        {
            DirectoryInfo dir = new DirectoryInfo(COBoxMainInstance.XNetPublicPath + "\\modules\\COBox\\DeviceEds\\");
            FileInfo[] fi = dir.GetFiles();
            DeviceIdInfoToEdsMap.Clear();
            foreach (FileInfo edsFi in fi)
            {
                EDS eds = new EDS();
                eds.Load(edsFi.FullName);

                DeviceIdInfo dii=eds.GetDeviceIdInfo();
                if (!VendorEdsMap.ContainsKey(dii.sub1))
                {
                    VendorEDSList vel = new VendorEDSList();
                    vel.VendorName = eds.GetVendorName();
                    VendorEdsMap.Add(dii.sub1, vel);
                }
                VendorEdsMap[dii.sub1].EDSMap[eds.GetProductName()] = eds;
                // Add throws if two files in the folder share the same sub1, sub2 and sub3 values,
                // which stops the scan.
                DeviceIdInfoToEdsMap.Add(dii, edsFi.FullName);

            }
        }

        public bool AddCustomEds(string _edsFullName, EDS _eds)
        {
            Exception exc = new Exception();
            DeviceIdInfo dii = _eds.GetDeviceIdInfo();
            // On a known identity, the stored file is reloaded so its names can be compared:
            // different names throw, while equal names only show the device and return false
            // without copying.
            if (DeviceIdInfoToEdsMap.ContainsKey(dii))
            {
                EDS eds = new EDS();
                eds.Load(DeviceIdInfoToEdsMap[dii]);
                if (eds.GetVendorName() != _eds.GetVendorName() ||
                    eds.GetProductName() != _eds.GetProductName())
                {
                    exc = new Exception(MultiLanguage.Language.GetString("设备识别ID冲突(具有相同的ID\"[1018]\"，设备名称却不同)\r\n冲突文件：",
                        "Identity Object error(the same ID\"[1018]\",different device name)\r\nconflict file:")
                        + DeviceIdInfoToEdsMap[dii]);
                    // The "UI" tag in Data marks this exception for the caller's handling.
                    exc.Data.Add("Type", "UI");
                    throw exc;
                }

                MessageBox.Show(MultiLanguage.Language.GetString("厂商：" + _eds.GetVendorName() + "\r\n设备：" + _eds.GetProductName(),
                    "VendorName:\r\n" + _eds.GetVendorName() + "\r\nDeviceName：" + _eds.GetProductName()));

                return false;
            }
            else
            {
                // The identity map stores the caller's source path, while the copy gets its own
                // path in FullName below.
                DeviceIdInfoToEdsMap.Add(dii, _edsFullName);
                if (!VendorEdsMap.ContainsKey(dii.sub1))
                {
                    VendorEDSList vel = new VendorEDSList();
                    vel.VendorName = _eds.GetVendorName();
                    VendorEdsMap.Add(dii.sub1, vel);
                }
                VendorEdsMap[dii.sub1].EDSMap[_eds.GetProductName()] = _eds;


                string filename = Path.Combine(COBoxMainInstance.XNetPublicPath + "\\modules\\COBox\\DeviceEds\\", _eds.FileName + "_u");
                // Appends "#" until the name is free, e.g. with abc_u.eds present the copy becomes
                // abc_u#.eds. Copy with overwrite false then fails only if another file appears in
                // between.
                while (File.Exists(filename + ".eds"))
                {
                    filename += "#";
                }
                File.Copy(_edsFullName, filename + ".eds", false);
                _eds.FullName = filename + ".eds";

                MessageBox.Show(MultiLanguage.Language.GetString("厂商：" + _eds.GetVendorName() + "\r\n设备：" + _eds.GetProductName(),
                    "VendorName:\r\n" + _eds.GetVendorName() + "\r\nDeviceName：" + _eds.GetProductName()));
                return true;
            }
        }
    }
    public class DeviceIdInfo
    {
        public byte sub0;
        public uint sub1;
        public uint sub2;
        public uint sub3;
        public uint sub4;
        /// <summary>
        /// Needs exactly five values; the first is cut to a byte, so 0x105 becomes 0x05.
        /// </summary>
        public DeviceIdInfo(uint[] _subs)
        {
            if (_subs.Length != 5)
            {
                throw new Exception(MultiLanguage.Language.GetString("设备标识信息必须为5项。", "DeviceIdInfo.Length should be 5."));
            }
            sub0 = (byte)_subs[0];
            sub1 = _subs[1];
            sub2 = _subs[2];
            sub3 = _subs[3];
            sub4 = _subs[4];
        }
    }
    public class DeviceIdInfoComparer : IEqualityComparer<DeviceIdInfo>
    {
        #region IEqualityComparer<DeviceIdInfo> 成员

        public bool Equals(DeviceIdInfo x, DeviceIdInfo y)
        {
            // sub0 and sub4 are ignored, so devices differing only there count as the same
            // identity.
            if (x.sub1 == y.sub1 && x.sub2 == y.sub2 && x.sub3 == y.sub3)
            {
                return true;
            }
            else 
            { 
                return false; 
            } 
        }

        public int GetHashCode(DeviceIdInfo obj)
        {
            return obj.ToString().GetHashCode();
        }

        #endregion
    }

    public class VendorEDSList
    {
        public string VendorName;
        /// <summary>
        /// Product names are the keys, so two EDS files of one vendor with the same product name
        /// keep only the last one added.
        /// </summary>
        public Dictionary<string,EDS> EDSMap = new Dictionary<string,EDS>();
    }
}
