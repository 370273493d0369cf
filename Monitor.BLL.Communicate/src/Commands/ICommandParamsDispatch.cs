using Monitor.BLL.Common;
using System.Collections.Generic;

namespace Monitor.BLL.Communicate.Commands
{
    /// <summary>
    /// 命令参数分发
    /// </summary>
    public interface ICommandParamsDispatch
    {

        /// <summary>
        ///强制刷新监控
        /// </summary>
        /// <returns></returns>
        bool ManualRefreshMonitor();

        /// <summary>
        ///强制刷新监控
        /// </summary>
        /// <returns></returns>
        bool ManualRefreshMonitors(List<ScreenAddress> addresses);

        /// <summary>
        /// 设置智能亮度配置信息[提供icare接口]
        /// </summary>
        void IcareSetSamrtBrightCinfig(SmartBrightConfig newConfig);

        /// <summary>
        /// 设置告警配置[提供icare接口]
        /// </summary>
        /// <param name="alarmConfig"></param>
        void IcareSetAlarmConfig(AlarmConfig alarmConfig);


        /// <summary>
        /// 设置定时巡检配置信息 接口[已经提供icare接口]
        /// </summary>
        /// <param name="obj"></param>
        void IcareSetSpotCheakPeriod(object obj);


        /// <summary>
        /// 扫描坏点测试
        /// </summary>
        bool ScanBDScreenTest(ScreenAddress address, string com, byte senderIndex, byte portIndex,ushort conindex);


        /// <summary>
        /// 取消扫描坏点测试
        /// </summary>
        bool CancelScanBDScreenTest(ScreenAddress address, string com, byte senderIndex, byte portIndex, ushort conindex);

    }
}
