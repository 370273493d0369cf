/*
 * A dialog view model that arranges reusable option panels for the monitor type picked from a
 * menu, then validates a title and saves a new monitor configuration. The constructor builds five
 * panels, each bound to its own view model, and shows the real-time layout first. Menu clicks
 * record the chosen style in monitorStyle and move panels between the three slots. Selections in
 * the tab panel update the title and the warning-level flags. The add command checks the title
 * through the service fetched in Initilize, then saves only for the real-time style, sets
 * DialogResult and invokes CloseAction.
 */
using Monitor.BLL.Common;
using Monitor.BLL.Service;
using Monitor.View.Converter;
using Monitor.View.Core;
using Monitor.View.Dialog;
using Monitor.View.Models;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using static Monitor.BLL.Common.AlarmConfig;

namespace Monitor.View.ComponentAdd
{
    public class AddWindowViewMode : ViewModelBase
    {
        /// <summary>
        /// Called with no guard once a save succeeds, so the code opening the window has to assign
        /// it first.
        /// </summary>
        public Action CloseAction { get; set; }
        /// <summary>
        /// Starts as "_RealMonitor" to match the layout the constructor shows; OnMonitorItemClicked
        /// writes it and OnAddClick reads it.
        /// </summary>
        private string monitorStyle = "_RealMonitor";
        /// <summary>
        /// Localized prefix that ScreenChanged puts before the selected screen name.
        /// </summary>
        string realMontorStr;
        /// <summary>
        /// 初始化
        /// </summary>

        TabItemService realTimeCardService;
        /// <summary>
        /// Fetches the service that CheckParams uses for its duplicate-title check, so this has to
        /// run before the add command.
        /// </summary>
        public override void Initilize()
        {
            base.Initilize();
            realTimeCardService = TabItemService.GetInstance();
        }

        /// <summary>
        /// Holds one instance of each panel under the keys Tab, Warn, Screen, Record and During, so
        /// switching layouts reuses the same controls and their view models keep what the user
        /// entered.
        /// </summary>
        private Dictionary<string, UserControl> userControlDic = new Dictionary<string, UserControl>();
        private UC_TabScreenListViewModel tabViewModel = new UC_TabScreenListViewModel();
        private UC_WarningLevelViewModel warnViewModel = new UC_WarningLevelViewModel();
        private UC_ScreenListViewModel screenViewModel = new UC_ScreenListViewModel();
        private UC_RecordTimeViewModel recordViewModel = new UC_RecordTimeViewModel();
        private UC_DuringTimeViewModel duringViewModel = new UC_DuringTimeViewModel();
        private MonitorConfigConvert convert = new MonitorConfigConvert();

        public AddWindowViewMode()
        {
            InitUserControls();
            tabViewModel.OnScreenSelectedEvent += AddWindowViewMode_OnScreenSelectedEvent;
            tabViewModel.SelectScreenEvent += ScreenChanged;
            realMontorStr = GetResource("RealMonitor", "实时监控");
            // Same slots as the "_RealMonitor" case of OnMonitorItemClicked.
            FirstUC = userControlDic["Tab"];
            SecondUC = userControlDic["Warn"];
        }

        private void InitUserControls()
        {
            userControlDic.Add("Tab", new UC_TabScreenList() { DataContext = tabViewModel });
            userControlDic.Add("Warn", new UC_WarningLevel() { DataContext = warnViewModel });
            userControlDic.Add("Screen", new UC_ScreenList() { DataContext = screenViewModel });
            userControlDic.Add("Record", new UC_RecordTime() { DataContext = recordViewModel });
            userControlDic.Add("During", new UC_DuringTime() { DataContext = duringViewModel });
        }

        /// <summary>
        /// Updates the flags only while the warning panel sits in the second slot, as in the
        /// real-time and current-exception layouts; in the "_MonitorLog" layout it sits in the
        /// third slot and is left as it was.
        /// </summary>
        private void AddWindowViewMode_OnScreenSelectedEvent(List<AlarmConfig.AlarmLevel> alarmLevels)
        {
            if (SecondUC is UC_WarningLevel)
            {
                warnViewModel.IsNormal = alarmLevels.Contains(AlarmLevel.正常);
                warnViewModel.IsAlarm = alarmLevels.Contains(AlarmLevel.报警);
                warnViewModel.IsBreakDown = alarmLevels.Contains(AlarmLevel.故障);
            }
        }

        private void ScreenChanged(string screenName)
        {
            if (!string.IsNullOrEmpty(screenName))
            {
                // With prefix P and screen name S the title becomes "P-S", and this full string is
                // what CheckParams tests for duplicates.
                MonitorTitle = realMontorStr + "-" + screenName;
            }
            else
            {
                // A cleared title makes CheckParams reject the add until a screen is chosen again.
                MonitorTitle = null;
            }
        }

        #region Prop
        private string _monitorTitle;
        public string MonitorTitle
        {
            get { return _monitorTitle; }
            set { SetProperty(ref _monitorTitle, value); }
        }
        private UserControl firstUC;
        public UserControl FirstUC
        {
            get { return firstUC; }
            set { SetProperty(ref firstUC, value); }
        }
        private UserControl _secondUC;
        public UserControl SecondUC
        {
            get { return _secondUC; }
            set { SetProperty(ref _secondUC, value); }
        }
        private UserControl _thridUC;
        public UserControl ThirdUC
        {
            get { return _thridUC; }
            set { SetProperty(ref _thridUC, value); }
        }
        #endregion
        #region 菜单点击命令
        /// <summary>
        /// A new command object is built on each read, and it can always execute.
        /// </summary>
        public ICommand ItemClicked => new RelayCommand<object>(OnMonitorItemClicked, arg => true);

        private void OnMonitorItemClicked(object obj)
        {
            if (obj == null)
            {
                return;
            }
            // The style is stored before the switch, so a value outside the five cases keeps the
            // current panels while OnAddClick then takes its default branch.
            monitorStyle = obj.ToString();
            switch (monitorStyle)
            {
                case "_RealMonitor":
                    FirstUC = userControlDic["Tab"];
                    SecondUC = userControlDic["Warn"];
                    ThirdUC = null;
                    break;
                case "_CurExceptCollect":
                    FirstUC = userControlDic["Screen"];
                    SecondUC = userControlDic["Warn"];
                    ThirdUC = null;
                    break;
                case "_HistoricalTrendAnalysis":
                    FirstUC = userControlDic["Screen"];
                    SecondUC = userControlDic["Record"];
                    ThirdUC = null;
                    break;
                case "_MonitorLog":
                    FirstUC = userControlDic["Screen"];
                    SecondUC = userControlDic["During"];
                    // The only layout that fills all three slots.
                    ThirdUC = userControlDic["Warn"];
                    break;
                case "_BrightnessHistory":
                    FirstUC = userControlDic["Screen"];
                    SecondUC = userControlDic["During"];
                    ThirdUC = null;
                    break;
                default:
                    break;
            }
        }
        #endregion
        #region 对话框返回值
        private bool? dialogResult;
        public bool? DialogResult
        {
            get { return dialogResult; }
            set { SetProperty(ref dialogResult, value); }
        }
        #endregion
        private ScreenAddress screenAddr;
        public ScreenAddress ScreenAddr
        {
            get { return screenAddr; }
            set { SetProperty(ref screenAddr, value); }
        }

        #region 点击添加命令
        public ICommand ButtonAdd =>
            new RelayCommand<object>(OnAddClick, arg => true);

        private void OnAddClick(object obj)
        {
            if (!CheckParams())
            {
                return;
            }
            // Only the real-time style saves; the other styles pass validation and then do
            // nothing.
            switch (monitorStyle)
            {
                case "_RealMonitor":
                    // When the save returns false, no message is shown and the window stays open.
                    if (convert.SaveMonitorConfig(InitConfig()))
                    {
                        NovaMessageBox.Show(GetResource("SaveSuccess", ""), DialogTypeEnum.OK);
                        // Set before closing so the owner can read the result after the window
                        // shuts.
                        DialogResult = true;
                        CloseAction();
                    }
                    break;
                case "_CurExceptCollect":
                    break;
                case "_HistoricalTrendAnalysis":
                    break;
                case "_MonitorLog":
                    break;
                case "_BrightnessHistory":
                    break;
                default:
                    break;
            }
        }

        private bool CheckParams()
        {
            // Rejects a null or empty title, for example after ScreenChanged received an empty
            // screen name.
            if (string.IsNullOrEmpty(MonitorTitle))
            {
                NovaMessageBox.Show(GetResource("TitleEmStr", "标题不能为空"), DialogTypeEnum.OK);
                return false;
            }
            if (realTimeCardService.ScreenNameExist(MonitorTitle))
            {
                NovaMessageBox.Show(GetResource("TitleExStr", "标题已存在"), DialogTypeEnum.OK);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Starts from the tab panel's model, records its screen address in ScreenAddr, then
        /// overwrites the alarm levels and title with the values from the warning panel and this
        /// dialog.
        /// </summary>
        private Models.MonitorConfig InitConfig()
        {
            Models.MonitorConfig config = tabViewModel.ToMonitorConfigModel();
            ScreenAddr = config.ScreenAdr;
            config.MonitoredAlarmLevels = warnViewModel.GetAlarmLevels();
            config.ScreenTitle = MonitorTitle;
            return config;
        }
        #endregion
    }
}
