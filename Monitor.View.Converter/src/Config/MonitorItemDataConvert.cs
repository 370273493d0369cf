/*
 * Maps a screen's read-type configuration onto the hardware page model and writes it back. Reading
 * looks up each monitor type's ParameterConfig and turns its enable flag, general count and
 * per-receive-card list into page fields. Saving loads the stored config, overwrites only the
 * monitor types the page manages through Set, and hands the config to the read-type service.
 * GetSeniorInfo joins the screen topology with the stored per-card values to build the per-box
 * editing grid.
 */
using Monitor.BLL.Common;
using Monitor.BLL.Service.ConfigCenter;
using Monitor.BLL.Service.MonitorDB;
using Monitor.View.Core;
using Monitor.View.Models.Configure;
using System.Collections.Generic;
using System.Linq;
using static Monitor.BLL.Common.MonitorReadTypeConfig;

namespace Monitor.View.Converter.Config
{
    /// <summary>
    /// 屏的读取类型配置与硬件配置页面数据的转换：每个勾选项是一种监控项的读取使能；
    /// 风扇、箱体电源、备份电源的数量所有箱体相同时为通用配置，按箱体配置时为高级配置（每张接收卡一个数量），
    /// 监控卡的高级配置为每张接收卡是否接了监控卡（1 接，0 未接）
    /// </summary>
    public class MonitorItemDataConvert
    {
        private IMonitorReadTypeConfigGet readTypeConfigGet = ViewContext.IocContext.GetService<IMonitorReadTypeConfigGet>();
        private IMonitorDBManagerService monitorDBManagerService = ViewContext.IocContext.GetService<IMonitorDBManagerService>();

        public MonitorItemConfigModel GetMonitorItemConfig(ScreenAddress address)
        {
            MonitorReadTypeConfig config = readTypeConfigGet.GetMonitorReadTypeConfig(address);
            // Find and IsRead tolerate a null config or table, so a screen with nothing stored
            // gives all flags false and all counts 0. Fans, box power and backup power are looked
            // up once because each feeds four fields. The monitor card has no count, only its
            // per-card list, and winding is shown as on when either flat-cable type is read.
            var fans = Find(config, SystemMonitorType.FanSpeed);
            var power = Find(config, SystemMonitorType.MonitorExCardMonitorVoltage);
            var powerBackup = Find(config, SystemMonitorType.ScanBDBackPower);
            return new MonitorItemConfigModel
            {
                HasMonitorCard = IsRead(config, SystemMonitorType.MonitorExCardWorkStatus),
                HasMonitorHub = IsRead(config, SystemMonitorType.MonitorHubWorkStatus),
                HasSamrtModule = IsRead(config, SystemMonitorType.SmartModelWorkState),
                HasBoxHumidity = IsRead(config, SystemMonitorType.MonitorExCardHumidity),
                HasSmoke = IsRead(config, SystemMonitorType.Smoke),
                HasBoxDoor = IsRead(config, SystemMonitorType.DoorStatus),
                HasFans = fans?.ReadEnable == true,
                FansCount = fans?.GeneralExtendedValue ?? 0,
                HasSepMonitorFans = fans?.ParameterModel == ParameterConfigMode.AdvanceExtendedMode,
                SepFansConfig = fans?.AdvanceExtendedConfigs,
                HasBoxPower = power?.ReadEnable == true,
                BoxPowerCount = power?.GeneralExtendedValue ?? 0,
                HasSepMonitorPower = power?.ParameterModel == ParameterConfigMode.AdvanceExtendedMode,
                SepPowerConfig = power?.AdvanceExtendedConfigs,
                HasMultipPower = powerBackup?.ReadEnable == true,
                PowerBackupCount = powerBackup?.GeneralExtendedValue ?? 0,
                HasSepMonitorPowerBackup = powerBackup?.ParameterModel == ParameterConfigMode.AdvanceExtendedMode,
                SepPowerBackupConfig = powerBackup?.AdvanceExtendedConfigs,
                SepMCConfig = Find(config, SystemMonitorType.MonitorExCardWorkStatus)?.AdvanceExtendedConfigs,
                HasWinding = IsRead(config, SystemMonitorType.MonitorExCardFlatCableStatus) || IsRead(config, SystemMonitorType.SmartModelFlatCableStatus),
                HasModuleVoltage = IsRead(config, SystemMonitorType.SmartModelVoltage),
                HasModuleTempurature = IsRead(config, SystemMonitorType.SmartModelTemperature)
            };
        }

        public bool SetMonitorItemConfig(MonitorItemConfigModel model, ScreenAddress address)
        {
            // A single screen is always the current one, so the page's per-box lists are written
            // as they are.
            return readTypeConfigGet.SaveMonitorReadTypeConfig(Apply(model, address, true));
        }

        /// <summary>
        /// 保存到多个屏；按箱体的数量属于各屏自己的接收卡：当前屏用页面的，其他屏保留自己的
        /// </summary>
        public bool SetMonitorItemConfig(MonitorItemConfigModel model, List<ScreenAddress> addresses, ScreenAddress current)
        {
            // Each address reloads and rewrites its own config. Only the one equal to current
            // takes the page's per-box lists, while the others keep their stored lists and take
            // the flags and general counts from the page. The addresses list must not be null.
            return readTypeConfigGet.SaveMonitorReadTypeConfigs(addresses.Select(a => Apply(model, a, a == current)).ToList());
        }

        /// <summary>
        /// 按箱体配置的数量：屏的每张接收卡一项，已配置的取其数量，否则取通用数量（至少1）
        /// </summary>
        public List<RectangleItemModel> GetSeniorInfo(ScreenAddress address, SystemMonitorType type)
        {
            // When the screen info is missing there are no topologies and the result is an empty
            // list.
            List<SystemScreenTopology> topologys = monitorDBManagerService.GetSystemScreenInfo(address)?.Topologys ?? new List<SystemScreenTopology>();
            ParameterConfig parameter = Find(readTypeConfigGet.GetMonitorReadTypeConfig(address), type);
            // Boxes without their own entry show the stored general count: a stored 4 shows 4.
            // With no parameter, or a count of 0 or less, they show 1.
            int general = parameter != null && parameter.GeneralExtendedValue > 0 ? parameter.GeneralExtendedValue : 1;
            return topologys.Select(t =>
            {
                // The lookup matches only when stored entries were keyed with this same id built
                // from sender, port and connect index.
                string id = ParameterAdvanceExtended.CreateReceiveCardID(t.SenderIndex, t.PortIndex, t.ConnectIndex);
                // Only the first of the stored values is used as the count; a missing or empty
                // list falls back to the general count.
                List<int> values = parameter?.AdvanceExtendedConfigs?.FirstOrDefault(a => a.ReceiveCardId == id)?.ParameterValues;
                return new RectangleItemModel
                {
                    ComName = t.Com,
                    SenderIndex = t.SenderIndex,
                    PortIndex = t.PortIndex,
                    ConnectIndex = t.ConnectIndex,
                    X = t.X,
                    Y = t.Y,
                    Width = t.Width,
                    Height = t.Height,
                    RecWidth = t.Width,
                    RecHeight = t.Height,
                    MointorCount = values != null && values.Count > 0 ? values[0] : general
                };
            }).ToList();
        }

        /// <summary>
        /// 把页面数据写入屏的读取类型配置，页面不管的监控项保持原样
        /// </summary>
        private MonitorReadTypeConfig Apply(MonitorItemConfigModel model, ScreenAddress address, bool isCurrent)
        {
            // Starting from the stored config leaves every monitor type that the page does not set
            // unchanged.
            MonitorReadTypeConfig config = readTypeConfigGet.GetMonitorReadTypeConfig(address);
            if (config.ConfigTable == null)
            {
                config.ConfigTable = new List<ParameterConfig>();
            }
            // The monitor card passes no count, so its mode depends only on whether the page
            // supplied a per-card list: Advance with one, None without.
            Set(config, SystemMonitorType.MonitorExCardWorkStatus, model.HasMonitorCard, 0, model.SepMCConfig == null ? null : Sep(config, SystemMonitorType.MonitorExCardWorkStatus, model.SepMCConfig, isCurrent));
            Set(config, SystemMonitorType.MonitorHubWorkStatus, model.HasMonitorHub);
            Set(config, SystemMonitorType.SmartModelWorkState, model.HasSamrtModule);
            // Work time has no switch of its own and is enabled together with the smart module's
            // work state.
            Set(config, SystemMonitorType.SmartModelWorkTime, model.HasSamrtModule);
            Set(config, SystemMonitorType.MonitorExCardHumidity, model.HasBoxHumidity);
            Set(config, SystemMonitorType.Smoke, model.HasSmoke);
            Set(config, SystemMonitorType.DoorStatus, model.HasBoxDoor);
            // The per-box list is passed only when the per-box flag is set; otherwise null lets
            // Set choose general or none mode from the count. Sep is evaluated as an argument
            // before Set runs, so it still reads the stored list.
            Set(config, SystemMonitorType.FanSpeed, model.HasFans, model.FansCount, model.HasSepMonitorFans ? Sep(config, SystemMonitorType.FanSpeed, model.SepFansConfig, isCurrent) : null);
            Set(config, SystemMonitorType.MonitorExCardMonitorVoltage, model.HasBoxPower, model.BoxPowerCount, model.HasSepMonitorPower ? Sep(config, SystemMonitorType.MonitorExCardMonitorVoltage, model.SepPowerConfig, isCurrent) : null);
            Set(config, SystemMonitorType.ScanBDBackPower, model.HasMultipPower, model.PowerBackupCount, model.HasSepMonitorPowerBackup ? Sep(config, SystemMonitorType.ScanBDBackPower, model.SepPowerBackupConfig, isCurrent) : null);
            // 排线由监控卡或智能模组读取
            Set(config, SystemMonitorType.MonitorExCardFlatCableStatus, model.HasWinding && model.HasMonitorCard);
            // With winding and only a monitor card ticked, the card's cable status is read and
            // this one is disabled; unticking winding disables both.
            Set(config, SystemMonitorType.SmartModelFlatCableStatus, model.HasWinding && model.HasSamrtModule);
            Set(config, SystemMonitorType.SmartModelVoltage, model.HasModuleVoltage);
            Set(config, SystemMonitorType.SmartModelTemperature, model.HasModuleTempurature);
            return config;
        }

        /// <summary>
        /// 设置一项的读取使能；给了按箱体的配置时为高级配置，给了数量时为通用配置
        /// </summary>
        private static void Set(MonitorReadTypeConfig config, SystemMonitorType type, bool enable, int count = 0, List<ParameterAdvanceExtended> sepConfig = null)
        {
            ParameterConfig parameter = Find(config, type);
            if (parameter == null)
            {
                parameter = new ParameterConfig { ReadType = type, AdvanceExtendedConfigs = new List<ParameterAdvanceExtended>() };
                config.ConfigTable.Add(parameter);
            }
            parameter.ReadEnable = enable;
            // The count is always overwritten, so a switch-only item (count 0) clears any count
            // stored before.
            parameter.GeneralExtendedValue = count;
            // Examples: count 3 with no per-box list gives General mode, count 3 with a list gives
            // Advance mode with 3 still stored, and count 0 with no list gives None mode.
            parameter.ParameterModel = sepConfig != null ? ParameterConfigMode.AdvanceExtendedMode
                : count > 0 ? ParameterConfigMode.GeneralExtendedMode : ParameterConfigMode.NoneExtendedMode;
            // A null list replaces the stored per-card entries with an empty list, so turning
            // per-box off discards earlier entries.
            parameter.AdvanceExtendedConfigs = sepConfig ?? new List<ParameterAdvanceExtended>();
        }

        private static List<ParameterAdvanceExtended> Sep(MonitorReadTypeConfig config, SystemMonitorType type, List<ParameterAdvanceExtended> edited, bool isCurrent)
        {
            // The current screen gets the page's list, or an empty one when it is null. Any other
            // screen keeps its own stored list, or an empty one when it has none.
            return isCurrent ? edited ?? new List<ParameterAdvanceExtended>() : Find(config, type)?.AdvanceExtendedConfigs ?? new List<ParameterAdvanceExtended>();
        }

        private static ParameterConfig Find(MonitorReadTypeConfig config, SystemMonitorType type)
        {
            return config?.ConfigTable?.FirstOrDefault(p => p.ReadType == type);
        }

        private static bool IsRead(MonitorReadTypeConfig config, SystemMonitorType type)
        {
            // A missing item counts as not read.
            return Find(config, type)?.ReadEnable == true;
        }
    }
}
