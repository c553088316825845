/*
 * Loads one protocol's XML description from the BusInfo folder under the Windows shared Documents
 * folder and answers queries about its objects, per-object settings and commands. Settings such as
 * increment, maxDecimalNum, maxNumOneCmd and objectNumScale are read from the object's own element
 * first, then from its group element, and otherwise fall back to a fixed default. When
 * Info/BusType is ModbusEx, command units of the form object,start,count are translated between
 * shown objects and Modbus _0x or _4x objects using each object's Map ranges. Object names are
 * used exactly as stored, underscore included.
 */
using ABox;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;

namespace ABox
{
    public class CBusInfoFile2
    {
        /// <summary>
        /// Shell folder identifier for the Documents folder shared by all users.
        /// </summary>
        static int CSIDL_COMMON_DOCUMENTS = 0x002E;
        string BusPath = null;
        XmlDocument xmlBus = new XmlDocument();

        [DllImport("shell32.dll")]
        static extern bool SHGetSpecialFolderPath(IntPtr hwndOwner, [Out] StringBuilder lpszPath, int nFolder, bool fCreate);

        /// <summary>
        /// The file name is the protocol name plus .xml; Load throws if the file is missing or is
        /// not well-formed XML, so a constructed instance always holds a loaded document.
        /// </summary>
        public CBusInfoFile2(string _commuProtocol)
        {
            // 260 characters matches the Windows MAX_PATH limit for the path the shell call
            // writes.
            StringBuilder path = new StringBuilder(260);
            SHGetSpecialFolderPath(IntPtr.Zero, path, CSIDL_COMMON_DOCUMENTS, false);
            BusPath = path.ToString() + "\\PELTARO\\XNET\\modules\\ABox\\BusInfo\\" + _commuProtocol + ".xml";
            xmlBus.Load(BusPath);
        }

        /// <summary>
        /// 通讯协议名称
        /// </summary>
        public string RealProtocol
        {
            // For ModbusEx, the name depends on the interface: Serial gives ModbusRtu, Ethernet
            // gives ModbusTcp, and anything else throws. Other bus types return Info/BusName as
            // written.
            get
            {
                string busType = GetValue("Info/BusType");
                if (busType == "ModbusEx")
                {
                    switch (GetValue("Info/Interface"))
                    {
                        case "Serial":
                            return "ModbusRtu";
                        case "Ethernet":
                            return "ModbusTcp";
                        default:
                            throw new Exception(MultiLanguage.Language.GetString("协议配置文件中存在未知接口。", "Unknow interface in protocol file."));
                    }
                }
                else
                {
                    return GetValue("Info/BusName");
                }
            }
        }

        /// <summary>
        /// Returns the protocols whose Info/Interface text equals _interface, each named by the
        /// part of the file name before its first dot, so ModbusRtu.xml gives ModbusRtu. Every file
        /// in the folder is loaded as XML and must contain Info/Interface; otherwise the method
        /// throws instead of skipping the file.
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
                    commuProtocolList.Add(file.Name.Split('.')[0]);
                }
            }
            return commuProtocolList;
        }

        /// <summary>
        /// The path must select an element; otherwise the cast result is null and reading InnerText
        /// throws NullReferenceException.
        /// </summary>
        public string GetValue(string _selectPath)
        {
            XmlElement xmlValue = (System.Xml.XmlElement)xmlBus.SelectSingleNode(_selectPath);
            string value = xmlValue.InnerText;
            return value;
        }

        /// <summary>
        /// The element must exist; XmlElement.GetAttribute returns an empty string, not null, when
        /// the attribute is absent.
        /// </summary>
        public string GetAttribute(string _selectPath, string _attributeName)
        {
            XmlElement xmlValue = (System.Xml.XmlElement)xmlBus.SelectSingleNode(_selectPath);
            string value = xmlValue.GetAttribute(_attributeName);
            return value;
        }

        /// <summary>
        /// Only group elements count, with the trailing s dropped, so DWords gives DWord.
        /// </summary>
        public List<string> GetFormats()
        {
            List<string> formatList = new List<string>();
            XmlElement xmlValue = (System.Xml.XmlElement)xmlBus.SelectSingleNode("Info");
            foreach (XmlNode node in xmlValue.ChildNodes)
            {
                switch (node.Name)
                {
                    case "Bits":
                    case "Bytes":
                    case "Words":
                    case "DWords":
                        formatList.Add(node.Name.Substring(0, node.Name.Length - 1));
                        break;
                }
            }
            return formatList;
        }

        public List<string> GetBits()
        {
            return GetObjs("Bits");
        }

        public List<string> GetBytes()
        {
            return GetObjs("Bytes");
        }

        public List<string> GetWords()
        {
            return GetObjs("Words");
        }

        public List<string> GetDWords()
        {
            return GetObjs("DWords");
        }

        /// <summary>
        /// Unlike BusBase.GetObjs, names keep any leading underscore, so _4x stays _4x. A missing
        /// group gives an empty list.
        /// </summary>
        List<string> GetObjs(string _objType)
        {
            try
            {
                List<string> objList = new List<string>();
                XmlElement xmlBits = (System.Xml.XmlElement)xmlBus.SelectSingleNode("Info/" + _objType);
                foreach (XmlNode node in xmlBits.ChildNodes)
                {
                    objList.Add(node.Name);
                }
                return objList;
            }
            catch
            {
                return new List<string>();
            }
        }

        /// <summary>
        /// Looks first for increment on Info/&lt;type&gt;s/&lt;name&gt;, then on the group element,
        /// and otherwise uses 1.0. A missing element, a missing attribute or a bad number each fall
        /// through through the catch. For example, type Word and name D with no attribute of its
        /// own, under Words increment="0.5", gives 0.5.
        /// </summary>
        public float GetObjectIncrement(string _objName, string _objType)
        {
            string formats = _objType + "s";
            if (formats == null)
            {
                return 1;
            }
            float increment = 1.0f;
            XmlElement obj = (System.Xml.XmlElement)xmlBus.SelectSingleNode("Info/" + formats + "/" + _objName);
            try
            {
                increment = float.Parse(obj.Attributes["increment"].Value);
            }
            catch
            {
                obj = (System.Xml.XmlElement)xmlBus.SelectSingleNode("Info/" + formats);
                try
                {
                    increment = float.Parse(obj.Attributes["increment"].Value);
                }
                catch
                {

                }
            }
            return increment;
        }

        /// <summary>
        /// Uses the same two-level lookup for maxDecimalNum, with default 7; uint.Parse rejects
        /// negative or non-integer text, which also falls through to the next level.
        /// </summary>
        public uint GetObjectMaxDecimalNum(string _objName, string _objType)
        {
            string formats = _objType + "s";
            if (formats == null)
            {
                return 1;
            }
            uint maxDecimalNum = 7;
            XmlElement obj = (System.Xml.XmlElement)xmlBus.SelectSingleNode("Info/" + formats + "/" + _objName);
            try
            {
                maxDecimalNum = uint.Parse(obj.Attributes["maxDecimalNum"].Value);
            }
            catch
            {
                obj = (System.Xml.XmlElement)xmlBus.SelectSingleNode("Info/" + formats);
                try
                {
                    maxDecimalNum = uint.Parse(obj.Attributes["maxDecimalNum"].Value);
                }
                catch
                {

                }
            }
            return maxDecimalNum;
        }

        string GetObjFormat(string _objName)
        {
            if (GetBits().Contains(_objName))
            {
                return "Bits";
            }
            else if (GetBytes().Contains(_objName))
            {
                return "Bytes";
            }
            else if (GetWords().Contains(_objName))
            {
                return "Words";
            }
            else if (GetDWords().Contains(_objName))
            {
                return "DWords";
            }

            return null;
        }

        /// <summary>
        /// Uses the same two-level lookup for maxNumOneCmd, with default 100.
        /// </summary>
        public int GetMaxNumInOneCmd(string _objName, string _objType)
        {
            string formats = _objType + "s";
            if (formats == null)
            {
                return 100;
            }
            int maxNumOneCmd = 100;
            XmlElement obj = (System.Xml.XmlElement)xmlBus.SelectSingleNode("Info/" + formats + "/" + _objName);
            try
            {
                maxNumOneCmd = int.Parse(obj.Attributes["maxNumOneCmd"].Value);
            }
            catch
            {
                obj = (System.Xml.XmlElement)xmlBus.SelectSingleNode("Info/" + formats);
                try
                {
                    maxNumOneCmd = int.Parse(obj.Attributes["maxNumOneCmd"].Value);
                }
                catch
                {

                }
            }
            return maxNumOneCmd;
        }

        /// <summary>
        /// For buses other than ModbusEx, applies the same range check as BusBase.CheckViewCmd,
        /// with _objType supplying the group path. An object without a Map, or an unknown object,
        /// is not checked at all. ModbusEx buses are checked by CheckModbusExViewCmd instead.
        /// </summary>
        public void CheckViewCmd(string _obj, string _objType, string _offset, string _num)
        {
            if (GetValue("Info/BusType") != "ModbusEx")
            {
                string[] maps = null;
                try
                {
                    XmlElement xmlMap = (System.Xml.XmlElement)xmlBus.SelectSingleNode("Info/" + _objType + "s" + "/" + _obj + "/Map");
                    maps = xmlMap.InnerText.Split(',');
                }
                catch
                {
                    return;
                }

                int objStart = int.Parse(_offset);
                int objEnd = int.Parse(_offset) + int.Parse(_num) - 1;
                int viewPower;
                int hardPower;

                try
                {
                    viewPower = int.Parse(xmlBus.SelectSingleNode("Info/" + _objType + "s" + "/" + _obj).Attributes["ViewPower"].Value);
                }
                catch
                {
                    viewPower = 10;
                }
                try
                {
                    hardPower = int.Parse(xmlBus.SelectSingleNode("Info/" + _objType + "s" + "/" + _obj).Attributes["HardPower"].Value);
                }
                catch
                {
                    hardPower = 10;
                }


                // With ViewPower 8, the entry (0-17) becomes (0-15); the span offset to
                // offset+num-1 must fit wholly inside one such range, or the method throws.
                Regex r = new Regex("[A-Za-z0-9]+");
                for (int i = 0; i < maps.Length; i++)
                {
                    MatchCollection matchs = r.Matches(maps[i]);
                    maps[i] = "(" + Convert.ToInt32(matchs[0].Value, viewPower).ToString() + "-" + Convert.ToInt32(matchs[1].Value, viewPower).ToString() + ")";
                    matchs = r.Matches(maps[i]);
                    int start = Convert.ToInt32(matchs[0].Value);
                    int end = Convert.ToInt32(matchs[1].Value);

                    if (objStart >= start && objStart <= end && objEnd >= start && objEnd <= end)
                    {
                        return;
                    }
                }
                throw new Exception(MultiLanguage.Language.GetString("指令异常：指令越界。", "Num error: over limit."));
            }
            else
            {
                CheckModbusExViewCmd(_obj, _offset, _num);
            }

        }

        /// <summary>
        /// Throws when one command asks for more than 1900 coils or 120 registers, then requires
        /// the span to fit inside the shown range of one Map entry. Objects in neither Bits nor
        /// Words make GetModbusObj throw.
        /// </summary>
        void CheckModbusExViewCmd(string _obj, string _offset, string _num)
        {
            string modbusObj = GetModbusObj(_obj);
            if (modbusObj == "_0x")
            {
                if (int.Parse(_num) > 1900)
                {
                    throw new Exception(MultiLanguage.Language.GetString("指令异常：单条Modbus指令，最对读写线圈的数量此处限制为1900个。", "Num error: Modbus coil obj num should be no more then 1900."));
                }
            }
            else if (modbusObj == "_4x")
            {
                if (int.Parse(_num) > 120)
                {
                    throw new Exception(MultiLanguage.Language.GetString("指令异常：单条Modbus指令，最对读写寄存器的数量此处限制为120个。", "Num error: Modbus reg obj num should be no more then 120."));
                }
            }

            int objStart = int.Parse(_offset);
            int objEnd = int.Parse(_offset) + int.Parse(_num) - 1;
            // GetObjMaps returns entries already converted to decimal, such as
            // (0-99)->(1000-1099); tokens 0 and 1 are the shown range, and tokens 2 and 3 are the
            // Modbus range.
            string[] maps = GetObjMaps(_obj);

            foreach (string map in maps)
            {
                Regex r = new Regex("[A-Za-z0-9]+");
                MatchCollection matchs = r.Matches(map);
                int srcStart = Convert.ToInt32(matchs[0].Value);
                int srcEnd = Convert.ToInt32(matchs[1].Value);
                int desStart = Convert.ToInt32(matchs[2].Value);
                int desEnd = Convert.ToInt32(matchs[3].Value);

                if (objStart >= srcStart && objStart <= srcEnd && objEnd >= srcStart && objEnd <= srcEnd)
                {
                    return;
                }
            }
            throw new Exception(MultiLanguage.Language.GetString("指令异常：指令越界。", "Num error: over limit."));
        }

        /// <summary>
        /// For ModbusEx, _cmdUnit is object,start,count. The first Map entry whose shown range
        /// contains start shifts start into the Modbus range, and the count passes through
        /// unchanged. With the map (0-99)-&gt;(1000-1099) on a Words object D, the unit D,10,5
        /// becomes _4x,1010,5. Only the start is tested against the range, and a start that no
        /// entry covers throws.
        /// </summary>
        public string ViewCmdToRealCmd(string _cmdUnit)
        {
            if (GetValue("Info/BusType") != "ModbusEx")
            {
                return _cmdUnit;
            }
            string viewObj = _cmdUnit.Split(',')[0];
            int viewStart = int.Parse(_cmdUnit.Split(',')[1]);
            int num = int.Parse(_cmdUnit.Split(',')[2]);
            string[] maps = GetObjMaps(viewObj);

            foreach (string map in maps)
            {
                Regex r = new Regex("[A-Za-z0-9]+");
                MatchCollection matchs = r.Matches(map);
                int srcStart = Convert.ToInt32(matchs[0].Value);
                int srcEnd = Convert.ToInt32(matchs[1].Value);
                int desStart = Convert.ToInt32(matchs[2].Value);
                int desEnd = Convert.ToInt32(matchs[3].Value);


                if (viewStart >= srcStart && viewStart <= srcEnd)
                {
                    string realCmd = GetModbusObj(viewObj) + "," + (desStart + (viewStart - srcStart)).ToString() + "," + num.ToString();
                    return realCmd;
                }
            }

            throw new Exception("Illegal cmd:Don't have " + viewObj + viewStart.ToString());
        }

        /// <summary>
        /// Reverses ViewCmdToRealCmd. _0x searches the Bits objects and _4x the Words objects, and
        /// the first Map entry in document order whose Modbus range contains the start is mapped
        /// back, so _4x,1010,5 becomes D,10,5 in the example above. Any other Modbus object name
        /// throws.
        /// </summary>
        public string RealCmdToViewCmd(string _cmdUnit)
        {
            if (GetValue("Info/BusType") != "ModbusEx")
            {
                return _cmdUnit;
            }
            string viewObj = _cmdUnit.Split(',')[0];
            int viewStart = int.Parse(_cmdUnit.Split(',')[1]);
            int num = int.Parse(_cmdUnit.Split(',')[2]);

            List<string> objs;
            switch (viewObj)
            {
                case "_0x":
                    objs = GetBits();
                    break;
                case "_4x":
                    objs = GetWords();
                    break;
                default:
                    throw new Exception("Illegal cmd:Don't have " + viewObj);
            }
            foreach (string obj in objs)
            {
                string[] maps = GetObjMaps(obj);

                foreach (string map in maps)
                {
                    Regex r = new Regex("[A-Za-z0-9]+");
                    MatchCollection matchs = r.Matches(map);
                    int srcStart = Convert.ToInt32(matchs[0].Value);
                    int srcEnd = Convert.ToInt32(matchs[1].Value);
                    int desStart = Convert.ToInt32(matchs[2].Value);
                    int desEnd = Convert.ToInt32(matchs[3].Value);

                    if (viewStart >= desStart && viewStart <= desEnd)
                    {
                        return obj + "," + (srcStart + (viewStart - desStart)).ToString() + "," + num.ToString();
                    }
                }
            }
            throw new Exception("Illegal cmd:Don't have matching obj to " + viewObj + viewStart.ToString());
        }

        /// <summary>
        /// Picks the group by membership, Bits and then Words, so a name in both uses Words. Shown
        /// bounds are written in base ViewPower and Modbus bounds in base HardPower, each
        /// defaulting to 10, and are returned in decimal. With HardPower 16, (0-9)-&gt;(A-13)
        /// becomes (0-9)-&gt;(10-19). The object must have a Map, or reading its text throws.
        /// </summary>
        string[] GetObjMaps(string obj)
        {
            string objType = null;
            if (GetBits().Contains(obj))
            {
                objType = "Bits";
            }
            if (GetWords().Contains(obj))
            {
                objType = "Words";
            }

            XmlElement xmlObj = (System.Xml.XmlElement)xmlBus.SelectSingleNode("Info/" + objType + "/" + obj);

            int viewPower;
            try
            {
                viewPower = int.Parse(xmlObj.Attributes["ViewPower"].Value);
            }
            catch
            {
                viewPower = 10;
            }
            int hardPower;
            try
            {
                hardPower = int.Parse(xmlObj.Attributes["HardPower"].Value);
            }
            catch
            {
                hardPower = 10;
            }

            XmlElement xmlMap = (System.Xml.XmlElement)xmlBus.SelectSingleNode("Info/" + objType + "/" + obj + "/Map");
            string[] maps = xmlMap.InnerText.Split(',');

            Regex r = new Regex("[A-Za-z0-9]+");
            for (int i = 0; i < maps.Length; i++)
            {
                MatchCollection matchs = r.Matches(maps[i]);
                maps[i] = "(" + Convert.ToInt32(matchs[0].Value, viewPower).ToString() + "-" + Convert.ToInt32(matchs[1].Value, viewPower).ToString() + ")->(" + Convert.ToInt32(matchs[2].Value, hardPower).ToString() + "-" + Convert.ToInt32(matchs[3].Value, hardPower).ToString() + ")";
            }

            return maps;
        }

        /// <summary>
        /// Bits objects map to _0x and Words objects to _4x; names in Bytes, in DWords or in no
        /// group throw.
        /// </summary>
        string GetModbusObj(string _obj)
        {
            if (GetBits().Contains(_obj))
            {
                return "_0x";
            }
            else if (GetWords().Contains(_obj))
            {
                return "_4x";
            }

            throw new Exception("Illegal cmd:Don't have " + _obj);
        }

        /// <summary>
        /// Works like BusBase.IfReadOnly but takes stored names, so _obj must include any leading
        /// underscore.
        /// </summary>
        public bool IfReadOnly(string _dataFormat, string _obj)
        {
            List<string> objList;
            switch (_dataFormat)
            {
                case "Bit":
                    objList = GetBits();
                    break;
                case "Byte":
                    objList = GetBytes();
                    break;
                case "Word":
                    objList = GetWords();
                    break;
                case "DWord":
                    objList = GetDWords();
                    break;
                default:
                    return false;
            }

            if (objList.Contains(_obj))
            {
                try
                {
                    if (xmlBus.SelectSingleNode("Info/" + _dataFormat + "s/" + _obj).Attributes["power"].Value == "readOnly")
                    {
                        return true;
                    }
                }
                catch
                {
                    return false;
                }
            }
            return false;
        }

        /// <summary>
        /// Uses the same two-level lookup for objectNumScale, with default 1.
        /// </summary>
        public int GetObjectNumScale(string _objName, string _objType)
        {
            string formats = _objType + "s";
            if (formats == null)
            {
                return 1;
            }
            int objectNumScale = 1;
            XmlElement obj = (System.Xml.XmlElement)xmlBus.SelectSingleNode("Info/" + formats + "/" + _objName);
            try
            {
                objectNumScale = int.Parse(obj.Attributes["objectNumScale"].Value);
            }
            catch
            {
                obj = (System.Xml.XmlElement)xmlBus.SelectSingleNode("Info/" + formats);
                try
                {
                    objectNumScale = int.Parse(obj.Attributes["objectNumScale"].Value);
                }
                catch
                {
                }
            }
            return objectNumScale;
        }

        /// <summary>
        /// Reads only the object's own ShowPower attribute and keeps it as text; a missing element
        /// or attribute leaves "10".
        /// </summary>
        public string GetObjectShowPower(string _objName, string _objType)
        {
            string showPower = "10";
            string formats = _objType + "s";
            if (formats == null)
            {
                return showPower;
            }
            XmlElement obj = (System.Xml.XmlElement)xmlBus.SelectSingleNode("Info/" + formats + "/" + _objName);
            try
            {
                showPower = obj.Attributes["ShowPower"].Value;
            }
            catch
            {
            }
            return showPower;
        }

        /// <summary>
        /// Converts between stored and displayed names for 0x, 1x, 3x and 4x, and passes other
        /// names through unchanged; this method and GetObjRealStr are inverses for those four
        /// names.
        /// </summary>
        public static string GetObjShowStr(string _realStr)
        {
            switch (_realStr)
            {
                case "_0x":
                    return "0x";
                case "_1x":
                    return "1x";
                case "_3x":
                    return "3x";
                case "_4x":
                    return "4x";
                default:
                    return _realStr;
            }
        }
        public static string GetObjRealStr(string _showStr)
        {
            switch (_showStr)
            {
                case "0x":
                    return "_0x";
                case "1x":
                    return "_1x";
                case "3x":
                    return "_3x";
                case "4x":
                    return "_4x";
                default:
                    return _showStr;
            }
        }

        //static正则表达式判断是否16进制
        public static bool IsHexadecimal(string str)
        {
            // The anchors require the whole string to match and + needs at least one digit, so a
            // 0x prefix, a sign or a space makes the result false.
            return Regex.IsMatch(str, "^[A-Fa-f0-9]+$");
        }
        //static正则表达式判断是否8进制
        public static bool IsOctal(string str)
        {
            return Regex.IsMatch(str, "^[0-7]+$");
        }

        //static正则表达式判断是否2进制
        public static bool IsBinary(string str)
        {
            return Regex.IsMatch(str, "^[0-1]+$");
        }

        //static正则表达式判断是否10进制
        public static bool IsDecimal(string str)
        {
            // Accepts digits only, so a sign, a decimal point or surrounding spaces give false.
            return Regex.IsMatch(str, "^[0-9]+$");
        }
    }
}
