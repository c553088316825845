using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

using System.Xml;

using MultiLanguage;

namespace ABox
{
    /// <summary>
    /// Translates object names listed in Bits and Words (from the protocol XML) into Modbus coils
    /// ("0x") or holding registers ("4x"), using address maps.
    /// </summary>
    public class ModbusExBus : BusBase
    {
        private string realProtocol;

        public ModbusExBus(XmlDocument _xmlBus)
            : base(_xmlBus)
        {
        }

        public override string RealProtocol
        {
            // The getter always derives the value from Info/Interface and ignores the setter.
            get
            {
                return GetRealProtocol();
            }
            set
            {
                realProtocol = value;
            }
        }

        private string GetRealProtocol()
        {
            // A missing Info/Interface node throws NullReferenceException before the default case
            // is reached.
            switch (xmlBus.SelectSingleNode("Info/Interface").InnerText)
            {
                case "Serial":
                    return "ModbusRtu";
                case "Ethernet":
                    return "ModbusTcp";
                default:
                    throw new Exception(Language.GetString("协议配置文件中存在未知接口。", "Unknow interface in protocol file."));
            }
        }

        public override bool IfReadOnly(string _dataFormat, string _obj)
        {

            // Every object is treated as writable on this bus.
            return false;
        }

        /// <summary>
        /// 将指令从xml文件描述格式转换成ModbusTcp或者ModbusRtu协议可以识别的格式。
        /// 如field:peng,0,1转换为0x,140,1
        /// </summary>
        /// <param name="_cmdUnit"></param>
        /// <returns></returns>
        public override string ViewCmdToRealCmd(string _cmdUnit)
        {
            string obj = _cmdUnit.Split(',')[0];
            int addr = int.Parse(_cmdUnit.Split(',')[1]);
            int num = int.Parse(_cmdUnit.Split(',')[2]);

            string[] objMaps = GetObjMaps(obj);//这里还是判断error的。

            foreach (string objMap in objMaps)
            {
                //查找应使用哪一段映射。
                Regex regex = new Regex(@"[A-Za-z0-9]+");
                MatchCollection mc = regex.Matches(objMap);
                // GetObjMaps has already converted every bound to decimal, so no base is passed
                // here.
                int aSPower = Convert.ToInt32(mc[0].Value);
                int aEPower = Convert.ToInt32(mc[1].Value);
                int rSPower = Convert.ToInt32(mc[2].Value);
                int rEPower = Convert.ToInt32(mc[3].Value);
                if (addr >= aSPower && addr <= aEPower)
                {
                    // The first segment whose view range contains addr wins. Example: map
                    // (0-100)->(4000-4100) and addr 5 give "0x,4005,num" or "4x,4005,num". Only
                    // the start address is checked here; the end of the span is checked by
                    // CheckViewCmd.
                    string realObj = GetModbusObj(obj) + "," + (rSPower + (addr - aSPower)).ToString() + "," + num.ToString();
                    return realObj;
                }
            }
            throw new Exception("Illegal cmd:Don't have " + obj + addr.ToString());
        }

        public override string RealCmdToViewCmd(string _cmdUnit)
        {
            string obj = _cmdUnit.Split(',')[0];
            int addr = int.Parse(_cmdUnit.Split(',')[1]);
            int num = int.Parse(_cmdUnit.Split(',')[2]);
            List<string> bList;

            switch (obj)
            {
                case "0x":
                    bList = Bits;
                    break;
                case "4x":
                    bList = Words;
                    break;
                default:
                    throw new Exception("Illegal cmd:Don't have " + obj);
            }

            // Objects are searched in Bits or Words list order, so overlapping real ranges resolve
            // to the first object listed.
            foreach (string objName in bList)
            {
                string[] objMaps = GetObjMaps(objName);//获取操作对象地址段。

                foreach (string objMap in objMaps)
                {
                    //查找应使用哪一段映射。
                    Regex regex = new Regex(@"[A-Za-z0-9]+");
                    MatchCollection mc = regex.Matches(objMap);
                    int aSPower = Convert.ToInt32(mc[0].Value);
                    int aEPower = Convert.ToInt32(mc[1].Value);
                    int rSPower = Convert.ToInt32(mc[2].Value);
                    int rEPower = Convert.ToInt32(mc[3].Value);
                    if (addr >= rSPower && addr <= rEPower)
                    {
                        return objName + "," + (aSPower + (addr - rSPower)).ToString() + "," + num.ToString();
                    }
                }
            }
            throw new Exception("Illegal cmd:Don't have matching obj to " + obj + addr.ToString());
        }

        /// <summary>
        /// 返回指定操作对象的操作映射列表。
        /// </summary>
        /// <param name="obj">操作对象名称</param>
        /// <returns>如:["(0000-0100)->(4000-4100)"],每一段首字母为对象名称，需要剔除。</returns>
        private string[] GetObjMaps(string obj)
        {
            string castStr = null;
            if (Bits.Contains(obj))
            {
                castStr = "Bits";
            }
            // A name in both lists resolves to Words.
            if (Words.Contains(obj))
            {
                castStr = "Words";
            }

            XmlElement objElement = (XmlElement)xmlBus.SelectSingleNode("Info/" + castStr + "/" + obj);
            int viewPower;
            int hardPower;
            try
            {
                // ViewPower and HardPower are number bases for the map bounds. They default to 10
                // when missing or unparsable. Convert.ToInt32 accepts only 2, 8, 10 or 16 and
                // throws ArgumentException otherwise.
                viewPower = int.Parse(objElement.Attributes["ViewPower"].Value);
            }
            catch
            {
                viewPower = 10;
            }
            try
            {
                hardPower = int.Parse(objElement.Attributes["HardPower"].Value);
            }
            catch
            {
                hardPower = 10;
            }
            XmlElement mapElement = (XmlElement)xmlBus.SelectSingleNode("Info/" + castStr + "/" + obj + "/Map");
            string[] maps = mapElement.InnerText.Split(',');
            Regex regex = new Regex(@"[A-Za-z0-9]+");
            for (int i = 0; i < maps.Length; i++)
            {
                MatchCollection mc = regex.Matches(maps[i]);
                // Each entry must contain four alphanumeric tokens: view start, view end, real
                // start, real end. Example: with HardPower 16, real bounds 4000-4100 become
                // (16384-16640).
                maps[i] = "(" + Convert.ToInt32(mc[0].Value, viewPower).ToString() + "-" + Convert.ToInt32(mc[1].Value, viewPower).ToString() + ")->" + "(" + Convert.ToInt32(mc[2].Value, hardPower).ToString() + "-" + Convert.ToInt32(mc[3].Value, hardPower).ToString() + ")";
            }
            return maps;
        }

        /// <summary>
        /// 根据对象名实际操作对象还是"0x"还是"4x"
        /// </summary>
        /// <param name="_obj"></param>
        /// <returns></returns>
        private string GetModbusObj(string _obj)
        {
            if (Bits.Contains(_obj))
            {
                return "0x";
            }
            else if (Words.Contains(_obj))
            {
                return "4x";
            }
            else
            {
                throw new Exception("Illegal cmd:Don't have " + _obj);
            }
        }

        public override void CheckViewCmd(string _obj, string _offset, string _num)
        {
            // The caps of 1900 coils and 120 registers stay below the Modbus per-request maxima.
            if (GetModbusObj(_obj) == "0x" && int.Parse(_num) > 1900)
            {
                throw new Exception(Language.GetString("指令异常：单条Modbus指令，最对读写线圈的数量此处限制为1900个。",
                     "Num error: Modbus coil obj num should be no more then 1900."));
            }
            if (GetModbusObj(_obj) == "4x" && int.Parse(_num) > 120)
            {
                throw new Exception(Language.GetString("指令异常：单条Modbus指令，最对读写寄存器的数量此处限制为120个。",
                     "Num error: Modbus reg obj num should be no more then 120."));
            }

            int offset = int.Parse(_offset);
            // end is inclusive: offset 10 with num 5 gives 10..14.
            int end = offset + int.Parse(_num) - 1;

            string[] objMaps = GetObjMaps(_obj);
            //查找符合的段  
            foreach (string objMap in objMaps)
            {
                Regex regex = new Regex(@"[A-Za-z0-9]+");
                MatchCollection mc = regex.Matches(objMap);
                int aSPower = Convert.ToInt32(mc[0].Value);
                int aEPower = Convert.ToInt32(mc[1].Value);
                int rSPower = Convert.ToInt32(mc[2].Value);
                int rEPower = Convert.ToInt32(mc[3].Value);
                // Both ends must fall in the same segment. A span crossing two adjacent segments
                // is rejected.
                if (offset >= aSPower && offset <= aEPower && end >= aSPower && end <= aEPower)
                {
                    return;//只要开始和结束地址落在一个段（可能可以有多个段，暂时只研究一个段情况）内则可以。
                }
            }
            throw new Exception(Language.GetString("指令异常：指令越界。", "Num error: over limit."));
        }
    }
}
