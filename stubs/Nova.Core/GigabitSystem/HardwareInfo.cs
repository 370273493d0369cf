// Stand-in for the maker's hardware catalogue (Nova.LCT.GigabitSystem.Common.HardwareInfo): per
// sending-card model, whether it is an asynchronous device and which program functions it
// enables, read from the program's config/HardwareInfo.xml.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Nova.LCT.GigabitSystem.Common.HardwareInfo
{
    public partial class HardwareDetailInfo
    {
        public string Name { get; set; }
        public bool IsAsynchronous { get; set; }
        public Dictionary<FunctionName, bool> FunctionEnable { get; set; }

        public HardwareDetailInfo()
        {
            FunctionEnable = new Dictionary<FunctionName, bool>();
        }
    }

    public partial class HardwareInfo
    {
        public int ModuleID { get; set; }
        public HardwareDetailInfo HardwareDetailInfo { get; set; }
    }

    public static class HardwareInfoList
    {
        private static List<HardwareInfo> _list = new List<HardwareInfo>();

        /// <summary>
        /// Reads &lt;Hardware ModuleID="..." Name="..." IsAsynchronous="..."&gt; entries, each with
        /// &lt;Function Name="..." Enable="..."/&gt; children.
        /// </summary>
        public static bool ReadFromFile(string fileName)
        {
            try
            {
                if (!File.Exists(fileName))
                {
                    return false;
                }
                var list = new List<HardwareInfo>();
                foreach (XElement hw in XDocument.Load(fileName).Root.Elements("Hardware"))
                {
                    var detail = new HardwareDetailInfo
                    {
                        Name = (string)hw.Attribute("Name"),
                        IsAsynchronous = (bool?)hw.Attribute("IsAsynchronous") ?? false
                    };
                    foreach (XElement f in hw.Elements("Function"))
                    {
                        FunctionName name;
                        if (Enum.TryParse((string)f.Attribute("Name"), out name))
                        {
                            detail.FunctionEnable[name] = (bool?)f.Attribute("Enable") ?? true;
                        }
                    }
                    list.Add(new HardwareInfo { ModuleID = (int)hw.Attribute("ModuleID"), HardwareDetailInfo = detail });
                }
                _list = list;
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static HardwareInfo GetHardwareInfo(int moduleID)
        {
            return _list.FirstOrDefault(h => h.ModuleID == moduleID);
        }

        public static bool IsAsynchronous(int moduleID)
        {
            HardwareInfo info = GetHardwareInfo(moduleID);
            return info != null && info.HardwareDetailInfo.IsAsynchronous;
        }
    }
}
