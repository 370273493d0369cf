/*
 * Loads the scan-board tool's XML configuration. ReadFromConfigFile deserializes one DataPackage
 * document, and ReadScanBordInfoFromFile deserializes a list of ScanBordInfo entries. Both return
 * success as a bool and hand the object back through an out parameter. A DataPackage carries
 * device details, an optional before-start and end Command group, and a list of FileConfigInfo
 * entries, each with its own PackConfig commands. PackConfig is the single command record and can
 * copy its values onto another instance.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using System.Windows.Forms;
using System.Xml;
using Nova.LCT.GigabitSystem.Common;

namespace ScanBoardConfig
{
    /// <summary>
    /// 配置文件类
    /// </summary>
    public static class ConfiginfoFile
    {
        #region 公共定义
        /// <summary>
        /// Not filled by the methods here; the controller program reads its list into it through
        /// ReadScanBordInfoFromFile's out parameter.
        /// </summary>
        public static List<ScanBordInfo> _delayTimeList = new List<ScanBordInfo>();

        /// <summary>
        /// Computed once from Application.StartupPath and ends with a backslash, so callers can
        /// append a bare file name.
        /// </summary>
        public static readonly string ProgramDataPath = Application.StartupPath + @"\Config\";
        #endregion

        #region 读取配置文件
        /// <summary>
        /// 读取配置文件中
        /// </summary>
        /// <param name="strFilePath">文件名</param>
        /// <returns></returns>
        public static bool ReadFromConfigFile(string strFilePath, out DataPackage dataPackage)
        {
            // Declared outside the try so the finally block can close whatever stream was opened,
            // including when deserialization throws.
            Stream stream = null;

            // Any exception is turned into a false result with a null package instead of being
            // propagated. That covers a missing file, denied access and malformed XML alike.
            try
            {
                stream = new FileStream(strFilePath, FileMode.Open, FileAccess.Read);
                XmlSerializer serializer = new XmlSerializer(typeof(DataPackage));
                // The serializer maps each XmlElement-marked property to a child element of the
                // same name.
                dataPackage = serializer.Deserialize(stream) as DataPackage;
                return true;
            }
            catch (Exception)
            {
                dataPackage = null;
                return false;
            }
            finally
            {
                // The stream is still null when the FileStream constructor itself threw, so there
                // is nothing to close.
                if (stream != null)
                {
                    stream.Close();
                    stream.Dispose();
                }
            }
        }

        /// <summary>
        /// Uses the same open, deserialize and close pattern as ReadFromConfigFile, but the
        /// document root is a serialized List&lt;ScanBordInfo&gt;. A failure yields false and a
        /// null list.
        /// </summary>
        public static bool ReadScanBordInfoFromFile(string strFilePath, out List<ScanBordInfo> scanBordInfoList)
        {
            Stream stream = null;

            try
            {
                stream = new FileStream(strFilePath, FileMode.Open, FileAccess.Read);
                XmlSerializer serializer = new XmlSerializer(typeof(List<ScanBordInfo>));
                scanBordInfoList = serializer.Deserialize(stream) as List<ScanBordInfo>;
                return true;
            }
            catch (Exception)
            {
                scanBordInfoList = null;
                return false;
            }
            finally
            {
                if (stream != null)
                {
                    stream.Close();
                    stream.Dispose();
                }
            }
        }
        #endregion
    }

    /// <summary>
    /// One board entry whose properties map to same-named XML elements. ModuleID here is an int,
    /// while DataPackage.ModuleID is a string, so the two files keep it in different forms.
    /// </summary>
    [Serializable]
    public class ScanBordInfo
    {
        [XmlElement]
        public int ModuleID { set; get; }

        [XmlElement]
        public string ScanBordName { set; get; }

        [XmlElement]
        public bool IsSupportFontLib { set; get; }

        [XmlElement]
        public bool IsSupportGammaTable { set; get; }

        [XmlElement]
        public bool IsSupportFunctionTable { set; get; }
    }

    /// <summary>
    /// 刷接收卡需要写入文件的命令列表类
    /// </summary>
    [Serializable]
    public class DataPackage
    {
        [XmlElement]
        public DeviceTypes DeviceTypes { get; set; }

        [XmlElement]
        public string ModuleID { set; get; }

        [XmlElement]
        public string Version { set; get; }

        /// <summary>
        /// 否支持新协议起始到结束的命令   0:不支持     1：支持
        /// </summary>
        [XmlElement]
        public bool IsSupportFromScratch { set; get; }

        /// <summary>
        /// 四代卡和通用设置 0     六代卡和环腾卡 1  
        /// </summary>
        [XmlElement]
        public int StepType { set; get; }

        [XmlElement]
        /// <summary>
        /// 开始之前发送的命令
        /// </summary>
        public Command BeforeStartCmd { set; get; }

        [XmlElement]
        /// <summary>
        /// 最后发送的命令
        /// </summary>
        public Command EndSendCmd { set; get; }

        /// <summary>
        /// A named XmlElement on a list has no wrapper element, so each entry appears as a sibling
        /// FileInfo element directly inside the package element.
        /// </summary>
        [XmlElement("FileInfo")]
        public List<FileConfigInfo> FileInfoList { get; set; }

        /// <summary>
        /// Starting with an empty list means a package built in code, or read from XML with no
        /// FileInfo elements, exposes an empty FileInfoList rather than null.
        /// </summary>
        public DataPackage()
        {
            FileInfoList = new List<FileConfigInfo>();
        }
    }
    /// <summary>
    /// Wraps one group of PackConfig entries and is used by both BeforeStartCmd and EndSendCmd.
    /// Because the list has no wrapper, each entry is a repeated CommandConfig element.
    /// </summary>
    [Serializable]
    public class Command
    {
        public Command()
        {
            CommandConfig = new List<PackConfig>();
        }
        [XmlElement]
        public List<PackConfig> CommandConfig { set; get; }
    }

    
    [Serializable]
    public class FileConfigInfo
    {
        [XmlElement]
        public bool IsSupportBroadcast { set; get; }

        [XmlElement]
        public bool IsMCUFile { set; get; }

        [XmlElement]
        public string FileLabel { set; get; }

        [XmlElement]
        public string Version { set; get; }

        [XmlElement]
        public string Remark { set; get; }

        [XmlElement]
        public int Address { set; get; }

        [XmlElement]
        public string FileName { set; get; }

        [XmlElement]
        public int ExtendNum { set; get; }
        [XmlElement]
        public bool IsFileAddrNoIncrease { set; get; }

        /// <summary>
        /// 命令集合
        /// </summary>
        [XmlElement]
        public List<PackConfig> CommandConfig { set; get; }
        /// <summary>
        /// Creates the command list up front, so a file entry without commands still has an empty,
        /// non-null CommandConfig.
        /// </summary>
        public FileConfigInfo()
        {
            CommandConfig = new List<PackConfig>();
        }
    }

    /// <summary>
    /// 单条命令类
    /// </summary>
    [Serializable]
    public class PackConfig
    {
        [XmlElement]
        public string CmdName { set; get; }

        /// <summary>
        /// 是否为通用命令
        /// </summary>
        [XmlElement]
        public bool IsCommonCmd { set; get; }

        /// <summary>
        /// 附加包数据
        /// </summary>
        [XmlElement]
        public string Data { set; get; }

        /// <summary>
        /// 通用命令，转换成地址后差为Data1。
        /// 如38 26 10  XX XX XX XX （5 字节） 转换成  0x02621038
        /// </summary>
        [XmlElement]
        public int Address { set; get; }

        /// <summary>
        /// 此命令之后添加的延时时间，不包括超时时间单位ms
        /// </summary>
        [XmlElement]
        public int WaitTime { get; set; }

        /// <summary>
        /// 当需要发送需要应答的命令时采取超时时间。单位ms
        /// </summary>
        [XmlElement]
        public int TimeOut { get; set; }

        /// <summary>
        /// 执行的次数
        /// </summary>
        [XmlElement]
        public int ExecuteTimes { get; set; }

        /// <summary>
        /// 0为通用类型，1为四代，2为六代，3环腾卡
        /// </summary>
        [XmlElement]
        public int CmdFromNoneType { get; set; }

        /// <summary>
        /// 特殊包唯一标识
        /// </summary>
        [XmlElement]
        public byte SpecialPackID { set; get; }

        /// <summary>
        /// A public parameterless constructor is required by XmlSerializer to create instances
        /// while reading.
        /// </summary>
        public PackConfig()
        {
        }

        /// <summary>
        /// Assigns all nine properties onto the target and returns true. A target that is not a
        /// PackConfig, including null, is left untouched and yields false.
        /// </summary>
        public bool CopyTo(object obj)
        {
            if (obj is PackConfig)
            {
                (obj as PackConfig).CmdName = this.CmdName;

                (obj as PackConfig).IsCommonCmd = this.IsCommonCmd;

                (obj as PackConfig).Data = this.Data;

                (obj as PackConfig).Address = this.Address;

                (obj as PackConfig).WaitTime = this.WaitTime;

                (obj as PackConfig).TimeOut = this.TimeOut;

                (obj as PackConfig).ExecuteTimes = this.ExecuteTimes;

                (obj as PackConfig).CmdFromNoneType = this.CmdFromNoneType;

                (obj as PackConfig).SpecialPackID = this.SpecialPackID;

                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Builds a fresh PackConfig, fills it through CopyTo and returns it typed as object, so
        /// callers cast it back.
        /// </summary>
        public object Clone()
        {
            PackConfig cloneObject = new PackConfig();
            this.CopyTo(cloneObject);
            return cloneObject;
        }
    }
}
