/*
 * Produces the data for the realtime topology view of one screen. GetTopologyRects gives the
 * receiving-card layout. GetReceiveCardList walks that layout, pairs each rectangle with its
 * monitoring snapshot or an empty one, and turns it through ConvertModel into display strings and
 * view alarm levels, including per-module data and spot-check bad-point counts. GetSendingCardList
 * builds the master sender entries with their self-port and backup-sender redundancy. Temperatures
 * follow the scale stored in the key-value table. AddReceiveCardModelInfo can then fill in module
 * positions for boards that have no module data yet.
 */
using Monitor.BLL.BaseService;
using Monitor.BLL.Common;
using Monitor.BLL.Service.MonitorDB;
using Monitor.HWAccesser.Common;
using Monitor.View.Core;
using Monitor.View.Models;
using Monitor.View.Utilities;
using Nova.LCT.GigabitSystem.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using static Monitor.BLL.Common.AlarmConfig;

namespace Monitor.View.Converter
{
    /// <summary>
    /// 实时拓扑图的数据：箱体位置、发送卡、接收卡及其箱体、模组的监控数据（显示文本与报警等级）、点检结果
    /// </summary>
    public class TopologyDataConvert
    {
        private IMonitorDBManagerService monitorDBManagerService = ViewContext.IocContext.GetService<IMonitorDBManagerService>();
        private IScreenFixInfoGet screenFixInfoGet = ViewContext.IocContext.GetService<IScreenFixInfoGet>();
        private KeyValueDBService keyValueDBService = new KeyValueDBService();

        #region 拓扑

        /// <summary>
        /// 屏中每张接收卡（箱体）的位置，没有该屏时为空表
        /// </summary>
        public List<TopologyRect> GetTopologyRects(ScreenAddress screen)
        {
            // A missing screen or topology gives an empty list, so callers can iterate over the
            // result directly.
            List<SystemScreenTopology> topologys = monitorDBManagerService.GetSystemScreenInfo(screen)?.Topologys;
            if (topologys == null)
            {
                return new List<TopologyRect>();
            }
            return topologys.Select(t => new TopologyRect
            {
                Com = t.Com,
                SenderIndex = t.SenderIndex,
                PortIndex = t.PortIndex,
                ConnectIndex = t.ConnectIndex,
                X = t.X,
                Y = t.Y,
                Width = t.Width,
                Height = t.Height
            }).ToList();
        }

        /// <summary>
        /// 屏的主发送卡（按序号）及其备份关系与报警等级；没有该屏时为null
        /// </summary>
        public List<TopologySdrCard> GetSendingCardList(ScreenAddress screen)
        {
            // Without sender info the result is null, unlike GetTopologyRects, which returns an
            // empty list.
            List<SystemSenderInfo> senders = monitorDBManagerService.GetSystemScreenSenderInfos(screen);
            if (senders == null)
            {
                return null;
            }
            // Missing monitor or redundancy data only leaves levels at no data and redundancy
            // flags false.
            List<ScreenSenderMonitor> monitors = monitorDBManagerService.GetScreenSenderMonitors(screen) ?? new List<ScreenSenderMonitor>();
            List<SystemRudeInfo> rudes = monitorDBManagerService.GetSystemRudeInfo(screen) ?? new List<SystemRudeInfo>();

            List<TopologySdrCard> cards = new List<TopologySdrCard>();
            // Slave senders are skipped and appear only as a master's backup. Ordering uses the
            // sender index alone, and LINQ ordering is stable, so senders on different COMs with
            // the same index keep their order from the sender list.
            foreach (SystemSenderInfo sender in senders.Where(s => s.Address.SlaveModel != MasterSlaveModel.Slave).OrderBy(s => s.Address.SenderIndex))
            {
                string com = sender.Address.Com;
                byte index = sender.Address.SenderIndex;
                // Null when this sender has no snapshot; SenderLevel then gives no data.
                ScreenSenderMonitor main = FindSender(monitors, com, index);
                TopologySdrCard card = new TopologySdrCard
                {
                    Com = com,
                    MainVoltageAlarmLevel = SenderLevel(main, SystemMonitorType.SenderVoltage),
                    MainDVIAlarmLevel = SenderLevel(main, SystemMonitorType.SenderDVIState),
                    MainNetAlarm = SenderLevel(main, SystemMonitorType.SenderPortLinkState),
                    SelfRedundantNetAlarmLevel = AlarmLevel.Default
                };

                // 该发送卡作为主卡的冗余关系：备份端口在自身上的为自身端口冗余，其余为备份发送卡
                var redus = rudes.Where(r => r.MasterCom == com && r.ReduList != null)
                    .SelectMany(r => r.ReduList.Where(i => i.MasterSenderIndex == index).Select(i => new { r.SlaveCom, Info = i })).ToList();
                // The redundancy pairs collected above are those where this sender is the master,
                // each tagged with its row's slave COM. A pair whose slave COM and index equal the
                // master's own is self-port redundancy. For example, master COM3 index 0 with
                // slave COM3 index 0 is self, while slave COM4 index 0 is a backup sender.
                var selfRedus = redus.Where(r => r.SlaveCom == com && r.Info.SlaveSenderIndex == index).ToList();
                // Removing the self pairs leaves only the pairs that point at another sender.
                var backups = redus.Except(selfRedus).ToList();
                card.IsSelfRude = selfRedus.Count > 0;
                if (card.IsSelfRude)
                {
                    // The self-redundancy state is read from the master's own tables.
                    card.SelfRedundantNetAlarmLevel = SenderLevel(main, SystemMonitorType.SenderPortReduState);
                }
                card.HasBackup = backups.Count > 0;
                if (card.HasBackup)
                {
                    // With several backup pairs, the COM and levels come from the first pair only,
                    // while SenderRudeInfos lists every pair.
                    card.BackUpCom = backups[0].SlaveCom;
                    ScreenSenderMonitor backup = FindSender(monitors, backups[0].SlaveCom, backups[0].Info.SlaveSenderIndex);
                    card.BackupVoltageAlarmLevel = SenderLevel(backup, SystemMonitorType.SenderVoltage);
                    card.BackupDVIAlarmLevel = SenderLevel(backup, SystemMonitorType.SenderDVIState);
                    card.BackupNetAlarmLevel = SenderLevel(backup, SystemMonitorType.SenderPortLinkState);
                    card.SenderRudeInfos = backups.Select(b => new SenderRudeInfo
                    {
                        MasterSenderIndex = b.Info.MasterSenderIndex,
                        MasterPortIndex = b.Info.MasterPortIndex,
                        SlaveSenderIndex = b.Info.SlaveSenderIndex,
                        SlavePortIndex = b.Info.SlavePortIndex
                    }).ToList();
                }
                cards.Add(card);
            }
            return cards;
        }

        private static ScreenSenderMonitor FindSender(List<ScreenSenderMonitor> monitors, string com, byte index)
        {
            // Matches on COM and sender index; the master or slave mode is not compared.
            return monitors.FirstOrDefault(m => m.Address != null && m.Address.Com == com && m.Address.SenderIndex == index);
        }

        private static AlarmLevel SenderLevel(ScreenSenderMonitor monitor, SystemMonitorType type)
        {
            MonitorItem item = null;
            // A null monitor or table leaves item null, which GetViewLevel turns into no data.
            monitor?.SenderMonitorTables?.TryGetValue(type, out item);
            return item.GetViewLevel();
        }

        #endregion

        #region 接收卡

        /// <summary>
        /// 屏中每张接收卡的监控数据；还没有监控数据的接收卡各项为未知
        /// </summary>
        public List<TopologyRcvCard> GetReceiveCardList(ScreenAddress screen)
        {
            // A missing snapshot list is treated as empty, so every board still gets a card.
            List<ScreenScanBDMonitor> monitors = monitorDBManagerService.GetScreenScanBDMonitors(screen) ?? new List<ScreenScanBDMonitor>();
            ScreenSpotCheakData spotCheak = monitorDBManagerService.GetScreenSpotCheakResultInfo(screen);
            // Read once for the whole list, not once per card.
            ScaleEnum scale = GetScale();
            return GetTopologyRects(screen).Select(rect =>
            {
                // A board without a snapshot gets an empty monitor that carries only its address,
                // built with byte and ushort casts of the rectangle's indices. ConvertModel
                // therefore still gives a card with every value unknown.
                ScreenScanBDMonitor monitor = monitors.FirstOrDefault(m => IsAt(m.Address, rect.Com, rect.SenderIndex, rect.PortIndex, rect.ConnectIndex))
                    ?? new ScreenScanBDMonitor { Address = new ScanBDReadAddressInfo { SrcRegionInfo = new ScanBDReadRegionAddress(rect.Com, (byte)rect.SenderIndex, (byte)rect.PortIndex, (ushort)rect.ConnectIndex) } };
                return ConvertModel(monitor, spotCheak, scale);
            }).ToList();
        }

        /// <summary>
        /// 智能模组屏：还没有模组监控数据的接收卡，按其模组拓扑填入模组位置
        /// </summary>
        public void AddReceiveCardModelInfo(ScreenAddress screen, List<TopologyRcvCard> rcvCards)
        {
            // Works only when the screen's fixed info marks it as connected to smart modules; a
            // null anywhere along that chain counts as not connected.
            if (rcvCards == null || screenFixInfoGet.GetScreenDefineFixInfo(screen)?.Property?.IsConnectSmartModule != true)
            {
                return;
            }
            // Boards that already have module data from monitoring are left unchanged.
            foreach (TopologyRcvCard card in rcvCards.Where(c => c.SmartModels == null || c.SmartModels.Count == 0))
            {
                ScanBDReadAddressInfo address = new ScanBDReadAddressInfo { SrcRegionInfo = new ScanBDReadRegionAddress(card.Com, (byte)card.SenderIndex, (byte)card.PortIndex, (ushort)card.ConnectIndex) };
                FlashTopology topology = screenFixInfoGet.GetScreenScanBDFixInfo(screen, address)?.Property?.FlashPTopology;
                if (topology?.FlashTopologyAndMeaasges == null)
                {
                    // A board without a flash topology keeps its empty or null module list.
                    continue;
                }
                // Only positions where a flash exists become modules. These carry position and
                // serial numbers only, with no readings or levels set.
                card.SmartModels = topology.FlashTopologyAndMeaasges.Where(f => f.ThisFlashExist).Select(f => new TopologySmartModel
                {
                    ModelFixInfo = new ModelFixInfo
                    {
                        X = f.StartXOfThisFlash,
                        Y = f.StartYOfThisFlash,
                        Cols = f.PixelColsOfThisFlash,
                        Rows = f.PixelRowsOfThisFlash,
                        SerialNumOfThisBus = f.SerialNumOfThisBus,
                        FlashSerialNumOnThisBus = f.FlashSerialNumOnThisBus
                    }
                }).ToList();
            }
        }

        /// <summary>
        /// 一张接收卡新到的监控数据
        /// </summary>
        public TopologyRcvCard ConvertModel(ScreenScanBDMonitor monitor, ScreenAddress screen)
        {
            // Reads the spot-check results and the temperature scale again on each call, unlike
            // the list path, which reads them once.
            return ConvertModel(monitor, monitorDBManagerService.GetScreenSpotCheakResultInfo(screen), GetScale());
        }

        private TopologyRcvCard ConvertModel(ScreenScanBDMonitor monitor, ScreenSpotCheakData spotCheak, ScaleEnum scale)
        {
            // Expects the address and its source region to be set; GetReceiveCardList supplies
            // them even for placeholder monitors.
            ScanBDReadRegionAddress src = monitor.Address.SrcRegionInfo;
            // A monitor without tables makes every item below unknown.
            Dictionary<SystemMonitorType, MonitorItem> tables = monitor.ScanBDMonitorTables ?? new Dictionary<SystemMonitorType, MonitorItem>();
            string unknown = DeviceWorkStateTypeExtend.GetResource("UnknownStr", "未知");
            TopologyRcvCard card = new TopologyRcvCard { Com = src.COM, SenderIndex = src.SenderIndex, PortIndex = src.PortIndex, ConnectIndex = src.ConnectIndex };

            #region 接收卡
            var work = Item<ScanBDWorkState>(tables, SystemMonitorType.ScanBDWorkStatus);
            // Text and level are derived separately: a missing item gives the unknown text and the
            // no-data level.
            card.RcvWorkStatus = work != null ? work.WorkState.ToDisplayString() : unknown;
            card.RcvWorkStatusAlarm = work.GetViewLevel();
            var temperature = Item<ScanBDTemperature>(tables, SystemMonitorType.ScanBDTemperature);
            // An invalid or missing reading makes TemperatureText return null, and the text falls
            // back to unknown.
            card.RcvTempurature = TemperatureText(temperature?.Value, scale) ?? unknown;
            card.RcvTempAlarm = temperature.GetViewLevel();
            var voltage = Item<ScamBDWorkVoltage>(tables, SystemMonitorType.ScanBDVoltage);
            // Shown with two decimals, for example 5.1 as 5.10V. An invalid reading shows unknown,
            // while the level still comes from the item.
            card.RcvVoltage = voltage?.Value != null && voltage.Value.IsValid ? string.Format("{0:F2}V", voltage.Value.Value) : unknown;
            card.RcvVoltageAlarm = voltage.GetViewLevel();
            var bitError = Item<ScanBDBitErrorState>(tables, SystemMonitorType.ScanBDErrorCode);
            // Shown as bit errors over the total, for example 3/1000.
            card.ErrorCode = bitError?.Value != null && bitError.Value.IsValid ? string.Format("{0}/{1}", bitError.Value.BitCount, bitError.Value.TotleCount) : unknown;
            card.ErrorCodeAlarm = bitError.GetViewLevel();
            #endregion

            #region 箱体
            var power = Item<MonitorExCardMonitorVoltage>(tables, SystemMonitorType.MonitorExCardMonitorVoltage);
            // Each supply becomes a text and level pair. An invalid reading shows unknown and is
            // forced to Error, while a valid one takes its own level or the item's level.
            card.BoxPower = power?.Values?.VoltageValues?.Select((v, i) => Tuple.Create(v.IsValid ? string.Format("{0:F2}V", v.Value) : unknown,
                v.IsValid ? PartLevel(power.Values.AlarmLevels, i, power) : AlarmLevel.Error)).ToList();
            card.BoxPowerAlarm = power.GetViewLevel();
            // Context joins the texts with spaces, for example "5.00V 4.98V"; no readings gives
            // unknown.
            card.BoxPowerContext = Context(card.BoxPower) ?? unknown;
            var backupPower = Item<ScanBDBackPowerState>(tables, SystemMonitorType.ScanBDBackPower);
            // A backup supply is Normal only when its state is OK; every other state shows as
            // Error.
            card.BoxBackupPower = backupPower?.PowerStates?.Select(s => Tuple.Create(s.ToDisplayString(), s == DeviceWorkStateType.OK ? AlarmLevel.Normal : AlarmLevel.Error)).ToList();
            card.BoxBackupPowerAlarm = backupPower.GetViewLevel();
            card.BoxBackupPowerContext = Context(card.BoxBackupPower) ?? unknown;
            var fans = Item<FanSpeedStatus>(tables, SystemMonitorType.FanSpeed);
            // Speeds are shown as stored with RPM appended and are not checked for validity.
            card.FansSpeed = fans?.FanSpeed?.FanSpeeds?.Select((s, i) => Tuple.Create(string.Format("{0}RPM", s), PartLevel(fans.FanSpeed.AlarmLevels, i, fans))).ToList();
            card.FansAlarm = fans.GetViewLevel();
            card.FansSpeedContext = Context(card.FansSpeed) ?? unknown;
            var smoke = Item<SmokeState>(tables, SystemMonitorType.Smoke);
            // The text follows IsAlarm, while the level comes from the item's alarm state.
            card.Smoke = smoke == null ? unknown : smoke.IsAlarm ? DeviceWorkStateTypeExtend.GetResource("AlarmStr", "告警") : DeviceWorkStateTypeExtend.GetResource("NormalStr", "正常");
            card.SmokeAlarm = smoke.GetViewLevel();
            var door = Item<DoorStatus>(tables, SystemMonitorType.DoorStatus);
            card.BoxDoor = door == null ? unknown : door.IsOpen ? DeviceWorkStateTypeExtend.GetResource("DoorOpenStr", "打开") : DeviceWorkStateTypeExtend.GetResource("DoorCloseStr", "关闭");
            card.BoxDoorAlarm = door.GetViewLevel();
            var humidity = Item<MonitorExCardHumidity>(tables, SystemMonitorType.MonitorExCardHumidity);
            card.BoxHumidity = humidity?.Value != null && humidity.Value.IsValid ? string.Format("{0:F1}%RH", humidity.Value.Value) : unknown;
            card.BoxHumidityAlarm = humidity.GetViewLevel();
            MonitorItem monitorCard = Item<MonitorExCardWorkStatus>(tables, SystemMonitorType.MonitorExCardWorkStatus);
            // The HUB monitor card is read only when the external monitor card item is absent;
            // both feed the same fields.
            DeviceWorkStateType? monitorState = (monitorCard as MonitorExCardWorkStatus)?.WorkState;
            if (monitorCard == null)
            {
                monitorCard = Item<MonitorHUBWorkStatus>(tables, SystemMonitorType.MonitorHubWorkStatus);
                monitorState = (monitorCard as MonitorHUBWorkStatus)?.WorkState;
            }
            card.MonitorWorkStatus = monitorState?.ToDisplayString() ?? unknown;
            card.MonitorAlarm = monitorCard.GetViewLevel();
            #endregion

            #region 模组
            var winding = Item<MonitorExCardFlatCableState>(tables, SystemMonitorType.MonitorExCardFlatCableStatus);
            card.ModWindingAlarm = winding.GetViewLevel();
            // The text follows the normalized level, so Warning, Error and Fatal all read as
            // abnormal.
            card.ModWinding = DeviceWorkStateTypeExtend.ConvertModWindingTostring(card.ModWindingAlarm);
            // The spot-check result for this board is matched by COM, sender, port and connect
            // index.
            ScanBDSpotCheakData boardSpot = spotCheak?.CheakResults?.FirstOrDefault(r => r?.Address != null && IsAt(r.Address, card.Com, card.SenderIndex, card.PortIndex, card.ConnectIndex));
            // If a spot-check ran but this board has no result, the count is null and the board
            // reads 0 and Normal. With no spot-check at all, it reads unknown and no data.
            SpotText(boardSpot?.CheakData?.ScanSpotCheakCount, spotCheak != null, unknown, out string lampBead, out AlarmLevel lampLevel);
            card.LampBead = lampBead;
            card.LamptStatusAlarm = lampLevel;
            card.SmartModels = ConvertSmartModels(monitor, boardSpot, spotCheak != null, scale, unknown);
            #endregion
            return card;
        }

        /// <summary>
        /// 按模组在总线上的位置汇集各智能模组监控项
        /// </summary>
        private List<TopologySmartModel> ConvertSmartModels(ScreenScanBDMonitor monitor, ScanBDSpotCheakData boardSpot, bool hasSpotCheak, ScaleEnum scale, string unknown)
        {
            // Returns null when there is no module data, which lets AddReceiveCardModelInfo fill
            // in positions later.
            if (monitor.SmartModelMonitorTables == null || monitor.SmartModelMonitorTables.Count == 0)
            {
                return null;
            }
            // Items of every type are flattened and grouped by bus serial and flash serial, so
            // each group is one physical module. Only the first item of each type in a group is
            // used.
            return monitor.SmartModelMonitorTables.Values.Where(v => v != null).SelectMany(v => v).Where(i => i.LocationInfo != null)
                .GroupBy(i => new { i.LocationInfo.SerialNumOfThisBus, i.LocationInfo.FlashSerialNumOnThisBus })
                .Select(g =>
                {
                    // Position and size come from the group's first item.
                    var location = g.First().LocationInfo;
                    var temperature = g.OfType<SmartModelTemperature>().FirstOrDefault();
                    var voltage = g.OfType<SmartModelVoltage>().FirstOrDefault();
                    var workTime = g.OfType<SmartModelWorkTime>().FirstOrDefault();
                    var winding = g.OfType<SmartModelFlatCableStatus>().FirstOrDefault();
                    // The module is matched on both serial numbers.
                    var modelSpot = boardSpot?.CheakData?.ModelSpotCheakErrors?.FirstOrDefault(m => m.SerialNumOfThisBus == location.SerialNumOfThisBus && m.FlashSerialNumOnThisBus == location.FlashSerialNumOnThisBus);
                    // 箱体点检过、该模组没有坏点记录时为0个坏点
                    SpotText(modelSpot?.ScanSpotCheakCount ?? (boardSpot != null ? new SpotCheakCount() : null), hasSpotCheak, unknown, out string spotText, out AlarmLevel spotLevel);
                    // Work time is shown in hours as stored. The winding text and level both come
                    // from the normalized level of the module's flat-cable item.
                    return new TopologySmartModel
                    {
                        ModelFixInfo = new ModelFixInfo
                        {
                            X = location.StartX,
                            Y = location.StartY,
                            Cols = location.PixelCols,
                            Rows = location.PixelRows,
                            SerialNumOfThisBus = location.SerialNumOfThisBus,
                            FlashSerialNumOnThisBus = location.FlashSerialNumOnThisBus
                        },
                        ModTemperature = TemperatureText(temperature?.Value, scale) ?? unknown,
                        ModTempAlarm = temperature.GetViewLevel(),
                        ModVoltage = voltage?.Value != null && voltage.Value.IsValid ? string.Format("{0:F2}V", voltage.Value.Value) : unknown,
                        ModVoltageAlarm = voltage.GetViewLevel(),
                        ModWorkTime = workTime != null ? string.Format("{0}h", workTime.WorkTime) : unknown,
                        ModWindingAlarm = winding.GetViewLevel(),
                        ModWinding = DeviceWorkStateTypeExtend.ConvertModWindingTostring(winding.GetViewLevel()),
                        ModSpotCheckDescription = spotText,
                        ModSpotCheckAlarm = spotLevel
                    };
                }).ToList();
        }

        #endregion

        #region 点检

        /// <summary>
        /// 一张接收卡的点检坏点（接收卡内坐标）及计数；没有点检结果时为null
        /// </summary>
        public ModelSpotCheakErrorData GetScanBDSpotCheak(ScreenAddress screen, int senderIndex, int portIndex, int connectIndex)
        {
            // FindSpotCheak matches by sender, port and connect index without COM, and takes the
            // first result.
            ScanBDSpotCheakData board = FindSpotCheak(screen, senderIndex, portIndex, connectIndex);
            if (board?.CheakData == null)
            {
                return null;
            }
            ModelSpotCheakErrorData data = new ModelSpotCheakErrorData
            {
                ScanSpotCheakCount = board.CheakData.ScanSpotCheakCount,
                ErrorPointLocationDIC = new Dictionary<System.Drawing.Point, SpotCheakColorType>()
            };
            // The board's overall count is copied first, then every module's points are added one
            // by one through AddErrorPoint.
            foreach (var model in board.CheakData.ModelSpotCheakErrors ?? new List<ModelSpotCheakErrorData>())
            {
                foreach (var point in model.ErrorPointLocationDIC ?? new Dictionary<System.Drawing.Point, SpotCheakColorType>())
                {
                    data.AddErrorPoint(point.Key, point.Value);
                }
            }
            return data;
        }

        /// <summary>
        /// 接收卡上一个智能模组的点检坏点（模组内坐标）及计数；没有点检结果时为null
        /// </summary>
        public ModelSpotCheakErrorData GetScanBDSpotCheak(ScreenAddress screen, int senderIndex, int portIndex, int connectIndex, int flashSerialNumOnThisBus, int serialNumOfThisBus)
        {
            // The flash serial comes before the bus serial in the parameter list.
            return FindSpotCheak(screen, senderIndex, portIndex, connectIndex)?.CheakData?.ModelSpotCheakErrors?
                .FirstOrDefault(m => m.FlashSerialNumOnThisBus == flashSerialNumOnThisBus && m.SerialNumOfThisBus == serialNumOfThisBus);
        }

        private ScanBDSpotCheakData FindSpotCheak(ScreenAddress screen, int senderIndex, int portIndex, int connectIndex)
        {
            return monitorDBManagerService.GetScreenSpotCheakResultInfo(screen)?.CheakResults?
                .FirstOrDefault(r => r?.Address?.SrcRegionInfo != null && r.Address.SrcRegionInfo.SenderIndex == senderIndex
                    && r.Address.SrcRegionInfo.PortIndex == portIndex && r.Address.SrcRegionInfo.ConnectIndex == connectIndex);
        }

        /// <summary>
        /// 坏点数的显示文本与等级：有坏点为故障；没有点检结果为未知
        /// </summary>
        private static void SpotText(SpotCheakCount count, bool hasSpotCheak, string unknown, out string text, out AlarmLevel level)
        {
            if (count == null)
            {
                // With no count, the text is 0 and the level Normal if a spot-check exists, or
                // unknown and no data otherwise.
                text = hasSpotCheak ? "0" : unknown;
                level = hasSpotCheak ? AlarmLevel.Normal : AlarmLevel.Default;
                return;
            }
            text = count.TotalErrorPointCount.ToString();
            // Any bad point is Error: 1 gives Error and 0 gives Normal, with no warning band.
            level = count.TotalErrorPointCount > 0 ? AlarmLevel.Error : AlarmLevel.Normal;
        }

        #endregion

        #region 辅助

        private static bool IsAt(ScanBDReadAddressInfo address, string com, int senderIndex, int portIndex, int connectIndex)
        {
            ScanBDReadRegionAddress src = address?.SrcRegionInfo;
            // COM is compared with the string == operator, which is ordinal and case-sensitive.
            return src != null && src.COM == com && src.SenderIndex == senderIndex && src.PortIndex == portIndex && src.ConnectIndex == connectIndex;
        }

        private static T Item<T>(Dictionary<SystemMonitorType, MonitorItem> tables, SystemMonitorType type) where T : MonitorItem
        {
            MonitorItem item;
            // Returns null both for a missing key and for an item of a different type.
            return tables.TryGetValue(type, out item) ? item as T : null;
        }

        /// <summary>
        /// 多路值中一路的等级：有逐路等级时用它，否则用整项的等级
        /// </summary>
        private static AlarmLevel PartLevel(List<AlarmLevel> levels, int index, MonitorItem item)
        {
            // A per-channel level is used only when the list reaches that index. For example, 3
            // voltages with 2 levels give the third voltage the whole item's level.
            return levels != null && index < levels.Count ? levels[index].ToViewLevel() : item.GetViewLevel();
        }

        private static string Context(List<Tuple<string, AlarmLevel>> parts)
        {
            // Null rather than an empty string, so callers can substitute the unknown text.
            return parts == null || parts.Count == 0 ? null : string.Join(" ", parts.Select(p => p.Item1));
        }

        /// <summary>
        /// 温度按界面所选温标显示，读取无效时为null
        /// </summary>
        private static string TemperatureText(TemperatureValue value, ScaleEnum scale)
        {
            if (value == null || !value.IsValid)
            {
                return null;
            }
            // Fahrenheit goes through ToFahrenheit; both scales show one decimal, for example 25
            // as 25.0℃.
            return scale == ScaleEnum.Fahrenheit ? string.Format("{0:F1}℉", ((double)value.Value).ToFahrenheit()) : string.Format("{0:F1}℃", value.Value);
        }

        private ScaleEnum GetScale()
        {
            // An unsaved scale is default(ScaleEnum), the enum's zero value.
            return keyValueDBService.Get<ScaleEnum>(TemperatureScaleHelper.TemperatureScaleKey);
        }

        #endregion
    }
}
