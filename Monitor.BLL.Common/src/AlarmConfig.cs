/*
 * Holds one screen's alarm settings. These are a master enable flag and, for each monitored
 * reading type, a table that maps alarm levels to sets of rules. Assigning Address derives the Key
 * (inherited through ConfigBase) from the screen's SN, so set the address before the config is
 * stored or looked up by key. Clone makes a deep copy through AlarmParameter and
 * RuleThresholdParameter down to each Rule's own Clone. The copy gets a fresh Time, and any null
 * lists or tables become empty ones.
 */
using System;
using System.Collections.Generic;
using Monitor.Common;
using Monitor.Rule;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Monitor.BLL.Common
{
    /// <summary>
    ///  监控报警配置
    /// </summary>
    public class AlarmConfig : ConfigBase
    {
        /// <summary>
        ///  屏地址
        /// </summary>
        private ScreenAddress _address;
        /// <summary>
        /// Setting a non-null address recomputes Key from its SN. Setting null keeps whatever Key
        /// was there before.
        /// </summary>
        public ScreenAddress Address
        {
            get { return _address; }
            set
            {
                _address = value;
                if (_address != null)
                {
                    Key = SystemConfigToken.GetAlarmConfigConfigToken(_address.SN);
                }
            }
        }

        /// <summary>
        /// 是否使能报警功能
        /// </summary>
        public bool AlarmEnable { get; set; }

        /// <summary>
        ///  报警参数 配置表格，监控对象--->阈值表
        /// </summary>
        public List<AlarmParameter> AlarmParameters { get; set; }

        /// <summary>
        ///  报警类型
        ///  0 未配置
        ///  1 忽略 
        ///  2 正常
        ///  3 警告
        ///  4 错误
        ///  5  致命 
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public enum AlarmLevel
        {
            /// <summary>
            /// Default through Fatal take the values 0 to 5, and every later name is an alias
            /// sharing one of them. For example, Alarm, Low and Mid all equal Warning (3). As
            /// dictionary keys they are one key, so adding both Alarm and Warning to a
            /// ThresholdTable throws ArgumentException.
            /// </summary>
            Default,
            Ignore,
            Normal,
            Warning,
            Error,
            Fatal,
            // 其他版本的写法
            None = Default,
            Gray = Default,
            Disconnect = Default,
            Correct = Normal,
            normal = Normal,
            lowLevel = Normal,
            正常 = Normal,
            Alarm = Warning,
            CrossThreshold = Warning,
            Low = Warning,
            Mid = Warning,
            报警 = Warning,
            Fouled = Error,
            OverThreshold = Error,
            Serious = Error,
            Severity = Error,
            故障 = Error,
            FatalError = Fatal
        }


        /// <summary>
        /// 报警参数
        /// </summary>
        public class AlarmParameter : ICloneable
        {
            /// <summary>
            /// 报警参数使能
            /// </summary>
            public bool AlarmEnable { get; set; }

            /// <summary>
            /// 监控的参数类型
            /// </summary> 
            [JsonConverter(typeof(StringEnumConverter))]
            public SystemMonitorType ReadType { get; set; }

            /// <summary>
            ///  规则与对应的报警严重程度表
            /// </summary>
            public Dictionary<AlarmLevel, RuleThresholdParameter> ThresholdTable { get; set; }
            /// <summary>
            /// The enable flag and read type are copied by value, and a new ThresholdTable is
            /// filled with a Clone of each value. A null or empty source table gives the copy an
            /// empty, non-null table.
            /// </summary>
            public object Clone()
            {
                AlarmParameter par = new AlarmParameter();
                par.AlarmEnable = this.AlarmEnable;
                par.ReadType = this.ReadType;
                par.ThresholdTable = new Dictionary<AlarmLevel, RuleThresholdParameter>();
                if (ThresholdTable != null && ThresholdTable.Count > 0)
                {
                    foreach (var datKey in ThresholdTable)
                    {
                        // Every value in the source table must be non-null, because Clone is
                        // called on it.
                        par.ThresholdTable.Add(datKey.Key, (RuleThresholdParameter)datKey.Value.Clone());
                    }
                }
                return par;
            }
        }

        /// <summary>
        ///  上下限阈值参数， 规则表  暂时废弃
        /// </summary>
        public class ThresholdParameter : ICloneable
        {
            /// <summary>
            /// 是否使能下限
            /// </summary>
            public bool IsUsedLow { get; set; }

            /// <summary>
            /// 下限阈值
            /// </summary>
            public double LowThreshold { get; set; }

            /// <summary>
            /// 是否使能上限
            /// </summary>
            public bool IsUsedHigh { get; set; }

            /// <summary>
            /// 上限阈值
            /// </summary>
            public double HighThreshold { get; set; }

            /// <summary>
            /// Copies the four value-type fields, so the copy shares no state with the source.
            /// </summary>
            public object Clone()
            {
                return new ThresholdParameter()
                {
                    IsUsedLow = this.IsUsedLow,
                    LowThreshold = this.LowThreshold,
                    IsUsedHigh = this.IsUsedHigh,
                    HighThreshold = this.HighThreshold
                };
            }
        }

        /// <summary>
        ///  寄存器值范围规则模型
        /// </summary>
        public class RuleThresholdParameter : ICloneable
        {
            public List<Rule.Rule> Rules { get; set; }
            /// <summary>
            /// Builds a new Rules list holding Rule.Clone of each entry. A null source list becomes
            /// an empty list, and a null entry would throw.
            /// </summary>
            public object Clone()
            {
                RuleThresholdParameter para = new RuleThresholdParameter();
                para.Rules = new List<Rule.Rule>();
                if (Rules != null && Rules.Count > 0)
                {
                    foreach (var rl in Rules)
                    {
                        para.Rules.Add((Rule.Rule)rl.Clone());
                    }
                }
                return para;
            }
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        public AlarmConfig()
        {
            // Leaves Address and Key unset. Clone goes through this constructor, so a copy's Time
            // is the moment of cloning, not the source's Time.
            Time = DateTime.Now;
        }

        /// <summary>
        /// address must be non-null. The Address setter tolerates null, but reading address.SN on
        /// the Key line throws NullReferenceException.
        /// </summary>
        public AlarmConfig(ScreenAddress address)
        {
            Address = address;
            Key = SystemConfigToken.GetAlarmConfigConfigToken(address.SN);
            Time = DateTime.Now;
        }

        /// <summary>
        /// Copies Key explicitly after Address, so the copy keeps the source Key even when the
        /// source Address is null. AlarmParameters is always non-null in the copy, and each entry
        /// is deep-copied through AlarmParameter.Clone.
        /// </summary>
        public override object Clone()
        {
            AlarmConfig config = new AlarmConfig();
            config.Address = (ScreenAddress)this.Address?.Clone();
            config.AlarmEnable = this.AlarmEnable;
            config.AlarmParameters = new List<AlarmParameter>();
            config.Key = this.Key;
            if (this.AlarmParameters != null && this.AlarmParameters.Count > 0)
            {
                foreach (var alarmParameter in this.AlarmParameters)
                {
                    config.AlarmParameters.Add((AlarmParameter)alarmParameter.Clone());
                }
            }
            return config;
        }
    }
}
