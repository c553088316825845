/*
 * Works out how many serial ports a device has and whether their numbering starts at 0 or 1. The
 * constructor finds the shared Documents folder through shell32 and loads two ini files under it
 * into a PLCInfo. PLCInfo parses Serial.ini into Section and Key objects and keeps the tokens of
 * one marker line from support.ini. XNetDevInfo.GetComPortInfo picks a rule by device type: types
 * 3 and 4 query PLCInfo, type 20 uses fixed values, and all others, like any exception, get 10
 * ports starting at 1. A file that cannot be read, or a support.ini without the marker line, makes
 * construction throw.
 */
using System;
using System.IO;
using System.Text;
using System.Runtime.InteropServices;
using System.Collections.Generic;

namespace XNetClient
{
    public class XNetDevInfo
    {
        #region Common Function
        private const int CSIDL_COMMON_DOCUMENTS = 0x002e;
        [DllImport("shell32.dll")]
        private static extern bool SHGetSpecialFolderPath(IntPtr hwndOwner, [Out] StringBuilder lpszPath, int nFolder, bool fCreate);
        /// <summary>
        /// 260 characters is MAX_PATH, the minimum buffer size SHGetSpecialFolderPath expects.
        /// </summary>
        private StringBuilder pathBuilder = new StringBuilder(260);

        private PLCInfo Pi;

        public XNetDevInfo()
        {
            // With fCreate false the folder is not created, and both ini paths below are built by
            // appending fixed subpaths to the result.
            SHGetSpecialFolderPath(IntPtr.Zero, pathBuilder, CSIDL_COMMON_DOCUMENTS, false);

            Pi = new PLCInfo(
                pathBuilder.ToString() + "\\PELTARO\\XNET\\Serial.ini",
                pathBuilder.ToString() + "\\PELTARO\\XNET\\support.ini");
        }

        public void GetComPortInfo(byte _type, byte _serial, byte _model, out int _startCom, out int _comNum)
        {
            try
            {
                // Every branch and the catch also assign both outputs, which C# requires for out
                // parameters.
                _comNum = 0;
                _startCom = 1;
                switch (_type)
                {
                    case 3:
                    case 4:
                        // A false return from PLCInfo is ignored because in that case it has
                        // already set the same 10-from-1 default.
                        Pi.GetComPortInfo(_type, _serial, _model, out _startCom, out _comNum);
                        break;
                    // Type 20: serial 1 gives one port numbered from 0, serial 2 gives one port
                    // from 1, and any other serial gives 10 from 1.
                    case 20:
                        switch (_serial)
                        {
                            case 1:
                                _comNum = 1;
                                _startCom = 0;
                                break;
                            case 2:
                                _comNum = 1;
                                _startCom = 1;
                                break;
                            default:
                                _comNum = 10;
                                _startCom = 1;
                                break;
                        }
                        break;
                    default:
                        _comNum = 10;
                        _startCom = 1;
                        break;
                }
            }
            catch
            {
                // Reached on a missing ini key, a non-numeric port count or too few support
                // tokens.
                _comNum = 10;
                _startCom = 1;
            }
        }
        #endregion

        /// <summary>
        /// Holds Serial.ini sections in file order and also indexed by their full bracketed header.
        /// </summary>
        public class PLCInfo
        {
            private List<Section> Serial = new List<Section>();
            private Dictionary<string, Section> Serial_Map = new Dictionary<string, Section>();

            private string[] Support;

            public PLCInfo(string _serialPath, string _supportPath)
            {
                string[] Lines1 = File.ReadAllLines(_serialPath);
                string[] Lines2 = File.ReadAllLines(_supportPath);
                Section CurrentSection = null;

                for (int i = 0; i < Lines1.Length; i++)
                {
                    // Text after ';' is a comment, and lines that become empty are skipped, so the
                    // file must begin with a header before any key line.
                    Lines1[i] = Lines1[i].Split(';')[0];
                    if (Lines1[i].Length == 0) continue;

                    if (Lines1[i][0] == '[')
                    {
                        // The name keeps its brackets, so lookups use "[Serial1]". A repeated
                        // header throws from Dictionary.Add.
                        var s = new Section { Name = Lines1[i] };
                        CurrentSection = s;
                        s.Keys = new List<Key>();
                        s.KeyMaps = new Dictionary<string, Key>();
                        Serial.Add(s);
                        Serial_Map.Add(s.Name, s);
                    }
                    else
                    {
                        Key key = new Key();
                        // Lines starting with a space are stored as "InvalidLine" with their raw
                        // text.
                        if (Lines1[i][0] == ' ' || ((Lines1[i][0] == '\r') && (Lines1[i][0] == '\n')))
                        {
                            key.Name = "InvalidLine";
                            key.Content = Lines1[i];
                        }

                        else
                        {
                            // For "ModelNo = 3", Name becomes "ModelNo" and Content becomes
                            // "ModelNo=3", so callers split Content on '=' to get the value.
                            key.Name = Lines1[i].Split('=')[0].Replace(" ", "");
                            key.Content = Lines1[i].Replace(" ", "");
                        }
                        CurrentSection.Keys.Add(key);
                        // Only the first InvalidLine of a section goes into the map. A repeated
                        // real key name throws, while Keys keeps every line.
                        if (key.Name != "InvalidLine" || !CurrentSection.KeyMaps.ContainsKey(key.Name))
                            CurrentSection.KeyMaps.Add(key.Name, key);
                    }
                }

                foreach (string s in Lines2)
                {
                    // For "COMStart0: (A)(B)(C)", removing blanks and splitting before each '('
                    // gives ["COMStart0:", "(A)", "(B)", "(C)"]. GetComPortInfo later reads tokens
                    // 1 and 3, so the line needs at least three groups.
                    Support = s.Replace("\t", "").Replace(" ", "").Replace("(", "*(").Split('*');
                    if (Support[0] == "COMStart0:")
                    {
                        return;
                    }
                }

                throw new Exception("Support文件格式不正确");
            }

            //ComNum-普通通信口个数
            public bool GetComPortInfo(byte _type, byte _serial, byte _model, out int _startCom, out int ComNum)
            {
                string sectionname = "[Serial" + _serial.ToString() + "]";
                if (!Serial_Map.ContainsKey(sectionname))
                {
                    _startCom = 1;
                    ComNum = 10;
                    return false;
                }

                Section TmpSerial = Serial_Map[sectionname];
                // The Name value is a family prefix, and the loop takes the first section whose
                // header contains "[prefix_" and whose ModelNo equals _model in decimal.
                string TmpSerialName = TmpSerial.KeyMaps["Name"].Content.Split('=')[1];

                string TmpKey = "";
                foreach (var _sec in Serial_Map)
                {
                    if (_sec.Key.Contains("[" + TmpSerialName + "_"))
                    {
                        Section sectmp = _sec.Value;
                        if (sectmp.KeyMaps["ModelNo"].Content.Split('=')[1].Trim() == _model.ToString())
                        {
                            TmpKey = _sec.Key;
                            break;
                        }
                    }
                }

                // TmpKey stays "" when nothing matches, and "" is never a key because every stored
                // header starts with '['.
                if (!Serial_Map.ContainsKey(TmpKey))
                {
                    _startCom = 1;
                    ComNum = 10;
                    return false;
                }

                ComNum = int.Parse(Serial_Map[TmpKey].KeyMaps["SerialPortNum"].Content.Split('=')[1]);
                string TmpSerialName2 = Serial_Map[TmpKey].KeyMaps["Name"].Content.Split('=')[1];
                // Both checks are substring matches: numbering starts at 0 only if support token 1
                // mentions the family and token 3 does not mention the model's Name.
                if (Support[1].Contains(TmpSerialName) && !Support[3].Contains(TmpSerialName2))
                {
                    _startCom = 0;      //起始端口号
                }
                else
                {
                    _startCom = 1;
                }

                return true;
            }

        }

        public class Section
        {
            public string Name;
            /// <summary>
            /// section下的所有key集合
            /// </summary>
            public List<Key> Keys;
            /// <summary>
            /// section下的所有key索引集合
            /// </summary>
            public Dictionary<string, Key> KeyMaps;

            /// <summary>
            /// The map entries are cloned separately from the list, so the copy's Keys and KeyMaps
            /// hold distinct objects for the same line, while the original shares one object
            /// between them.
            /// </summary>
            public Section Clone()
            {
                Section newsection = new Section();
                newsection.Keys = new List<Key>();
                newsection.KeyMaps = new Dictionary<string, Key>();
                newsection.Name = this.Name;
                foreach (var k in this.Keys)
                {
                    newsection.Keys.Add(k.Clone());
                }
                foreach (string k in KeyMaps.Keys)
                {
                    newsection.KeyMaps.Add(k, KeyMaps[k].Clone());
                }
                return newsection;
            }
        }

        public class Key
        {
            public string Name;
            /// <summary>
            /// Holds the whole "name=value" line with spaces removed, not just the value.
            /// </summary>
            public string Content;

            public Key Clone()
            {
                Key newkey = new Key();
                newkey.Name = this.Name;
                newkey.Content = this.Content;
                return newkey;
            }
        }
    }
}
