/*
 * Answers questions about one bus's data objects from an XML description whose root is Info, with
 * group elements Bits, Bytes, Words and DWords that each hold one child per object. Object names
 * are shown with any leading underscore removed, and GetRealObjName restores the underscore before
 * each XPath lookup, so callers work only with shown names. CheckViewCmd checks that an offset and
 * count fall inside one range of an object's Map text, reading the number base from the object's
 * attributes. Every list is rebuilt from the XML on each call, and only the document itself is
 * kept.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Xml;

namespace ABox
{
    public class BusBase : IBus
    {

        /// <summary>
        /// The bus description shared by every member; it is read here but never changed.
        /// </summary>
        protected XmlDocument xmlBus;

        /// <summary>
        /// The document must contain Info/BusName; otherwise SelectSingleNode yields null, reading
        /// InnerText throws, and construction fails.
        /// </summary>
        protected BusBase(XmlDocument _xmlBus)
        {
            xmlBus = _xmlBus;
            RealProtocol = _xmlBus.SelectSingleNode("Info/BusName").InnerText;
        }

        /// <summary>
        /// 通讯协议名称
        /// </summary>
        public virtual string RealProtocol
        {
            get; set;
        }

        /// <summary>
        /// Keeps only the four group elements, in document order, and drops the trailing s, so an
        /// Info holding Words and then Bits gives Word, Bit; other children of Info are ignored.
        /// </summary>
        List<string> GetFormats()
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

        public virtual List<string> Formats
        {
            get
            {
                return GetFormats();
            }
        }

        /// <summary>
        /// XML element names cannot begin with a digit, so such objects are stored with a leading
        /// underscore, which is removed here: _0x is listed as 0x. A missing group leaves the cast
        /// element null, the loop throws, and the catch returns an empty list.
        /// </summary>
        List<string> GetObjs(string _objType)
        {
            try
            {
                List<string> objList = new List<string>();
                XmlElement xmlBits = (System.Xml.XmlElement)xmlBus.SelectSingleNode("Info/" + _objType);
                foreach (XmlNode node in xmlBits.ChildNodes)
                {
                    if (node.Name[0] == '_')
                    {
                        objList.Add(node.Name.Substring(1));
                    }
                    else
                    {
                        objList.Add(node.Name);
                    }
                }
                return objList;
            }
            catch
            {
                return new List<string>();
            }
        }

        public virtual List<string> Bits
        {
            get
            {
                return GetObjs("Bits");
            }
        }

        public virtual List<string> Bytes
        {
            get
            {
                return GetObjs("Bytes");
            }
        }

        public virtual List<string> Words
        {
            get
            {
                return GetObjs("Words");
            }
        }

        public virtual List<string> DWords
        {
            get
            {
                return GetObjs("DWords");
            }
        }

        /// <summary>
        /// Maps a format such as Word to its group element Info/Words and reads its increment
        /// attribute; a missing group, a missing attribute or an unparsable value leaves the
        /// default 1.0.
        /// </summary>
        public virtual float FormatIncrement(string _dataFormat)
        {
            XmlElement obj = (System.Xml.XmlElement)xmlBus.SelectSingleNode("Info/" + _dataFormat + "s");
            float increment = 1.0f;
            try
            {
                increment = float.Parse(obj.Attributes["increment"].Value);
            }
            catch
            {

            }
            return increment;
        }

        /// <summary>
        /// Only the four singular format names are accepted, and any other gives false. The object
        /// must be in that format's shown list and its element must carry power="readOnly"; a
        /// missing element or attribute throws inside the try and also gives false.
        /// </summary>
        public virtual bool IfReadOnly(string _dataFormat, string _obj)
        {
            List<string> objList;
            switch (_dataFormat)
            {
                case "Bit":
                    objList = Bits;
                    break;
                case "Byte":
                    objList = Bytes;
                    break;
                case "Word":
                    objList = Words;
                    break;
                case "DWord":
                    objList = DWords;
                    break;
                default:
                    return false;
            }

            if (objList.Contains(_obj))
            {
                // The shown name is turned back into the stored one, for example 0x becomes _0x,
                // so that the XPath finds the element.
                string realObj = GetRealObjName(_obj);
                try
                {
                    if (xmlBus.SelectSingleNode("Info/" + _dataFormat + "s/" + realObj).Attributes["power"].Value == "readOnly")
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
        /// Shown and real command units are identical here; because the method is virtual, a
        /// derived bus can replace the conversion.
        /// </summary>
        public virtual string ViewCmdToRealCmd(string _cmdUnit)
        {
            return _cmdUnit;
        }

        public virtual string RealCmdToViewCmd(string _cmdUnit)
        {
            return _cmdUnit;
        }

        /// <summary>
        /// If the object has no Map, or its type is unknown, the failing lookup is caught and no
        /// check is made. Otherwise the span _offset to _offset+_num-1 must lie wholly inside one
        /// Map range, or an exception is thrown. Non-numeric _offset or _num throws
        /// FormatException.
        /// </summary>
        public virtual void CheckViewCmd(string _obj, string _offset, string _num)
        {
            string realObj = GetRealObjName(_obj);
            string[] maps = null;
            try
            {
                XmlElement xmlMap = (System.Xml.XmlElement)xmlBus.SelectSingleNode("Info/" + GetObjType(_obj) + "s/" + realObj + "/Map");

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
                // ViewPower is the number base in which the Map bounds are written; when it is
                // absent or unparsable, base 10 is used.
                viewPower = int.Parse(xmlBus.SelectSingleNode("Info/" + GetObjType(_obj) + "s/" + realObj).Attributes["ViewPower"].Value);
            }
            catch
            {
                viewPower = 10;
            }
            try
            {
                hardPower = int.Parse(xmlBus.SelectSingleNode("Info/" + GetObjType(_obj) + "/" + _obj).Attributes["HardPower"].Value);
            }
            catch
            {
                hardPower = 10;
            }


            // Each comma-separated Map entry is read as its first two alphanumeric tokens. With
            // ViewPower 16, the entry (0-FF) is rewritten as (0-255) and then parsed back as the
            // decimal bounds 0 and 255. Convert.ToInt32 accepts only bases 2, 8, 10 and 16.
            Regex r = new Regex("[A-Za-z0-9]+");
            for (int i = 0; i < maps.Length; i++)
            {
                MatchCollection matchs = r.Matches(maps[i]);
                maps[i] = "(" + Convert.ToInt32(matchs[0].Value, viewPower).ToString() + "-" + Convert.ToInt32(matchs[1].Value, viewPower).ToString() + ")";
                matchs = r.Matches(maps[i]);
                int start = Convert.ToInt32(matchs[0].Value);
                int end = Convert.ToInt32(matchs[1].Value);

                // The whole span must fit one range. With ranges 0-99 and 200-299, offset 95 and
                // count 10 give 95 to 104, which fits neither range, so the method throws.
                if (objStart >= start && objStart <= end && objEnd >= start && objEnd <= end)
                {
                    return;
                }
            }
            throw new Exception(MultiLanguage.Language.GetString("指令异常：指令越界。", "Num error: over limit."));
        }

        //但识别出来的地址是大写X，小写x，需要转换为_0x等格式
        string GetRealObjName(string _obj)
        {
            // Searches Bits, Bytes, Words and then DWords for a child whose stored name equals
            // _obj, and returns _obj unchanged on a match; a missing group is skipped by its
            // catch.
            XmlElement xmlElement;
            try
            {
                xmlElement = (System.Xml.XmlElement)xmlBus.SelectSingleNode("Info/Bits");
                foreach (XmlNode node in xmlElement.ChildNodes)
                {
                    if (node.Name == _obj)
                    {
                        return _obj;
                    }
                }
            }
            catch
            {
            }
            try
            {
                xmlElement = (System.Xml.XmlElement)xmlBus.SelectSingleNode("Info/Bytes");
                foreach (XmlNode node in xmlElement.ChildNodes)
                {
                    if (node.Name == _obj)
                    {
                        return _obj;
                    }
                }
            }
            catch
            {
            }
            try
            {
                xmlElement = (System.Xml.XmlElement)xmlBus.SelectSingleNode("Info/Words");
                foreach (XmlNode node in xmlElement.ChildNodes)
                {
                    if (node.Name == _obj)
                    {
                        return _obj;
                    }
                }
            }
            catch
            {
            }
            try
            {
                xmlElement = (System.Xml.XmlElement)xmlBus.SelectSingleNode("Info/DWords");
                foreach (XmlNode node in xmlElement.ChildNodes)
                {
                    if (node.Name == _obj)
                    {
                        return _obj;
                    }
                }
            }
            catch
            {
            }

            // No stored name matched but a shown name did, so the stored form is the
            // underscore-prefixed one: 0x gives _0x. A name found nowhere is returned as given.
            if (Bits.Contains(_obj) || Bytes.Contains(_obj) || Words.Contains(_obj) || DWords.Contains(_obj))
            {
                return ("_" + _obj);
            }
            return _obj;
        }

        /// <summary>
        /// Checks the groups in the order Bits, Bytes, Words, DWords, so a name present in two
        /// groups gets the first one. The result is singular, such as Word, and callers append s to
        /// form the group path; an unknown name throws.
        /// </summary>
        string GetObjType(string _showObj)
        {
            if (Bits.Contains(_showObj))
            {
                return "Bit";
            }
            else if (Bytes.Contains(_showObj))
            {
                return "Byte";
            }
            else if (Words.Contains(_showObj))
            {
                return "Word";
            }
            else if (DWords.Contains(_showObj))
            {
                return "DWord";
            }
            else
            {
                throw new Exception(MultiLanguage.Language.GetString("未知数据对象", "Unknow data obj"));
            }
        }

        string[] GetObjMaps(string _obj, string _objType)
        {
            XmlElement xmlObj = (System.Xml.XmlElement)xmlBus.SelectSingleNode("Info/" + _objType + "/" + _obj + "/Map");
            string[] maps = xmlObj.InnerText.Split(',');

            return maps;
        }
    }
}
