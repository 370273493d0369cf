namespace Monitor.HWAccesser.Common
{
    /// <summary>
    /// 整屏硬件开关机操作枚举
    /// </summary>
    public enum PowerOperate
    {
        /// <summary>
        /// 开机
        /// </summary>
        Start = 0,
        /// <summary>
        /// 关机
        /// </summary>
        Stop = 1,
        Open = Start,
        Close = Stop
    }
    /// <summary>
    /// 模组亮度分裂设置
    /// </summary>
    public enum MasterSlaveModel
    {
        /// <summary>
        /// 主
        /// </summary>
        Master = 0x00,
        /// <summary>
        ///  从
        /// </summary>
        Slave = 0x01,
        /// <summary>
        /// 主从
        /// </summary>
        MasterANDSlave = 0x02,

        // 其他版本的写法：正向为主，反向为从，同端口双备份和双主为主从
        ComPositiveDirection = Master,
        ComReverseDirection = Slave,
        Master_Slave = MasterANDSlave,
        DoubleMaster = MasterANDSlave
    }

}
