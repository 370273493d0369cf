// Stand-in for the maker's configuration files and paths (Nova.LCT.GigabitSystem.Common and
// neighbours): where the controller program keeps its settings, and the small XML files it reads
// and writes (passwords, super displays, OE descriptions, e-mail settings, chip library versions).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace Nova.LCT.GigabitSystem.Common
{
    public static partial class ConstValue
    {
        public static readonly string CONFIG_FOLDER = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\NovaLCT 2012\\Config\\";
        public static readonly string MYDOCUMENT_PATH = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments) + "\\";
        public static readonly string APPLICATION_CONFIG_FILE = CONFIG_FOLDER + "ProgramConfig.xml";
        public static readonly string SCANNER_PAGE_CONFIG_FILE = CONFIG_FOLDER + "ScannerPageConfig.scfg";
        public static readonly string CHIP_RAMTABLE_FILENAME = CONFIG_FOLDER + "ChipRamTable\\ChipRamTable.dat";
        public static readonly string TEMP_GAMMA_FILE = CONFIG_FOLDER + "TempGamma.gam";
        public static readonly string NEW_OE_DISCRIPTION_FILENAME = CONFIG_FOLDER + "OEDiscription.xml";
        public static readonly string EMAIL_NOTIFY_CONFIG_FILE = CONFIG_FOLDER + "EmailNotifyConfig.xml";
        public static readonly string EMAIL_NOTIFY_LOG_PATH = CONFIG_FOLDER + "EmailLog\\";
        public static readonly string External_Program_CONFIG_FILE = CONFIG_FOLDER + "ExternalProgram.xml";
        /// <summary>Bits per correction coefficient of the connected receiving cards.</summary>
        public static int CorrectionCoefsBitLength = 8;
    }

    public static class ConfigFile
    {
        public static readonly string SUPPERDISPLAY_CONFIGSNFILE = ConstValue.CONFIG_FOLDER + "SupperDisplayConfig.xml";
        public static readonly string SENDERSNMATCH_CONFIGFILE = ConstValue.CONFIG_FOLDER + "SenderSNMatch.xml";
        public static readonly string LCT_SERIALMATCH_CONFIGFILE = ConstValue.CONFIG_FOLDER + "SerialPortMatch.xml";
        public static readonly string LCT_SENDERSNLIST_CONFIGFILE = ConstValue.CONFIG_FOLDER + "SenderSNList.xml";
    }

    public static class ConstFilePath
    {
        public static readonly string EDID_FILE_PATH = ConstValue.CONFIG_FOLDER + "EDID\\";
    }

    public enum PasswordLogType
    {
        Normal,
        PrefLogin
    }

    /// <summary>Passwords kept as &lt;Password Key="..." Value="..."/&gt; entries of an XML file.</summary>
    public static class PasswordLogFile
    {
        public static bool CreateDefaultPasswordFile(string fileName, string key, string password)
        {
            string existing;
            if (ReadPasswordFromXMLFile(fileName, key, out existing))
            {
                return true;
            }
            return SavePasswordToXMLFile(fileName, key, password);
        }

        public static bool ReadPasswordFromXMLFile(string fileName, string key, out string password)
        {
            password = null;
            try
            {
                if (!File.Exists(fileName))
                {
                    return false;
                }
                XElement entry = XDocument.Load(fileName).Root.Elements("Password").FirstOrDefault(e => (string)e.Attribute("Key") == key);
                password = entry == null ? null : (string)entry.Attribute("Value");
                return password != null;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static bool SavePasswordToXMLFile(string fileName, string key, string password)
        {
            try
            {
                XDocument doc = File.Exists(fileName) ? XDocument.Load(fileName) : new XDocument(new XElement("Passwords"));
                XElement entry = doc.Root.Elements("Password").FirstOrDefault(e => (string)e.Attribute("Key") == key);
                if (entry == null)
                {
                    entry = new XElement("Password", new XAttribute("Key", key));
                    doc.Root.Add(entry);
                }
                entry.SetAttributeValue("Value", password);
                Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(fileName)));
                doc.Save(fileName);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>An older plain-text password file: the first line is the password.</summary>
        public static bool ReadPasswordFromTxTFile(string fileName, out string password)
        {
            password = null;
            if (!File.Exists(fileName))
            {
                return false;
            }
            password = File.ReadAllLines(fileName).FirstOrDefault();
            return password != null;
        }
    }

    /// <summary>A physical display put together from screens of several ports (sending cards by SN).</summary>
    public partial class SupperDisplayInfo
    {
        public string SupperDisplayName { get; set; }
        public string SupperDisplaySN { get; set; }
        /// <summary>The sending-card serial numbers whose screens belong to this display.</summary>
        public List<string> SenderSNList { get; set; }

        public SupperDisplayInfo()
        {
            SenderSNList = new List<string>();
        }
    }

    public static class SupperDisplayConfigFile
    {
        public static bool LoadAllSupperDisplayInfo(string fileName, out List<SupperDisplayInfo> list)
        {
            list = new List<SupperDisplayInfo>();
            try
            {
                if (!File.Exists(fileName))
                {
                    return false;
                }
                using (FileStream stream = File.OpenRead(fileName))
                {
                    list = (List<SupperDisplayInfo>)new XmlSerializer(typeof(List<SupperDisplayInfo>)).Deserialize(stream);
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }

    /// <summary>One displayable screen as the user sees it: the port screens it is made of.</summary>
    public partial class PhysicalDisplayInfo
    {
        public string Name { get; set; }
        public Dictionary<string, List<ILEDDisplayInfo>> LedInfoDic { get; set; }

        public PhysicalDisplayInfo()
        {
            LedInfoDic = new Dictionary<string, List<ILEDDisplayInfo>>();
        }
    }

    public static class ConstructPhysicalDisplaynInfo
    {
        /// <summary>
        /// The screens of the ports whose first sending card belongs to a super display form that
        /// display; every other port's screens are a physical display each.
        /// </summary>
        public static List<PhysicalDisplayInfo> ConstructPhysicalDisplay(Dictionary<string, List<ILEDDisplayInfo>> allComLedDisplay,
            List<SupperDisplayInfo> supperDisplayList, Dictionary<string, string> commPortSNDic)
        {
            var result = new List<PhysicalDisplayInfo>();
            if (allComLedDisplay == null)
            {
                return result;
            }
            var used = new HashSet<string>();
            foreach (SupperDisplayInfo super in supperDisplayList ?? new List<SupperDisplayInfo>())
            {
                var display = new PhysicalDisplayInfo { Name = super.SupperDisplayName };
                foreach (var pair in allComLedDisplay)
                {
                    string sn;
                    if (commPortSNDic != null && commPortSNDic.TryGetValue(pair.Key, out sn) && super.SenderSNList.Contains(sn))
                    {
                        display.LedInfoDic[pair.Key] = pair.Value;
                        used.Add(pair.Key);
                    }
                }
                if (display.LedInfoDic.Count > 0)
                {
                    result.Add(display);
                }
            }
            foreach (var pair in allComLedDisplay.Where(p => !used.Contains(p.Key)))
            {
                for (int i = 0; i < pair.Value.Count; i++)
                {
                    var display = new PhysicalDisplayInfo { Name = string.Format("{0}-{1}", pair.Key, i + 1) };
                    display.LedInfoDic[pair.Key] = new List<ILEDDisplayInfo> { pair.Value[i] };
                    result.Add(display);
                }
            }
            return result;
        }
    }

    /// <summary>An OE polarity choice of a driver chip, as the OE description file lists them.</summary>
    public partial class OEDiscriptionItem
    {
        public ChipType ChipType { get; set; }
        public string Discription { get; set; }
        public byte OEValue { get; set; }
    }

    public static class OEDiscriptionFileCreator
    {
        public static bool LoadFromOEDiscriptionFile(string fileName, out List<OEDiscriptionItem> items)
        {
            items = null;
            try
            {
                if (!File.Exists(fileName))
                {
                    return false;
                }
                using (FileStream stream = File.OpenRead(fileName))
                {
                    items = (List<OEDiscriptionItem>)new XmlSerializer(typeof(List<OEDiscriptionItem>)).Deserialize(stream);
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }

    /// <summary>The driver-chip library versions the receiving cards support.</summary>
    public static class ChipVersionManagement
    {
        public static Dictionary<ChipType, string> ChipLibVersionDict = new Dictionary<ChipType, string>();

        /// <summary>Reads &lt;Chip Type="..." Version="..."/&gt; entries.</summary>
        public static bool ReadChipLibVersionInfo(string fileName)
        {
            try
            {
                if (!File.Exists(fileName))
                {
                    return false;
                }
                var dict = new Dictionary<ChipType, string>();
                foreach (XElement chip in XDocument.Load(fileName).Root.Elements("Chip"))
                {
                    ChipType type;
                    if (Enum.TryParse((string)chip.Attribute("Type"), out type))
                    {
                        dict[type] = (string)chip.Attribute("Version");
                    }
                }
                ChipLibVersionDict = dict;
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }

    /// <summary>The picture prestore settings of one screen, kept in the program configuration; only the maker's dialog reads them.</summary>
    public partial class PicturePrestoreConfig
    {
    }
}
