/*
 * Shows a scan board status bar: a summary line of total, fault and warning cabinet counts, plus
 * nine alarm items that each carry an alarm level and a visibility for the view to bind to.
 * UpdateData is the only public entry point. UpdateAlarm runs first: if the monitor card is
 * disconnected, it spreads that state onto six other levels of the passed alarm object, then
 * formats the counts and copies all nine levels into properties. UpdateVisbile then sets each
 * item's visibility from the screen's feature flags and its MonitoredAlarmLevels list, or from the
 * flags alone when no alarm data is given. Every property is set through SetProperty with a lambda
 * naming that property.
 */
using Monitor.BLL.Common;
using Monitor.View.Core;
using Monitor.View.Models;
using System.Windows;
using System.Windows.Controls;

namespace Monitor.View.TotalStateControls.BasicsControls
{
    /// <summary>
    /// ScanBoardStatusBar.xaml 的交互逻辑，DataContext 为 ScanBoardStatusBarViewMode
    /// </summary>
    public partial class ScanBoardStatusBar : UserControl
    {
        /// <summary>
        /// The control holds no logic of its own; all state and updates live in the view model
        /// below.
        /// </summary>
        public ScanBoardStatusBar()
        {
            InitializeComponent();
        }
    }

    /// <summary>
    ///   扫描板状态
    /// </summary>
    public class ScanBoardStatusBarViewMode : ViewModelBase
    {
        /// <summary>
        /// 设备状态报警
        /// </summary>
        AlarmConfig.AlarmLevel workStatusAlarmLevel = AlarmConfig.AlarmLevel.Correct;
        /// <summary>
        /// Starts at Correct, so the item looks normal before any data arrives. UpdateAlarm copies
        /// it unchanged, because a monitor card disconnect does not touch work status.
        /// </summary>
        public AlarmConfig.AlarmLevel WorkStatusAlarmLevel
        {
            get { return workStatusAlarmLevel; }
            set { SetProperty(ref workStatusAlarmLevel, value, () => WorkStatusAlarmLevel); }
        }
        AlarmConfig.AlarmLevel temperatureAlarmLevel = AlarmConfig.AlarmLevel.Correct;
        /// <summary>
        /// This level is set to Disconnect whenever the monitor card level is Disconnect, and so
        /// are the smoke, fan, power, wiring and box door levels.
        /// </summary>
        public AlarmConfig.AlarmLevel TemperatureAlarmLevel
        {
            get { return temperatureAlarmLevel; }
            set { SetProperty(ref temperatureAlarmLevel, value, () => TemperatureAlarmLevel); }
        }
        AlarmConfig.AlarmLevel monitorCardAlarmLevel = AlarmConfig.AlarmLevel.Correct;
        /// <summary>
        /// Copied from alarmInfo.MonitorCardLevel. A Disconnect value here is what turns the six
        /// other levels to Disconnect.
        /// </summary>
        public AlarmConfig.AlarmLevel MonitorCardAlarmLevel
        {
            get { return monitorCardAlarmLevel; }
            set { SetProperty(ref monitorCardAlarmLevel, value, () => MonitorCardAlarmLevel); }
        }
        AlarmConfig.AlarmLevel smogAlarmLevel = AlarmConfig.AlarmLevel.Correct;
        public AlarmConfig.AlarmLevel SmogAlarmLevel
        {
            get { return smogAlarmLevel; }
            set { SetProperty(ref smogAlarmLevel, value, () => SmogAlarmLevel); }
        }
        AlarmConfig.AlarmLevel fanAlarmLevel = AlarmConfig.AlarmLevel.Correct;
        public AlarmConfig.AlarmLevel FanAlarmLevel
        {
            get { return fanAlarmLevel; }
            set { SetProperty(ref fanAlarmLevel, value, () => FanAlarmLevel); }
        }
        AlarmConfig.AlarmLevel powerAlarmLevel = AlarmConfig.AlarmLevel.Correct;
        public AlarmConfig.AlarmLevel PowerAlarmLevel
        {
            get { return powerAlarmLevel; }
            set { SetProperty(ref powerAlarmLevel, value, () => PowerAlarmLevel); }
        }
        AlarmConfig.AlarmLevel wiringAlarmLevel = AlarmConfig.AlarmLevel.Correct;
        public AlarmConfig.AlarmLevel WiringAlarmLevel
        {
            get { return wiringAlarmLevel; }
            set { SetProperty(ref wiringAlarmLevel, value, () => WiringAlarmLevel); }
        }
        AlarmConfig.AlarmLevel boxDoorAlarmLevel = AlarmConfig.AlarmLevel.Correct;
        public AlarmConfig.AlarmLevel BoxDoorAlarmLevel
        {
            get { return boxDoorAlarmLevel; }
            set { SetProperty(ref boxDoorAlarmLevel, value, () => BoxDoorAlarmLevel); }
        }
        AlarmConfig.AlarmLevel moduleAlarmLevel = AlarmConfig.AlarmLevel.Correct;
        /// <summary>
        /// Like work status, the module level keeps its reported value when the monitor card is
        /// disconnected.
        /// </summary>
        public AlarmConfig.AlarmLevel ModuleAlarmLevel
        {
            get { return moduleAlarmLevel; }
            set { SetProperty(ref moduleAlarmLevel, value, () => ModuleAlarmLevel); }
        }
        /// <summary>
        /// 箱体提示
        /// </summary>
        private string _scanTipsInfo;
        /// <summary>
        /// The constructor sets it with the unknown text in all three slots. After that, only
        /// UpdateAlarm rewrites it, and only when alarmInfo is not null.
        /// </summary>
        public string ScanTipsInfo
        {
            get { return _scanTipsInfo; }
            set { SetProperty(ref _scanTipsInfo, value, () => ScanTipsInfo); }
        }
        private Visibility _workStatusVisibie;
        /// <summary>
        /// Each Visibility field starts at the enum default, Visible, so every item shows until the
        /// first UpdateData call sets it.
        /// </summary>
        public Visibility WorkStatusVisibie
        {
            get { return _workStatusVisibie; }
            set { SetProperty(ref _workStatusVisibie, value, () => WorkStatusVisibie); }
        }
        private Visibility _temperatureVisibie;
        public Visibility TemperatureVisibie
        {
            get { return _temperatureVisibie; }
            set { SetProperty(ref _temperatureVisibie, value, () => TemperatureVisibie); }
        }
        private Visibility _monitorCardVisibie;
        public Visibility MonitorCardVisibie
        {
            get { return _monitorCardVisibie; }
            set { SetProperty(ref _monitorCardVisibie, value, () => MonitorCardVisibie); }
        }
        private Visibility _smogVisibie;
        public Visibility SmogVisibie
        {
            get { return _smogVisibie; }
            set { SetProperty(ref _smogVisibie, value, () => SmogVisibie); }
        }
        private Visibility _fanVisibie;
        public Visibility FanVisibie
        {
            get { return _fanVisibie; }
            set { SetProperty(ref _fanVisibie, value, () => FanVisibie); }
        }
        private Visibility _powerVisibie;
        public Visibility PowerVisibie
        {
            get { return _powerVisibie; }
            set { SetProperty(ref _powerVisibie, value, () => PowerVisibie); }
        }
        private Visibility _wiringVisibie;
        public Visibility WiringVisibie
        {
            get { return _wiringVisibie; }
            set { SetProperty(ref _wiringVisibie, value, () => WiringVisibie); }
        }
        private Visibility _boxDoorVisibie;
        public Visibility BoxDoorVisibie
        {
            get { return _boxDoorVisibie; }
            set { SetProperty(ref _boxDoorVisibie, value, () => BoxDoorVisibie); }
        }
        private Visibility _moduleVisibie;
        public Visibility ModuleVisibie
        {
            get { return _moduleVisibie; }
            set { SetProperty(ref _moduleVisibie, value, () => ModuleVisibie); }
        }
        /// <summary>
        /// Both texts are read once in the constructor, each given a resource key and a default
        /// text, and every later update reuses them.
        /// </summary>
        private readonly string strTip;
        private readonly string strUnKnow;
        public ScanBoardStatusBarViewMode()
        {
            strUnKnow = GetResource("ScanBdUKStr", "未知");
            // The format takes three arguments: total, fault and warning cabinet counts.
            strTip = GetResource("ScanBdInfoStr", "箱体：总数:{0}  故障:{1} 告警:{2}");
            // Until data arrives, all three counts show the unknown text.
            ScanTipsInfo = string.Format(strTip, strUnKnow, strUnKnow, strUnKnow);
        }
        /// <summary>
        /// 更新扫描板数据
        /// </summary>
        public void UpdateData(ScanBoardAlarmInfo alarmInfo, MonitorConfig ScreenConfig)
        {
            // Alarms must be updated before visibility, because UpdateAlarm may rewrite the levels
            // of alarmInfo that UpdateVisbile then reads.
            UpdateAlarm(alarmInfo);
            // Runs even when alarmInfo is null. A null call therefore keeps the counts and levels
            // as they were but resets visibility to the screen's feature flags.
            UpdateVisbile(alarmInfo, ScreenConfig);
        }
        /// <summary>
        /// With data, an item shows only if the screen has that feature and its level is Correct or
        /// listed in MonitoredAlarmLevels. ScreenConfig must not be null on either path.
        /// </summary>
        private void UpdateVisbile(ScanBoardAlarmInfo alarmInfo, MonitorConfig ScreenConfig)
        {
            // 屏没有配置，报警显示将会混乱，这里重置
            if (alarmInfo == null)
            {
                // On this path the alarm levels keep their last values; only visibility changes.
                ResetVisbileWithConfig(ScreenConfig);
                return;
            }
            #region 配置显示条件更新报警状态显示
            // Work status needs no feature flag; it depends only on its alarm level.
            if (IsVisibileByAlarm(alarmInfo.WorkStatusAlarmLevel, ScreenConfig.MonitoredAlarmLevels))
            {
                // If MonitoredAlarmLevels is null, this item and every other one collapses, work
                // status included, because IsVisibileByAlarm returns false before it checks for
                // Correct.
                WorkStatusVisibie = Visibility.Visible;
            }
            else
            {
                WorkStatusVisibie = Visibility.Collapsed;
            }

            // Example: with HasBoxTempurature true and the list {Error}, level Warning collapses
            // the item, while Error or Correct shows it. With the flag false, the item collapses
            // at any level.
            if (ScreenConfig.HasBoxTempurature && IsVisibileByAlarm(alarmInfo.TemperatureAlarmLevel, ScreenConfig.MonitoredAlarmLevels))
            {
                TemperatureVisibie = Visibility.Visible;
            }
            else
            {
                TemperatureVisibie = Visibility.Collapsed;
            }

            // A Disconnect monitor card shows only when Disconnect is in the monitored list. That
            // same list then decides the six levels that UpdateAlarm forced to Disconnect.
            if (ScreenConfig.HasMonitorCard && IsVisibileByAlarm(alarmInfo.MonitorCardLevel, ScreenConfig.MonitoredAlarmLevels))
            {
                MonitorCardVisibie = Visibility.Visible;
            }
            else
            {
                MonitorCardVisibie = Visibility.Collapsed;
            }

            if (ScreenConfig.HasSmoke && IsVisibileByAlarm(alarmInfo.SmokeLevel, ScreenConfig.MonitoredAlarmLevels))
            {
                SmogVisibie = Visibility.Visible;
            }
            else
            {
                SmogVisibie = Visibility.Collapsed;
            }

            if (ScreenConfig.HasBoxFanSpeed && IsVisibileByAlarm(alarmInfo.FanLevel, ScreenConfig.MonitoredAlarmLevels))
            {
                FanVisibie = Visibility.Visible;
            }
            else
            {
                FanVisibie = Visibility.Collapsed;
            }

            if (ScreenConfig.HasBoxPower && IsVisibileByAlarm(alarmInfo.PowerLevel, ScreenConfig.MonitoredAlarmLevels))
            {
                PowerVisibie = Visibility.Visible;
            }
            else
            {
                PowerVisibie = Visibility.Collapsed;
            }
            // The wiring item pairs the HasModWinding flag with the LineLevel value.
            if (ScreenConfig.HasModWinding && IsVisibileByAlarm(alarmInfo.LineLevel, ScreenConfig.MonitoredAlarmLevels))
            {
                WiringVisibie = Visibility.Visible;
            }
            else
            {
                WiringVisibie = Visibility.Collapsed;
            }

            if (ScreenConfig.HasBoxDoorStatus && IsVisibileByAlarm(alarmInfo.BoxDoorLevel, ScreenConfig.MonitoredAlarmLevels))
            {
                BoxDoorVisibie = Visibility.Visible;
            }
            else
            {
                BoxDoorVisibie = Visibility.Collapsed;
            }

            // The disconnect rule does not touch the module item, so it follows its own reported
            // level.
            if (ScreenConfig.HasModule && IsVisibileByAlarm(alarmInfo.ModuleLevel, ScreenConfig.MonitoredAlarmLevels))
            {
                ModuleVisibie = Visibility.Visible;
            }
            else
            {
                ModuleVisibie = Visibility.Collapsed;
            }
            #endregion
        }

        /// <summary>
        /// Shows every item the screen supports, whatever its alarm level; work status is always
        /// shown.
        /// </summary>
        private void ResetVisbileWithConfig(MonitorConfig ScreenConfig)
        {
            WorkStatusVisibie = Visibility.Visible;//工作状态是必须支持的
            // Each remaining item follows only its feature flag; this path reads neither the alarm
            // levels nor the monitored list.
            TemperatureVisibie = ScreenConfig.HasBoxTempurature ? Visibility.Visible : Visibility.Collapsed;
            MonitorCardVisibie = ScreenConfig.HasMonitorCard ? Visibility.Visible : Visibility.Collapsed;
            SmogVisibie = ScreenConfig.HasSmoke ? Visibility.Visible : Visibility.Collapsed;
            FanVisibie = ScreenConfig.HasBoxFanSpeed ? Visibility.Visible : Visibility.Collapsed;
            PowerVisibie = ScreenConfig.HasBoxPower ? Visibility.Visible : Visibility.Collapsed;
            WiringVisibie = ScreenConfig.HasModWinding ? Visibility.Visible : Visibility.Collapsed;
            BoxDoorVisibie = ScreenConfig.HasBoxDoorStatus ? Visibility.Visible : Visibility.Collapsed;
            ModuleVisibie = ScreenConfig.HasModule ? Visibility.Visible : Visibility.Collapsed;
        }
        /// <summary>
        /// A null alarmInfo leaves the counts and levels as they were.
        /// </summary>
        private void UpdateAlarm(ScanBoardAlarmInfo alarmInfo)
        {
            // Returning here also skips the disconnect rule, so nothing in alarmInfo is changed.
            if (alarmInfo == null)
            {
                return;
            }
            // Runs first so that the levels copied below already carry the Disconnect state.
            UpdateSBAlarmByMonCard(alarmInfo);
            // Each count is turned to text with ToString and shown as is, zero included.
            ScanTipsInfo = string.Format(strTip
                , alarmInfo.ScanBoardCount.ToString()
                , alarmInfo.ErrorScanBoardCount.ToString()
                , alarmInfo.WarningScanBoardCount.ToString()
                );
            // These levels are read after UpdateSBAlarmByMonCard has run, so a disconnected
            // monitor card shows as Disconnect on six of the nine items.
            WorkStatusAlarmLevel = alarmInfo.WorkStatusAlarmLevel;
            TemperatureAlarmLevel = alarmInfo.TemperatureAlarmLevel;
            MonitorCardAlarmLevel = alarmInfo.MonitorCardLevel;
            SmogAlarmLevel = alarmInfo.SmokeLevel;
            FanAlarmLevel = alarmInfo.FanLevel;
            PowerAlarmLevel = alarmInfo.PowerLevel;
            WiringAlarmLevel = alarmInfo.LineLevel;
            BoxDoorAlarmLevel = alarmInfo.BoxDoorLevel;
            ModuleAlarmLevel = alarmInfo.ModuleLevel;
        }
        /// <summary>
        /// 联动屏幕的监控卡设备报警
        /// </summary>
        /// <param name="alarmInfo"></param>
        private void UpdateSBAlarmByMonCard(ScanBoardAlarmInfo alarmInfo)
        {
            // This changes the caller's alarmInfo in place. Module and work status levels are not
            // changed.
            if (alarmInfo.MonitorCardLevel == AlarmConfig.AlarmLevel.Disconnect)//监控卡断开连接关联所有报警为灰色
            {
                // Nothing here restores levels. Once the monitor card is no longer Disconnect, the
                // other levels are whatever the next alarmInfo reports.
                alarmInfo.BoxDoorLevel = AlarmConfig.AlarmLevel.Disconnect;
                alarmInfo.PowerLevel = AlarmConfig.AlarmLevel.Disconnect;
                alarmInfo.TemperatureAlarmLevel = AlarmConfig.AlarmLevel.Disconnect;
                alarmInfo.SmokeLevel = AlarmConfig.AlarmLevel.Disconnect;
                alarmInfo.FanLevel = AlarmConfig.AlarmLevel.Disconnect;
                alarmInfo.LineLevel = AlarmConfig.AlarmLevel.Disconnect;
            }
        }
        /// <summary>
        /// Returns false when no monitored list is set, even for Correct; otherwise Correct is
        /// always visible. Example: list {Error}, level Warning gives false, and level Error gives
        /// true.
        /// </summary>
        private bool IsVisibileByAlarm(AlarmConfig.AlarmLevel alarmLevel, System.Collections.Generic.List<AlarmConfig.AlarmLevel> alarmConfig)
        {
            bool isVisbile = false;
            // The list comes from ScreenConfig.MonitoredAlarmLevels; when it is null, every level
            // is hidden.
            if (alarmConfig == null) { return false; }
            if (alarmLevel == AlarmConfig.AlarmLevel.Correct)//正常的时候显示
            {
                return true;
            }
            // The loop does not stop at the first match, so duplicate entries change nothing. With
            // an empty list, only Correct is visible.
            foreach (var item in alarmConfig)
            {
                if (item == alarmLevel)
                {
                    isVisbile = true;
                }
            }
            // isVisbile stays false unless some list entry equals alarmLevel.
            return isVisbile;
        }
    }
}
