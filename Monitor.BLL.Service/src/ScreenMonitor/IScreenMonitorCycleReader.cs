using Monitor.BLL.BaseService;
using Monitor.BLL.Common;
using Monitor.BLL.Service.Notify;
namespace Monitor.BLL.Service.ScreenMonitor
{
    /// <summary>
    /// 屏幕监控周期触发器  指定触发的间隔时间，间隔时间是读取配置的而来；
    /// </summary>
    internal interface IScreenMonitorCycleReader
    {
        /// <summary>
        /// 读取设置
        /// </summary>
        ScreenMonitorReaderConfig ReaderConfig { get; set; }
        /// <summary>
        /// 初始化触发器
        /// </summary>
        /// <param name="read">屏幕监控读取器</param>
        /// <param name="notify">屏幕监控消息通知器</param>
        /// <param name="config">读取器配置</param>
        /// <param name="periodconfig">系统监控周期监控配置</param>
        void InitReader(IScreenMonitorReader read, IScreenMonitorMessageNotify notify, ScreenMonitorReaderConfig config, SystemMonitorPeriodConfig periodconfig);

        /// <summary>
        /// 手动触发器，调用将直接触发，
        /// </summary>
        void InitReadOnce();

        /// <summary>
        /// 终止屏幕监控读取服务
        /// </summary>
        void StopReader();
    }
}
