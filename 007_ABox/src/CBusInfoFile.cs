/*
 * Loads one bus-protocol XML description from the all-users Documents folder and answers questions
 * about it: the real protocol name, the supported data formats, the objects under each format, and
 * per-object settings that fall back to a format-level default. The constructor loads the document
 * into xmlBus once, and every instance method then runs XPath queries under the Info root against
 * that document. For ModbusEx buses, each object's Map entries pair a view address range with a
 * hardware range. GetObjMaps normalizes those entries to decimal, and the check and conversion
 * methods use them to validate a command and to translate between view commands and _0x/_4x real
 * commands. Static helpers list the protocol files for an interface and convert between shown and
 * real Modbus area names.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Text;
using System.Text.RegularExpressions;
using System.IO;
using System.Runtime.InteropServices;
using MultiLanguage;

namespace ABox
{
    /// <summary>
    /// 解析总线的配置文件
    /// </summary>
    public class CBusInfoFile
    {
        #region 调用API获取公共文档目录
        /// <summary>
        /// Shell folder ID of the all-users Documents folder, passed to SHGetSpecialFolderPath by
        /// both path builders below.
        /// </summary>
        private const int CSIDL_COMMON_DOCUMENTS = 0x002e; // 公共文档目录

        /// <summary>
        /// The API writes the folder path into a StringBuilder whose capacity the caller sets;
        /// callers here ignore the bool it returns.
        /// </summary>
        [DllImport("shell32.dll")]   //调用API获取公共文档目录
        private static extern bool SHGetSpecialFolderPath(IntPtr hwndOwner, [Out] System.Text.StringBuilder lpszPath, int nFolder, bool fCreate);
        #endregion

        private string BusPath;
        
        /// <summary>
        /// For ModbusEx the name depends on Info/Interface: for example, BusType "ModbusEx" with
        /// Interface "Ethernet" yields "ModbusTcp". Any other BusType returns Info/BusName
        /// unchanged, and an interface other than Serial or Ethernet throws a localized exception.
        /// </summary>
        public string RealProtocol
        {
            get
            {
                string busType = GetValue("Info/BusType");
                if (busType == "ModbusEx")
                {
                    switch (GetValue("Info/Interface"))
                    {
                        case "Serial": return "ModbusRtu";
                        case "Ethernet": return "ModbusTcp";
                        default:
                            throw new Exception(Language.GetString("协议配置文件中存在未知接口。", "Unknow interface in protocol file."));
                    }
                }
                else
                {
                    return GetValue("Info/BusName");
                }
            }
        }

        /// <summary>
        /// One document shared by all instance methods. It is loaded only in the constructor, so
        /// later edits to the file are not seen by an existing instance.
        /// </summary>
        private XmlDocument xmlBus = new XmlDocument();

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="_commuProtocol"></param>
        public CBusInfoFile(string _commuProtocol)
        {
            #region 获得公共文档路径
            // 260 characters is the MAX_PATH capacity the API expects the buffer to have.
            StringBuilder caPath = new System.Text.StringBuilder(260);
            SHGetSpecialFolderPath(IntPtr.Zero, caPath, CSIDL_COMMON_DOCUMENTS, false);
            #endregion

            // The file name is the protocol name plus ".xml". Load throws on a missing file or
            // invalid XML, so construction fails rather than leaving an empty document.
            BusPath = caPath.ToString () + @"\XINJE\XNET\modules\ABox\BusInfo\" + _commuProtocol +".xml";
            xmlBus.Load(BusPath);
        }

        #region 静态方法

        /// <summary>
        /// 获得通讯协议
        /// </summary>
        /// <returns></returns>
        static public List<string> GetCommuProtocolList(string _interface)
        {
            #region 获得公共文档路径
            StringBuilder ca_path = new System.Text.StringBuilder(260);
            SHGetSpecialFolderPath(IntPtr.Zero, ca_path, CSIDL_COMMON_DOCUMENTS, false);
            #endregion
            string dirPath = ca_path.ToString() + @"\XINJE\XNET\modules\ABox\BusInfo";

            // Scans every file in the BusInfo folder, loads each one as XML and keeps the names
            // whose Info/Interface text equals _interface exactly. A single file that is not XML
            // or lacks Info/Interface throws and stops the whole scan, and a missing folder makes
            // GetFiles throw.
            List<string> list = new List<string>();
            DirectoryInfo theFolder = new DirectoryInfo(dirPath);

            FileInfo[] fileInfo = theFolder.GetFiles();
            foreach (FileInfo file in fileInfo)
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(dirPath + @"\" + file.Name);
                XmlElement element = (XmlElement)doc.SelectSingleNode("Info/Interface");
                if (element.InnerText == _interface)
                {
                    // Keeps the text before the first dot, so "ModbusRtu.xml" becomes "ModbusRtu",
                    // the form the constructor expects.
                    list.Add(file.Name.Split(new Char[] { '.' })[0]);
                }
            }
            return list;
        }
        #endregion

        #region 读报文配置文件
        /// <summary>
        /// 获得某路径的值
        /// </summary>
        /// <param name="_selectPath"></param>
        /// <returns></returns>
        public string GetValue(string _selectPath)
        {
            // Returns the InnerText of the first node matching the XPath. A path with no match
            // leaves element null and throws NullReferenceException, so callers must pass paths
            // that exist.
            XmlElement element = (XmlElement)xmlBus.SelectSingleNode(_selectPath);
            string value = element.InnerText;
            return value;
        }

        public string GetAttribute(string _selectPath, string _attributeName)
        {
            // GetAttribute yields an empty string when the attribute is absent, but a missing
            // element still throws.
            XmlElement element = (XmlElement)xmlBus.SelectSingleNode(_selectPath);
            string attribute = element.GetAttribute(_attributeName);
            return attribute;
        }
        
        /// <summary>
        /// 获得该通讯协议支持的数据格式
        /// </summary>
        /// <returns></returns>
        public List<string> GetFormats()
        {
            // Walks the direct children of Info in document order, keeps only the four format
            // sections and drops the trailing "s", so "DWords" becomes "DWord". These singular
            // names are what IfReadOnly and the per-object lookups take, and those methods append
            // the "s" back.
            List<string> dataFormatList = new List<string>();
            XmlElement element = (XmlElement)xmlBus.SelectSingleNode("Info");
            foreach (XmlNode xmlNode in element.ChildNodes)
            {
                switch (xmlNode.Name)
                {
                    case "Bits":
                    case "Bytes":
                    case "Words":
                    case "DWords":
                        dataFormatList.Add(xmlNode.Name.Substring(0, xmlNode.Name.Length - 1));
                        break;
                    default:
                        break;
                }
            }
            return dataFormatList;
        }
        
        /// <summary>
        /// 获得bit链表
        /// </summary>
        /// <returns></returns>
        public List<string> GetBits()
        {
            return GetObjs("Bits");
        }
        
        /// <summary>
        /// 获得byte链表
        /// </summary>
        /// <returns></returns>
        public List<string> GetBytes()
        {
            return GetObjs("Bytes");
        }

        /// <summary>
        /// 获得word链表
        /// </summary>
        /// <returns></returns>
        public List<string> GetWords()
        {
            return GetObjs("Words");
        }

        /// <summary>
        /// 获得dword链表
        /// </summary>
        /// <returns></returns>
        public List<string> GetDWords()
        {
            return GetObjs("DWords");
        }

        /// <summary>
        /// 获得指定目标链表
        /// </summary>
        /// <returns></returns>
        private List<string> GetObjs(string _objType)
        {
            // Returns the element names, not their text, of the children under Info/<type>; those
            // names are the object identifiers used everywhere else. A missing section throws
            // inside the try, and the catch turns that into an empty list, so an unsupported
            // format gives no objects instead of an error.
            try
            {
                List<string> objList = new List<string>();
                XmlElement words = (XmlElement)xmlBus.SelectSingleNode("Info/" + _objType);
                foreach (XmlNode xmlNode in words.ChildNodes)
                {
                    // XML comments inside the section would also show up here, as "#comment"
                    // entries.
                    objList.Add(xmlNode.Name);
                }
                return objList;
            }
            catch
            {
                List<string> objList = new List<string>(); 
                return objList;
            }
        }

        /// <summary>
        /// 获得指定目标增量
        /// </summary>
        /// <param name="_objName"></param>
        /// <param name="_objType"></param>
        /// <returns></returns>
        public float GetObjectIncrement(string _objName, string _objType)
        {
            // Uses a two-level lookup: first the increment attribute on the object element, then
            // the one on its format section, and otherwise 1. For example, Words increment="0.5"
            // with an object that has no attribute of its own gives 0.5. float.Parse follows the
            // current culture's decimal separator.
            string objTypes = _objType+"s";
            if (objTypes == null)
            {
                return 1;
            }
            float objInc = 1;
            // SelectSingleNode returns null instead of throwing. The null only fails inside the
            // try, and that failure is what triggers the section-level fallback.
            XmlElement element = (XmlElement)xmlBus.SelectSingleNode("Info/" + objTypes + "/" + _objName);
            try
            {
                //返回该对象step
                objInc = float.Parse(element.Attributes["increment"].Value);
            }
            catch
            {
                //返回该对象类型默认step
                element = (XmlElement)xmlBus.SelectSingleNode("Info/" + objTypes);
                try
                {
                    objInc = float.Parse(element.Attributes["increment"].Value);
                }
                catch
                {
                }
            }
            return objInc;
        }
        
        /// <summary>
        /// 获得小数点最大位数
        /// </summary>
        /// <param name="_objName"></param>
        /// <param name="_objType"></param>
        /// <returns></returns>
        public uint GetObjectMaxDecimalNum(string _objName, string _objType)
        {
            string objTypes = _objType + "s";
            if (objTypes == null)
            {
                return 1;
            }
            // Seven decimals is the result when neither the object nor its section has a parsable
            // maxDecimalNum; the fallback pattern is the same as for the increment.
            uint maxDecimalNum = 7;
            XmlElement element = (XmlElement)xmlBus.SelectSingleNode("Info/" + objTypes + "/" + _objName);
            try
            {
                maxDecimalNum = uint.Parse(element.Attributes["maxDecimalNum"].Value);
            }
            catch
            {
                element = (XmlElement)xmlBus.SelectSingleNode("Info/" + objTypes);
                try
                {
                    maxDecimalNum = uint.Parse(element.Attributes["maxDecimalNum"].Value);
                }
                catch
                {
                }
            }
            return maxDecimalNum;
        }

        /// <summary>
        /// 取得某个变量格式（Bit,,,）
        /// </summary>
        /// <param name="_objName"></param>
        /// <returns></returns>
        private string GetObjFormat(string _objName)
        {
            // Checks Bits, Bytes, Words, DWords in that order, so an object listed in several
            // sections gets the first match. Each check re-queries the document, and the method
            // returns null when the object appears nowhere.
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
            else 
            {
                return null;
            }
        }

        /// <summary>
        /// 获得指令最大数量
        /// </summary>
        /// <param name="_objName"></param>
        /// <param name="_objType"></param>
        /// <returns></returns>
        public int GetMaxNumInOneCmd(string _objName, string _objType)
        {
            string objTypes = _objType + "s";
            if (objTypes == null)
            {
                return 100;
            }
            // Allows 100 items per command unless maxNumOneCmd is set on the object or, failing
            // that, on its section.
            int maxNum = 100;
            XmlElement element = (XmlElement)xmlBus.SelectSingleNode("Info/" + objTypes + "/" + _objName);
            try
            {
                maxNum = int.Parse(element.Attributes["maxNumOneCmd"].Value);
            }
            catch
            {
                element = (XmlElement)xmlBus.SelectSingleNode("Info/" + objTypes);
                try
                {
                    maxNum = int.Parse(element.Attributes["maxNumOneCmd"].Value);
                }
                catch
                {
                }
            }
            return maxNum;
        }
        #endregion

        #region 读取指令计算正确性
        /// <summary>
        /// show/real 下指令矫正
        /// </summary>
        /// <param name="_obj"></param>
        /// <param name="_objType"></param>
        /// <param name="_offset"></param>
        /// <param name="_num"></param>
        public void CheckViewCmd(string _obj, string _objType, string _offset, string _num)
        {
            // For buses other than ModbusEx, the whole range offset..offset+num-1 must fit inside
            // a single Map entry of the object. An object without a Map node is accepted without
            // any check, and ModbusEx is handled by CheckModbusExViewCmd.
            if (GetValue("Info/BusType") != "ModbusEx")
            {
                string[] map;
                try
                {
                    // Map text is a comma-separated list. Each entry must hold at least two
                    // alphanumeric tokens, its start and its end, or the indexing below throws.
                    map = xmlBus.SelectSingleNode("Info/" + _objType + "s/" + _obj + "/" + "Map").InnerText.Split(new Char[] { ',' });
                }
                catch
                {
                    return;
                }
                // Offset and count are parsed as decimal, and non-numeric text throws
                // FormatException to the caller. For example, offset "10" with num "5" gives the
                // range 10..14.
                int iOffset = Int32.Parse(_offset);
                int iOffsetNum = Int32.Parse(_offset) + Int32.Parse(_num) - 1;
                // ViewPower is the radix of the map tokens, default 10. Convert.ToInt32 accepts
                // only 2, 8, 10 or 16 and throws for any other base.
                int viewPow = 10;
                try
                {
                    viewPow = Int32.Parse(xmlBus.SelectSingleNode("Info/" + _objType + "s/" + _obj).Attributes["ViewPower"].Value);
                }
                catch
                {
                }
                int hardPow = 10;
                try
                {
                    hardPow = Int32.Parse(xmlBus.SelectSingleNode("Info/" + _objType + "s/" + _obj).Attributes["HardPower"].Value);
                }
                catch
                {
                }
                Regex reg = new Regex("[A-Za-z0-9]+");
                for (int i = 0; i < map.Length; i++)
                {
                    MatchCollection mc = reg.Matches(map[i]);
                    // With ViewPower 16, an entry with tokens "0" and "FF" becomes "(0-255)". The
                    // rewritten decimal string is then matched again so the bounds can be read as
                    // plain integers.
                    map[i] = "(" + Convert.ToInt32(mc[0].Value, viewPow).ToString() + "-" + Convert.ToInt32(mc[1].Value, viewPow).ToString() + ")";

                    mc = reg.Matches(map[i]);
                    int viewStart = Convert.ToInt32(mc[0].Value);
                    int viewEnd = Convert.ToInt32(mc[1].Value);

                    // Both ends must lie in the same entry, so a range crossing into an adjacent
                    // entry is rejected. For example, map (0-99) with offset 95 and num 10 ends at
                    // 104 and throws.
                    if (iOffset >= viewStart && iOffset <= viewEnd && iOffsetNum >= viewStart && iOffsetNum <= viewEnd)
                    {
                        return;
                    }
                }

                throw new Exception(Language.GetString("指令异常：指令越界。", "Num error: over limit."));
            }
            else
            {
                CheckModbusExViewCmd(_obj, _offset, _num);
            }

        }

        private void CheckModbusExViewCmd(string _obj, string _offset, string _num)
        {
            // First caps the count per Modbus area: 1900 for bit objects (_0x) and 120 for word
            // objects (_4x). It then applies the same containment check against the view pair of
            // each normalized map entry. GetModbusObj throws for objects that are in neither Bits
            // nor Words.
            if (GetModbusObj(_obj) == "_0x" && Int32.Parse(_num) > 1900)
            {
                throw new Exception(Language.GetString("指令异常：单条Modbus指令，最对读写线圈的数量此处限制为1900个。", "Num error: Modbus coil obj num should be no more then 1900."));
            }
            if (GetModbusObj(_obj) == "_4x" && Int32.Parse(_num) > 120)
            {
                throw new Exception(Language.GetString("指令异常：单条Modbus指令，最对读写寄存器的数量此处限制为120个。", "Num error: Modbus reg obj num should be no more then 120."));
            }

            int iOffset = Int32.Parse(_offset);
            int iOffsetNum = Int32.Parse(_offset) + Int32.Parse(_num) - 1;
            string[] map = GetObjMaps(_obj);
            foreach (string str in map)
            {
                Regex reg = new Regex("[A-Za-z0-9]+");
                // Each normalized entry "(v1-v2)->(r1-r2)" yields four decimal tokens; only the
                // view pair is used in this check.
                MatchCollection mc = reg.Matches(str);

                int viewStart = Convert.ToInt32(mc[0].Value);
                int viewEnd = Convert.ToInt32(mc[1].Value);
                int realStart;
                int realEnd;
                realStart = Convert.ToInt32(mc[2].Value);
                realEnd = Convert.ToInt32(mc[3].Value);

                if (iOffset >= viewStart && iOffset <= viewEnd && iOffsetNum >= viewStart && iOffsetNum <= viewEnd)
                {
                    return;
                }
            }
            throw new Exception(Language.GetString("指令异常：指令越界。", "Num error: over limit."));
        }
        #endregion

        #region 矫正读写指令
        /// <summary>
        /// 把显示指令转成真实指令
        /// </summary>
        /// <param name="_cmdUnit"></param>
        /// <returns></returns>
        public string ViewCmdToRealCmd(string _cmdUnit)
        {
            // Takes input of the form "obj,offset,num", and non-ModbusEx buses pass it through
            // unchanged. The first entry whose view range contains the start offset maps it by
            // adding realStart-viewStart, and the count is copied as is; the end of the range is
            // checked only by CheckViewCmd.
            if (GetValue("Info/BusType") != "ModbusEx")
            {
                return _cmdUnit;
            }
            string viewAdd = _cmdUnit.Split(new Char[] { ',' })[0];
            // The input needs at least three comma-separated fields, or the indexing throws
            // IndexOutOfRangeException.
            int viewOffset = Int32.Parse(_cmdUnit.Split(new Char[] { ',' })[1]);
            int offsetNum = Int32.Parse(_cmdUnit.Split(new Char[] { ',' })[2]);

            string[] objMaps = GetObjMaps(viewAdd);
            foreach (string objMap in objMaps)
            {
                Regex reg = new Regex("[A-Za-z0-9]+");
                MatchCollection mc = reg.Matches(objMap);

                int viewStart = Convert.ToInt32(mc[0].Value);
                int viewEnd = Convert.ToInt32(mc[1].Value);
                int realStart;
                int realEnd;
                realStart = Convert.ToInt32(mc[2].Value);
                realEnd = Convert.ToInt32(mc[3].Value);

                if (viewOffset >= viewStart && viewOffset <= viewEnd)
                {
                    // With an entry (0-99)->(4096-4195), the input "D,10,5" becomes "_4x,4106,5".
                    string realCmd = GetModbusObj(viewAdd) + ',' + (realStart + viewOffset - viewStart).ToString() + ',' + offsetNum.ToString();
                    return realCmd;
                }
            }
            throw new Exception("Illegal cmd:Don't have "+viewAdd+viewOffset.ToString ());
        }

        /// <summary>
        /// Inverse of ViewCmdToRealCmd. The real area chooses the candidates (_0x selects Bits, _4x
        /// selects Words), and each object's entries are searched in document order. The first
        /// entry whose real range contains the offset wins, so "_4x,4106,5" maps back to "D,10,5"
        /// with the entry above.
        /// </summary>
        public string RealCmdToViewCmd(string _cmdUnit)
        {
            if (GetValue("Info/BusType") != "ModbusEx")
            {
                return _cmdUnit;
            }
            string realAdd = _cmdUnit.Split(new Char[] { ',' })[0];
            int realOffset = Int32.Parse(_cmdUnit.Split(new Char[] { ',' })[1]);
            int offsetNum = Int32.Parse(_cmdUnit.Split(new Char[] { ',' })[2]);

            List<string> objList;
            switch (realAdd)
            {
                case "_0x":
                    objList = GetBits();
                    break;
                case "_4x":
                   objList = GetWords();
                    break;
                default:
                    throw new Exception("Illegal cmd:Don't have " + realAdd);
            }
            foreach (string obj in objList)
            {
                string[] objMaps = GetObjMaps(obj);
                foreach (string objMap in objMaps)
                {
                    Regex reg = new Regex("[A-Za-z0-9]+");
                    MatchCollection mc = reg.Matches(objMap);

                    int viewStart = Convert.ToInt32(mc[0].Value);
                    int viewEnd = Convert.ToInt32(mc[1].Value);
                    int realStart;
                    int realEnd;
                    realStart = Convert.ToInt32(mc[2].Value);
                    realEnd = Convert.ToInt32(mc[3].Value);

                    if (realOffset >= realStart && realOffset <= realEnd)
                    {
                        return obj + ',' + (viewStart + (realOffset - realStart)).ToString() + ',' + offsetNum.ToString();
                    }
                }
            }
            throw new Exception("Illegal cmd:Don't have matching obj to " + realAdd + realOffset.ToString());
        }

        /// <summary>
        /// Finds the object's section by membership. Words is tested after Bits, so an object
        /// listed in both resolves to Words. ViewPower and HardPower give the radices of the view
        /// and hardware tokens, each defaulting to 10.
        /// </summary>
        private string[] GetObjMaps(string obj)
        {
            string objType=null;
            if (GetBits().Contains(obj))
            {
                objType = "Bits";
            }
            if (GetWords().Contains(obj))
            {
                objType = "Words";
            }
            XmlElement obj_element = (XmlElement)xmlBus.SelectSingleNode("Info/" + objType + "/" + obj);
            #region ViewAdd
            int viewPow;
            try
            {
                viewPow = Int32.Parse(obj_element.Attributes["ViewPower"].Value);
            }
            catch
            {
                viewPow = 10;
            }
            #endregion
            #region RealAdd
            int hardPow;
            try
            {
                hardPow = Int32.Parse(obj_element.Attributes["HardPower"].Value);
            }
            catch
            {
                hardPow = 10;
            }
            #endregion
            XmlElement element = (XmlElement)xmlBus.SelectSingleNode("Info/" + objType + "/" + obj + "/" + "Map");
            string[] map = element.InnerText.Split(new Char[] { ',' });
            Regex reg = new Regex("[A-Za-z0-9]+");
            for (int i = 0; i < map.Length; i++)
            {
                MatchCollection mc = reg.Matches(map[i]);

                // Rewrites each entry in decimal. With ViewPower 10 and HardPower 16, tokens 0,
                // 99, 1000, 1063 become "(0-99)->(4096-4195)". An entry needs four tokens or mc[2]
                // throws.
                map[i] = "(" + Convert.ToInt32(mc[0].Value, viewPow).ToString() + "-" + Convert.ToInt32(mc[1].Value, viewPow)
                    + ")" + "->" + "(" + Convert.ToInt32(mc[2].Value, hardPow).ToString() + "-" + Convert.ToInt32(mc[3].Value, hardPow).ToString() + ")";
            }

            return map;
        }

        /// <summary>
        /// Maps Bits objects to "_0x" and Words objects to "_4x", with Bits winning if an object is
        /// listed in both. Any other object throws.
        /// </summary>
        private string GetModbusObj(string _obj)
        {
            if (GetBits().Contains(_obj))
            {
                return "_0x";
            }
            if (GetWords().Contains(_obj))
            {
                return "_4x";
            }
            throw new Exception("Illegal cmd:Don't have " + _obj);
        }

        #endregion
        /// <summary>
        /// 判断对象是否只读
        /// </summary>
        /// <param name="_dataFormat"></param>
        /// <param name="_obj"></param>
        /// <returns></returns>
        public bool IfReadOnly(string _dataFormat, string _obj)
        {
            // _dataFormat is singular, as GetFormats returns it, and an unknown format returns
            // false. Only a listed object is checked, and only a power attribute equal to exactly
            // "readOnly" returns true. A missing element or attribute lands in the empty catch and
            // gives false.
            List<string> lstObj;
            switch (_dataFormat)
            {
                #region cases
                case "Bit":
                    lstObj = GetBits();
                    break;
                case "Byte":
                    lstObj = GetBytes();
                    break;
                case "Word":
                    lstObj = GetWords();
                    break;
                case "DWord":
                    lstObj = GetDWords();
                    break;
                default:
                    return false; 
                #endregion
            }
            if (lstObj.Contains(_obj))
            {
                try
                {
                    XmlElement element = (XmlElement)xmlBus.SelectSingleNode("Info/" + _dataFormat + "s/" + _obj);
                    if (element.Attributes["power"].Value == "readOnly")
                    {
                        return true;
                    }
                }
                catch
                {
                }
            }
            return false;
        }

        public int GetObjectNumScale(string _objName, string _objType)
        {
            string objTypes = _objType + "s";
            if (objTypes == null)
            {
                return 1;
            }
            // The scale comes from objectNumScale on the object, then on its section, and
            // otherwise 1.
            int scale = 1;
            XmlElement element = (XmlElement)xmlBus.SelectSingleNode("Info/" + objTypes + "/" + _objName);
            try
            {
                scale = int.Parse(element.Attributes["objectNumScale"].Value);
            }
            catch
            {
                element = (XmlElement)xmlBus.SelectSingleNode("Info/" + objTypes);
                try
                {
                    scale = int.Parse(element.Attributes["objectNumScale"].Value);
                }
                catch
                {
                }
            }
            return scale;
        }

        #region 静态方法
        /// <summary>
        /// 获得return方式对应的前端显示值
        /// </summary>
        /// <param name="_realStr"></param>
        /// <returns></returns>
        public static string GetObjShowStr(string _realStr)
        {
            // Drops the leading underscore for the four known area codes and returns any other
            // text unchanged. GetObjRealStr is the exact inverse, so those four round-trip.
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

        /// <summary>
        /// 获得前端显示对应的return方式值
        /// </summary>
        /// <param name="_showStr"></param>
        /// <returns></returns>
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
        #endregion

        public string GetObjectShowPower(string _objName, string _objType)
        {
            // Only the object-level ShowPower attribute is read, with no section fallback. The
            // value is returned as raw text, default "10".
            string showPower = "10";
            string objTypes = _objType + "s";
            if (objTypes == null)
            {
                return showPower;
            }
            XmlElement element = (XmlElement)xmlBus.SelectSingleNode("Info/" + objTypes + "/" + _objName);
            try
            {
                showPower = element.Attributes["ShowPower"].Value;
            }
            catch
            {
            }
            return showPower;
        }

        #region 判断进制
        /// <summary> 
        /// 判断是否是16进制数
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static bool IsHexadecimal(string str)
        {
            // The whole string must consist of hex digits. An empty string fails because "+" needs
            // at least one character, and null makes Regex.IsMatch throw ArgumentNullException.
            return Regex.IsMatch(str, @"^[0-9A-Fa-f]+$");//匹配正则表达式
        }

        /// <summary>
        /// 八进制
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static bool IsOctal(string str)
        {
            return Regex.IsMatch(str, @"^[0-7]+$");//匹配正则表达式
        }

        /// <summary>
        /// 判断是否是二进制
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static bool IsBinary(string str)
        {
            // The character sets are nested, so a binary string also passes IsOctal, IsDecimal and
            // IsHexadecimal; order the checks from narrowest to widest when picking a radix.
            return Regex.IsMatch(str, @"^[0-1]+$");//匹配正则表达式
        }
        

        /// <summary>
        /// 判断是否是十进制
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static bool IsDecimal(string str)
        {
            return Regex.IsMatch(str, @"^[0-9]+$");//匹配正则表达式
        }
	    #endregion
    }
}
