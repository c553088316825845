/*
 * Holds a parsed CANopen EDS device description as an ordered list of sections plus a dictionary
 * keyed by lowercase section name that points at the same Section objects, and answers
 * object-dictionary and PDO questions from it. Load or LoadWithDialog fills both collections, adds
 * a defaultvalue=0 key to every section lacking one, and sets LoadFlag, which many accessors check
 * through CheckIfLoad. Values are read as raw text through GetKeyValue and turned into numbers by
 * AnyToDecimal. Section names such as [1a00sub1] are built by string slicing to walk from PDO
 * parameter sections to mapping sections to mapped objects. Edits stay in memory until Save
 * appends every section to a file; Clone, KeepCopy and RestoreCopy snapshot the collections, and
 * PDO link state comes from the CobIdPdoMaps table of the main form's CAN bus.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using COBox.COBox配置程序.UI层;

namespace COBox.COBox配置程序.数据层
{
    /********************************************************************
     * 作用：eds文件对象，可以加载eds文件，读写数据等
     * 使用方法：根据命令提示来使用，核心语句可根据声明指读
     * ******************************************************************/
    public class EDS
    {
        /// <summary>
        /// Apart from its name, its only use here is in GetMapByteSize, which compares a mapping's
        /// bit length against it, so any length up to 8 bits counts as one whole byte.
        /// </summary>
        public const int MaxBytesPerPdo = 8;
        #region 对象数据类型（EDS中的DataType）
        /// <summary>
        /// Numeric DataType codes as they appear, after AnyToDecimal, in an object's DataType key;
        /// the same values are the cases of GetByteLengthByDataType and GetObjByteSize, e.g. 0x0006
        /// maps to 2 bytes.
        /// </summary>
        public const UInt16 DATATYPE_BOOLEAN = 0x0001;
        public const UInt16 DATATYPE_INTEGER8 = 0x0002;
        public const UInt16 DATATYPE_INTEGER16 = 0x0003;
        public const UInt16 DATATYPE_INTEGER32 = 0x0004;
        public const UInt16 DATATYPE_UNSIGNED8 = 0x0005;
        public const UInt16 DATATYPE_UNSIGNED16 = 0x0006;
        public const UInt16 DATATYPE_UNSIGNED32 = 0x0007;
        #endregion
        #region 文件信息
        /// <summary>
        /// 带盘符完整eds文件路径
        /// </summary>
        public string FullName = "";
        /// <summary>
        /// 不带盘符，eds文件路径，不带eds后缀
        /// </summary>
        public string FileName = "";
        #endregion
        /// <summary>
        /// eds文件中，所有的section，有序
        /// </summary>
        public List<Section> Sections = new List<Section>();
        /// <summary>
        /// eds文件中，所有的section组成的字典，无序
        /// </summary>
        public Dictionary<string, Section> Section_Map = new Dictionary<string, Section>();
        /// <summary>
        /// 文件是否已经加载的标记
        /// </summary>
        public bool LoadFlag = false;

        // 用于存储Sections的备份  KeepCopy()和RestoreCopy()方法用到
        private List<Section> sectionsCopy = new List<Section>();
        // 用于存储Section_Map的备份  KeepCopy()和RestoreCopy()方法用到
        private Dictionary<string, Section> section_MapCopy = new Dictionary<string, Section>();
        // 用于存储LoadFlag的备份  KeepCopy()和RestoreCopy()方法用到
        private bool loadFlagCopy = false;

        #region EDS对象操作
        /// <summary>
        /// 克隆一个新的对象
        /// </summary>
        /// <returns>一个新的eds对象</returns>
        public EDS Clone()
        {
            // A fresh EDS is already empty; clearing again and holding LoadFlag at false keeps the
            // copy unloaded until every section is in place, and the source flag is copied last.
            EDS newEDS = new EDS();
            newEDS.Sections.Clear();
            newEDS.Section_Map.Clear();
            newEDS.LoadFlag = false;    // 初始化为零

            // 复制string类型
            newEDS.FileName = this.FileName;
            newEDS.FullName = this.FullName;

            // 复制Sections,实质上是复制了一遍Key和Section对象，代价比较大
            foreach (var section in this.Sections)
            {
                // Each list entry is replaced by its Section.Clone() result, kept in the same
                // order so positions match the source list.
                newEDS.Sections.Add(section.Clone());
            }

            // 复制Section_Map，与Sections共用同一组Section对象，在Section_Map不再增加Key和Section对象。
            foreach (var item in this.Section_Map.Keys)
            {
                // IndexOf finds where the dictionary's Section sits in the source list; using the
                // clone at that same position makes the new map and list point at the same
                // objects, so a change made through GetSection is what Save writes. A map entry
                // with no list counterpart (index -1) gets its own separate clone.
                int index = this.Sections.IndexOf(this.Section_Map[item]);
                newEDS.Section_Map.Add(item, index >= 0 ? newEDS.Sections[index] : this.Section_Map[item].Clone());
            }

            // 复制LoadFlag,防止初始化被load代码设计成Flase后出错
            newEDS.LoadFlag = this.LoadFlag;

            return newEDS;
        }

        /// <summary>
        /// 保存对象的副本，在需要时用此对象恢复成副本状态。
        /// </summary>
        public void KeepCopy()
        {
            // The previous backup is cleared first, so only the latest KeepCopy is held.
            sectionsCopy.Clear();
            section_MapCopy.Clear();
            loadFlagCopy = false;

            // 复制Sections,实质上是复制了一遍Key和Section对象，代价比较大
            foreach (var section in this.Sections)
            {
                // The list backup and the map backup are cloned independently, so unlike Clone the
                // two backups do not share Section objects; RestoreCopy reconnects them by name.
                sectionsCopy.Add(section.Clone());
            }

            // 复制Section_Map，实质上是复制了一遍Key和Section对象，在Section_Map不再增加Key和Section对象。
            foreach (var item in this.Section_Map.Keys)
            {
                section_MapCopy.Add(item, this.Section_Map[item].Clone());
            }

            // 复制LoadFlag,防止初始化被load代码设计成Flase后出错
            loadFlagCopy = this.LoadFlag;
        }
        /// <summary>
        /// 用kKeepCopy()方法保存的对象的副本，在需要时用此对象恢复成副本状态。
        /// </summary>
        public void RestoreCopy()
        {
            // Restoring discards the current sections outright; anything added or edited since
            // KeepCopy is lost.
            this.Sections.Clear();
            this.Section_Map.Clear();
            this.LoadFlag = false;    // 初始化为零

            // 复制Sections,实质上是复制了一遍Key和Section对象，代价比较大
            foreach (var section in sectionsCopy)
            {
                // The backup is cloned again rather than moved in, so the backup objects
                // themselves are not handed out.
                Sections.Add(section.Clone());
            }

            // 复制Section_Map，与Sections共用同一组Section对象，在Section_Map不再增加Key和Section对象。
            foreach (var item in section_MapCopy.Keys)
            {
                // Each map entry is matched to the restored list by Section.Name; Find returns the
                // first section with that name, and a name absent from the list falls back to a
                // standalone clone.
                Section restored = Sections.Find((Section _sn) => _sn.Name == section_MapCopy[item].Name);
                Section_Map.Add(item, restored ?? section_MapCopy[item].Clone());
            }

            // 复制LoadFlag,防止初始化被load代码设计成Flase后出错
            this.LoadFlag = loadFlagCopy;

            // The backup is emptied after use, so calling RestoreCopy again without a new KeepCopy
            // leaves Sections and Section_Map empty and LoadFlag false.
            sectionsCopy.Clear();
            section_MapCopy.Clear();
            loadFlagCopy = false;
        }
        #endregion
        #region 加载EDS文件
        /// <summary>
        /// 通过可打开文件的对话框带出文件，加载eds文件
        /// </summary>
        /// <returns>文件绝对路径</returns>
        public string LoadWithDialog()
        {
            // 加载设备数据：eds文件，
            System.Windows.Forms.OpenFileDialog dialog = new System.Windows.Forms.OpenFileDialog();
            // Only *.eds files are offered; RestoreDirectory puts the process's current directory
            // back after the dialog closes.
            dialog.Filter = "Eds文件|*.eds";
            dialog.FilterIndex = 1;
            dialog.RestoreDirectory = true;
            // On cancel nothing is read or changed and the method returns null.
            if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                //eds路径
                FullName = dialog.FileName;
                // FileName becomes the last path segment up to its first dot: C:\dev\io.v2.eds
                // gives io.
                string[] arr = dialog.FileName.Split('\\', '/');
                string tmpFileName = arr[arr.Length - 1];
                FileName = tmpFileName.Split('.')[0];

                // 按行读取eds文件内容
                string[] edsAllLine = File.ReadAllLines(dialog.FileName);
                Section tmpSection = null;
                for (int i = 0; i < edsAllLine.Length; i++)
                {
                    // Everything from the first semicolon on is treated as a comment and dropped,
                    // including a semicolon inside a value; a line that held only a comment
                    // becomes empty and is skipped below.
                    edsAllLine[i] = edsAllLine[i].Split(';')[0];

                    if (edsAllLine[i].Length == 0)
                    {
                        continue;
                    }
                    // A section header is recognised only when '[' is the very first character;
                    // its whole text, brackets and any trailing characters included, is lowercased
                    // into the name, e.g. [1A00sub1] becomes [1a00sub1], the form every lookup in
                    // this class builds.
                    if (edsAllLine[i][0] == '[')
                    {
                        Section eds = new Section();
                        tmpSection = eds;
                        //整个EDS文件内唯一
                        eds.Name = edsAllLine[i].ToLower();
                        eds.Keys = new List<Key>();
                        //整个EDS文件内唯一
                        eds.KeyMaps = new Dictionary<string, Key>();

                        // Sections and Section_Map are added to without being cleared first, so
                        // the object is expected to be empty; a section name seen twice, in this
                        // file or from an earlier load, makes Section_Map.Add throw.
                        Sections.Add(eds);
                        // key:唯一字符串，value：eds
                        Section_Map.Add(eds.Name, eds);
                        continue;
                    }
                    Key key = new Key();
                    // A line starting with whitespace is kept under the name InvalidLine so Save
                    // writes it back; because KeyMaps is set by indexer, only the last such line
                    // stays reachable by name while Keys holds all of them.
                    if (edsAllLine[i][0] == ' ' || edsAllLine[i][0] == '\r' || edsAllLine[i][0] == '\n')
                    {
                        key.Name = "InvalidLine";
                        key.Content = edsAllLine[i];
                    }
                    else
                    {
                        // The key name is the text before the first '=', lowercased and not
                        // trimmed, so DataType=0x0007 is stored as datatype, while Content keeps
                        // the original line for Save and for GetKeyValue.
                        key.Name = edsAllLine[i].Split('=')[0].ToLower();
                        key.Content = edsAllLine[i];
                    }


                    //整个EDS文件内唯一
                    if (tmpSection == null)
                    {
                        // Lines before the first section header have no section to belong to and
                        // are dropped.
                        continue;
                    }
                    tmpSection.Keys.Add(key);
                    // Indexer assignment lets a repeated key name replace the earlier one in
                    // KeyMaps without throwing, while both lines stay in Keys in file order.
                    tmpSection.KeyMaps[key.Name] = key;
                }
                // Every loaded section gets a defaultvalue key if it lacks one, so
                // GetKeyValue(section, "DefaultValue") succeeds on any section that came from the
                // file.
                AddDefaultValueForAllDevice();
                // LoadFlag is set only after parsing completes; if reading or parsing throws, the
                // flag stays false and CheckIfLoad keeps rejecting calls, though the sections
                // parsed so far remain in the collections.
                LoadFlag = true;
                return dialog.FileName;
            }
            return null;
        }

        /// <summary>
        /// Parses the file at _edsPath with the same comment stripping, header detection and key
        /// naming as LoadWithDialog, without a dialog; a missing or unreadable file surfaces as an
        /// exception from File.ReadAllLines.
        /// </summary>
        public void Load(string _edsPath)
        {
            // 加载设备数据：eds文件，
            //eds路径
            FullName = _edsPath;
            string[] arr = _edsPath.Split('\\', '/');
            string tmpFileName = arr[arr.Length - 1];
            FileName = tmpFileName.Split('.')[0];

            // 按行读取eds文件内容
            string[] edsAllLine = File.ReadAllLines(_edsPath);
            Section tmpSection = null;
            for (int i = 0; i < edsAllLine.Length; i++)
            {
                edsAllLine[i] = edsAllLine[i].Split(';')[0];

                if (edsAllLine[i].Length == 0)
                {
                    continue;
                }
                if (edsAllLine[i][0] == '[')
                {
                    Section eds = new Section();
                    tmpSection = eds;
                    //整个EDS文件内唯一
                    eds.Name = edsAllLine[i].ToLower();
                    eds.Keys = new List<Key>();
                    //整个EDS文件内唯一
                    eds.KeyMaps = new Dictionary<string, Key>();

                    Sections.Add(eds);
                    // key:唯一字符串，value：eds
                    Section_Map.Add(eds.Name, eds);
                    continue;
                }
                Key key = new Key();
                if (edsAllLine[i][0] == ' ' || edsAllLine[i][0] == '\r' || edsAllLine[i][0] == '\n')
                {
                    key.Name = "InvalidLine";
                    key.Content = edsAllLine[i];
                }
                else
                {
                    key.Name = edsAllLine[i].Split('=')[0].ToLower();
                    key.Content = edsAllLine[i];
                }


                //整个EDS文件内唯一
                if (tmpSection == null)
                {
                    continue;
                }
                tmpSection.Keys.Add(key);
                tmpSection.KeyMaps[key.Name] = key;
            }
            // As in LoadWithDialog, defaults are added before LoadFlag is set, so a failure during
            // parsing leaves the object unloaded.
            AddDefaultValueForAllDevice();
            LoadFlag = true;
        }
        #endregion

        #region 设置、获取段的键值对
        /// <summary>
        /// 设置或者更改eds文件中的键值对，会更改EDS对象，但是不会更改文件
        /// </summary>
        /// <param name="_sectionName">段标识</param>
        /// <param name="_keyName">键名</param>
        /// <param name="_newValue">键值</param>
        public void SetKeyValue(string _sectionName, string _keyName, string _newValue)
        {
            // The section name is used as given, not lowercased, so callers must pass the stored
            // form such as [1018sub0]; a missing section or key throws KeyNotFoundException from
            // the dictionary indexer.
            CheckIfLoad();
            Key key = Section_Map[_sectionName].KeyMaps[_keyName.ToLower()];
            // Content is rebuilt from the stored lowercase key name, so after Save the line reads
            // defaultvalue=... even if the file had DefaultValue; _newValue is written verbatim,
            // e.g. 385 rather than a hex form.
            key.Content = key.Name + "=" + _newValue;
        }
        /// <summary>
        /// 获取eds文件中的键值对
        /// </summary>
        /// <param name="_sectionName">段标识</param>
        /// <param name="_keyName">键名</param>
        /// <returns>键值</returns>
        public string GetKeyValue(string _sectionName, string _keyName)
        {
            // The section name is lowercased here to match Load, and the key name likewise below,
            // so [1A00] and [1a00] find the same section.
            _sectionName = _sectionName.ToLower();
            CheckIfLoad();
            if (Section_Map.ContainsKey(_sectionName) == false)
            {
                throw new Exception(MultiLanguage.Language.GetString("找不到对象\"段-Station\"", ("Can't find Station.")));
            }
            if (Section_Map[_sectionName].KeyMaps.ContainsKey(_keyName.ToLower()) == false)
            {
                throw new Exception(MultiLanguage.Language.GetString("找不到对象\"键值-Key\"", ("Can't find Station.")));
            }

            Key key = Section_Map[_sectionName].KeyMaps[_keyName.ToLower()];
            // The value is the text between the first and second '='; spaces after '=' stay, and
            // anything after a second '=' is cut off. Example: defaultvalue=0x60000110 returns
            // 0x60000110.
            return key.Content.Split('=')[1];
        }
        /// <summary>
        /// 检查eds对象是否包含键
        /// </summary>
        /// <param name="_sectionName">段标识</param>
        /// <param name="_keyName">键名</param>
        /// <returns>true：包含，false：不包含</returns>
        public bool ContainsKey(string _sectionName, string _keyName)
        {
            // Unlike GetKeyValue this neither lowercases the section name nor checks LoadFlag, so
            // it returns false for a mixed-case name and on an unloaded object rather than
            // throwing.
            if (Section_Map.ContainsKey(_sectionName) == false)
            {
                return false;
            }
            if (Section_Map[_sectionName].KeyMaps.ContainsKey(_keyName.ToLower()) == false)
            {
                return false;
            }
            return true;
        }
        #endregion

        #region 获取段
        /// <summary>
        /// 使用section键，获取对应的section对象
        /// </summary>
        /// <param name="_sectionName">段标识符</param>
        /// <returns>section对象</returns>
        public Section GetSection(string _sectionName)
        {
            // Returns the shared Section instance, so changes to its keys show up in Sections and
            // in Save.
            CheckIfLoad();
            _sectionName = _sectionName.ToLower();
            if (Section_Map.ContainsKey(_sectionName) == false)
            {
                throw new Exception(MultiLanguage.Language.GetString("找不到对象\"段-Station\"", ("Can't find Station.")));
            }
            return Section_Map[_sectionName];
        }
        /// <summary>
        /// 检查是否包含Section键
        /// </summary>
        /// <param name="_sectionName">段标识符</param>
        /// <returns>true：包含，false：不包含</returns>
        public bool ContainsSection(string _sectionName)
        {
            // Not lowercased and not guarded by LoadFlag, so callers pass names in the stored
            // lowercase form.
            return Section_Map.ContainsKey(_sectionName);
        }
        /// <summary>
        /// 使用lambda表达式去匹配一个section
        /// </summary>
        /// <param name="_match">lambda表达式</param>
        /// <returns>第一个匹配的section</returns>
        public Section GetMatchedSection(Predicate<Section> _match)
        {
            CheckIfLoad();
            // List.Find scans in file order and returns null when nothing matches.
            Section findedSection = Sections.Find(_match);
            return findedSection;
        }
        #endregion

        #region KEY处理
        /// <summary>
        /// Maps a type name to its byte size; any other string, including the "-" used by
        /// ByteNoOfPdo for unknown types, gives -1. BOOLEAN counts as a full byte.
        /// </summary>
        public static int GetSize(string _sizeStr)
        {

            switch (_sizeStr)
            {
                case "BOOLEAN":
                    return 1;
                case "INTEGER8":
                    return 1;
                case "INTEGER16":
                    return 2;
                case "INTEGER32":
                    return 4;
                case "UNSIGNED8":
                    return 1;
                case "UNSIGNED16":
                    return 2;
                case "UNSIGNED32":
                    return 4;
                default:
                    return -1;
            }
        }
        /// <summary>
        /// 根据对象的DataType获取对象占用的字节数
        /// </summary>
        /// <param name="_pdoSectionName">pdo对应的section名</param>
        /// <returns></returns>
        public int GetObjSize(string _pdoSectionName)
        {
            // The DataType text is normalised through AnyToDecimal and ushort.Parse, so 0x0007, 7
            // and 007 all reach the switch as 7 and give 4 bytes; a value over 65535 throws
            // OverflowException.
            string dataTypeStr = ushort.Parse(AnyToDecimal(GetKeyValue(_pdoSectionName, "DataType"))).ToString();
            return GetByteLengthByDataType(Convert.ToUInt16(dataTypeStr));
        }
        /// <summary>
        /// 根据对象数据类型的计算占位数量
        /// </summary>
        /// <param name="_dataType">对象的数据类型</param>
        /// <returns>占位数量</returns>
        public static int GetByteLengthByDataType(UInt16 _dataType)
        {
            // Besides the codes named by the DATATYPE constants this also accepts 0x0008, sized 4
            // bytes; every other code returns -1.
            switch (_dataType)
            {
                case 0x0001:// BOOLEAN
                    return 1;
                case 0x0002:// INTEGER8
                    return 1;
                case 0x0003:// INTEGER16
                    return 2;
                case 0x0004:// INTEGER32
                    return 4;
                case 0x0005:// UNSIGNED8
                    return 1;
                case 0x0006:// UNSIGNED16
                    return 2;
                case 0x0007:// UNSIGNED32
                    return 4;
                case 0x0008:// REAL32
                    return 4;
                default:
                    return -1;
            }
        }
        /// <summary>
        /// 根据对象数据类型的计算占位数量
        /// </summary>
        /// <param name="_dataType">对象的数据类型</param>
        /// <returns>占位位数</returns>
        public static int GetBitLengthByDataType(string _dataType)
        {
            // Matches the exact text form 0x000N with lowercase x and four digits, so 0x7, 7 or
            // 0X0007 all give -1; results are in bits, e.g. 0x0006 gives 16 and BOOLEAN gives 1.
            switch (_dataType)
            {
                case "0x0001":// BOOLEAN
                    return 1;
                case "0x0002":// INTEGER8
                    return 8;
                case "0x0003":// INTEGER16
                    return 16;
                case "0x0004":// INTEGER32
                    return 32;
                case "0x0005":// UNSIGNED8
                    return 8;
                case "0x0006":// UNSIGNED16
                    return 16;
                case "0x0007":// UNSIGNED32
                    return 32;
                case "0x0008":// REAL32
                    return 32;
                default:
                    return -1;
            }
        }
        #endregion

        #region 获取固定数据
        public string GetDeviceName()
        {
            // Reads the DefaultValue of object 1008 as raw text; a loaded [1008] without one
            // yields 0 because of AddDefaultValueForAllDevice, and a file without [1008] throws.
            string key = GetKeyValue("[1008]", "DefaultValue");
            return key;
        }
        public UInt32 GetDeviceTypeCode()
        {
            string key = GetKeyValue("[1000]", "DefaultValue");
            // Object 1000's value may be hex, octal or decimal text; a value above the uint range
            // throws OverflowException.
            return Convert.ToUInt32(AnyToDecimal(key));
        }

        /// <summary>
        /// 将非十进制进制的字符串转换为十进制
        /// </summary>
        /// <param name="edsValueStr"></param>
        /// <returns></returns>
        public static string AnyToDecimal(string edsValueStr)
        {
            // Null maps to an empty string, which Convert.ToUInt32 and int.Parse at the call sites
            // reject with FormatException.
            if (edsValueStr == null)
            {
                return "";
            }
            // All spaces are removed first, so 0x 1A is read as 0x1A.
            edsValueStr = edsValueStr.Replace(" ", "");
            // A single character, or an empty string, is returned unchanged without any parsing,
            // so 7 stays 7.
            if (edsValueStr.Length > 1)
            {
                ulong dataValue;
                //零开头才需要判断是否十六进制
                if (edsValueStr.Substring(0, 1) == "0")
                {
                    // A leading 0 followed by x or X selects hex: 0x1A00 gives 6656; 0x alone with
                    // no digits returns an empty string.
                    if (edsValueStr.Substring(1, 1) == "x" || edsValueStr.Substring(1, 1) == "X")
                    {
                        if (edsValueStr.Length == 2)
                        {
                            return "";
                        }
                        dataValue = Convert.ToUInt64(edsValueStr, 16);
                    }
                    else
                    {
                        // Any other leading 0 is read as octal, so 010 gives 8 and 09 throws
                        // FormatException.
                        dataValue = Convert.ToUInt64(edsValueStr, 8);
                    }

                }
                else
                {
                    // Text without a leading zero is parsed as decimal; a $NODEID expression or
                    // other non-digit text throws FormatException. GetCobId splits such values on
                    // '+' and skips the $ part before calling this.
                    dataValue = Convert.ToUInt64(edsValueStr);
                }
                // The result is decimal text, ready for Convert.ToUInt32 or int.Parse at the call
                // sites.
                return dataValue.ToString();
            }
            return edsValueStr;
        }

        // 将给定的数值转为字节数组
        public static Byte[] GetArrayValue(UInt16 _dataType, string _decimalStr)
        {
            // The array length comes from the data type and bytes are filled little-endian:
            // UNSIGNED16 with 4660 (0x1234) gives {0x34, 0x12}. Bits above the type's width are
            // dropped by the unchecked cast, and an unknown type makes the length -1, which throws
            // when the array is created.
            Byte[] arrayValue = new Byte[GetByteLengthByDataType(_dataType)];
            // _decimalStr must already be decimal text, such as the output of AnyToDecimal; hex
            // text throws FormatException.
            ulong value = Convert.ToUInt64(_decimalStr);
            for (int i = 0; i < arrayValue.Length; i++)
            {
                arrayValue[i] = unchecked((byte)((value) >> (i * 8)));
            }
            return arrayValue;
        }

        // 将给定的字节数组转为数值
        public static UInt64 GetValueFromArray(UInt16 _dataType, byte[] _value)
        {
            // Rebuilds a number from little-endian bytes, the reverse of GetArrayValue: {0x34,
            // 0x12} gives 4660. _dataType is not consulted; the array length alone sets how many
            // bytes are combined.
            ulong value = 0;
            for (int i = 0; i < _value.Length; i++)
            {
                value = value + unchecked((uint)(_value[i] << (i * 8)));
            }
            return value;
        }

        /// <summary>
        /// 获取设备唯一码
        /// </summary>
        /// <returns></returns>
        public uint[] GetDeviceUniqueId()
        {
            // Five slots for object 1018 sub0 to sub4; each is read in its own try, so a missing
            // sub, missing key or unparsable value zeroes only that slot instead of failing the
            // whole call.
            uint[] uniqueId = new uint[5];
            Array.Clear(uniqueId, 0, uniqueId.Length);
            try
            {
                string key0 = GetKeyValue("[1018sub0]", "DefaultValue");
                uniqueId[0] = Convert.ToUInt32(AnyToDecimal(key0));

            }
            catch
            {
                uniqueId[0] = 0;
            }
            try
            {
                string key1 = GetKeyValue("[1018sub1]", "DefaultValue");
                uniqueId[1] = Convert.ToUInt32(AnyToDecimal(key1));
            }
            catch
            {
                uniqueId[1] = 0;
            }
            try
            {
                string key2 = GetKeyValue("[1018sub2]", "DefaultValue");
                uniqueId[2] = Convert.ToUInt32(AnyToDecimal(key2));
            }
            catch
            {
                uniqueId[2] = 0;
            }
            try
            {
                string key3 = GetKeyValue("[1018sub3]", "DefaultValue");
                uniqueId[3] = Convert.ToUInt32(AnyToDecimal(key3));
            }
            catch
            {
                uniqueId[3] = 0;
            }
            try
            {
                string key4 = GetKeyValue("[1018sub4]", "DefaultValue");
                uniqueId[4] = Convert.ToUInt32(AnyToDecimal(key4));
            }
            catch
            {
                uniqueId[4] = 0;
            }
            return uniqueId;
        }

        public DeviceIdInfo GetDeviceIdInfo()
        {
            uint[] uniqueId = new uint[5];
            // Sub0's value is the count of following subs; it goes through Convert.ToByte outside
            // any try, so a missing [1018sub0] or a count above 255 throws to the caller, and a
            // count above 4 ends in IndexOutOfRangeException since the array holds five slots.
            uniqueId[0] = Convert.ToByte(AnyToDecimal(GetKeyValue("[1018sub0]", "DefaultValue")));
            for (byte i = 1; i <= uniqueId[0]; i++)
            {
                try
                {
                    // Sub names use lowercase hex here, which for counts up to 4 is the same as
                    // decimal; a failed read or parse stores 0 for that slot.
                    string key = GetKeyValue("[1018sub" + i.ToString("x") + "]", "DefaultValue");
                    string valueStr = AnyToDecimal(key);
                    uint value = Convert.ToUInt32(valueStr);
                    uniqueId[i] = value;
                }
                catch
                {
                    uniqueId[i] = 0;
                }
            }
            DeviceIdInfo info = new DeviceIdInfo(uniqueId);
            return info;
        }

        public string GetVendorName()
        {
            // [deviceinfo] is the lowercased form of the DeviceInfo header, since Load lowercases
            // every section name.
            string key = GetKeyValue("[deviceinfo]", "VendorName");
            return key;
        }
        public string GetProductName()
        {
            string key = GetKeyValue("[deviceinfo]", "ProductName");
            return key;
        }
        #endregion

        #region 添加新的Section和Key
        /// <summary>
        /// 向EDS文件中添加一个Section
        /// </summary>
        /// <param name="_newSn">要插入的Section</param>
        public void AddSection(Section _newSn)
        {
            // The map key is lowercased but Section.Name is stored as given, and no defaultvalue
            // key is added as Load does, so GetKeyValue(name, "DefaultValue") on a new section
            // throws unless the caller supplied that key. A repeated name throws before the list
            // is touched.
            CheckIfLoad();
            Section_Map.Add(_newSn.Name.ToLower(), _newSn);
            Sections.Add(_newSn);
        }

        /// <summary>
        /// 向EDS文件中添加一个Key
        /// </summary>
        /// <param name="_newKey">要添加的key</param>
        /// <param name="_locationSnName">要添加Key的Section名字</param>
        public void AddKey(Key _newKey, string _locationSnName)
        {
            CheckIfLoad();
            // The target section is matched by exact Name with no lowercasing; if none matches,
            // oldSn is null and the next line throws NullReferenceException.
            Section oldSn = Sections.Find((Section _sn) =>
            {
                if (_sn.Name == _locationSnName)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            });

            // KeyMaps.Add throws on a key name already in the section, so a repeated key is
            // rejected before it reaches Keys and Save.
            oldSn.KeyMaps.Add(_newKey.Name.ToLower(), _newKey);
            oldSn.Keys.Add(_newKey);
        }
        /// <summary>
        /// 向EDS文件中插入一个Section
        /// </summary>
        /// <param name="_newSn">要插入的Section</param>
        /// <param name="_locationSnName">要插入Section的位置，插入的Section位于其后方</param>
        public void InsertSection(Section _newSn, string _locationSnName)
        {
            CheckIfLoad();
            // FindIndex gives -1 when no section has that name, so the new section then goes to
            // index 0, the start of the file.
            int insertIndex = Sections.FindIndex((Section _sn) =>
            {
                if (_sn.Name == _locationSnName)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            });

            // The map is updated first; if the name is a duplicate, Add throws and the list stays
            // unchanged.
            Section_Map.Add(_newSn.Name.ToLower(), _newSn);
            Sections.Insert(insertIndex + 1, _newSn);
        }
        /// <summary>
        /// 向EDS文件中插入一个Key
        /// </summary>
        /// <param name="_newKey">要插入的Key</param>
        /// <param name="_locationSnName">要插入Key的Section</param>
        /// <param name="_locationKeyName">要插入的Key的位置，插入的Key位于其后方</param>
        public void InsertKey(Key _newKey, string _locationSnName, string _locationKeyName)
        {
            CheckIfLoad();
            Section oldSn = Sections.Find((Section _sn) =>
            {
                if (_sn.Name == _locationSnName)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            });
            // Key names are matched exactly as stored, i.e. lowercase; -1 from an unknown
            // _locationKeyName puts the new key first in the section, and an unknown section name
            // leaves oldSn null so this line throws.
            int insertIndex = oldSn.Keys.FindIndex((Key _ky) =>
            {
                if (_ky.Name == _locationKeyName)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            });
            oldSn.KeyMaps.Add(_newKey.Name.ToLower(), _newKey);
            oldSn.Keys.Insert(insertIndex + 1, _newKey);
        }
        #endregion

        #region 获取段的标签
        /// <summary>
        /// 获取Section为CommunicationSection段标签
        /// </summary>
        /// <returns>CommunicationSection段标签</returns>
        public List<Section> GetCommunicationSections()
        {
            // The second character of the lowercase name picks the index range: every [1xxx]
            // section, subs such as [1a00sub1] included, falls in the communication area
            // 0x1000-0x1FFF.
            return Sections.FindAll((Section _sc) =>
            {
                if (_sc.Name.Substring(0, 2) == "[1")
                {
                    return true;
                }
                else
                {
                    return false;
                }
            });
        }
        /// <summary>
        /// 获取Section为ManufacturerSection段标签
        /// </summary>
        /// <returns>ManufacturerSection段标签</returns>
        public List<Section> GetManufacturerSections()
        {
            // Names starting [2 to [5, i.e. index 0x2000-0x5FFF together with their subs.
            return Sections.FindAll((Section _sc) =>
            {
                if (_sc.Name.Substring(0, 2) == "[2" || _sc.Name.Substring(0, 2) == "[3" ||
                    _sc.Name.Substring(0, 2) == "[4" || _sc.Name.Substring(0, 2) == "[5")
                {
                    return true;
                }
                else
                {
                    return false;
                }
            });
        }
        /// <summary>
        /// 获取Section为DeviceProfileSection段标签
        /// </summary>
        /// <returns>DeviceProfileSection段标签</returns>
        public List<Section> GetDeviceProfileSections()
        {
            // Names starting [6 to [9 or [a, [b, i.e. 0x6000-0xBFFF; the letters are lowercase
            // because Load lowercases names, so an uppercase name added via AddSection does not
            // match.
            return Sections.FindAll((Section _sc) =>
            {
                if (_sc.Name.Substring(0, 2) == "[6" || _sc.Name.Substring(0, 2) == "[7" ||
                    _sc.Name.Substring(0, 2) == "[8" || _sc.Name.Substring(0, 2) == "[9" ||
                    _sc.Name.Substring(0, 2) == "[a" || _sc.Name.Substring(0, 2) == "[b")
                {
                    return true;
                }
                else
                {
                    return false;
                }
            });
        }
        #endregion

        #region EDS对象
        public void Save(string _savePath)
        {
            // FileMode.Append creates the file if missing but otherwise writes after its existing
            // contents, so saving to an existing path adds a second copy rather than replacing it.
            FileStream fs = new FileStream(_savePath, FileMode.Append);
            StreamWriter sw = new StreamWriter(fs);
            //开始写入
            foreach (var item in Sections)
            {
                // Sections and keys are written in list order: names as stored (lowercased by
                // Load), key lines as their current Content; the comments stripped at load are not
                // written back.
                sw.WriteLine(item.Name);
                foreach (var i in item.Keys)
                {
                    sw.WriteLine(i.Content);
                }
                // WriteLine("\n") writes a newline character plus the line terminator, leaving
                // blank lines between sections.
                sw.WriteLine("\n");
            }
            //清空缓冲区
            sw.Close();
            //关闭流
            fs.Close();
        }
        /// <summary>
        /// Creates an empty, unloaded object; Load or LoadWithDialog must run before the methods
        /// that call CheckIfLoad, including GetKeyValue and everything built on it.
        /// </summary>
        public EDS()
        {
        }

        /// <summary>
        /// 检查文件是否加载
        /// </summary>
        private void CheckIfLoad()
        {
            // Guards reads and edits so that an object never loaded throws a localized message
            // instead of a missing-key error.
            if (LoadFlag == false)
            {
                throw new Exception(MultiLanguage.Language.GetString("EDS对象未加载文件。", ("Unload EDS object.")));
            }
        }
        #endregion

        #region 以下为添加数据赋默认值

        /// <summary>
        /// 为没有DefaultValue的段添加默认值0
        /// </summary>
        private void AddDefaultValueForAllDevice()
        {
            // Runs over every section after parsing; a section whose only content was its header
            // still gets defaultvalue=0 appended to its Keys, so Save writes that extra line.
            foreach (Section s in Section_Map.Values)
            {
                if (s.KeyMaps.ContainsKey("defaultvalue") == false)
                {
                    Key key = new Key();
                    key.Name = "defaultvalue";
                    key.Content = "defaultvalue=0";
                    s.Keys.Add(key);
                    s.KeyMaps.Add("defaultvalue", key);
                }
            }
        }
        #endregion
        #region 计算
        /// <summary>
        /// 通过pdomap段名获取对应的pdo段
        /// </summary>
        /// <param name="_pdomapSentionName"></param>
        /// <returns></returns>
        public Section PdomapGetPdo(string _pdomapSentionName)
        {
            // GetPdoSectionName turns a map name into its PDO parameter name by subtracting 2 from
            // the first two hex digits, e.g. [1a00] to [1800]; GetSection then throws if that
            // section is missing.
            return GetSection(GetPdoSectionName(_pdomapSentionName));
        }
        /// <summary>
        /// 获取映射段中所有已配置的映射子段，非数组或记录类型的段返回其自身
        /// </summary>
        /// <param name="_mapSectionName">映射段名</param>
        /// <returns>映射子段集合</returns>
        public List<Section> GetSubMaps(string _mapSectionName)
        {
            List<Section> subMaps = new List<Section>();
            // ObjectType 8 or 9 marks an array or record whose entries live in sub sections; any
            // other value means the map section itself is the single entry.
            int objectType = int.Parse(AnyToDecimal(GetKeyValue(_mapSectionName, "ObjectType")));
            if (objectType == 8 || objectType == 9)
            {
                // Substring(0, 5) keeps the bracket and four index digits, so [1a00] gives
                // [1a00sub0]; this relies on a four-digit index.
                string sub0Name = _mapSectionName.Substring(0, 5) + "sub0]";
                // The sub0 DefaultValue is taken as the number of entries, so sub0=2 makes the
                // loop look at [1a00sub1] and [1a00sub2].
                int subNum = int.Parse(AnyToDecimal(GetKeyValue(sub0Name, "DefaultValue")));
                for (int i = 1; i <= subNum; i++)
                {
                    // Sub names are built with decimal digits here, so entry 10 is looked up as
                    // [1a00sub10].
                    string subName = _mapSectionName.Substring(0, 5) + "sub" + i.ToString() + "]";
                    // A missing sub section or a value that fails to parse lands in the empty
                    // catch, and that entry is silently left out.
                    try
                    {
                        //值为0的映射未配置
                        if (AnyToDecimal(GetKeyValue(subName, "DefaultValue")) == "0")
                        {
                            continue;
                        }
                        Section subSn = GetSection(subName);
                        subMaps.Add(subSn);
                    }
                    catch
                    {
                    }
                }
            }
            else
            {
                // A non-array map returns the section itself even when its value is 0; the callers
                // below filter zeros again.
                subMaps.Add(GetSection(_mapSectionName));
            }
            return subMaps;
        }
        /// <summary>
        /// 获取有效的TPDO信息
        /// </summary>
        /// <param name="_nodeId">当前使用的NodeID</param>
        /// <returns>PDO集合</returns>
        private List<Section> GetEnabledTpdoMapSubs(byte _nodeId)
        {
            // Only TPDOs whose COB-ID, resolved for _nodeId, has bit 31 clear contribute maps.
            List<Section> enabledTpdo = GetEnabledTpdo(_nodeId);
            List<Section> enabledTpdoMap = new List<Section>();

            foreach (var pdoSn in enabledTpdo)
            {
                string pdomapSnName = EDS.GetPdoMapSectionName(pdoSn.Name);
                // Union merges each PDO's map entries while dropping duplicates by Section
                // equality, keeping first-seen order; ToList makes a new list each round.
                enabledTpdoMap = enabledTpdoMap.Union(GetSubMaps(pdomapSnName)).ToList();
            }

            //清除无效的Map
            for (int i = enabledTpdoMap.Count - 1; i >= 0; i--)
            {
                // Each entry's DefaultValue is rendered as 0x plus eight hex digits and entries
                // equal to 0x00000000 are removed; the loop runs backwards so RemoveAt does not
                // shift entries yet to be checked. This also drops non-array maps that GetSubMaps
                // returned with value 0.
                string mapStr = "0x" + Convert.ToUInt32(AnyToDecimal(GetKeyValue(enabledTpdoMap[i].Name, "DefaultValue"))).ToString("x8");
                if (mapStr == "0x00000000")
                {
                    enabledTpdoMap.RemoveAt(i);
                }
            }
            return enabledTpdoMap;
        }
        private List<Section> GetEnabledRpdoMapSubs(byte _nodeId)
        {
            // Same steps as GetEnabledTpdoMapSubs, applied to the enabled RPDOs in the
            // 0x1400-0x15FF range.
            List<Section> enabledTpdo = GetEnabledRpdo(_nodeId);
            List<Section> enabledTpdoMap = new List<Section>();

            foreach (var pdoSn in enabledTpdo)
            {
                string pdomapSnName = EDS.GetPdoMapSectionName(pdoSn.Name);
                enabledTpdoMap = enabledTpdoMap.Union(GetSubMaps(pdomapSnName)).ToList();
            }

            //清除无效的Map
            for (int i = enabledTpdoMap.Count - 1; i >= 0; i--)
            {
                string mapStr = "0x" + Convert.ToUInt32(AnyToDecimal(GetKeyValue(enabledTpdoMap[i].Name, "DefaultValue"))).ToString("x8");
                if (mapStr == "0x00000000")
                {
                    enabledTpdoMap.RemoveAt(i);
                }
            }
            return enabledTpdoMap;
        }
        /// <summary>
        /// 获得所有的TPDO信息
        /// </summary>
        /// <param name="_nodeId">当前使用的NodeID</param>
        /// <returns>PDO集合</returns>
        private List<Section> GetAllTpdoMapSubs(byte _nodeId)
        {
            // Takes every TPDO regardless of the COB-ID disable bit; _nodeId is not used in this
            // method.
            List<Section> enabledTpdo = GetTPDOSections();
            List<Section> allTpdoMap = new List<Section>();

            foreach (var pdoSn in enabledTpdo)
            {
                string pdomapSnName = EDS.GetPdoMapSectionName(pdoSn.Name);
                allTpdoMap = allTpdoMap.Union(GetSubMaps(pdomapSnName)).ToList();
            }

            //清除无效的Map
            for (int i = allTpdoMap.Count - 1; i >= 0; i--)
            {
                string mapStr = "0x" + Convert.ToUInt32(AnyToDecimal(GetKeyValue(allTpdoMap[i].Name, "DefaultValue"))).ToString("x8");
                if (mapStr == "0x00000000")
                {
                    allTpdoMap.RemoveAt(i);
                }
            }
            return allTpdoMap;
        }
        /// <summary>
        /// 获得所有的RPDO信息
        /// </summary>
        /// <param name="_nodeId">当前使用的NodeID</param>
        /// <returns>PDO集合</returns>
        private List<Section> GetAllRpdoMapSubs(byte _nodeId)
        {
            // RPDO counterpart of GetAllTpdoMapSubs: all RPDOs, enabled or not.
            List<Section> enabledTpdo = GetRPDOSections();
            List<Section> allTpdoMap = new List<Section>();

            foreach (var pdoSn in enabledTpdo)
            {
                string pdomapSnName = EDS.GetPdoMapSectionName(pdoSn.Name);
                allTpdoMap = allTpdoMap.Union(GetSubMaps(pdomapSnName)).ToList();
            }

            //清除无效的Map
            for (int i = allTpdoMap.Count - 1; i >= 0; i--)
            {
                string mapStr = "0x" + Convert.ToUInt32(AnyToDecimal(GetKeyValue(allTpdoMap[i].Name, "DefaultValue"))).ToString("x8");
                if (mapStr == "0x00000000")
                {
                    allTpdoMap.RemoveAt(i);
                }
            }
            return allTpdoMap;
        }



        #region MapObj 操作
        /// <summary>
        /// 通过【1A00sub1】获取它对应的对象
        /// </summary>
        /// <param name="_sn">【1A00sub1】</param>
        /// <returns>对应的Section</returns>
        public Section GetObjByMap(Section _sn)
        {
            //获取Obj
            string objAddrHexStr = "0x" + Convert.ToUInt32(AnyToDecimal(GetKeyValue(_sn.Name, "DefaultValue"))).ToString("x8");
            // The mapping value is rendered as 0x plus eight lowercase hex digits: characters 2-5
            // are the object index, 6-7 the subindex, and the last two, the bit length, are
            // ignored. Example: 0x60000110 gives [6000sub1], while subindex 0 as in 0x20000020
            // gives the main section [2000].
            string subStr = "";
            if (Convert.ToUInt32(objAddrHexStr.Substring(6, 2), 16) != 0)
            {
                // The subindex is written in lowercase hex without leading zeros, so subindex 0x0A
                // becomes suba; names built in decimal elsewhere, such as by GetSubMaps, differ
                // for subindices of 10 and above.
                subStr = "sub" + Convert.ToUInt32(objAddrHexStr.Substring(6, 2), 16).ToString("x");
            }
            string objSectionName = "[" + objAddrHexStr.Substring(2, 4) + subStr + "]";
            // An object not present in this file yields null instead of an exception; callers
            // either skip such entries or size them from the mapping itself.
            try
            {
                Section sn = GetSection(objSectionName);
                return sn;
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// 元素为对象(不只ObjMap映射的对象)。
        /// 一个TPDO通常映射多个Obj，其中的最大Obj地址及对应的段，最小Obj地址及对应的段。
        /// 前提：要查找的Obj都在线性Obj区，TX PDO有自由Obj映射
        /// PELTARO PLC的要求：[A980]中的数据都在[A982]中
        /// </summary>
        /// <returns></returns>
        /// 
        private void GetTpdoMinMaxObjSection(byte _nodeId, ref Section _snMin, ref Section _snMax)
        {
            // With no enabled TPDO mapping both outputs are null, which SetTpdoRegRange_PELTARO
            // treats as an empty range.
            List<Section> tpdoMaps = GetEnabledTpdoMapSubs(_nodeId);
            if (tpdoMaps.Count == 0)
            {
                _snMin = null;
                _snMax = null;
                return;
            }
            // Min and max start from the first mapped object and are compared by GetObjNo, the
            // number parsed from ParameterName, not by object index; on ties the earlier entry is
            // kept. Example: numbers 30, 25, 42 give min 25 and max 42.
            Section max = GetObjByMap(tpdoMaps[0]);
            Section min = GetObjByMap(tpdoMaps[0]);

            for (int i = 1; i < tpdoMaps.Count; i++)
            {
                Section temp = GetObjByMap(tpdoMaps[i]);
                if (GetObjNo(max) < GetObjNo(temp))
                {
                    max = temp;
                }
                if (GetObjNo(min) > GetObjNo(temp))
                {
                    min = temp;
                }
            }

            _snMin = min;
            _snMax = max;
        }

        /// <summary>
        /// 获取sectionName的所有子段（包括sub0）
        /// </summary>
        /// <param name="_sectionName"></param>
        /// <returns></returns>
        public Section[] GetSubSections(string _sectionName)
        {
            // SubNumber of the main section sets the bound; the loop runs from 0 to SubNumber
            // inclusive, probing one name more than the count, and any name not present is
            // skipped.
            int subNum = Convert.ToInt32(AnyToDecimal(GetKeyValue(_sectionName, "SubNumber")));
            List<Section> sections = new List<Section>();
            for (int i = 0; i <= subNum; i++)
            {
                string sub = "sub" + i.ToString();
                Section tempSn;
                // Sub names use decimal digits, so after [1a00sub9] comes [1a00sub10].
                string tempSectionName = _sectionName.Substring(0, 5) + sub + "]";
                try
                {
                    // GetSection throws for a missing name; the catch turns that into null so gaps
                    // in the subindex sequence are tolerated.
                    tempSn = GetSection(tempSectionName);
                }
                catch
                {
                    tempSn = null;
                }
                if (tempSn != null)
                {
                    sections.Add(tempSn);
                }
            }
            Section[] arr = sections.ToArray();           
            return arr;
        }

        /// <summary>
        /// 从pdomap的名字获取pdo名字
        /// </summary>
        /// <param name="_pdoMapSectionName"></param>
        /// <returns></returns>
        public static string GetPdoSectionName(string _pdoMapSectionName)
        {
            // Characters 1-2 are read as hex and reduced by 2, characters 3-4 copied: [1a00sub1]
            // gives [1800] and [1600] gives [1400], so both main and sub map names work.
            string hexStr = _pdoMapSectionName.Substring(1, 2);
            int decValue = Convert.ToInt32(hexStr, 16); decValue -= 2;
            string decStr = decValue.ToString("x2");
            return "[" + decStr + _pdoMapSectionName.Substring(3, 2) + "]";
        }
        /// <summary>
        /// 获取对象映射到的所有pdomap子段
        /// </summary>
        /// <param name="_objSectionName"></param>
        /// <param name="_nodeId"></param>
        /// <returns></returns>
        public List<Section> ObjGetPdomaps(string _objSectionName, byte _nodeId)
        {
            List<Section> rtnList = new List<Section>();
            // Only enabled RPDO and TPDO maps are searched, RPDO entries first; an object mapped
            // several times appears once per mapping entry.
            List<Section> rtnRxPdoMapList = GetEnabledRpdoMapSubs(_nodeId);
            List<Section> rtnTxPdoMapList = GetEnabledTpdoMapSubs(_nodeId);
            foreach (var item in rtnRxPdoMapList)
            {
                Section objSection = GetObjByMap(item);
                // Names compare exactly, so _objSectionName must be lowercase, e.g. [6000sub1].
                if (objSection != null && objSection.Name == _objSectionName)
                {
                    rtnList.Add(item);
                }
            }
            foreach (var item in rtnTxPdoMapList)
            {
                Section objSection = GetObjByMap(item);
                if (objSection != null && objSection.Name == _objSectionName)
                {
                    rtnList.Add(item);
                }
            }
            return rtnList;
        }
        /// <summary>
        /// 获取对象映射到的所有pdo
        /// </summary>
        /// <param name="_objSectionName"></param>
        /// <param name="_nodeId"></param>
        /// <returns>pdo段</returns>
        public List<Section> ObjGetPdos(string _objSectionName, byte _nodeId)
        {
            List<Section> rtnList = new List<Section>();
            List<Section> rtnPdoMapList = ObjGetPdomaps(_objSectionName, _nodeId);
            if (rtnPdoMapList.Count == 0)
            {
                return new List<Section>();
            }
            else
            {
                foreach (var item in rtnPdoMapList)
                {
                    // Each mapping entry name such as [1a00sub2] becomes its PDO [1800]; an object
                    // mapped twice in one PDO therefore yields that PDO twice.
                    string pdoSectionName = GetPdoSectionName(item.Name);
                    rtnList.Add(GetSection(pdoSectionName));

                }
                return rtnList;
            }
        }

        private List<Section> GetAllObjsMainSections()
        {
            List<Section> rtnList = new List<Section>();
            foreach (var item in this.Sections)
            {
                // Keeps main sections of index 0x2000-0x9FFF: the first digit is 2-9 and the sixth
                // character is the closing bracket, so [2000] passes and [2000sub1] does not.
                if ((item.Name.Substring(0, 2) == "[2" || item.Name.Substring(0, 2) == "[3" || item.Name.Substring(0, 2) == "[4" ||
                    item.Name.Substring(0, 2) == "[5" || item.Name.Substring(0, 2) == "[6" || item.Name.Substring(0, 2) == "[7" ||
                    item.Name.Substring(0, 2) == "[8" || item.Name.Substring(0, 2) == "[9") && item.Name.Substring(5, 1) == "]")
                {
                    rtnList.Add(item);
                }
            }
            return rtnList;
        }
        /// <summary>
        /// 获取从0x2000到0x9FFF的MapSection，包含所有的(去除子索引为0的段中的子索引为零的段)
        /// </summary>
        /// <returns>可映射的对象的section列表</returns>
        public List<Section> GetCanMapObjSections()
        {
            List<Section> rtnList = new List<Section>();
            List<Section> objSectionList = GetAllObjsMainSections();
            foreach (var item in objSectionList)
            {
                // Arrays and records (ObjectType 8 or 9) contribute their numbered subs; other
                // objects contribute the main section.
                int objectType = Convert.ToInt32(AnyToDecimal(GetKeyValue(item.Name, "ObjectType")));
                if (objectType == 8 || objectType == 9)
                {
                    string sub0Name = item.Name.Substring(0, 5) + "sub0]";
                    int subNum = 0;
                    // Because Load gives every section a defaultvalue key, this test in effect
                    // asks whether [xxxxsub0] exists; if it does not, the main section's SubNumber
                    // is used as the count.
                    if (ContainsKey(sub0Name, "DefaultValue"))
                    {
                        subNum = Convert.ToInt32(AnyToDecimal(GetKeyValue(sub0Name, "DefaultValue")));
                    }
                    else
                    {
                        subNum = Convert.ToInt32(AnyToDecimal(GetKeyValue(item.Name,"SubNumber")));
                    }
                    for (int i = 1; i <= subNum; i++)
                    {
                        // Here subindex names are lowercase hex, e.g. suba for 10, and subs that
                        // do not exist are skipped without error.
                        string subName = item.Name.Substring(0, 5) + "sub" + i.ToString("x") + "]";
                        if (ContainsSection(subName))
                        {
                            Section sn = GetSection(subName);
                            rtnList.Add(sn);
                        }
                    }
                }
                else
                {
                    if (item != null)
                    {
                        rtnList.Add(item);
                    }
                }
            }
            return rtnList;
        }
        /// <summary>
        /// 获取从0x2000到0x9FFF的MapSection，按访问类型分为可以映射到RPDO的和可以映射到TPDO的
        /// </summary>
        /// <returns>可映射的对象的section列表</returns>
        public void GetCanMapObjSections(ref List<Section> _rpdoObjs, ref List<Section> _tpdoObjs)
        {
            // Both outputs are replaced with new lists, so whatever the caller passed in is
            // discarded.
            _rpdoObjs = new List<Section>();
            _tpdoObjs = new List<Section>();
            List<Section> objSectionList = GetCanMapObjSections();
            foreach (var item in objSectionList)
            {
                // PDOMapping must be exactly the text 1, so 0x1 or a trailing space does not
                // count. Access types ro and rwr go to the TPDO list and wo and rww to the RPDO
                // list; rw, const and any other type land in neither.
                string pdoMapping = GetKeyValue(item.Name, "PDOMapping");
                string accessType = GetKeyValue(item.Name, "AccessType").ToLower();
                if (pdoMapping == "1")
                {
                    if (accessType == "ro" || accessType == "rwr")//huichuan
                    {
                        _tpdoObjs.Add(item);
                        continue;
                    }
                    if (accessType == "wo" || accessType == "rww")//huichuan
                    {
                        _rpdoObjs.Add(item);
                        continue;
                    }
                }
            }
        }
        /// <summary>
        /// 获取可以映射到TPDO的MapSection（排除只写的对象）
        /// </summary>
        /// <returns>可映射的对象的section列表</returns>
        public List<Section> GetCanMapTpdoObjSections()
        {
            List<Section> _tpdoObjs = new List<Section>();
            List<Section> objSectionList = GetCanMapObjSections();
            foreach (var item in objSectionList)
            {
                // Wider than the TPDO list of the overload above: every mappable object except wo
                // and rww qualifies, so rw and const are included too.
                string pdoMapping = GetKeyValue(item.Name, "PDOMapping");
                string accessType = GetKeyValue(item.Name, "AccessType").ToLower();
                if (pdoMapping == "1")
                {
                    if (accessType == "wo" || accessType == "rww")//huichuan
                    {
                        continue;
                    }
                    _tpdoObjs.Add(item);
                }
            }
            return _tpdoObjs;
        }
        public string GetObjName(string _pdoSectionName)
        {
            // Reads ParameterName of any section, not only PDO ones; a missing section or key
            // throws from GetKeyValue.
            return GetKeyValue(_pdoSectionName, "ParameterName");
        }
        public Dictionary<string, int> GetMappedObjDictionary(byte _nodeId)
        {
            Dictionary<string, int> rtnDic = new Dictionary<string, int>();
            // Counts over all RPDO and TPDO maps, enabled or not, since the All variants ignore
            // the COB-ID disable bit; _nodeId is passed along but not used by them.
            List<Section> rxPdoMapList = GetAllRpdoMapSubs(_nodeId);
            List<Section> txPdoMapList = GetAllTpdoMapSubs(_nodeId);
            foreach (var item in rxPdoMapList)
            {
                // The count is per object section name: an object mapped once in an RPDO and twice
                // in TPDOs ends with 3. Entries whose object is not in the file are skipped.
                Section objSection = GetObjByMap(item);
                if (objSection == null)
                {
                    continue;
                }
                if (rtnDic.ContainsKey(objSection.Name))
                {
                    rtnDic[objSection.Name] += 1;
                }
                else
                {
                    rtnDic[objSection.Name] = 1;
                }
            }
            foreach (var item in txPdoMapList)
            {
                Section objSection = GetObjByMap(item);
                if (objSection == null)
                {
                    continue;
                }
                if (rtnDic.ContainsKey(objSection.Name))
                {
                    rtnDic[objSection.Name] += 1;
                }
                else
                {
                    rtnDic[objSection.Name] = 1;
                }
            }
            return rtnDic;
        }
        public int GetObjByteSize(Section _obj)
        {
            // Same sizes as GetByteLengthByDataType for types 1-7, but REAL32 (8) and any other
            // code give 0 instead of 4 or -1.
            switch (Convert.ToUInt16(AnyToDecimal(GetKeyValue(_obj.Name, "DataType"))))
            {
                case 1:
                case 5:
                    return 1;
                case 2:
                    return 1;
                case 3:
                case 6:
                    return 2;
                case 4:
                case 7:
                    return 4;
                default:
                    return 0;
            }
        }
        #endregion

        #region PDO map 处理
        public Section PdoGetPdoMap(string _pdoSentionName)
        {
            // GetPdoMapSectionName adds 2 to the first two hex digits, e.g. [1800] to [1a00], and
            // GetSection throws if that section is missing.
            return GetSection(GetPdoMapSectionName(_pdoSentionName));
        }
        /// <summary>
        /// 从pdo的名字获取pdomap名字
        /// </summary>
        /// <param name="_pdoSectionName"></param>
        /// <returns></returns>
        public static string GetPdoMapSectionName(string _pdoSectionName)
        {
            // Expects a main name such as [1800], whose last three characters 00] are copied as
            // the tail; 0x18 plus 2 is 0x1a, giving [1a00].
            string hexStr = _pdoSectionName.Substring(1, 2);
            int decValue = Convert.ToInt32(hexStr, 16); decValue += 2;
            string decStr = decValue.ToString("x2");
            return "[" + decStr + _pdoSectionName.Substring(3, 3);
        }
        private int GetMapByteSize(Section _map)
        {
            // The low byte of a mapping value is its length in bits; up to 8 bits counts as one
            // byte, otherwise bits/8. Examples: 0x60000110 is 16 bits, 2 bytes; 0x60010101 is 1
            // bit, 1 byte; a low byte of 0x20 is 4 bytes.
            int size = (int)(Convert.ToUInt32(AnyToDecimal(GetKeyValue(_map.Name, "DefaultValue"))) & 0xFF);
            return size <= MaxBytesPerPdo ? 1 : size / 8;
        }
        public int ByteNoOfPdo(string _pdoSectionName, string _objSectionName)
        {
            string pdoMapSectionName = GetPdoMapSectionName(_pdoSectionName);
            // Walks the configured map entries in subindex order and sums their sizes until the
            // wanted object is reached, giving its starting byte in the PDO data. Example: sub1
            // maps a 16-bit object and sub2 maps [6001sub1]; asking for [6001sub1] returns 2.
            List<Section> subMaps = GetSubMaps(pdoMapSectionName);

            //获得obj的开始字节序号
            int byteNo = 0;
            foreach (Section s in subMaps)
            {
                Section obj = GetObjByMap(s);
                if (obj == null)
                {
                    // Entries pointing at an object missing from the file still occupy space, so
                    // they are sized from the mapping's own bit length.
                    byteNo += GetMapByteSize(s);
                    continue;
                }
                if (obj.Name == _objSectionName)
                {
                    // Returns on the first entry that maps the object; later mappings of the same
                    // object are not reported.
                    return byteNo;
                }
                string sizeStr = "";
                switch (Convert.ToUInt16(AnyToDecimal(GetKeyValue(obj.Name, "DataType"))))
                {
                    case 1:
                        sizeStr = "BOOLEAN";
                        break;
                    case 2:
                        sizeStr = "INTEGER8";
                        break;
                    case 3:
                        sizeStr = "INTEGER16";
                        break;
                    case 4:
                        sizeStr = "INTEGER32";
                        break;
                    case 5:
                        sizeStr = "UNSIGNED8";
                        break;
                    case 6:
                        sizeStr = "UNSIGNED16";
                        break;
                    case 7:
                        sizeStr = "UNSIGNED32";
                        break;
                    default:
                        sizeStr = "-";
                        break;
                }
                // Size comes from DataType via GetSize, so BOOLEAN counts as a whole byte and an
                // unsupported type adds -1.
                byteNo += GetSize(sizeStr);
            }
            // No entry maps the object.
            return -1;
        }
        /// <summary>
        /// 获取pdo中对应的字节号的Obj段
        /// </summary>
        /// <param name="_pdoSectionName"></param>
        /// <param name="_objByteIndex">字节范围0到7</param>
        /// <returns></returns>
        public Section GetObjByByteIndex(string _pdoSectionName, int _objByteIndex)
        {
            string pdoMapSectionName = GetPdoMapSectionName(_pdoSectionName);
            // Uses the same byte accounting as ByteNoOfPdo but returns the object whose byte span
            // contains _objByteIndex. Example: sizes 2, 1 and 4 give spans 0-1, 2 and 3-6, so
            // index 4 returns the third object and index 7 returns null.
            List<Section> subMaps = GetSubMaps(pdoMapSectionName);

            //获得obj的开始字节序号
            int byteNo = 0;
            foreach (Section s in subMaps)
            {
                Section obj = GetObjByMap(s);
                if (obj == null)
                {
                    // Unresolved entries move the offset on but are never returned, so an index
                    // falling inside one also yields null.
                    byteNo += GetMapByteSize(s);
                    continue;
                }
                string sizeStr = "";
                switch (Convert.ToUInt16(AnyToDecimal(GetKeyValue(obj.Name, "DataType"))))
                {
                    case 1:
                        sizeStr = "BOOLEAN";
                        break;
                    case 2:
                        sizeStr = "INTEGER8";
                        break;
                    case 3:
                        sizeStr = "INTEGER16";
                        break;
                    case 4:
                        sizeStr = "INTEGER32";
                        break;
                    case 5:
                        sizeStr = "UNSIGNED8";
                        break;
                    case 6:
                        sizeStr = "UNSIGNED16";
                        break;
                    case 7:
                        sizeStr = "UNSIGNED32";
                        break;
                    default:
                        sizeStr = "-";
                        break;
                }
                int objSize = GetSize(sizeStr);
                // Half-open span test: start <= index < start + size.
                if (byteNo <= _objByteIndex && _objByteIndex < byteNo + objSize)
                {
                    return obj;
                }
                byteNo += objSize;
            }
            return null;
        }
        #endregion

        #region 和PDO相关
        public List<Section> GetObjsByPdo(Section _pdo)
        {
            List<Section> rtnList = new List<Section>();
            // Lists the objects behind each configured map entry of the PDO in subindex order,
            // leaving out entries whose object is not in the file.
            List<Section> subMaps = GetSubMaps(GetPdoMapSectionName(_pdo.Name));
            foreach (var item in subMaps)
            {
                Section tempSn = GetObjByMap(item);
                if (tempSn!=null)
                {
                    rtnList.Add(tempSn);
                }
            }
            return rtnList;
        }

        private List<Section> GetEnabledTpdo(byte _nodeId)
        {
            List<Section> tpdoList = GetTPDOSections();
            List<Section> enbTpdo = new List<Section>();
            foreach (Section sn in tpdoList)
            {
                // Bit 31 of the COB-ID set means the PDO is disabled; the COB-ID is computed for
                // _nodeId so $NODEID-relative values are resolved first.
                if ((GetCobId(sn.Name, _nodeId) & 0x80000000) != 0x80000000)
                {
                    enbTpdo.Add(sn);
                }
            }
            return enbTpdo;
        }
        private List<Section> GetEnabledRpdo(byte _nodeId)
        {
            List<Section> tpdoList = GetRPDOSections();
            List<Section> enbTpdo = new List<Section>();
            foreach (Section sn in tpdoList)
            {
                if ((GetCobId(sn.Name, _nodeId) & 0x80000000) != 0x80000000)
                {
                    enbTpdo.Add(sn);
                }
            }
            return enbTpdo;
        }

        /// <summary>
        /// 获取TPDO的传输类型
        /// </summary>
        /// <returns></returns>
        public string GetPDOTransmissionType(string _pdoSsectionName)
        {
            // Transmission type is sub2 of the PDO's parameter section; unlike the two readers
            // below there is no catch, so a missing sub2 throws.
            return AnyToDecimal(GetKeyValue(_pdoSsectionName.Substring(0, 5) + "sub2]", "DefaultValue"));
        }
        /// <summary>
        /// 获取TPDO的反应时间
        /// </summary>
        /// <returns></returns>
        public string GetPDOInhibitTime(string _pdoSectionName)
        {
            try
            {
                // Inhibit time is sub3; any failure, a missing sub3 included, returns an empty
                // string.
                return AnyToDecimal(GetKeyValue(_pdoSectionName.Substring(0, 5) + "sub3]", "DefaultValue"));
            }
            catch
            {
                return "";
            }
            
        }
        /// <summary>
        /// 获取TPDO的事件定时器超时值
        /// </summary>
        /// <returns></returns>
        public string GetPDOEventTime(string _pdoSectionName)
        {
            try
            {
                // Event timer is sub5; failures give an empty string.
                return AnyToDecimal(GetKeyValue(_pdoSectionName.Substring(0, 5) + "sub5]", "DefaultValue"));
            }
            catch
            {
                return "";
            }
            
        }
        /// <summary>
        /// 获取CobID,有些设备是这样的： $NODEID+0x00000182，所以需要另计算
        /// </summary>
        /// <param name="_pdoSectionName">Pdo的Section名字</param>
        /// <param name="_nodeId">设备nodeid</param>
        /// <returns></returns>
        public uint GetCobId(string _pdoSectionName, uint _nodeId)
        {
            uint rtnId = 0;
            // The COB-ID lives in sub1 of the PDO parameter section; Substring(0, 5) lets both
            // main and sub names be passed in. A value containing '+' is treated as a sum with the
            // node ID.
            string[] strs = GetKeyValue(_pdoSectionName.Substring(0, 5) + "sub1]", "DefaultValue").Split('+');
            if (strs.Length == 1)
            {
                // A plain value is returned after base conversion without adding the node ID, e.g.
                // 0x181 gives 385.
                rtnId = Convert.ToUInt32(AnyToDecimal(strs[0]));
                return rtnId;
            }

            foreach (var str in strs)
            {
                // Parts starting with $ stand for the node ID and are skipped; each other part
                // sets rtnId to _nodeId plus its value, so with several numeric parts the last one
                // wins. Example: $NODEID+0x180 with node 5 gives 5 + 384 = 389.
                if (str.Substring(0, 1) == "$")
                {
                    continue;
                }
                rtnId = _nodeId + Convert.ToUInt32(AnyToDecimal(str));
            }

            return rtnId;
        }

        /// <summary>
        /// 设置COBID，
        /// </summary>
        /// <param name="_pdoSectionName"></param>
        /// <param name="cobId"></param>
        public void SetCobId(string _pdoSectionName, uint cobId)
        {
            // Writes the COB-ID as decimal text into sub1, replacing any $NODEID expression, so
            // later GetCobId calls return this number unchanged for every node ID.
            string sectionName = _pdoSectionName.Substring(0, 5) + "sub1]";
            SetKeyValue(sectionName, "DefaultValue", cobId.ToString());
        }

        /// <summary>
        /// 获取所有的RPDO段
        /// </summary>
        /// <returns></returns>
        public List<Section> GetRPDOSections()
        {

            return Sections.FindAll(
            ( Section _sc) =>
            {
                // [14 and [15 select 0x1400-0x15FF; the ']' at position 5 keeps only main
                // sections, excluding [1400sub1] and the like.
                if ((_sc.Name.Substring(0, 3) == "[14" || _sc.Name.Substring(0, 3) == "[15") && (_sc.Name.Substring(5, 1) == "]"))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            });
        }
        /// <summary>
        /// 获取所有的TPDO段
        /// </summary>
        /// <returns></returns>
        public List<Section> GetTPDOSections()
        {
            return Sections.FindAll(
            (Section _sc) =>
            {
                // The same test for 0x1800-0x19FF.
                if ((_sc.Name.Substring(0, 3) == "[18" || _sc.Name.Substring(0, 3) == "[19") && (_sc.Name.Substring(5, 1) == "]"))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            });
        }
        /// <summary>
        /// 获取所有的PDO段
        /// </summary>
        /// <returns></returns>
        public List<Section> GetPDOSections()
        {
            return Sections.FindAll(
            (Section _sc) =>
            {
                // The RPDO and TPDO tests combined, results in file order.
                if ((_sc.Name.Substring(0, 3) == "[14" || _sc.Name.Substring(0, 3) == "[15" || _sc.Name.Substring(0, 3) == "[18" || _sc.Name.Substring(0, 3) == "[19") && (_sc.Name.Substring(5, 1) == "]"))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            });
        }
        /// <summary>
        /// 获取Section为IsTPDO段标签
        /// </summary>
        /// <returns>IsTPDOSection段标签</returns>
        public static bool IsTPDOSection(string _sectionName)
        {
            // Static name test matching GetTPDOSections, usable without a loaded object; a name
            // shorter than six characters throws from Substring.
            if ((_sectionName.Substring(0, 3) == "[18" || _sectionName.Substring(0, 3) == "[19") &&
                (_sectionName.Substring(5, 1) == "]"))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 获取一个PDO的映射段中未使用（值为0）的映射子段集合
        /// </summary>
        /// <param name="_pdo"></param>
        /// <returns></returns>
        public List<Section> GetPdoFreeMapObjs(Section _pdo)
        {
            List<Section> rtnSnArr = new List<Section>();

            //可以映射的数量
            string tempName = GetPdoMapSectionName(_pdo.Name);//[1aXX]
            string sub0Name = tempName.Substring(0, 5) + "sub0]";
            // SubNumber of the map section minus one is taken as the number of mapping slots,
            // leaving out sub0: SubNumber 9 means sub1 to sub8 are checked.
            int usableMapNo = Convert.ToInt32(AnyToDecimal(GetKeyValue(tempName, "SubNumber"))) - 1;//去掉menu0

            //获取已经映射的数量
            int subNoMax = GetSubSections(tempName).Length - 1;


            // The do-while checks sub1 at least once even when the computed count is below 1.
            // GetSection throws rather than returning null, so a missing sub section ends the call
            // with an exception.
            int i = 1;
            do
            {
                string index = (i).ToString();
                Section temp = GetSection(tempName.Substring(0, 5) + "sub" + index + "]");
                if (temp != null)
                {
                    // A slot whose DefaultValue is 0 is free and is returned in subindex order.
                    if (UInt32.Parse(AnyToDecimal(GetKeyValue(temp.Name, "DefaultValue"))) == 0)
                    {
                        rtnSnArr.Add(temp);
                    }
                }
                i++;
            } while (i <= usableMapNo);
            return rtnSnArr;
        }
        /// <summary>
        /// 获取一个空闲的tpdo
        /// </summary>
        /// <param name="_nodeId">nodeid</param>
        /// <returns></returns>
        public Section GetOneIdleTpdo(byte _nodeId)
        {
            // CobIdPdoMaps is the CAN bus table keyed by COB-ID; a COB-ID with two or more entries
            // there counts as in use.
            Dictionary<uint, Dictionary<byte, Section>> allLinkedPdos = COBoxCfg.COBoxMainInstance.DeviceListFormInstance.CanBus.CobIdPdoMaps;
            List<Section> tpdoList = GetTPDOSections();
            foreach (var pdoSection in tpdoList)
            {
                // Returns the first TPDO in file order whose COB-ID, resolved for _nodeId, is not
                // in use, or null when every one is taken; disabled PDOs are not excluded here.
                uint pdoid = GetCobId(pdoSection.Name, _nodeId);
                if (allLinkedPdos.ContainsKey(pdoid) && allLinkedPdos[pdoid].Count >= 2)
                {
                    continue;
                }
                return pdoSection;
            }
            return null;
        }
        /// <summary>
        /// 获取一个空闲的rpdo
        /// </summary>
        /// <param name="_nodeId">nodeid</param>
        /// <returns></returns>
        public Section GetOneIdleRpdo(byte _nodeId)
        {
            // RPDO counterpart of GetOneIdleTpdo, using the same two-entry rule.
            Dictionary<uint, Dictionary<byte, Section>> allLinkedPdos = COBoxCfg.COBoxMainInstance.DeviceListFormInstance.CanBus.CobIdPdoMaps;
            List<Section> tpdoList = GetRPDOSections();
            foreach (var pdoSection in tpdoList)
            {
                uint pdoid = GetCobId(pdoSection.Name, _nodeId);
                if (allLinkedPdos.ContainsKey(pdoid) && allLinkedPdos[pdoid].Count >= 2)
                {
                    continue;
                }
                return pdoSection;
            }
            return null;
        }
        /// <summary>
        /// 获取PDO已使用和空闲的映射以及已使用的字节数，PDO未连接时返回false
        /// </summary>
        public bool GetPDOMapsAndBytes(byte _nodeId, string _pdoSectionName, ref List<Section> _usedMaps, ref List<Section> _idleMaps, ref int _usedBytes)
        {
            // subs comes from GetSubSections, so index 0 is sub0 when it exists; index 0 is
            // skipped in both loops below whatever it holds.
            Section[] subs = PDOMaxObjMap(_pdoSectionName); // subs[0]为PDO Map的长度

            _usedMaps = new List<Section>();
            _idleMaps = new List<Section>();
            // An unlinked PDO reports every slot as idle and zero bytes used, whatever the slots
            // contain, and returns false.
            if (IfPdoLinked(_pdoSectionName, _nodeId) == false)
            {
                for (int i = 1; i < subs.Length; i++) // subs[0]为PDO Map的长度
                {
                    _idleMaps.Add(subs[i]);
                }
                _usedBytes = 0;
                return false;
            }
            _usedBytes = 0;
            for (int i = 1; i < subs.Length; i++)// subs[0]为PDO Map的长度
            {
                // For a linked PDO each slot is classed by its value: zero is idle, anything else
                // used and sized by GetMapByteSize. Example: 0x60000110, 0x60010108 and 0 give two
                // used slots, one idle and 3 bytes.
                string mapStr = "0x" + Convert.ToUInt32(AnyToDecimal(GetKeyValue(subs[i].Name, "DefaultValue"))).ToString("x8");
                if (mapStr == "0x00000000")
                {
                    _idleMaps.Add(subs[i]);
                }
                else
                {
                    _usedMaps.Add(subs[i]);
                    _usedBytes = _usedBytes + GetMapByteSize(subs[i]);
                }
            }
            return true;
        }
        /// <summary>
        /// 判断PDO是否连接有设备
        /// </summary>
        /// <param name="_pdoSectionName">pdo的Section名字</param>
        /// <param name="_nodeId">NodeID</param>
        /// <returns></returns>
        public bool IfPdoLinked(string _pdoSectionName, byte _nodeId)
        {
            Dictionary<uint, Dictionary<byte, Section>> allLinkedPdos = COBoxCfg.COBoxMainInstance.DeviceListFormInstance.CanBus.CobIdPdoMaps;
            // A disabled COB-ID (bit 31 set) is never linked; otherwise linked means CobIdPdoMaps
            // holds two or more entries under this COB-ID, the same rule GetOneIdleTpdo uses to
            // skip a PDO.
            uint pdoid = GetCobId(_pdoSectionName, _nodeId);
            if (((pdoid & 0x80000000) == 0x80000000))
            {
                return false;
            }
            else if (allLinkedPdos.ContainsKey(pdoid) && allLinkedPdos[pdoid].Count >= 2)
            {
                return true;
            }
            return false;
        }
        private Section[] PDOMaxObjMap(string _pdoSectionName)
        {
            // Both overloads return every existing sub section of the PDO's map section, sub0
            // included.
            return GetSubSections(GetPdoMapSectionName(_pdoSectionName));
        }
        private Section[] PDOMaxObjMap(Section _pdo)
        {
            return GetSubSections(GetPdoMapSectionName(_pdo.Name));
        }
        #endregion

        public bool IsPeltaroDevice()
        {
            // Compares the five values from GetDeviceUniqueId against one fixed identity, the
            // third value being allowed to take either of two constants. Missing 1018 entries read
            // as 0, so a file without object 1018 fails the first test.
            uint[] deviceUniqueId = GetDeviceUniqueId();
            if (deviceUniqueId[0] == 4
                && deviceUniqueId[1] == 2232631606
                && (deviceUniqueId[2] == 1311745 || deviceUniqueId[2] == 1311746)
                && deviceUniqueId[3] == 0 && deviceUniqueId[4] == 0)
            {
                return true;
            }
            return false;
        }

        #region 兼容XINJE的主站

        /// <summary>
        /// Eds是否为“PELTARO-H2U-Master-V1.0控制器”
        /// </summary>
        /// <returns>结果</returns>
        public bool IsPeltaroMaster()
        {
            // Same identity test as the method above, accepting only the first of the two third
            // values.
            uint[] deviceUniqueId = GetDeviceUniqueId();
            if (deviceUniqueId[0] == 4
                && deviceUniqueId[1] == 2232631606
                && deviceUniqueId[2] == 1311745
                && deviceUniqueId[3] == 0 && deviceUniqueId[4] == 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Eds是否为主站
        /// </summary>
        /// <returns></returns>
        public bool IsMasterByEds()
        {
            // Identical test to the method above; both answer true for the same single identity.
            uint[] deviceUniqueId = GetDeviceUniqueId();
            if (deviceUniqueId[0] == 4
                && deviceUniqueId[1] == 2232631606
                && deviceUniqueId[2] == 1311745
                && deviceUniqueId[3] == 0 && deviceUniqueId[4] == 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 获取_sn的对象编号,XINJE设备Rx，Tx应该编号连续的，都为“0x6xxx”，以方便分配区域。
        /// </summary>
        /// <param name="_sn">对象Section</param>
        /// <returns>对应的对象编号</returns>
        private int GetObjNo(Section _sn)
        {
            // The number is the second '_'-separated field of ParameterName parsed as decimal,
            // e.g. A_25_B gives 25; a name with no '_' or a non-numeric second field throws.
            string[] strs = GetKeyValue(_sn.Name, "ParameterName").Split('_');//0x6100_PLC_Comm_SN_TX
            string snNO = strs[1];
            return int.Parse(snNO);
        }
        /// <summary>
        /// 元素为对象(不只ObjMap映射的对象)。
        ///     一个RPDO通常映射多个Obj，其中的最大Obj地址及对应的段，最小Obj地址及对应的段。
        ///     前提：要查找的Obj都在线性Obj区，当前有RX PDO有自由Obj映射
        /// PELTARO PLC的要求：[A980]中的数据都在[A982]中
        /// </summary>
        /// <returns></returns>
        /// 
        private void GetRpdoMinMaxObjSection_PELTARO(byte _nodeId, ref Section _snMin, ref Section _snMax)
        {
            // RPDO version of GetTpdoMinMaxObjSection: null outputs when no enabled RPDO maps
            // exist, otherwise the objects with the lowest and highest GetObjNo.
            List<Section> tpdoMaps = GetEnabledRpdoMapSubs(_nodeId);
            if (tpdoMaps.Count == 0)
            {
                _snMin = null;
                _snMax = null;
                return;
            }
            Section max = GetObjByMap(tpdoMaps[0]);
            Section min = GetObjByMap(tpdoMaps[0]);

            for (int i = 1; i < tpdoMaps.Count; i++)
            {
                Section temp = GetObjByMap(tpdoMaps[i]);
                if (GetObjNo(max) < GetObjNo(temp))
                {
                    max = temp;
                }
                if (GetObjNo(min) > GetObjNo(temp))
                {
                    min = temp;
                }
            }

            _snMin = min;
            _snMax = max;
        }
 
        /// <summary>
        /// XINJE的Rpdo的接收区域开始位置
        /// </summary>
        /// <returns></returns>
        public uint GetRxPdoPLCMapStartOffset_PELTARO()
        {
            // Returns the start offset that the RPDO range setter below stores in [7010sub0]; the
            // two getters after it read sub0 of 7011 and 7012 the same way.
            return Convert.ToUInt32(AnyToDecimal(GetKeyValue("[7010sub0]", "DefaultValue")));
        }
        /// <summary>
        /// XINJE的Tpdo的发送区域开始位置
        /// </summary>
        /// <returns></returns>
        public uint GetTxPdoPLCMapStartOffset_PELTARO()
        {
            return Convert.ToUInt32(AnyToDecimal(GetKeyValue("[7011sub0]", "DefaultValue")));
        }
        /// <summary>
        /// XINJE的ExInfo的发送区域开始位置
        /// </summary>
        /// <returns></returns>
        public uint GetExInfoPLCMapStartOffset_PELTARO()
        {
            return Convert.ToUInt32(AnyToDecimal(GetKeyValue("[7012sub0]", "DefaultValue")));
        }
        /// <summary>
        /// 设置XINJE的映射,以_rpdoStartOffset为起始对应PLC的寄存器，M区设备只可以映射D区
        /// </summary>
        /// <param name="_nodeId">节点地址：0到127</param>
        /// <param name="_rpdoStartOffset">映射范围的开始值</param>
        public void SetRpdoRegRange_PELTARO(byte _nodeId, int _rpdoStartOffset)
        {
            // Does nothing unless the file passes the master identity test, so other devices' 7010
            // sections are left untouched.
            if (IsPeltaroMaster() == false)
            {
                return;
            }
            Section SnMin = null, SnMax = null;
            // Finds the lowest and highest object numbers among the enabled RPDO mappings for this
            // node.
            GetRpdoMinMaxObjSection_PELTARO(_nodeId, ref SnMin, ref SnMax);
            if (SnMax == null || SnMin == null)
            {
                // With no enabled mappings, sub0 still records the start while sub1 and sub2 get
                // uint.MaxValue, which the getter shows as "-".
                SetKeyValue("[7010sub0]", "DefaultValue", _rpdoStartOffset.ToString());
                SetKeyValue("[7010sub1]", "DefaultValue", uint.MaxValue.ToString());
                SetKeyValue("[7010sub2]", "DefaultValue", uint.MaxValue.ToString());
                return;
            }
            else
            {
                // 例：0x6119 对应 25，      
                int snMinNoInterval = Convert.ToInt32((GetKeyValue(SnMin.Name, "ParameterName").Split('_')[1]));
                //例：0x6125 对应 42
                int snMaxNoInterval = Convert.ToInt32((GetKeyValue(SnMax.Name, "ParameterName").Split('_')[1]));

                // sub0 holds the start, sub1 and sub2 the start plus the lowest and highest object
                // numbers. Example: start 100 with numbers 25 and 42 stores 100, 125 and 142, and
                // the getter returns D125 - 142. The three sections must exist, or SetKeyValue
                // throws.
                SetKeyValue("[7010sub0]", "DefaultValue", _rpdoStartOffset.ToString());
                SetKeyValue("[7010sub1]", "DefaultValue", (snMinNoInterval + _rpdoStartOffset).ToString());
                SetKeyValue("[7010sub2]", "DefaultValue", (snMaxNoInterval + _rpdoStartOffset).ToString());
                return;
            }
        }
        /// <summary>
        /// 获取XINJE的Rpdo映射范围
        /// </summary>
        /// <returns></returns>
        public string GetRpdoRegRange_PELTARO()
        {
            // Only sub1 and sub2 shape the result; either equal to uint.MaxValue, as written for
            // an empty range, gives "-".
            uint startVal = Convert.ToUInt32(AnyToDecimal(GetKeyValue("[7010sub0]", "DefaultValue")));
            uint minVal = Convert.ToUInt32(AnyToDecimal(GetKeyValue("[7010sub1]", "DefaultValue")));
            uint maxVal = Convert.ToUInt32(AnyToDecimal(GetKeyValue("[7010sub2]", "DefaultValue")));
            if (minVal == uint.MaxValue || maxVal == uint.MaxValue)
            {
                return "-";
            }
            return "D" + minVal.ToString() + " - " + maxVal.ToString();
        }

        /// <summary>
        /// 设置XINJE的映射,以_tpdoStartOffset为起始对应PLC的寄存器，M区设备只可以映射D区
        /// </summary>
        /// <param name="_nodeId">节点地址：0到127</param>
        /// <param name="_tpdoStartOffset">映射范围的开始值</param>
        public void SetTpdoRegRange_PELTARO(byte _nodeId, int _tpdoStartOffset)
        {
            if (IsPeltaroMaster() == false)
            {
                return;
            }
            Section SnMin = null, SnMax = null;
            // Same steps as the RPDO setter above, over enabled TPDO mappings and the 7011
            // sections.
            GetTpdoMinMaxObjSection(_nodeId, ref SnMin, ref SnMax);
            if (SnMax == null || SnMin == null)
            {
                SetKeyValue("[7011sub0]", "DefaultValue", _tpdoStartOffset.ToString());
                SetKeyValue("[7011sub1]", "DefaultValue", uint.MaxValue.ToString());
                SetKeyValue("[7011sub2]", "DefaultValue", uint.MaxValue.ToString());
                return;
            }
            else
            {
                // 例：0x6119 对应 25，      
                int snMinNoInterval = Convert.ToInt32((GetKeyValue(SnMin.Name, "ParameterName").Split('_')[1]));
                //例：0x6125 对应 42
                int snMaxNoInterval = Convert.ToInt32((GetKeyValue(SnMax.Name, "ParameterName").Split('_')[1]));

                SetKeyValue("[7011sub0]", "DefaultValue", _tpdoStartOffset.ToString());
                SetKeyValue("[7011sub1]", "DefaultValue", (snMinNoInterval + _tpdoStartOffset).ToString());
                SetKeyValue("[7011sub2]", "DefaultValue", (snMaxNoInterval + _tpdoStartOffset).ToString());
                return;
            }

        }
        /// <summary>
        /// 获取XINJE的Tpdo映射范围
        /// </summary>
        /// <returns></returns>
        public string GetTpdoRegRange_PELTARO()
        {
            // Mirrors the RPDO getter for the 7011 sections.
            uint startVal = Convert.ToUInt32(AnyToDecimal(GetKeyValue("[7011sub0]", "DefaultValue")));
            uint minVal = Convert.ToUInt32(AnyToDecimal(GetKeyValue("[7011sub1]", "DefaultValue")));
            uint maxVal = Convert.ToUInt32(AnyToDecimal(GetKeyValue("[7011sub2]", "DefaultValue")));
            if (minVal == uint.MaxValue || maxVal == uint.MaxValue)
            {
                return "-";
            }
            return "D" + minVal.ToString() + " - " + maxVal.ToString();
        }
        /// <summary>
        /// XINJE的ExInfo的映射范围
        /// </summary>
        /// <returns></returns>
        public void SetExInfoRegRange_PELTARO_Mstr(int _exInfoStartOffset)
        {
            // sub0 and sub1 both take the start and sub2 the start plus 133, so a start of 500
            // reads back as D500 - 633.
            SetKeyValue("[7012sub0]", "DefaultValue", _exInfoStartOffset.ToString());
            SetKeyValue("[7012sub1]", "DefaultValue", _exInfoStartOffset.ToString());
            SetKeyValue("[7012sub2]", "DefaultValue", (_exInfoStartOffset + 133).ToString());
        }
        /// <summary>
        /// XINJE的ExInfo的映射范围
        /// </summary>
        /// <returns></returns>
        public void SetExInfoRegRange_PELTARO_Slav(int _exInfoStartOffset)
        {
            // All three subs take the same start, so the range collapses to a single register,
            // e.g. D500 - 500.
            SetKeyValue("[7012sub0]", "DefaultValue", _exInfoStartOffset.ToString());
            SetKeyValue("[7012sub1]", "DefaultValue", _exInfoStartOffset.ToString());
            SetKeyValue("[7012sub2]", "DefaultValue", _exInfoStartOffset.ToString());
        }
        /// <summary>
        /// 获取XINJE的ExInfo的映射范围
        /// </summary>
        /// <returns></returns>
        public string GetExInfoRegRange_PELTARO()
        {
            // Unlike the RPDO and TPDO getters there is no "-" case here, and values are parsed as
            // int, so a stored value above int.MaxValue throws OverflowException.
            int startVal = Convert.ToInt32(AnyToDecimal(GetKeyValue("[7012sub0]", "DefaultValue")));
            int minVal = Convert.ToInt32(AnyToDecimal(GetKeyValue("[7012sub1]", "DefaultValue")));
            int maxVal = Convert.ToInt32(AnyToDecimal(GetKeyValue("[7012sub2]", "DefaultValue")));
            return "D" + minVal.ToString() + " - " + maxVal.ToString();
        }
        #endregion
        #endregion
    }
}
