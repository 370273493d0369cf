namespace Monitor.BLL.Common
{
    #region 定义轮询时间周期类型
    public enum MonitorPeriodType
    {
        /// <summary>
        /// 手动
        /// </summary>
        Manual,
        /// <summary>
        /// 周期
        /// </summary>
        Cycle,
        /// <summary>
        /// 定时
        /// </summary>
        Timing,
        None = Manual,
        ReadOnce = Manual
    }
    #endregion

    #region   发送卡-s端口连接状态
    /// <summary>
    /// The explicit values are part of the data format; renumbering them would change how stored or
    /// received states are read.
    /// </summary>
    public enum PortLinkState
    {
        /// <summary>
        /// 外连
        /// </summary>
        LinkOne = 0,
        /// <summary>
        /// 断开
        /// </summary>
        LinkOff = 1,
        /// <summary>
        /// 不使用
        /// </summary>
        LinkNotUsed = 2,

        Linked = LinkOne,
        LostCommunication = LinkOff,
        Unlinked = LinkNotUsed
    }
    #endregion

    #region 定时管理--邮件发送的时效--周期：按天，按周，按月份发送
    /// <summary>
    /// 周期：按天，按周，按月份发送
    /// </summary>
    public enum EmailTimeModel
    {
        /// <summary>
        /// 否
        /// </summary>
        None = 0,

        /// <summary>
        /// 天
        /// </summary>
        Everyday = 1,

        /// <summary>
        /// 周
        /// </summary>
        Weekly = 2,

        /// <summary>
        /// 月
        /// </summary>
        Mouthly = 3,
    }
    #endregion

    #region 发送卡DVI信号
    /// <summary>
    /// The numbers are explicit and must stay fixed, since other code maps these values directly.
    /// </summary>
    public enum DVIType
    {
        VGA = 0,

        DP = 1,

        HDMI = 2,

        DVI = 3,

        Dual_DVI = 4,

        Single_DVI = 5,

        Android = 6,
    }
    #endregion

    #region 定义时间类型
    /// <summary>
    /// 周期类型
    /// </summary>
    public enum PeriodType
    {
        /// <summary>
        /// These have no explicit values, so the numbers follow declaration order; adding a member
        /// in the middle shifts every later value.
        /// </summary>
        Daily,
        Weekly,
        Monthly,
        Disable,
        Repeat,
        Day = Daily,
        Week = Weekly,
        Month = Monthly,
        AnyTime = Disable,
        每天 = Daily,
        每周 = Weekly,
        每月 = Monthly,
        每S = Repeat
    }

    #endregion

    #region 冗余状态
    public enum ReduState
    {
        /// <summary>
        /// 未冗余
        /// </summary>
        NotRedu,
        /// <summary>
        /// 已冗余
        /// </summary>
        IsRedu,
        Run = IsRedu,
        Stop = NotRedu
    }
    #endregion
    #region 策略类型
    /// <summary>
    /// 当前策略适应类型
    /// 一个策略可以适应多个状态如温度、亮度等
    /// </summary>
    public enum StrategyType
    {
        /// <summary>
        /// 温度策略
        /// </summary>
        TemperatureStrategy,
        /// <summary>
        /// 亮度策略
        /// </summary>
        LightStrategy,
        /// <summary>
        /// 烟感策略
        /// </summary>
        SmokeStrategy,
        /// <summary>
        /// 背电策略
        /// </summary>
        BackPowerStrategy
    }

    //规则属性用系统类
    public enum StrategyRuleType
    {
        /// <summary>
        /// CreateStrategyRule has a case for each member here; a new member without a case there
        /// gets null.
        /// </summary>
        TemperatureAve,
        TemperatureMax,
        Smoke,
        BackPower,
        TemperatureStrategyIncrease,
        TemperatureStrategyDescrease,
        WetnessStrategyIncrease,
        WetnessStrategyDecrease,
        Temperature = TemperatureAve,
        TEMP = TemperatureAve,
        TEMPMAX = TemperatureMax,
        SmokeAlarm = Smoke,
        SMOKE = Smoke,
        POWER = BackPower
    }
    #endregion
    #region 策略动作类型
    /// <summary>
    /// 策略动作类型
    /// </summary>
    public enum StrategyActionType
    {
        /// <summary>
        ///  亮度调节
        /// </summary>
        AdjustBrightness,
        /// <summary>
        /// 电源管理
        /// </summary>
        PowerManagement,
        PowerManage = PowerManagement
    }
    #endregion

    #region 电源管理动作类型
    /// <summary>
    /// 电源管理动作类型
    /// </summary>
    public enum PowerManagerOperatorType
    {
        /// <summary>
        /// 开电
        /// </summary>
        Open,
        /// <summary>
        /// 关电
        /// </summary>
        Close,
        /// <summary>
        /// 保持状态
        /// </summary>
        KeepState,
        On = Open,
        Off = Close,
        Still = KeepState,
        NotChanged = KeepState
    }
    #endregion
}
