/*
 * Backs one send-card status bar with five alarm levels (temperature, voltage, fan, DVI, port), a
 * visibility for each, and a tip text. UpdateData, its one public method, copies levels and tip
 * text only when alarm info is given. It recomputes the visibilities whenever a screen config is
 * given. With null alarm info, the previous levels and tip text stay.
 */
using System.Windows;
using Monitor.BLL.Common;
using Monitor.View.Core;
using Monitor.View.Models;

namespace Monitor.View.TotalStateControls.BasicsControls
{
    public class SendCardStatusBarViewMode : ViewModelBase
    {
        /// <summary>
        /// These are public fields as well as backing stores. Writing them directly skips
        /// SetProperty, so bindings are not notified.
        /// </summary>
        public AlarmConfig.AlarmLevel _temperatureAlarmLevel,
            _voltageAlarmLevel,
            _fanAlarmLevel,
            _dviAlarmLevel,
            _portAlarmLevel;

        /// <summary>
        /// 温度
        /// </summary>
        public AlarmConfig.AlarmLevel TemperatureAlarmLevel
        {
            get => _temperatureAlarmLevel;
            set => SetProperty(ref _temperatureAlarmLevel, value);
        }

        /// <summary>
        /// 电压
        /// </summary>
        public AlarmConfig.AlarmLevel VoltageAlarmLevel
        {
            get => _voltageAlarmLevel;
            set => SetProperty(ref _voltageAlarmLevel, value);
        }

        /// <summary>
        /// 风扇
        /// </summary>
        public AlarmConfig.AlarmLevel FanAlarmLevel
        {
            get => _fanAlarmLevel;
            set => SetProperty(ref _fanAlarmLevel, value);
        }

        /// <summary>
        /// DVI
        /// </summary>
        public AlarmConfig.AlarmLevel DVIAlarmLevel
        {
            get => _dviAlarmLevel;
            set => SetProperty(ref _dviAlarmLevel, value);
        }

        /// <summary>
        /// Port
        /// </summary>
        public AlarmConfig.AlarmLevel PortAlarmLevel
        {
            get => _portAlarmLevel;
            set => SetProperty(ref _portAlarmLevel, value);
        }

        /// <summary>
        /// All five start as Visible, the enum default, until UpdateData runs with a config.
        /// </summary>
        private Visibility _temperatureVisibie, _voltageVisibie, _fanVisibie, _dviVisibie, _portVisibie;

        public Visibility TemperatureVisibie
        {
            get => _temperatureVisibie;
            set => SetProperty(ref _temperatureVisibie, value);
        }

        public Visibility VoltageVisibie
        {
            get => _voltageVisibie;
            set => SetProperty(ref _voltageVisibie, value);
        }

        public Visibility FanVisibie
        {
            get => _fanVisibie;
            set => SetProperty(ref _fanVisibie, value);
        }

        public Visibility DVIVisibie
        {
            get => _dviVisibie;
            set => SetProperty(ref _dviVisibie, value);
        }

        public Visibility PortVisibie
        {
            get => _portVisibie;
            set => SetProperty(ref _portVisibie, value);
        }

        private string _senderTipsInfo;

        public string SenderTipsInfo
        {
            get => _senderTipsInfo;
            set => SetProperty(ref _senderTipsInfo, value);
        }

        public SendCardStatusBarViewMode()
        {
            // Assigned to the field, not the property, so no change notification is raised during
            // construction. The text comes from resource key ScanBdUKStr, with the given fallback.
            _senderTipsInfo = GetResource("ScanBdUKStr", "未知");
        }

        public void UpdateData(SendCardAlarmInfo alarmInfo, MonitorConfig ScreenConfig)
        {
            // Levels and tips are only replaced by real data. A null here leaves the bar showing
            // its previous values.
            if (alarmInfo != null)
            {
                UpdataAlarmLevel(alarmInfo);
                UpdateTipsInfo(alarmInfo);
            }

            // Runs even when alarmInfo is null, so the bar can still show or hide items by the
            // screen's capabilities.
            UpdateVisbile(ScreenConfig, alarmInfo);
        }

        private void UpdateVisbile(MonitorConfig ScreenConfig, SendCardAlarmInfo sendCardAlarmInfo = null)
        {
            // Without a config, every visibility keeps its current value.
            if (ScreenConfig == null) return;
            // With no alarm data, an item is shown exactly when the screen is configured to report
            // it.
            if (sendCardAlarmInfo == null)
            {
                TemperatureVisibie = ScreenConfig.HasSdrTempurature ? Visibility.Visible : Visibility.Collapsed;
                VoltageVisibie = ScreenConfig.HasSdrVoltage ? Visibility.Visible : Visibility.Collapsed;
                FanVisibie = ScreenConfig.HasSdrFans ? Visibility.Visible : Visibility.Collapsed;
                DVIVisibie = ScreenConfig.HasVideoSignal ? Visibility.Visible : Visibility.Collapsed;
                PortVisibie = ScreenConfig.HasSdrPort ? Visibility.Visible : Visibility.Collapsed;
                return;
            }

            // With alarm data, an item needs both the config flag and its current level listed in
            // MonitoredAlarmLevels. For example, with HasSdrFans true but FanLevel absent from
            // that list, FanVisibie becomes Collapsed.
            TemperatureVisibie = ScreenConfig.HasSdrTempurature && ScreenConfig.MonitoredAlarmLevels.Exists(level =>
                level == sendCardAlarmInfo.TemperatureLevel)
                ? Visibility.Visible
                : Visibility.Collapsed;
            VoltageVisibie = ScreenConfig.HasSdrVoltage && ScreenConfig.MonitoredAlarmLevels.Exists(level =>
                level == sendCardAlarmInfo.VoltageLevel)
                ? Visibility.Visible
                : Visibility.Collapsed;
            FanVisibie = ScreenConfig.HasSdrFans && ScreenConfig.MonitoredAlarmLevels.Exists(level =>
                level == sendCardAlarmInfo.FanLevel)
                ? Visibility.Visible
                : Visibility.Collapsed;
            DVIVisibie = ScreenConfig.HasVideoSignal && ScreenConfig.MonitoredAlarmLevels.Exists(level =>
                level == sendCardAlarmInfo.DVILevel)
                ? Visibility.Visible
                : Visibility.Collapsed;
            PortVisibie = ScreenConfig.HasSdrPort && ScreenConfig.MonitoredAlarmLevels.Exists(level =>
                level == sendCardAlarmInfo.PortLevel)
                ? Visibility.Visible
                : Visibility.Collapsed;
        }

        void UpdateTipsInfo(SendCardAlarmInfo sendCardInfo)
        {
            if (sendCardInfo != null)
            {
                // Builds the tip as count, an asterisk, then the card type. A count of 2 gives
                // "2*" followed by SendCardType.
                SenderTipsInfo = sendCardInfo.SendCardCount.ToString() + "*" + sendCardInfo.SendCardType;
            }
        }

        void UpdataAlarmLevel(SendCardAlarmInfo item)
        {
            // UpdateData already checks for null, so this guard matters only for other callers.
            if (item == null) return;
            TemperatureAlarmLevel = item.TemperatureLevel;
            VoltageAlarmLevel = item.VoltageLevel;
            FanAlarmLevel = item.FanLevel;
            DVIAlarmLevel = item.DVILevel;
            PortAlarmLevel = item.PortLevel;
        }
    }
}
