/*
 * Holds a screen's monitoring switch, the list of reading types to poll and a validity flag.
 * Assigning ScreenAddress derives Key from the screen's SN. Clone copies these fields into a new
 * instance whose Time is the moment of cloning.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Monitor.Common;
using Monitor.HWAccesser.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Monitor.BLL.Common
{
    /// <summary>
    /// 屏读取参数配置
    /// </summary>
    public class ScreenMonitorReaderConfig : ConfigBase
    {
        private ScreenAddress _address;
        public ScreenAddress ScreenAddress
        {
            get { return _address; }
            set
            {
                _address = value;
                // A null address leaves the previous Key in place.
                if (_address != null)
                {
                    Key = SystemConfigToken.GetScreenMonitorConfigToken(_address.SN);
                }
            }
        }

        /// <summary>
        /// 监控读取使能
        /// </summary>
        public bool IsMonitorEnable { get; set; }

        /// <summary>
        /// 监控参数读取类型表
        /// </summary>
        public List<SystemMonitorType> ReadTypes { get; set; }

        /// <summary>
        /// 参数是否有效（存储数据库所需）
        /// </summary>
        public bool IsValid { get; set; }

        public ScreenMonitorReaderConfig()
        {
            Time = DateTime.Now;
        }

        /// <summary>
        /// address must be non-null: reading address.SN after the setter throws
        /// NullReferenceException for null.
        /// </summary>
        public ScreenMonitorReaderConfig(ScreenAddress address)
        {
            this.ScreenAddress = address;
            Key = SystemConfigToken.GetScreenMonitorConfigToken(address.SN);
            Time = DateTime.Now;
        }

        /// <summary>
        /// The object initializer runs after the parameterless constructor, so Time is the cloning
        /// moment. Key comes from the cloned ScreenAddress through its setter. ReadTypes becomes a
        /// new list of enum values, or stays null.
        /// </summary>
        public override object Clone()
        {
            ScreenMonitorReaderConfig config = new ScreenMonitorReaderConfig()
            {
                ScreenAddress = (ScreenAddress) this.ScreenAddress?.Clone(),
                ReadTypes = this.ReadTypes?.ToList(),
                IsValid = this.IsValid,
                IsMonitorEnable = this.IsMonitorEnable
            };
            return config;
        }
    }
}
