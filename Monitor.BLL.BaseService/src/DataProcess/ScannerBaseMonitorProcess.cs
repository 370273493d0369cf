/*
 * Converts one scan-board monitor reading into a dictionary of typed monitor items keyed by
 * SystemMonitorType. The read result becomes a ReadResultStateType shared by every item. The work
 * state is always recorded, and the sensor and bit-error items follow only when the board reports
 * WorkStatusType.Normal.
 */
using System.Collections.Generic;
using Monitor.BLL.Common;
using Nova.LCT.GigabitSystem.Monitor;

namespace Monitor.BLL.BaseService.DataProcess
{
    /// <summary>
    /// 扫描板监控项处理
    /// </summary>
    internal class ScannerBaseMonitorProcess : MonitorProcess
    {
        /// <summary>
        /// 构造方法
        /// </summary>
        /// <param name="config">监控项数据类型配置对象</param>
        public ScannerBaseMonitorProcess(MonitorReadTypeConfig config) : base(config) { }

        /// <summary>
        /// Returns null for a null state instead of an empty dictionary.
        /// </summary>
        public Dictionary<SystemMonitorType, MonitorItem> Process(ScanBDMonitorState state)
        {
            return FormatScannerBaseMonitor(state);
        }

        /// <summary>
        /// 格式化接收卡类型的监控数据对象
        /// </summary>
        private Dictionary<SystemMonitorType, MonitorItem> FormatScannerBaseMonitor(ScanBDMonitorState state)
        {
            Dictionary<SystemMonitorType, MonitorItem> result = new Dictionary<SystemMonitorType, MonitorItem>();
            if (state == null)
                return null;

            // Fail and Timeout map across directly; every other result is treated as Success.
            ReadResultStateType rrs = ReadResultStateType.Success;
            if (state.Result == MonitorReadResult.Fail)
            {
                rrs = ReadResultStateType.Fail;
            }
            else if (state.Result == MonitorReadResult.Timeout)
            {
                rrs = ReadResultStateType.Timeout;
            }
            //扫描板工作状态
            result.Add(SystemMonitorType.OutDoorScanBDWorkState, new ScanBDWorkState { ReadResultState = rrs, WorkState = state.WorkStatus == Nova.LCT.GigabitSystem.Common.WorkStatusType.Normal ? DeviceWorkStateType.Work : DeviceWorkStateType.NotWork });
            // Whenever the board is Normal, temperature, voltage and humidity are added without an
            // IsFindMonitor check. Any other status leaves only the work-state entry.
            if (state.WorkStatus == Nova.LCT.GigabitSystem.Common.WorkStatusType.Normal)
            {
                //扫描板温度
                result.Add(SystemMonitorType.OutDoorScanBDTemperature, new ScanBDTemperature { ReadResultState = rrs, Value = new TemperatureValue { Value = state.ScanBDTemperature.Value, IsValid = state.ScanBDTemperature.IsValid } });
                //扫描板工作电压
                result.Add(SystemMonitorType.OutDoorScanBDWorkVoltage, new ScamBDWorkVoltage { ReadResultState = rrs, Value = new VoltageValue { Value = state.ScanBDVoltage.Value, IsValid = state.ScanBDVoltage.IsValid } });
                //扫描板湿度
                result.Add(SystemMonitorType.OutDoorScanBDHumidity, new ScanBDDumidity { ReadResultState = rrs, Value = new HumidityValue { Value = state.ScanBDHumidity.Value, IsValid = state.ScanBDHumidity.IsValid } });
                //比特误码直 新地线路误码值(CommuBitCnt)
                if (IsFindMonitor(SystemMonitorType.OutDoorScanBDBitErrorState))
                {
                    // The bit-error value is always marked valid. BitCount takes the error count
                    // and TotleCount takes the CommuBitCnt total. The raw error state is cast
                    // straight to the ScanBDErrorCode enum, so their numeric values must match.
                    result.Add(SystemMonitorType.OutDoorScanBDBitErrorState, new ScanBDBitErrorState { ReadResultState = rrs, Value = new BitCountValue { IsValid = true, BitCount = state.BitErrorValue, TotleCount = state.CommuBitCnt,ErrorCode = (BitCountValue.ScanBDErrorCode)state.ScanBDErrorState} });
                }
            }
            return result;
        }
    }
}
