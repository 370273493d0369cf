/*
 * Turns one monitor-card read result (a ScanBDMonitorExCardState) into a dictionary of display
 * items keyed by SystemMonitorType. Process is the only entry point. It always yields a
 * MonitorCardEx work-status item and, when the card is connected and enabled, one item for each
 * monitor type that IsFindMonitor accepts. Per-port counts for the card, fans and voltages come
 * from GetExParam, inherited from MonitorProcess. Flat-cable status also needs fixed
 * screen-definition info, which is fetched through the IScreenFixInfoGet resolved in the
 * constructor. Each item carries the same ReadResultStateType derived from the read result.
 */
using Monitor.BLL.Common;
using Monitor.Ioc;
using Nova.LCT.GigabitSystem.Monitor;
using System.Collections.Generic;

namespace Monitor.BLL.BaseService.DataProcess
{
    /// <summary>
    /// 监控卡扩展
    /// </summary>
    class MonitorExCardProcess : MonitorProcess
    {
        /// <summary>
        /// 屏固定信息
        /// </summary>
        private IScreenFixInfoGet _fixGet;

        public MonitorExCardProcess(MonitorReadTypeConfig config)
            : base(config)
        {
            // Resolved once per instance from the Ioc container. It is used only in the flat-cable
            // branch, to look up the screen definition for _config.Address.
            _fixGet = Monitor.Ioc.Ioc.Get<IScreenFixInfoGet>();
        }

        /// <summary>
        /// Returns null when state is null; otherwise returns a new dictionary built by
        /// FormatMonitorExCardMonitor.
        /// </summary>
        public Dictionary<SystemMonitorType, Common.MonitorItem> Process(ScanBDMonitorExCardState state)
        {
            return FormatMonitorExCardMonitor(state);
        }

        private Dictionary<SystemMonitorType, MonitorItem> FormatMonitorExCardMonitor(ScanBDMonitorExCardState state)
        {
            Dictionary<SystemMonitorType, MonitorItem> baseItemData = new Dictionary<SystemMonitorType, MonitorItem>();

            if (state != null)
            {
                // CommuniteFail and NotSupport get their own values. Any other MonitorReadResult
                // counts as Success, and this value is copied into every item built below.
                ReadResultStateType result = ReadResultStateType.Success;
                if (state.Result == MonitorReadResult.CommuniteFail)
                {
                    result = ReadResultStateType.CommunitionFail;
                }
                else if (state.Result == MonitorReadResult.NotSupport)
                {
                    result = ReadResultStateType.NotSupport;
                }

                // The first value from GetExParam for MonitorCardEx decides whether the card is
                // enabled at this sender/port/connect address. A null or empty list leaves isTrue
                // as true.
                var tsy = GetExParam(SystemMonitorType.MonitorCardEx, state.Address.SenderIndex, state.Address.PortIndex, state.Address.ConnectIndex);
                bool isTrue = true;
                if (tsy != null && tsy.Count > 0)
                {
                    // Example: tsy = [0] gives isTrue false, so the work state is Unknown and no
                    // detail items follow. tsy = [1] gives OK or NoFind, depending on
                    // IsConnectMonitorCardEx.
                    isTrue = tsy[0] < 1 ? false : true;
                }

                // This status item is added for every non-null state, even when communication
                // failed, so callers can always find the MonitorCardEx key.
                baseItemData.Add(SystemMonitorType.MonitorCardEx, new MonitorExCardWorkStatus() 
                {
                    WorkState = !isTrue ? DeviceWorkStateType.Unknown : (state.IsConnectMonitorCardEx ? DeviceWorkStateType.OK : DeviceWorkStateType.NoFind),
                    ReadResultState = result
                });

                // Every detail item below needs the card to be both physically connected and
                // enabled. Otherwise the dictionary holds only the status item.
                if (state.IsConnectMonitorCardEx && isTrue)
                {
                    if (IsFindMonitor(SystemMonitorType.FanSpeed) && state.FanSpeedOfMonitorCardEx != null && state.FanSpeedOfMonitorCardEx.Count > 0)
                    {
                        var fanSpeedValues = new FanSpeedValues();
                        // The first GetExParam value for FanSpeed caps how many fan readings are
                        // kept.
                        var fsy = GetExParam(SystemMonitorType.FanSpeed, state.Address.SenderIndex, state.Address.PortIndex, state.Address.ConnectIndex);
                        int fc = 0;
                        if (fsy != null && fsy.Count > 0)
                        {
                            fc = fsy[0];
                            // A configured count of 0 is treated as 1. Example: fsy = [0] with 4
                            // readings keeps 1 speed, and fsy = [3] keeps 3. If fsy is null or
                            // empty, fc stays 0 and an empty FanSpeeds list is still added.
                            if (fc == 0) { fc = 1; }
                        }
                        for (int i = 0; i < fc && i < state.FanSpeedOfMonitorCardEx.Count; i++)
                        {
                            // Invalid readings are stored as 0, so list positions still match fan
                            // indices.
                            fanSpeedValues.FanSpeeds.Add(state.FanSpeedOfMonitorCardEx[i].IsValid ? (int)state.FanSpeedOfMonitorCardEx[i].Value : 0);
                        }
                        baseItemData.Add(SystemMonitorType.FanSpeed, new FanSpeedStatus() { FanSpeed = fanSpeedValues });
                    }

                    if (IsFindMonitor(SystemMonitorType.Smoke))
                    {
                        baseItemData.Add(SystemMonitorType.Smoke, new SmokeState() 
                        {
                            ReadResultState = result,
                            IsAlarm = state.SmokeWarn.IsSmokeAlarm 
                        });
                    }

                    if (IsFindMonitor(SystemMonitorType.OpenDoor))
                    {
                        baseItemData.Add(SystemMonitorType.OpenDoor, new DoorStatus() 
                        {
                            ReadResultState = result,
                            IsOpen=state.IsDoorOpen
                        });
                    }

                    //返回排线状态
                    if (IsFindMonitor(SystemMonitorType.FlatCable))
                    {
                        // A FlatCable item is added only when both the screen definition and the
                        // status environment derived from it are non-null; otherwise the key is
                        // absent.
                        var define = _fixGet.GetScreenDefineFixInfo(_config.Address);
                        if (define != null)
                        {
                            MonitorExCardFlatCableStatusEnvironment environment = EnvironmentHelper.GetStatusEnvironment(state, define);
                            if (environment != null)
                            {
                                // The raw ModuleStatusBytes are decoded against the environment
                                // into per-socket row-line status.
                                List<SoketRowLineInfo> res = MonitorExCardFlatCableStatusHelper.GetSoketRowLineInfo(state.ModuleStatusBytes, environment);
                                baseItemData.Add(SystemMonitorType.FlatCable, new MonitorExCardFlatCableState()
                                {
                                    ReadResultState = result,
                                    SoketRowLineStatusList = res
                                });
                            }
                        }
                    }

                    if (IsFindMonitor(SystemMonitorType.Voltage))
                    {
                        baseItemData.Add(SystemMonitorType.Voltage, new MonitorExCardWorkVoltage()
                        {
                            ReadResultState = result,
                            Value = new VoltageValue()
                            {
                                IsValid = state.Voltage.IsValid,
                                Value = state.Voltage.Value
                            }
                        });
                    }

                    if (IsFindMonitor(SystemMonitorType.MonitorVoltage))
                    {
                        var vc = GetExParam(SystemMonitorType.MonitorVoltage, state.Address.SenderIndex, state.Address.PortIndex, state.Address.ConnectIndex);
                        MonitorVoltages vvps = new MonitorVoltages();
                        if (state.VoltageOfMonitorCardEx != null && state.VoltageOfMonitorCardEx.Count > 0)
                        {
                            int realCount = 0;
                            if (vc != null && vc.Count > 0)
                            {
                                // Unlike the fan count, a configured 0 is not raised to 1 here.
                                // Example: vc = [2] with 4 readings keeps 2 values, while vc = [0]
                                // or a missing list keeps none. The MonitorVoltage item is still
                                // added, with an empty list.
                                realCount = vc[0];
                            }
                            for (int i = 0; i < realCount && i < state.VoltageOfMonitorCardEx.Count; i++)
                            {
                                vvps.VoltageValues.Add(new VoltageValue()
                                {
                                    IsValid = state.VoltageOfMonitorCardEx[i].IsValid,
                                    Value = state.VoltageOfMonitorCardEx[i].Value
                                });
                            }
                        }
                        baseItemData.Add(SystemMonitorType.MonitorVoltage, new MonitorExCardMonitorVoltage()
                        {
                            ReadResultState = result,
                            Values = vvps,
                        });
                    }

                    if (IsFindMonitor(SystemMonitorType.Temperature))
                    {
                        baseItemData.Add(SystemMonitorType.Temperature, new MonitorExCardTemperature()
                        {
                            ReadResultState = result,
                            Value = new TemperatureValue()
                            {
                                IsValid = state.TemperatureOfMonitorCard.IsValid,
                                Value = state.TemperatureOfMonitorCard.Value
                            }
                        });
                    }

                    if (IsFindMonitor(SystemMonitorType.Humidity))
                    {
                        baseItemData.Add(SystemMonitorType.Humidity, new MonitorExCardHumidity()
                        {
                            ReadResultState = result,
                            Value = new HumidityValue()
                            {
                                IsValid = state.HumidityOfMonitorCard.IsValid,
                                Value = state.HumidityOfMonitorCard.Value
                            }
                        });
                    }

                }

                // Every Add above uses a different SystemMonitorType key, so the Add calls never
                // collide.
                return baseItemData;
            }

            return null;
        }
    }
}
