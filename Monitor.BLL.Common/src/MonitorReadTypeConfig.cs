/*
 * Holds, for one screen, which reading types to poll and how each is configured. A ParameterConfig
 * can add a single general value or a list of per receiving-card value sets, the latter keyed by
 * an id built from sender, port and connection indexes. Assigning Address derives Key from the
 * screen's SN. Clone deep-copies the table and its nested lists, so editing a copy never changes
 * the source. The copy's Key comes only from its cloned Address.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Monitor.Common;
using Monitor.HWAccesser.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Monitor.BLL.Common
{
    /// <summary>
    /// 对象监控参数配置表
    /// </summary>
    public class MonitorReadTypeConfig : ConfigBase
    {
        private ScreenAddress _address;
        /// <summary>
        /// Setting a non-null address recomputes Key from its SN. Setting null leaves the previous
        /// Key.
        /// </summary>
        public ScreenAddress Address
        {
            get { return _address; }
            set
            {
                _address = value;
                if (_address != null)
                {
                    Key = SystemConfigToken.GetMonitorReadTypeConfigToken(_address.SN);
                }
            }
        }

        /// <summary>
        /// 监控的参数类型表
        /// </summary>
        public List<ParameterConfig> ConfigTable { get; set; }

        /// <summary>
        /// 负责参数的型类型
        /// </summary>
        public enum ParameterConfigMode
        {
            /// <summary>
            /// 不使用附加配置
            /// </summary>
            NoneExtendedMode,
            /// <summary>
            /// 使用通用配置
            /// </summary>
            GeneralExtendedMode,
            /// <summary>
            /// 使用高级配置
            /// </summary>
            AdvanceExtendedMode,
            /// <summary>
            /// These aliases share values with earlier members: None and Normal equal
            /// NoneExtendedMode (0), and General equals GeneralExtendedMode (1). They compare equal
            /// to those members.
            /// </summary>
            None = NoneExtendedMode,
            Normal = NoneExtendedMode,
            General = GeneralExtendedMode
        }

        /// <summary>
        /// 参数配置信息
        /// </summary>
        public class ParameterConfig : ICloneable
        {
            /// <summary>
            /// 参数类型
            /// </summary>
            [JsonConverter(typeof(StringEnumConverter))]
            public SystemMonitorType ReadType { get; set; }

            /// <summary>
            /// 参数读取使能
            /// </summary>
            public bool ReadEnable { get; set; }

            /// <summary>
            /// 参数模式
            /// </summary>
            public ParameterConfigMode ParameterModel { get; set; }

            /// <summary>
            /// 对象预留扩展配置参数，暂时废弃
            /// </summary>
            public List<int> ReservedConfigValue { get; set; }

            /// <summary>
            /// 通用配置参数，适用于屏体下 模组，接收卡，网口，发送卡
            /// </summary>
            public int GeneralExtendedValue { get; set; }

            /// <summary>
            /// 高级配置，特殊参数配置表
            /// </summary>
            public List<ParameterAdvanceExtended> AdvanceExtendedConfigs { get; set; }

            /// <summary>
            /// Value fields are copied directly, and both lists are rebuilt. AdvanceExtendedConfigs
            /// is always non-null in the copy (empty when the source is null or empty).
            /// ReservedConfigValue stays null when the source is null.
            /// </summary>
            public object Clone()
            {
                ParameterConfig newPara = new ParameterConfig();
                newPara.ReadEnable = this.ReadEnable;
                newPara.ReadType = this.ReadType;
                newPara.ParameterModel = this.ParameterModel;
                // ToList gives the copy its own list of ints, so changes to either list do not
                // affect the other.
                newPara.ReservedConfigValue = this.ReservedConfigValue?.ToList();
                newPara.GeneralExtendedValue = this.GeneralExtendedValue;
                newPara.AdvanceExtendedConfigs = new List<ParameterAdvanceExtended>();
                if (this.AdvanceExtendedConfigs != null && this.AdvanceExtendedConfigs.Count > 0)
                {
                    foreach (var paraKey in AdvanceExtendedConfigs)
                    {
                        newPara.AdvanceExtendedConfigs.Add((ParameterAdvanceExtended)paraKey.Clone());
                    }
                }
                return newPara;
            }
        }

        /// <summary>
        /// 监控检测模组归属关系
        /// </summary>
        public class ParameterAdvanceExtended : ICloneable
        {
            /// <summary>
            /// 接收卡标识
            /// </summary>
            public String ReceiveCardId { get; set; }

            /// <summary>
            /// 监控对象参数集合
            /// </summary>
            public List<int> ParameterValues { get; set; }

            /// <summary>
            /// 创建接收卡唯一ID
            /// </summary>
            public static String CreateReceiveCardID(int senderindex, int portindex, int connectindex)
            {
                // Joins the three indexes with dashes, e.g. sender 0, port 1, connection 2 give
                // "0-1-2". Two cards share an id only if all three indexes match.
                return $"{senderindex}-{portindex}-{connectindex}";
            }

            public object Clone()
            {
                // The id string is shared, and ParameterValues is copied into a new list or stays
                // null.
                ParameterAdvanceExtended ext = new ParameterAdvanceExtended()
                {
                    ReceiveCardId = this.ReceiveCardId,
                    ParameterValues = this.ParameterValues?.ToList()
                };
                return ext;
            }
        }

        public MonitorReadTypeConfig()
        {
            Time = DateTime.Now;
        }

        /// <summary>
        /// A null address is accepted here: the setter skips Key, so Key stays unset until an
        /// address is assigned.
        /// </summary>
        public MonitorReadTypeConfig(ScreenAddress address)
        {
            Address = address;
            Time = DateTime.Now;
        }

        /// <summary>
        /// Key is not copied directly. It is set by the Address setter, so a source with a null
        /// Address yields a copy without that Key. Time is the moment of cloning, and ConfigTable
        /// is always non-null in the copy.
        /// </summary>
        public override object Clone()
        {
            MonitorReadTypeConfig config = new MonitorReadTypeConfig();
            config.Address = (ScreenAddress) Address?.Clone();
            config.ConfigTable = new List<ParameterConfig>();
            if (ConfigTable != null && ConfigTable.Count > 0)
            {
                foreach (var tabKey in ConfigTable)
                {
                    config.ConfigTable.Add((ParameterConfig)tabKey.Clone());
                }
            }
            return config;
        }
    }
}
