namespace Monitor.View.Configure.UC_Config
{
    /// <summary>
    /// 个高级设置的类型
    /// </summary>
    public enum AdvanceSettingType
    {
        /// <summary>
        /// 电源设置
        /// </summary>
        _PowerSet,
        /// <summary>
        /// 风扇设置
        /// </summary>
        _FanAdvSet,
        /// <summary>
        /// hub序列设置
        /// </summary>
        hubSet,
        /// <summary>
        /// PowerBack设置
        /// </summary>
        _PowerBackupSet
    }
}

namespace Monitor.View.Configure
{
    /// <summary>
    /// 配置界面上的页面
    /// </summary>
    public enum ConfigurePageType
    {
        /// <summary>
        /// The numbers are set explicitly, so stored or compared values stay fixed even if members
        /// are reordered.
        /// </summary>
        RefreshPage = 0,

        HardwarePage = 1,

        AlarmThresholdPage = 2,

        StrategyPage = 3,

        PointDetectPage = 4,

        ICareSetting = 5,
    }
}
