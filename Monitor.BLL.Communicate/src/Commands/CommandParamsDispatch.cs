/*
 * Handles incoming commands and direct calls for screen monitoring. The constructor resolves its
 * services from the IoC container and subscribes to monitor-config changes, screen-list changes
 * and fault-total messages. Command handlers split CommandText on '|' or '~' and look up screens
 * by SN in the monitor database. The results become smart-brightness, request-cache, demo-mode or
 * config-saving calls. Replies go out through MonitorCommandSender, either as old-format Command
 * objects or as keyed JSON data. Fault totals that arrive by message are cached per screen SN and
 * merged into the monitor data sent to the LCT.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Monitor.BLL.Common;
using Monitor.BLL.BaseService;
using Monitor.BLL.BaseService.SmartBright;
using Monitor.BLL.Service.MonitorDB;
using Monitor.BLL.Service;
using Monitor.BLL.Service.Config;
using Monitor.BLL.Service.Smart;
using Monitor.BLL.Service.MonitorConfig;
using Monitor.Ioc;
using Monitor.Common;
using Monitor.BLL.Service.ScreenMonitor;
using Nova.Monitoring.Common;
using Monitor.HWAccesser.Common.SmartBright;
using Nova.LCT.GigabitSystem.HWConfigAccessor;
using Monitor.BLL.Communicate.Convert;
using Monitor.BLL.Service.Alarm;
using Monitor.BLL.Service.Notify;
using BrightnessHWExecType = Monitor.HWAccesser.Common.SmartBright.BrightnessHWExecType;

namespace Monitor.BLL.Communicate.Commands
{
    /// <summary>
    /// 命令参数分发【包含原始接口，和新的接口转发】
    /// </summary>
    public class CommandParamsDispatch : ICommandParamsDispatch
    {
        /// <summary>
        /// Parsed from the demo-switch command text. Demo is an alias with the same value as
        /// TestSystem, so it compares equal to TestSystem after parsing.
        /// </summary>
        enum SystemType
        {
            ///<summary>
            ///服务正常模式
            /// </summary>
            Synchronized=0,

            ///<summary>
            /// 模拟服务异步接收信息的模式
            /// </summary>
            Asynchronous=1,
            ///<summary>
            /// 压力测试系统的模式
            /// </summary>
            TestSystem=2,

            ///<summary>
            /// 上位机的演示模式（上位机发送的名称）
            /// </summary>
            Demo=TestSystem,

        }
        /// <summary>
        /// Source of the current read-type configs used in SendOldCommandMonitorDataToLCT; obtained
        /// by token in the constructor.
        /// </summary>
        private IMonitorConfigProvider _monitorConfigProvider;

        private ISmartBrightHWOperate _brightOperate;
        /// <summary>
        /// Resolves the brightness hardware service from the container on first access and reuses
        /// it afterwards, instead of resolving it in the constructor.
        /// </summary>
        private ISmartBrightHWOperate brightOperate
        {
            get
            {
                return _brightOperate = _brightOperate ?? Ioc.Ioc.Get<ISmartBrightHWOperate>();
            }
        }
        
        private IMonitorDBManagerService _monitorDBManagerService;
        
        /// <summary>
        ///系统  配置管理 服务
        /// </summary>
        private ISystemConfigService _iConfigService;

        private IScreenInfoRead _screenReader;

        private OtherHWService _otherHWService;

        ScreenMonitorReadEngine _screenMonitorReadEngine;

        /// <summary>
        /// Latest fault totals keyed by screen SN. Written only by
        /// ScreenMonitorFaultTotalInfoMessageAction and read as a snapshot by
        /// SendOldCommandMonitorDataToLCT.
        /// </summary>
        Dictionary<string, ScreenMonitorFaultTotalInfo> _errorTotalInfoDic = new Dictionary<string, ScreenMonitorFaultTotalInfo>();

        public CommandParamsDispatch()
        {
            _iConfigService = Ioc.Ioc.Get<SystemConfigService>();
            _screenMonitorReadEngine = Ioc.Ioc.Get<ScreenMonitorReadEngine>();
            // The provider registered under this token must implement IMonitorConfigProvider.
            // Otherwise the 'as' cast yields null and the event subscription on the next line
            // throws.
            _monitorConfigProvider = SystemConfigProviderService.Service.GetProvider("MonitorReadTypeConfigToken") as IMonitorConfigProvider;
            _monitorConfigProvider.OnScreenMonitorConfigChanged += _monitorConfigProvider_OnScreenMonitorConfigChanged;

            _monitorDBManagerService = Ioc.Ioc.Get<IMonitorDBManagerService>();
            // Removing before adding keeps at most one subscription of this instance's handler.
            _monitorDBManagerService.OnSystemScreenChange -= _monitorDBManagerService_OnSystemScreenChange;
            _monitorDBManagerService.OnSystemScreenChange += _monitorDBManagerService_OnSystemScreenChange;

            _screenReader = Ioc.Ioc.Get<IScreenInfoRead>();

            _otherHWService = Ioc.Ioc.Get<OtherHWService>();

            // Same unregister-then-register pattern for fault-total messages under the
            // "ScreenMonitorFaultTotalInfo" key.
            MessageNotifyService.Service.UnRegisterScreenMonitorFaultTotalInfoReceive("ScreenMonitorFaultTotalInfo", ScreenMonitorFaultTotalInfoMessageAction);
            MessageNotifyService.Service.RegisterScreenMonitorFaultTotalInfoReceive("ScreenMonitorFaultTotalInfo", ScreenMonitorFaultTotalInfoMessageAction);


        }

        internal void ResumeDataAcquisitionAction(Command obj)
        {

        }

        internal void StopDataAcquisitionAction(Command obj)
        {

        }

        internal void UpdateSystemAction(Command obj)
        {

        }
        
        internal void SetSpotInspectionConfigInfoAction(Command obj)
        {
        }

        internal void SystemDemoChangeAction(Command obj)
        {
            // The whole switch runs through the global dispatcher.
            Ioc.Ioc.Get<GlobalDispatcherInvoker>().Invoke(()=>{

                // Matching is by name or by number, so "TestSystem", "testsystem", "Demo" and "2" all
                // set demo mode; any other text (the controller's "Classic", say) clears it.
                SystemType type;
                if (Enum.TryParse(obj.CommandText, true, out type) && type == SystemType.TestSystem)
                {
                    ServerProxy.ServiceProxyManager.ProxtManager.GetProxy().SetDomeModel();
                }
                else
                {
                    ServerProxy.ServiceProxyManager.ProxtManager.GetProxy().ClearDomeModel();
                }
            });
            
        }

        internal void SaveFucntionCardRoadPowerInfoAction(Command obj)
        {
            
        }

        internal void GetColorTempTableAction(Command obj)
        {
        }
        /// <summary>
        /// 退出服务的命令
        /// </summary>
        /// <param name="obj"></param>
        internal void LCTExitAction(Command obj)
        {
   
        }

        /// <summary>
        ///异步主控端退出登录
        /// </summary>
        /// <param name="obj"></param>
        internal void AsyncDeviceLogOutAction(Command obj)
        {
            
        }

        /// <summary>
        ///异步主控端登录
        /// </summary>
        /// <param name="obj"></param>
        internal void AsyncDeviceLoginAction(Command obj)
        {
           
        }

        /// <summary>
        /// 停止智能亮度显示
        /// </summary>
        /// <param name="obj"></param>
        internal void StopSmartBrightnessAction(Command obj)
        {
            // CommandText carries the screen SN as its first '|' field; for example "SN01|..."
            // targets SN01. Null or blank text, or an SN not found by GetScreenAddress, ends the
            // call with no hardware write and no reply.
            if (obj == null || string.IsNullOrWhiteSpace(obj.CommandText))
            {
                return;
            }

            var array = obj.CommandText.Split('|');

            if (array == null || array.Length == 0)
            {
                return;
            }

            var address = GetScreenAddress(array[0]);
            if (address == null)
            {
                return;
            }

            // Disables smart brightness on the matched screen address; StartSmartBrightnessAction
            // is the same path with true.
            brightOperate.SetSmartBrightEnable(address, false);
        }

		/// <summary>
		/// 开启智能亮度显示
		/// </summary>
		/// <param name="obj"></param>
		internal void StartSmartBrightnessAction(Command obj)
        {
            // Same parsing and lookup as StopSmartBrightnessAction; only the enable flag differs.
            if (obj == null || string.IsNullOrWhiteSpace(obj.CommandText))
            {
                return;
            }

            var array = obj.CommandText.Split('|');

            if (array == null || array.Length == 0)
            {
                return;
            }

            var address = GetScreenAddress(array[0]);
            if (address == null)
            {
                return;
            }

            brightOperate.SetSmartBrightEnable(address, true);
        }

        /// <summary>
        ///继续启动屏幕状态监控
        /// </summary>
        /// <param name="obj"></param>
        internal void ResumeMonitorDataSendAction(Command obj)
        {
            // Counterpart of StopMonitorDataSendAction: turns off the proxy request caching that
            // the stop command turns on.
            ServerProxy.ServiceProxyManager.ProxtManager.GetProxy().SetCacheDisable();
        }

        /// <summary>
        /// 停止启动屏幕状态监控
        /// </summary>
        /// <param name="obj"></param>
        internal void StopMonitorDataSendAction(Command obj)
        {
            // 上位机使用硬件时(载入控制参数、升级)监控的请求留在队列里，不发给硬件
            ServerProxy.ServiceProxyManager.ProxtManager.GetProxy().SetCacheEnable();
        }

        /// <summary>
        ///强制刷新监控
        /// </summary>
        /// <returns></returns>
        public bool ManualRefreshMonitor()
        {
            // Asks the read engine for an immediate read; the engine's result is returned
            // unchanged.
            return _screenMonitorReadEngine.ManualRead();
        }

        /// <summary>
        ///强制刷新监控
        /// </summary>
        /// <returns></returns>
        public bool ManualRefreshMonitors(List<ScreenAddress> addresses)
        {
            // Same as ManualRefreshMonitor, limited to the given screen addresses.
            return _screenMonitorReadEngine.ManualRead(addresses);
        }

        /// <summary>
        /// 扫描坏点测试
        /// </summary>
        public bool ScanBDScreenTest(ScreenAddress address, string com, byte senderIndex, byte portIndex, ushort conindex)
        {
            // Passes straight through to OtherHWService and returns its result.
            return _otherHWService.ScanBDScreenTest(address, com, senderIndex, portIndex, conindex);
        }

        /// <summary>
        /// 取消扫描坏点测试
        /// </summary>
        public bool CancelScanBDScreenTest(ScreenAddress address, string com, byte senderIndex, byte portIndex, ushort conindex)
        {
            // Passes straight through to OtherHWService's cancel call and returns its result.
            return _otherHWService.CancelScreenBDScreen(address, com, senderIndex, portIndex, conindex);
        }



        /// <summary>
        /// On any screen-list change, pushes the full current screen list, not just the changed
        /// screen, as JSON under the "ScreenBaseInfoList" key.
        /// </summary>
        private void _monitorDBManagerService_OnSystemScreenChange(object sender, MonitorDBScreenChangeEventArgs e)
        {
            var screens = _monitorDBManagerService.GetSystemScreenInfos();
            var infos = GetLedBasicInfo(screens);
            MonitorCommandSender.Current.SendData("ScreenBaseInfoList", infos.ToJson());
        }

        /// <summary>
        /// A null input gives an empty list. Screens the helper maps to null are dropped, so the
        /// result can be shorter than the input.
        /// </summary>
        private List<LedBasicInfo> GetLedBasicInfo(List<SystemScreenInfo> systemScreenInfos)
        {
            List<LedBasicInfo> infos = new List<LedBasicInfo>();
            if (systemScreenInfos == null)
            {
                return infos;
            }
            LedBasicInfo info = null;
            foreach (var item in systemScreenInfos)
            {
                info = LedBasicInfoHelper.GetLedBasicInfo(item);
                if (info != null)
                {
                    infos.Add(info);
                }
            }

            return infos;
        }



        internal void HeartBitsWithLCTAction(Command obj)
        {
            
            // Answers every heartbeat with an LCTHeartBits command and empty text, whatever the
            // incoming command held.
            MonitorCommandSender.Current.SendOldCommand(new Command { Code = CommandCode.LCTHeartBits, Target = TargetType.LED, CommandText = "" });
        }

        internal void RefreshLedScreenConfigInfoAction(Command obj)
        {
            // Triggers a re-read of all screen configs; this handler sends no reply itself.
            _screenReader.ReadALLScreen();
        }

        internal void LCTGetScreenInfoAction(Command obj)
        {
            // Sends the same screen list as the screen-change handler, but as an old-format
            // LCTRefreshScreenMonitorInfo command.
            var systemScreenInfos = _monitorDBManagerService.GetSystemScreenInfos();
            var infos = GetLedBasicInfo(systemScreenInfos);

            MonitorCommandSender.Current.SendOldCommand(new Command { Code =CommandCode.LCTRefreshScreenMonitorInfo, CommandText = infos.ToJson(), Target = TargetType.LED });
        }

        internal void LCTGetMonitorDataAction(Command obj)
        {
            SendOldCommandMonitorDataToLCT();
        }


		/// <summary>
		/// Combines the current read-type configs with a copy of the cached fault totals into the
		/// LCT data format. Nothing is sent if the configs or the converted data are null.
		/// </summary>
		private void SendOldCommandMonitorDataToLCT()
		{
            var nowConfigs = _monitorConfigProvider.GetConfigs();     // 获取读取的类型

            if (nowConfigs == null)
            {
                return;
            }

            var data = LCTMainMonitorDataHelper.GetLCTMainMonitorData(nowConfigs, _errorTotalInfoDic.Values.ToList());  // 转化LCT的数据格式

            if (data == null)
            {
                return;
            }

            var command = new Command
                {
                    Code = CommandCode.GetScreenMonitorInfo,
                    Target = TargetType.LED,
                    CommandText = data.ToJson()
                };
            MonitorCommandSender.Current.SendOldCommand(command);  // 发送至LCT

        }

        private void _monitorConfigProvider_OnScreenMonitorConfigChanged(object sender, MonitorReadTypeConfigEventArgs e)
        {
        }


        /// <summary>
        /// Messages without fault info or an address are ignored. Otherwise the entry for that SN
        /// is inserted or replaced, so the latest message wins; for example, two messages for SN
        /// "A" leave only the second. A null SN makes the dictionary throw, and the empty catch
        /// swallows that, so the message is dropped.
        /// </summary>
        private void ScreenMonitorFaultTotalInfoMessageAction(ScreenMonitorFaultTotalInfoMessage message)
        {
            if (message == null || message.FaultTotalInfo == null || message.FaultTotalInfo.Address == null)
            {
                return;
            }

            try
            {
                if (_errorTotalInfoDic.ContainsKey(message.FaultTotalInfo.Address.SN))
                {
                    _errorTotalInfoDic[message.FaultTotalInfo.Address.SN] = message.FaultTotalInfo;
                }
                else
                {
                    _errorTotalInfoDic.Add(message.FaultTotalInfo.Address.SN, message.FaultTotalInfo);
                }
            }
            catch (Exception)
            {
            }
        }



        internal void ViewMonitoringUIAction(Command obj)
        {
            // CommandText must be non-null. With one '|' field it is the key; with exactly two
            // they are key and value. With three or more, the key stays empty and falls to the
            // default branch.
            var commands = obj.CommandText.Split(new char[] { '|' });
            string commandKey = string.Empty;
            string commandValue = string.Empty;
            if (commands.Length < 2)
            {
                commandKey = commands[0];
                commandValue = "";
            }
            else if (commands.Length == 2)
            {
                commandKey = commands[0];
                commandValue = commands[1];
            }

            switch (commandKey)
            {
                case "OpenMonitoring": //打开监控界面
                    break;
                case "OpenSmartBrightness": //智能亮度界面
                    break;
                case "OpenRegist": //注册系统界面
                    break;
                default:
                    break;
            }
            // The reply is always "true" and is sent whichever key was given.
            MonitorCommandSender.Current.SendOldCommand(new Command
            {
                Code = CommandCode.ViewMonitoringUI,
                Target = TargetType.LED,
                CommandText = "true"
            });
        }


        internal void SaveBrightnessConfigAction(Command obj)
        {
            // CommandText must split on '~' into exactly four fields: SN, adjust type, config XML
            // and a fourth field. Any other count returns without sending a save result.
            var array = obj.CommandText.Split(new char[] { '~' });
            if (array == null || array.Count() != 4)
            {
                return;
            }
            //屏幕的标志
            var sn = array[0];

            //配置xml数据
            var configXmlData = array[2];
            // If the XML does not deserialize or the type name does not parse, nothing is saved,
            // but the save result below is still sent.
            var configHW = configXmlData.ToObject<SmartLightConfigInfo>();
            
            BrightAdjustType brighttype;
            // Enum.TryParse without ignoreCase is case-sensitive and also accepts numeric strings.
            if (configHW != null && Enum.TryParse(array[1], out brighttype))
            {
                var config = GetSmartBrightConfig(configHW);
                if (config == null)
                {
                    // An unknown screen SN returns here, before the save result is sent.
                    return;
                }

				// Only AIBrightness selects AI execution; every other parsed adjust type maps to
				// step adjustment.
				if (brighttype == BrightAdjustType.AIBrightness)
				{
					config.BrightHWExecType = BrightnessHWExecType.AIBrightnessAdjust;
				}
				else
				{
					config.BrightHWExecType = BrightnessHWExecType.StepBrightnessAdjust;
				}
                _iConfigService.SaveSmartBrightConfig(config);
            }

            // The reply is "SN|True|Id", because bool formats as "True". The flag is constant, so
            // it does not report whether a save happened.
            MonitorCommandSender.Current.SendData("BrightConfigSaveResult", string.Format("{0}|{1}|{2}",sn,true,obj.Id));
        }

        /// <summary>
        /// Finds the screen whose SN exactly matches config.ScreenSN among the system screens and
        /// binds the display config to that screen's address. Returns null if the screen list is
        /// null or no screen matches.
        /// </summary>
        private SmartBrightConfig GetSmartBrightConfig(SmartLightConfigInfo config)
        {
            var displayConfig = SmartBrightConfigHelper.GetDisplaySmartBrightEasyConfigBase(config.DisplayHardcareConfig);
            var sn = config.ScreenSN;
            var systemScreenInfos = _monitorDBManagerService.GetSystemScreenInfos();
            if (systemScreenInfos == null)
            {
                return null;
            }
            var screen = systemScreenInfos.FirstOrDefault(w => string.Equals(w.Address.SN, sn));
            if (screen != null)
            {
                return SmartBrightConfigHelper.GetSmartBrightConfig(displayConfig, screen.Address);
            }
            return null;

        }


        internal void GetBrightnessConfigAction(Command obj)
        {
            List<SmartLightConfigInfo> configInfos = new List<SmartLightConfigInfo>();
            // Expects a non-null list from the config service. Each saved config is converted to
            // hardware form, then display form, then a SmartLightConfigInfo tied to its address.
            var configs = _iConfigService.GetSmartBrightConfigs();
            for (int i = 0; i < configs.Count; i++)
            {
                var config = configs[i];
                var configHW = SmartBrightConfigHelper.GetSmartBrightConfigHW(config);
                var display = SmartBrightConfigHelper.GetDisplaySmartBrightEasyConfigBase(configHW);
                var configinfo = SmartBrightConfigHelper.GetSmartLightConfigInfo(display, config.Address);

                configInfos.Add(configinfo);
            }

            // Sent as one JSON list, with Source marked "MonitorUIClient".
            MonitorCommandSender.Current.SendOldCommand(new Command
                {
                    Code =CommandCode.GetBrightnessConfig,
                    Source = "MonitorUIClient",
                    Target = TargetType.LED,
                    CommandText = configInfos.ToJson()
                });
        }


        /// <summary>
        /// Searches the monitor-data records, not GetSystemScreenInfos as GetSmartBrightConfig
        /// does, for the first exact, case-sensitive SN match. Returns null when there is no data
        /// or no match.
        /// </summary>
        private ScreenAddress GetScreenAddress(string sn)
        {
            var screenMonitorData = _monitorDBManagerService.GetALLScreenMonitorDatas();
            if (screenMonitorData != null)
            {
                var item = screenMonitorData.FirstOrDefault(w => string.Equals(w.Screen.SN, sn));
                if (item == null)
                {
                    return null;

                }
                return item.Screen;

            }

            return null;
        }

        #region  2015.2.1   新增接口
        /// <summary>
        /// 设置智能亮度配置信息
        /// </summary>
        public void IcareSetSamrtBrightCinfig(SmartBrightConfig newConfig)
        {
            // Saves directly through the config service, the same call SaveBrightnessConfigAction
            // ends in, but with no parsing and no reply.
            _iConfigService.SaveSmartBrightConfig(newConfig);
        }

        public void IcareSetAlarmConfig(AlarmConfig alarmConfig)
        {
            // Saves the alarm config directly; no reply is sent.
            _iConfigService.SaveAlarmConfig(alarmConfig);
        }

        /// <summary>
        /// 设置定时巡检配置信息
        /// </summary>
        /// <param name="obj"></param>
        public void IcareSetSpotCheakPeriod(object obj)
        {

        }

        #endregion
    }
}
