/*
 * Turns one HUB monitor-card reading into a dictionary of typed monitor items keyed by
 * SystemMonitorType. Process delegates to the formatter, which maps the read result to a
 * ReadResultStateType and always records the work status. The other items are added only when the
 * card reports a connection and the base class's IsFindMonitor allows that type. Per-address extra
 * parameters from GetExParam scale the fan speeds and limit how many voltage channels are emitted.
 */
using System.Collections.Generic;
using Monitor.BLL.Common;
using Nova.LCT.GigabitSystem.Monitor;

namespace Monitor.BLL.BaseService.DataProcess
{
    /// <summary>
    /// HUB卡监控项处理
    /// </summary>
    internal class MonitorHUBProcess : MonitorProcess
    {
        /// <summary>
        /// 构造方法
        /// </summary>
        /// <param name="config">监控项数据类型配置对象</param>
        public MonitorHUBProcess(MonitorReadTypeConfig config) : base(config) { }

        /// <summary>
        /// Returns null for a null state; otherwise the dictionary always holds at least the
        /// work-status entry.
        /// </summary>
        public Dictionary<SystemMonitorType, MonitorItem> Process(ScanBDMonitorHUBState state)
        {
            return FormatMonitorHUBMonitor(state);
        }

        /// <summary>
        /// 格式化接收卡类型的监控数据对象
        /// </summary>
        private Dictionary<SystemMonitorType, MonitorItem> FormatMonitorHUBMonitor(ScanBDMonitorHUBState state)
        {
            Dictionary<SystemMonitorType, MonitorItem> result = new Dictionary<SystemMonitorType, MonitorItem>();
            if (state == null)
                return null;

            // Any result other than Fail or Timeout counts as Success.
            ReadResultStateType rrs = ReadResultStateType.Success;
            if (state.Result == MonitorReadResult.Fail)
            {
                rrs = ReadResultStateType.Fail;
            }
            else if (state.Result == MonitorReadResult.Timeout)
            {
                rrs = ReadResultStateType.Timeout;
            }
            //内置监控卡工作状态
            result.Add(SystemMonitorType.MonitorHUBWorkStatus, new MonitorHUBWorkStatus { ReadResultState = rrs, WorkState = state.IsConnectMonitorCardEx ? DeviceWorkStateType.Work : DeviceWorkStateType.NotWork});
            // With no connection, only the NotWork status item is returned, and the fan, smoke,
            // door, cable, voltage and temperature items are all skipped.
            if (state.IsConnectMonitorCardEx)
            {
                //监控卡HUB风扇转速
                if (IsFindMonitor(SystemMonitorType.MonitorHUBFanSpeed) && state.FanSpeedOfMonitorCardEx != null && state.FanSpeedOfMonitorCardEx.Count > 0)
                {
                    FanSpeedValues values = new FanSpeedValues();
                    var values_ = GetExParam(SystemMonitorType.MonitorHUBFanSpeed, state.Address.SenderIndex,
                        state.Address.PortIndex, state.Address.ConnectIndex);

                    // The first extra parameter divides each fan speed. A missing list or a zero
                    // keeps the divisor at 1, which avoids division by zero. Example: a raw value
                    // of 3000 with parameter 2 gives 1500. The cast happens before the integer
                    // division, so 3001 also gives 1500.
                    int magnification = 1;
                    if (values_ != null && values_.Count > 0)
                    {
                        magnification = values_[0];
                        if (magnification == 0)
                            magnification = 1;
                    }

                    foreach (var item in state.FanSpeedOfMonitorCardEx)
                    {
                        // Invalid readings are stored as 0, so the list keeps one entry per fan.
                        values.FanSpeeds.Add(item.IsValid ? (int)item.Value / magnification : 0);
                    }
                    result.Add(SystemMonitorType.MonitorHUBFanSpeed, new FanSpeedStatus { FanSpeed = values });
                }
                //烟雾报警
                if (IsFindMonitor(SystemMonitorType.MonitorHUBSmoke))
                {
                    result.Add(SystemMonitorType.MonitorHUBSmoke, new SmokeState { ReadResultState = rrs, IsAlarm = state.SmokeWarn.IsSmokeAlarm });
                }
                //门开关状态(箱体清单里面需要提供完整连接电缆正常状态)
                if (IsFindMonitor(SystemMonitorType.MonitorHUBDoor))
                {
                    result.Add(SystemMonitorType.MonitorHUBDoor, new DoorStatus { ReadResultState = rrs, IsOpen = state.IsDoorOpen });
                }
                //监控扩展卡电缆状态
                if (IsFindMonitor(SystemMonitorType.MonitorHUBFlatCable))
                {
                    // Only the read state is set here; no cable data from the reading is copied.
                    result.Add(SystemMonitorType.MonitorHUBFlatCable, new MonitorExCardFlatCableState { ReadResultState = rrs });
                }
                //监控卡工作电压
                if (IsFindMonitor(SystemMonitorType.MonitorHUBWorkVoltage))
                {
                    // Uses only the first voltage channel. If there are no channels, the value is
                    // marked invalid with 0.
                    result.Add(SystemMonitorType.MonitorHUBWorkVoltage, new MonitorExCardWorkVoltage { ReadResultState = rrs, Value = new VoltageValue {
                        IsValid = state.VoltageOfMonitorCardEx != null && state.VoltageOfMonitorCardEx.Count > 0 ? state.VoltageOfMonitorCardEx[0].IsValid : false,
                        Value = state.VoltageOfMonitorCardEx != null && state.VoltageOfMonitorCardEx.Count > 0 ? state.VoltageOfMonitorCardEx[0].Value : 0,
                    } });
                }
                //监控扩展卡温度
                if (IsFindMonitor(SystemMonitorType.MonitorHUBTemperature))
                {
                    result.Add(SystemMonitorType.MonitorHUBTemperature, new MonitorExCardTemperature { ReadResultState = rrs, Value = new TemperatureValue { IsValid = state.MonitorHUBTemperature.IsValid, Value = state.MonitorHUBTemperature.Value } });
                }
                //监控扩展卡4路电压
                if (IsFindMonitor(SystemMonitorType.MonitorHUBV))
                {
                    var param_ = GetExParam(SystemMonitorType.MonitorHUBV, state.Address.SenderIndex,
                        state.Address.PortIndex, state.Address.ConnectIndex);

                    MonitorVoltages voltages = new MonitorVoltages();
                    if (state.VoltageOfMonitorCardEx != null && state.VoltageOfMonitorCardEx.Count > 0)
                    {
                        // The first extra parameter is the number of channels to report. Without
                        // it, en stays 0 and the voltage list stays empty. Example: en 4 with 2
                        // readings yields 2 entries, because the loop's second condition also
                        // bounds it.
                        int en = 0;
                        if (param_ != null && param_.Count > 0)
                        {
                            en = param_[0];
                        }
                        for (int i = 0; i < en && i < state.VoltageOfMonitorCardEx.Count; i++)
                        {
                            voltages.VoltageValues.Add(new VoltageValue
                            {
                                IsValid = state.VoltageOfMonitorCardEx[i].IsValid,
                                Value = state.VoltageOfMonitorCardEx[i].Value
                            });
                        }
                    }
                    // The item is added even when the list is empty, so consumers still see this
                    // type, just with no values.
                    result.Add(SystemMonitorType.MonitorHUBV, new MonitorExCardMonitorVoltage
                    {
                        ReadResultState = rrs,
                        Values = voltages
                    });
                }
            }
            return result;
        }
    }
}
