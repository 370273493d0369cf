/*
 * Holds program settings that are read from and written to an XML file with XmlSerializer.
 * LoadConfigFile and SaveConfigFile turn every exception into a false result, so callers see
 * success or failure but not the cause.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Xml.Serialization;
using Nova.LCT.GigabitSystem.Common;
using Nova.Xml.Serialization;

namespace Nova.GigabitController
{
    /// <summary>
    /// 程序配置：上次使用的语言、DVI分辨率列表、预存画面与坏点检测配置，以XML保存
    /// </summary>
    public class ProgramConfig
    {
        /// <summary>
        /// 上次使用的语言（如 zh-CN、en），为空时用中文
        /// </summary>
        public string LastLangExtern { get; set; }

        /// <summary>
        /// DVI分辨率列表
        /// </summary>
        public List<Size> DviResolutionInfoList { get; set; }

        /// <summary>
        /// 预存画面配置，键为串口与屏序号
        /// </summary>
        public SerializableDictionary<string, PicturePrestoreConfig> PicturePrestoreConfigDict { get; set; }

        /// <summary>
        /// 坏点检测配置，键由 PointDetectConfig.GetKey 给出
        /// </summary>
        public SerializableDictionary<string, PointDetectConfig> PointDetectConfigDict { get; set; }

        /// <summary>
        /// XmlSerializer needs this public parameterless constructor. The two dictionaries stay
        /// null here and are set only by the file or by callers.
        /// </summary>
        public ProgramConfig()
        {
            LastLangExtern = string.Empty;
            DviResolutionInfoList = new List<Size>();
        }

        /// <summary>
        /// 恢复默认的DVI分辨率列表
        /// </summary>
        public void SetDefaultResolution()
        {
            // Replaces the list instead of adding to it, so any earlier entries are dropped; the
            // new list has ten sizes.
            DviResolutionInfoList = new List<Size>()
            {
                new Size(800, 600), new Size(1024, 768), new Size(1280, 720), new Size(1280, 1024),
                new Size(1366, 768), new Size(1440, 900), new Size(1600, 1200), new Size(1920, 1080),
                new Size(1920, 1200), new Size(2048, 1152)
            };
        }

        /// <summary>
        /// Returns true only when the file opens, parses and yields a ProgramConfig. A missing file
        /// or bad XML lands in the catch, which leaves config null.
        /// </summary>
        public static bool LoadConfigFile(string fileName, out ProgramConfig config)
        {
            config = null;
            try
            {
                using (FileStream stream = new FileStream(fileName, FileMode.Open, FileAccess.Read))
                {
                    config = new XmlSerializer(typeof(ProgramConfig)).Deserialize(stream) as ProgramConfig;
                }
                return config != null;
            }
            catch (Exception)
            {
                config = null;
                return false;
            }
        }

        public static bool SaveConfigFile(string fileName, ProgramConfig config)
        {
            try
            {
                // The folder is created first, which does nothing if it already exists.
                // FileMode.Create then replaces any existing file of that name.
                Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(fileName)));
                using (FileStream stream = new FileStream(fileName, FileMode.Create, FileAccess.Write))
                {
                    new XmlSerializer(typeof(ProgramConfig)).Serialize(stream, config);
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
