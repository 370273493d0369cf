/*
 * Configuration for automatic screen brightness adjustment, keyed per screen. It gathers the
 * hardware interface type, general feature switches, sensor-driven adjustment with optional night
 * mode, and a list of timed adjustments. Assigning Address recomputes the config Key from the
 * screen's SN. No constructor here creates the list-valued members, so they stay null until
 * assigned.
 */
namespace Monitor.BLL.Common
{ 
    using System; 
    using System.Collections.Generic; 
    using Monitor.HWAccesser.Common;
    using Monitor.HWAccesser.Common.SmartBright;

    /// <summary>
    /// 智能亮度调节
    /// </summary>
    public class SmartBrightConfig : ConfigBase
    {
        /// <summary>
        /// Backing field for Address, written only through the setter so Key stays in step with it.
        /// </summary>
        ScreenAddress _address;
        /// <summary>
        /// 该设置属于哪个屏幕
        /// </summary>
        public ScreenAddress Address
        {
            get
            {
                return _address;
            }
            set
            {
                _address = value;
                // Key depends on SN alone; a null address throws here because SN is read.
                this.Key = SystemConfigToken.GetSmartBrightConfigKey(_address.SN);
            }
        }

        /// <summary>
        /// 硬件亮度调节接口类型(发接收)
        /// </summary>
        public BrightnessHWExecType BrightHWExecType { get; set; }

        /// <summary>
        /// 通用设定节点选项
        /// </summary>
        public SmartBrightFeatures SmartBrightFeatures{ get; set; }

        /// <summary>
        /// 显示屏亮度自动调节功能
        /// </summary>
        public AutoBrightFeatures AutoBrightFeatures { get; set; }

        /// <summary>
        /// 按照时间定时调节
        /// </summary>
        public List<OneSmartBrightConfig> OneSmartBrightConfigs { get; set; }
        public SmartBrightConfig()
        {
            // Stamps the creation time; Address, and with it Key, stays unset until assigned.
            this.Time = DateTime.Now;
        }
    }

    /// <summary>
    /// 单条定时亮度调节配置信息
    /// </summary>
    public class OneSmartBrightConfig
    {
        /// <summary>
        /// 调节开始时间
        /// </summary>
        public DateTime StartTime { get; set; }

        /// <summary>
        /// 调节类型
        /// </summary>
        public SmartBrightAdjustType ScheduleType { get; set; }

        /// <summary>
        /// 配置是否启动
        /// </summary>
        public bool IsConfigEnable { get; set; }

        /// <summary>
        /// 伽玛调节是否通用
        /// </summary>
        public bool IsGammaEnable { get; set; }

        /// <summary>
        /// 色温调节是否有效
        /// </summary>
        public bool IsColorTempEnable { get; set; }

        /// <summary>
        /// 色温值
        /// </summary>
        public string ColorTempValue { get; set; }

        /// <summary>
        /// 定量调节时使用的亮度值
        /// </summary>
        public float BrightPercent { get; set; }

        /// <summary>
        /// 伽玛调节时使用的伽玛值
        /// </summary>
        public float GammaValue { get; set; }
    }

    /// <summary>
    /// 显示屏亮度自动调节功能
    /// </summary>
    public class AutoBrightFeatures
    {
        /// <summary>
        /// 显示屏环境亮度自动调节映射关系
        /// </summary>
        public List<DisplayAutoBrightMapping> AutoBrightMappingList { get; set; }

        /// <summary>
        /// 需启用硬件（亮度传感器或者环境光传感器）通信，采集当前所处环境亮度来调节亮度
        /// </summary>
        public List<PeripheralsLocation> UseLightSensorList { get; set; }

        /// <summary>
        /// 当光传感器方式为光探头相关设备类 探头/光度计/电脑 时 故障检测设置
        /// </summary>
        public OpticalProbeFailureInfo OpticalFailureInfo { get; set; }

        /// <summary>
        /// 夜间模式
        /// </summary>
        public SmartBrightNightMode SmartBrightNightMode { get; set; }
    }

    /// <summary>
    /// Night mode switch plus its list of night settings; the list is not created here.
    /// </summary>
    public class SmartBrightNightMode
    {
        /// <summary>
        /// 启用夜间模式
        /// </summary>
        public bool IsEnableNightMode { get; set; }

        /// <summary>
        /// 夜间模式设置
        /// </summary>
        public List<NightMode> NightModuList { get; set; }
    }
    public class SmartBrightFeatures
    {
        /// <summary>
        /// Defaults to 60; no unit is applied in this class.
        /// </summary>
        public int AutoAdjustPeriod { get; set; }

        /// <summary>
        /// Byte-sized, so the value ranges from 0 to 255.
        /// </summary>
        public byte AutoBrightReadLuxCnt { get; set; }

        public bool IsSmartEnable { get; set; }

        public bool IsBrightGradualEnable { get; set; }

        /// <summary>
        /// Defaults: smart adjustment on, AutoAdjustPeriod 60, AutoBrightReadLuxCnt 3, gradual
        /// change off.
        /// </summary>
        public SmartBrightFeatures()
        {
            this.IsSmartEnable = true;
            this.AutoAdjustPeriod = 60;
            this.AutoBrightReadLuxCnt = 3;
            this.IsBrightGradualEnable = false;
        }
    }
}
