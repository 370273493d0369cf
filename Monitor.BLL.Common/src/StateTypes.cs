/*
 * Enumerations for device work state, command direction and read-result state. Each lists its
 * primary members first and then aliases that share their values.
 */
namespace Monitor.BLL.Common
{
    public enum DeviceWorkStateType
    {
        Unknown = 0,
        OK = 1,
        Alarm = 2,
        Error = 3,
        /// <summary>
        /// Aliases share numeric values, so once stored or compared, Close, NoFind and NotConnected
        /// cannot be told apart from Error.
        /// </summary>
        Work = OK,
        others = OK,
        NotWork = Error,
        Close = Error,
        NoFind = Error,
        NotConnected = Error
    }

    /// <summary>
    /// 通讯命令的方向
    /// </summary>
    public enum CommunicateDirection
    {
        //由监控平台发给板卡
        ToMonitor,

        //由LCT发送给板卡（透传）
        ToLCT,
        ServerToClient = ToLCT
    }

    /// <summary>
    /// 读取结果状态
    /// </summary>
    public enum ReadResultStateType
    {
        /// <summary>
        /// 未读取
        /// </summary>
        NoRead,
        /// <summary>
        /// 读取完成
        /// </summary>
        ReadComplate,
        /// <summary>
        /// 读取失败
        /// </summary>
        ReadFail,
        /// <summary>
        /// NotSupport is the same value as NoRead, and Timeout is the same value as ReadFail.
        /// </summary>
        None = NoRead,
        NotSupport = NoRead,
        SUCCESS = ReadComplate,
        Success = ReadComplate,
        Normal = ReadComplate,
        Fail = ReadFail,
        Error = ReadFail,
        Timeout = ReadFail,
        CommunitionFail = ReadFail
    }
}
