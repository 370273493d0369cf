/*
 * Holds the bindable state of one screen tile: a title, four send-card status bars with their
 * visibilities, a scan-board status bar, and a pair of opposite screen/no-screen visibilities.
 * ScreenAddress must be set before UpdateBoard runs. UpdateBoard looks up the screen's config,
 * takes monitor data from the caller or the database service, and splits it into master, redundant
 * and scan-board alarm info. It then passes each piece to the child bar's own view model. Those
 * view models are read from the bars' DataContext through the dispatcher, because the bars are WPF
 * controls.
 */
using System.Windows;
using Monitor.BLL.Common;
using Monitor.BLL.Service.MonitorDB;
using Monitor.View.Converter;
using Monitor.View.Core;
using Monitor.View.Models;

namespace Monitor.View.TotalStateControls.BasicsControls
{
    public class ScreenPartViewMode : ViewModelBase
    {
        /// <summary>
        /// The key used both to look up the screen's config and to fetch its monitor data when none
        /// is passed in.
        /// </summary>
        public ScreenAddress ScreenAddress { get; set; }
        private MonitorConfigConvert monitorConfigConvert;
        private ScreenInfoConverter screenInfoConverter;
        private IMonitorDBManagerService monitorDBManagerService;

        private SendCardStatusBar _sendCardStatusBar1, _sendCardStatusBar2, _sendCardStatusBar3, _sendCardStatusBar4;

        public SendCardStatusBar SendCardStatusBar1
        {
            get => _sendCardStatusBar1;
            set => SetProperty(ref _sendCardStatusBar1, value);
        }

        public SendCardStatusBar SendCardStatusBar2
        {
            get => _sendCardStatusBar2;
            set => SetProperty(ref _sendCardStatusBar2, value);
        }

        public SendCardStatusBar SendCardStatusBar3
        {
            get => _sendCardStatusBar3;
            set => SetProperty(ref _sendCardStatusBar3, value);
        }

        public SendCardStatusBar SendCardStatusBar4
        {
            get => _sendCardStatusBar4;
            set => SetProperty(ref _sendCardStatusBar4, value);
        }

        /// <summary>
        /// Created once with the view model. UpdateScanBoard reads its DataContext, which must be a
        /// ScanBoardStatusBarViewMode.
        /// </summary>
        private ScanBoardStatusBar _scanBoardStatusBarInfo = new ScanBoardStatusBar();

        public ScanBoardStatusBar ScanBoardStatusBarInfo
        {
            get => _scanBoardStatusBarInfo;
            set => SetProperty(ref _scanBoardStatusBarInfo, value);
        }

        /// <summary>
        /// Every extra sender bar starts hidden. Of the three, only Send2Visibility is changed in
        /// this class, and only by UpdateBoard.
        /// </summary>
        private Visibility _send2Visibility = Visibility.Collapsed,
            _send3Visibility = Visibility.Collapsed,
            _send4Visibility = Visibility.Collapsed;

        public Visibility Send2Visibility
        {
            get => _send2Visibility;
            set => SetProperty(ref _send2Visibility, value);
        }

        public Visibility Send3Visibility
        {
            get => _send3Visibility;
            set => SetProperty(ref _send3Visibility, value);
        }

        public Visibility Send4Visibility
        {
            get => _send4Visibility;
            set => SetProperty(ref _send4Visibility, value);
        }

        /// <summary>
        /// Prefix put before the configured screen title. Since it is empty, the title is the
        /// config's ScreenTitle alone.
        /// </summary>
        private string titleStr = "";

        /// <summary>
        /// 标题
        /// </summary>
        private string _titleText;

        public string TitleText
        {
            get => _titleText;
            set => SetProperty(ref _titleText, value);
        }

        private Visibility _haveScreen;

        /// <summary>
        /// 是否有屏幕
        /// </summary>
        public Visibility HaveScreen
        {
            get => _haveScreen;
            // Setting this also sets HaveNoScreen to the opposite, so exactly one of the two is
            // Visible. For example, Hidden or Collapsed gives HaveNoScreen Visible. The default
            // Visible matches the initial Collapsed of HaveNoScreen.
            set
            {
                SetProperty(ref _haveScreen, value);
                if (value == Visibility.Visible)
                {
                    HaveNoScreen = Visibility.Collapsed;
                }
                else
                {
                    HaveNoScreen = Visibility.Visible;
                }
            }
        }

        private Visibility _haveNoScreen = Visibility.Collapsed;

        public Visibility HaveNoScreen
        {
            get => _haveNoScreen;
            set => SetProperty(ref _haveNoScreen, value);
        }

        public ScreenPartViewMode()
        {
            screenInfoConverter = new ScreenInfoConverter();
            monitorConfigConvert = new MonitorConfigConvert();
            // The config converter and the database service are needed by every UpdateBoard call,
            // so they are resolved once here.
            monitorDBManagerService = GetService<IMonitorDBManagerService>();
            InitUIData();
        }

        void InitUIData()
        {
            // The master bar always exists. UpdateBoard sends it data on every call, while the
            // redundant bar is created only on demand.
            SendCardStatusBar1 = new SendCardStatusBar();
        }

        /// <summary>
        /// 更新控制器
        /// </summary>
        /// <param name="monitor">控制器数据，为空时将使用ScreenAddress获取</param>
        public void UpdateBoard(ScreenMonitorData monitor = null)
        {
            // The config is fetched on each update, so title and visibility rules follow config
            // changes without rebuilding the tile.
            var screenConfig = monitorConfigConvert.GetMonitorConfig(ScreenAddress);
            TitleText = titleStr + screenConfig.ScreenTitle;
            // A null argument means the caller has no fresh data, so the latest stored data for
            // this address is read instead.
            if (monitor == null)
            {
                monitor = monitorDBManagerService.GetScreenMonitorData(ScreenAddress);
            }

            // When the converter returns null, all three alarm parts are null and haveRedundant is
            // false. The bars then keep their old levels and only refresh visibilities from the
            // config.
            var (sendMasterAlarmInfo, sendRedundantAlarmInfo, scanBoardAlarmInfo, haveRedundant) = GetAlarm(monitor);
            UpdateSenderBoard(SendCardStatusBar1, screenConfig, sendMasterAlarmInfo);

            if (haveRedundant)
            {
                if (SendCardStatusBar2 == null)
                {
                    // A control must be created on the UI thread, so construction is marshalled
                    // through the dispatcher when this runs on a worker thread.
                    Dispatcher.Invoke(() => SendCardStatusBar2 = new SendCardStatusBar());
                }

                UpdateSenderBoard(SendCardStatusBar2, screenConfig, sendRedundantAlarmInfo);
                Send2Visibility = Visibility.Visible;
            }
            else
            {
                // Without a redundant card the bar is dropped, not just hidden. The next redundant
                // update builds a fresh one.
                SendCardStatusBar2 = null;
                Send2Visibility = Visibility.Collapsed;
            }

            UpdateScanBoard(screenConfig, scanBoardAlarmInfo);
        }

        (SendCardAlarmInfo sendMasterAlarmInfo, SendCardAlarmInfo sendRedundant, ScanBoardAlarmInfo scanBoardAlarmInfo,
            bool haveRedundantBool) GetAlarm(ScreenMonitorData monitor)
        {
            // Null-conditional access makes a null conversion result yield a tuple of nulls and
            // false instead of throwing.
            var screenAlarmInfo = screenInfoConverter.ConvertToScreenAlarm(monitor);
            return (screenAlarmInfo?.MasterSendCardAlarmInfo, screenAlarmInfo?.ReduSendCardAlarmInfo,
                screenAlarmInfo?.ScanBoardAlarmInfo,
                screenAlarmInfo != null && screenAlarmInfo.HaveRedundantCard());
        }

        /// <summary>
        /// 更新接收卡状态
        /// </summary>
        /// <param name="config"></param>
        /// <param name="scanBoardAlarmInfo"></param>
        void UpdateScanBoard(MonitorConfig config, ScanBoardAlarmInfo scanBoardAlarmInfo)
        {
            // Reading DataContext of a WPF control is only allowed on its owning thread, hence the
            // dispatcher call. UpdateData itself then runs on the calling thread.
            var scanBoard =
                Dispatcher.Invoke(() => (ScanBoardStatusBarViewMode)ScanBoardStatusBarInfo.DataContext);
            scanBoard.UpdateData(scanBoardAlarmInfo, config);
        }

        /// <summary>
        /// 更新发送卡状态
        /// </summary>
        /// <param name="sendCard"></param>
        /// <param name="config"></param>
        /// <param name="alarmInfo"></param>
        void UpdateSenderBoard(SendCardStatusBar sendCard, MonitorConfig config, SendCardAlarmInfo alarmInfo)
        {
            // Guards against a bar that has not been created, so callers may pass an optional bar
            // unchecked.
            if (sendCard == null) return;
            var ui =
                Dispatcher.Invoke(() => (SendCardStatusBarViewMode)sendCard.DataContext);
            ui.UpdateData(alarmInfo, config);
        }
    }
}
