/*
 * Turns a smart-module reading into per-type lists of monitor items, with one entry per module for
 * each enabled type. Process walks ModuleInfoList by index and pairs each module with the flash
 * topology entry at the same index to get its location. It then appends work status, voltage,
 * temperature, work time and row-line status items through AddSmartModelMonitorItem. The screen
 * fix info service is resolved from the IoC container at construction. It is queried once per
 * call, and only when row-line status is enabled, to supply the decode and scan settings.
 */
using System.Collections.Generic;
using Monitor.BLL.Common;
using Monitor.HWAccesser.Common;
using Nova.LCT.GigabitSystem.Common;
using Nova.LCT.GigabitSystem.Monitor;

namespace Monitor.BLL.BaseService.DataProcess
{
    /// <summary>
    /// 智能模组监控项处理
    /// </summary>
    internal class SmartModelProcess : MonitorProcess
    {
        /// <summary>
        /// 构造方法
        /// </summary>
        /// <param name="config">监控项数据类型配置对象</param>
        public SmartModelProcess(MonitorReadTypeConfig config) : base(config)
        {
            // Resolved once here and reused by every Process call; it is used only for row-line
            // status.
            _fixGet = Monitor.Ioc.Ioc.Get<IScreenFixInfoGet>();
        }

        private IScreenFixInfoGet _fixGet;

        /// <summary>
        /// 添加一个智能模块监控项到列表对象中
        /// </summary>
        /// <param name="result">包含智能模块监控项列表集合对象</param>
        /// <param name="monitorItem">监控项</param>
        private void AddSmartModelMonitorItem(Dictionary<SystemMonitorType, List<SmartModelMonitorItem>> result, SmartModelMonitorItem monitorItem)
        {
            // Groups items by their MonitorType, creating the list on first use, so each type maps
            // to one list kept in module order.
            if (result.ContainsKey(monitorItem.MonitorType))
            {
                result[monitorItem.MonitorType].Add(monitorItem);
            }
            else
            {
                result.Add(monitorItem.MonitorType, new List<SmartModelMonitorItem> { monitorItem });
            }
        }

        public Dictionary<SystemMonitorType, List<SmartModelMonitorItem>> Process(ScanBDSmartModelState state, ScanBDReadAddressInfo address)
        {
            Dictionary<SystemMonitorType, List<SmartModelMonitorItem>> result = new Dictionary<SystemMonitorType, List<SmartModelMonitorItem>>();
            // Unlike the HUB and scan-board processors, a null state or null module list yields an
            // empty dictionary, not null.
            if (state == null || state.ModuleInfoList == null)
                return result;
            ReadResultStateType rrs = ReadResultStateType.Success;
            if (state.Result == MonitorReadResult.Fail)
            {
                rrs = ReadResultStateType.Fail;
            }
            else if (state.Result == MonitorReadResult.Timeout)
            {
                rrs = ReadResultStateType.Timeout;
            }
            // Fetched once before the loop, and only when flat-cable status is enabled, because it
            // depends on the configured address rather than on any single module.
            ScreenFixInfo fixInfo = null;
            if (IsFindMonitor(SystemMonitorType.OutDoorSmartModuleORlFlatCableStatus))
            {
                fixInfo = _fixGet.GetScreenDefineFixInfo(_config.Address);
            }
            // The loop runs over every module index, so each per-type list grows in module order.
            for (int i = 0; i < state.ModuleInfoList.Count; i++)
            {
                OneModuleInfo module = state.ModuleInfoList[i];
                // Null entries are skipped but still advance i, which keeps module indices aligned
                // with the topology list.
                if (module == null)
                    continue;
                //定位信息
                SmartModelMonitorItem.SmartModelLocationInfo locationInfo = new SmartModelMonitorItem.SmartModelLocationInfo();
                if (state.FlashPTopology != null && state.FlashPTopology.FlashTopologyAndMeaasges != null && state.FlashPTopology.FlashTopologyAndMeaasges.Count > i)
                {
                    FlashTopologyAndMeaasge flashInfo = state.FlashPTopology.FlashTopologyAndMeaasges[i];
                    if (flashInfo != null)
                    {
                        locationInfo = new SmartModelMonitorItem.SmartModelLocationInfo
                        {
                            StartX = flashInfo.StartXOfThisFlash,
                            StartY = flashInfo.StartYOfThisFlash,
                            PixelCols = flashInfo.PixelColsOfThisFlash,
                            PixelRows = flashInfo.PixelRowsOfThisFlash,
                            SerialNumOfThisBus = flashInfo.SerialNumOfThisBus,
                            FlashSerialNumOnThisBus = flashInfo.FlashSerialNumOnThisBus,
                            ThisFlashExist = flashInfo.ThisFlashExist,
                            TotalFlashCascadedOnThisBus = flashInfo.TotalFlashCascadedOnThisBus,
                            GroupNumInModule = flashInfo.GroupNumInModule,
                        };
                    }
                }
                //模组工作状态
                if (IsFindMonitor(SystemMonitorType.OutDoorSmartModuleORWorkStatus))
                {
                    // Every item for this module carries the same read state and location, so
                    // items for one module can be matched across types by their location.
                    var item = new SmartModelWorkStatus { WorkState = module.IsConnectModule ? DeviceWorkStateType.Work : DeviceWorkStateType.NotWork, LocationInfo = locationInfo, ReadResultState = rrs, };
                    AddSmartModelMonitorItem(result, item);
                }
                //模组工作电压
                if (IsFindMonitor(SystemMonitorType.OutDoorSmartModuleORvoltage))
                {
                    var item = new SmartModelVoltage { Value = new VoltageValue { IsValid = module.PowerInfo.IsValid, Value = module.PowerInfo.Value }, LocationInfo = locationInfo, ReadResultState = rrs,  };
                    AddSmartModelMonitorItem(result, item);
                }
                //模组工作温度
                if (IsFindMonitor(SystemMonitorType.OutDoorSmartModuleORTemperature))
                {
                    var item = new SmartModelTemperature { Value = new TemperatureValue { IsValid = module.TemperInfo.IsValid, Value = module.TemperInfo.Value }, LocationInfo = locationInfo, ReadResultState = rrs,  };
                    AddSmartModelMonitorItem(result, item);
                }
                //模组工作时间
                if (IsFindMonitor(SystemMonitorType.OutDoorSmartModuleORWorkTime))
                {
                    // Work time is copied as reported, with no validity flag.
                    var item = new SmartModelWorkTime { WorkTime = module.WorkTime, LocationInfo = locationInfo,ReadResultState = rrs };
                    AddSmartModelMonitorItem(result, item);
                }
                //模组行状态
                if (IsFindMonitor(SystemMonitorType.OutDoorSmartModuleORlFlatCableStatus) && fixInfo != null && fixInfo.Property != null && fixInfo.Property.StandardLedModuleProp != null)
                {
                    var environment = new GetMuduleRowLineStatusEnvironment
                    {
                        DecodeType = fixInfo.Property.StandardLedModuleProp.DecType,
                        ScanMode = fixInfo.Property.StandardLedModuleProp.ScanType
                    };
                    // The module index i is passed along with the decode and scan settings; a null
                    // result adds no item.
                    MuduleRowLineStatus rowLineStatus = SmartModelFlatCableStatusHelper.GetMuduleRowLineStatus(module, i, environment);
                    if (rowLineStatus != null)
                    {
                        var item = new SmartModelFlatCableStatus { MuduleRowLineStatus = rowLineStatus, LocationInfo = locationInfo,ReadResultState = rrs };
                        AddSmartModelMonitorItem(result, item);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// 智能模组是否都是相同Flash,否っ应该在接口端统一处理，此处预留
        /// </summary>
        /// <returns>真：一样</returns>
        private bool IsSameFlashModel()
        {
            // Returns true when the work-status parameter is in Normal mode, or, in any other
            // mode, when its general extended value is 0; otherwise it returns false.
            var param_ = GetMonitorParam(SystemMonitorType.OutDoorSmartModuleORWorkStatus);
            if (param_.ParameterModel == MonitorReadTypeConfig.ParameterConfigMode.Normal)
            {
                return true;
            }
            if (param_.GeneralExtendedValue == 0)
            {
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// 获取一个模组的行状态的环境变量
    /// </summary>
    internal class GetMuduleRowLineStatusEnvironment
    {
        /// <summary>
        /// 解码类型
        /// </summary>
        public DecodeType DecodeType { get; set; }
        /// <summary>
        /// 扫描模式
        /// </summary>
        public ScanType ScanMode { get; set; }
    }
}
