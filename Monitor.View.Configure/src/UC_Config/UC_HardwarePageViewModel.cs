/*
 * Backs the hardware monitoring page for the selected screen. It loads a monitor item
 * configuration from the converter into bindable flags, counts and per-box lists, lets the user
 * edit them, and writes them back for one screen or for every screen. RefreshData runs at
 * construction and on each screen change, clears the cached per-box lists so their getters reload
 * them for the new screen, and then calls UpdateVisibleAndEnable. That method and CheckBoxClicked
 * keep the three connection flags consistent and switch dependent options on or off. GetConfig
 * turns the current flags back into a model, copying each option only where its parent option is
 * on.
 */
using Monitor.View.Configure.UC_Config.Models;
using Monitor.View.Configure.BasicsControls;
using Monitor.View.Converter.Config;
using Monitor.View.Models;
using Monitor.View.Models.Configure;
using Monitor.View.Core;
using Monitor.View.Dialog;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using System.Windows;
using Monitor.BLL.Service.MonitorDB;
using Monitor.BLL.Common;

namespace Monitor.View.Configure.UC_Config
{
    /// <summary>
    /// UC_HardwarePage的ViewModel
    /// </summary>
    public class UC_HardwarePageViewModel : ConfigViewModelBase
    {
        /// <summary>
        /// Held by RefreshData for its whole body so that two reloads cannot interleave their
        /// property writes; no other member takes this lock.
        /// </summary>
        private object _uiLockObj = new object();
        /// <summary>
        /// 监控柜配置明细转换器
        /// </summary>
        private MonitorItemDataConvert monitorItemDataConvert = new MonitorItemDataConvert();
        
        /// <summary>
        /// 数据服務
        /// </summary>
        private IMonitorDBManagerService DBManagerService;

        #region 屬性
        /// <summary>
        /// 是否能够配置监控卡
        /// </summary>
        private bool _isConnectMC;
        /// <summary>
        /// Loaded by RefreshData from the stored config; when CheckBoxClicked sees this turned on,
        /// it clears both the Hub and the smart module flags.
        /// </summary>
        public bool IsConnectMC
        {
            get { return _isConnectMC; }
            set { SetProperty(ref _isConnectMC, value, () => IsConnectMC); }
        }

        /// <summary>
        /// 是否能够配置Hub监控卡
        /// </summary>
        private bool _isConnectHubMC;
        public bool IsConnectHubMC
        {
            get { return _isConnectHubMC; }
            set { SetProperty(ref _isConnectHubMC, value, () => IsConnectHubMC); }
        }

        /// <summary>
        /// 模块状态箱可用 是否能够配置监控模组（箱体红绿灯板卡）
        /// </summary>
        private bool _isEnableBox = true;
        public bool IsEnableBox
        {
            get { return _isEnableBox; }
            set { SetProperty(ref _isEnableBox, value, () => IsEnableBox); }
        }

        /// <summary>
        /// 是否能够配置智能模组
        /// </summary>
        private bool _isConectSmartModule;
        public bool IsConectSmartModule
        {
            get { return _isConectSmartModule; }
            set { SetProperty(ref _isConectSmartModule, value, () => IsConectSmartModule); }
        }
        /// <summary>
        /// 是否显示智能模块选项
        /// </summary>
        private bool _isShowSmartModule = true;
        public bool IsShowSmartModule
        {
            get { return _isShowSmartModule; }
            set { SetProperty(ref _isShowSmartModule, value, () => IsShowSmartModule); }
        }
        /// <summary>
        /// 是否能配置智能模块输出电压
        /// </summary>
        private bool _isModuleVoltageEnabled;
        public bool IsModuleVoltageEnabled
        {
            get { return _isModuleVoltageEnabled; }
            set { SetProperty(ref _isModuleVoltageEnabled, value, () => IsModuleVoltageEnabled); }
        }
        /// <summary>
        /// 是否能配置智能模块温湿度
        /// </summary>
        private bool _isModuleTempuratureEnabled;
        public bool IsModuleTempuratureEnabled
        {
            get { return _isModuleTempuratureEnabled; }
            set { SetProperty(ref _isModuleTempuratureEnabled, value, () => IsModuleTempuratureEnabled); }
        }
        /// <summary>
        /// 是否监控箱体湿度
        /// </summary>
        private bool _isRefreshBoxHumidity;
        public bool IsRefreshBoxHumidity
        {
            get { return _isRefreshBoxHumidity; }
            set { SetProperty(ref _isRefreshBoxHumidity, value, () => IsRefreshBoxHumidity); }
        }
        /// <summary>
        /// 是否监控箱体功率
        /// </summary>
        private bool _isRefreshBoxPower;
        public bool IsRefreshBoxPower
        {
            get { return _isRefreshBoxPower; }
            set { SetProperty(ref _isRefreshBoxPower, value, () => IsRefreshBoxPower); }
        }
        /// <summary>
        /// 相同配置箱体功率
        /// </summary>
        private bool _isSameBoxPower;
        /// <summary>
        /// Forms an exclusive pair with IsDiffBoxPower. Setting this to true first sets the partner
        /// to false, while setting it to false leaves the partner alone, so both can be false at
        /// once. The partner's setter does not call back here, because its guard only acts on true.
        /// </summary>
        public bool IsSameBoxPower
        {
            get { return _isSameBoxPower; }
            set
            {
                if (value)
                {
                    IsDiffBoxPower = false;
                }

                SetProperty(ref _isSameBoxPower, value, () => IsSameBoxPower);
            }
        }
        /// <summary>
        /// Starts at 1, and UpdateVisibleAndEnable resets it to 1 whenever neither the monitor card
        /// nor the Hub is connected.
        /// </summary>
        public int _boxPowerCount = 1;
        /// <summary>
        /// 箱体功率个数
        /// </summary>
        public int BoxPowerCount
        {
            get { return _boxPowerCount; }
            set { SetProperty(ref _boxPowerCount, value, () => BoxPowerCount); }
        }
        /// <summary>
        /// 不同配置箱体功率
        /// </summary>
        private bool _isDiffBoxPower;
        /// <summary>
        /// Mirror of IsSameBoxPower: turning this on clears the "same" option before the value is
        /// stored.
        /// </summary>
        public bool IsDiffBoxPower
        {
            get { return _isDiffBoxPower; }
            set
            {
                if (value)
                {
                    IsSameBoxPower = false;
                }

                SetProperty(ref _isDiffBoxPower, value, () => IsDiffBoxPower);
            }
        }
        /// <summary>
        /// 箱体功率不同配置
        /// </summary>
        private List<RectangleItemViewModel> _diffBoxPowerCount;
        public List<RectangleItemViewModel> DiffBoxPowerCount
        {
            get
            {
                // Loaded on first read from the converter for the currently selected screen and
                // then cached. RefreshData sets it to null so the next read reloads it for the new
                // screen, and AdvanceSettingClick replaces it with the dialog's result.
                if (_diffBoxPowerCount == null)
                {
                    //转换器，根据屏地址和类型获取不同配置明细配置并返回数据ViewModel列表
                    _diffBoxPowerCount = monitorItemDataConvert.GetSeniorInfo(ScreenSummaryViewModel.Screen.ScreenAddress, SystemMonitorType.BoxPower).Select(item => item.ToViewModel()).ToList();
                }
                return _diffBoxPowerCount;
            }
            set
            {
                SetProperty(ref _diffBoxPowerCount, value, () => DiffBoxPowerCount);
            }
        }
        /// <summary>
        /// 是否监控多电源开关
        /// </summary>
        private bool _isMultipPowerBackup;
        public bool IsMultipPowerBackup
        {
            get { return _isMultipPowerBackup; }
            set { SetProperty(ref _isMultipPowerBackup, value, () => IsMultipPowerBackup); }
        }
        /// <summary>
        /// 是否监控消防状态
        /// </summary>
        private bool _isSmoke;
        public bool IsSmoke
        {
            get { return _isSmoke; }
            set { SetProperty(ref _isSmoke, value, () => IsSmoke); }
        }
        /// <summary>
        /// 是否监控绕组温度
        /// </summary>
        private bool _isRowLine;
        public bool IsRowLine
        {
            get { return _isRowLine; }
            set { SetProperty(ref _isRowLine, value, () => IsRowLine); }
        }
        /// <summary>
        /// 是否监控门禁
        /// </summary>
        private bool _isUpdateGeneralStatus;
        public bool IsUpdateGeneralStatus
        {
            get { return _isUpdateGeneralStatus; }
            set { SetProperty(ref _isUpdateGeneralStatus, value, () => IsUpdateGeneralStatus); }
        }
        /// <summary>
        /// 是否监控风扇
        /// </summary>
        private bool _isFan;
        public bool IsFan
        {
            get { return _isFan; }
            set { SetProperty(ref _isFan, value, () => IsFan); }
        }
        /// <summary>
        /// 全部配置相同风扇选项
        /// </summary>
        private bool _isAllSameFansCount;
        /// <summary>
        /// Exclusive pair with IsSepConfigFans, following the same rule as the box power pair: only
        /// a true value clears the partner.
        /// </summary>
        public bool IsAllSameFansCount
        {
            get { return _isAllSameFansCount; }
            set
            {
                if (value)
                {
                    IsSepConfigFans = false;
                }

                SetProperty(ref _isAllSameFansCount, value, () => IsAllSameFansCount);
            }
        }
        /// <summary>
        /// 风扇个数
        /// </summary>
        private int _fanCount = 1;
        public int FanCount
        {
            get { return _fanCount; }
            set { SetProperty(ref _fanCount, value, () => FanCount); }
        }
        /// <summary>
        /// 独立配置风扇选项
        /// </summary>
        private bool _isSepConfigFans;
        public bool IsSepConfigFans
        {
            get { return _isSepConfigFans; }
            set
            {
                if (value)
                {
                    IsAllSameFansCount = false;
                }
                SetProperty(ref _isSepConfigFans, value, () => IsSepConfigFans);
            }
        }
        /// <summary>
        /// 独立配置风扇集合
        /// </summary>
        private List<RectangleItemViewModel> _diffFansCount;
        public List<RectangleItemViewModel> DiffFansCount
        {
            get
            {
                // Same lazy load as the box power list, but for the fan monitor type; it is cached
                // until RefreshData nulls it or the fan dialog replaces it.
                if (_diffFansCount == null)
                {
                    //转换器，根据屏地址和类型获取不同配置明细配置并返回数据ViewModel列表
                    _diffFansCount = monitorItemDataConvert.GetSeniorInfo(ScreenSummaryViewModel.Screen.ScreenAddress, SystemMonitorType.Fans).Select(item => item.ToViewModel()).ToList();
                }
                return _diffFansCount;
            }
            set
            {
                SetProperty(ref _diffFansCount, value, () => DiffFansCount);
            }
        }
        /// <summary>
        /// 是否监控输出电压
        /// </summary>
        private bool _isModuleVoltage;
        public bool IsModuleVoltage
        {
            get { return _isModuleVoltage; }
            set { SetProperty(ref _isModuleVoltage, value, () => IsModuleVoltage); }
        }
        /// <summary>
        /// 是否监控模块温度
        /// </summary>
        private bool _isModuleTempurature;
        public bool IsModuleTempurature
        {
            get { return _isModuleTempurature; }
            set { SetProperty(ref _isModuleTempurature, value, () => IsModuleTempurature); }
        }

        /// <summary>
        /// 绕组温度可用
        /// </summary>
        private bool _isRowLineEnabled;
        public bool IsRowLineEnabled
        {
            get { return _isRowLineEnabled; }
            set { SetProperty(ref _isRowLineEnabled, value, () => IsRowLineEnabled); }
        }
        /// <summary>
        /// 箱体湿度可用
        /// </summary>
        private bool _humidityEnabled;
        public bool HumidityEnabled
        {
            get { return _humidityEnabled; }
            set { SetProperty(ref _humidityEnabled, value, () => HumidityEnabled); }
        }
        /// <summary>
        /// 冒烟可用
        /// </summary>
        private bool _smokeEnabled;
        public bool SmokeEnabled
        {
            get { return _smokeEnabled; }
            set { SetProperty(ref _smokeEnabled, value, () => SmokeEnabled); }
        }
        /// <summary>
        /// 门禁可用
        /// </summary>
        private bool _doorSwitchEnabled;
        public bool DoorSwitchEnabled
        {
            get { return _doorSwitchEnabled; }
            set { SetProperty(ref _doorSwitchEnabled, value, () => DoorSwitchEnabled); }
        }

        /// <summary>
        /// 风扇可用
        /// </summary>
        private bool _fansEnabled;
        public bool FansEnabled
        {
            get { return _fansEnabled; }
            set { SetProperty(ref _fansEnabled, value, () => FansEnabled); }
        }
        /// <summary>
        /// 监控箱体功率可用
        /// </summary>
        private bool _powerSupplyEnabled;
        public bool PowerSupplyEnabled
        {
            get { return _powerSupplyEnabled; }
            set { SetProperty(ref _powerSupplyEnabled, value, () => PowerSupplyEnabled); }
        }

        /// <summary>
        /// 监控主电源全部配置为相同类型
        /// </summary>
        private bool _isSamePowerBackup = true;
        /// <summary>
        /// Starts true, unlike the box power and fan pairs. RefreshData only touches this pair when
        /// multiple power backup is on, so otherwise it keeps its previous state.
        /// </summary>
        public bool IsSamePowerBackup
        {
            get { return _isSamePowerBackup; }
            set
            {
                if (value)
                {
                    IsDiffPowerBackup = false;
                }

                SetProperty(ref _isSamePowerBackup, value, () => IsSamePowerBackup);
            }
        }
        /// <summary>
        /// 监控主电源个数
        /// </summary>
        private int _powerBackupCount = 1;
        public int PowerBackupCount
        {
            get { return _powerBackupCount; }
            set { SetProperty(ref _powerBackupCount, value, () => PowerBackupCount); }
        }
        /// <summary>
        /// 监控主电源全部配置为不相同类型
        /// </summary>
        private bool _isDiffPowerBackup;
        public bool IsDiffPowerBackup
        {
            get { return _isDiffPowerBackup; }
            set
            {
                if (value)
                {
                    IsSamePowerBackup = false;
                }

                SetProperty(ref _isDiffPowerBackup, value, () => IsDiffPowerBackup);
            }
        }
        /// <summary>
        /// 监控主电源不相同类型配置
        /// </summary>
        private List<RectangleItemViewModel> _diffPowerBackupCount;
        public List<RectangleItemViewModel> DiffPowerBackupCount
        {
            get
            {
                // Lazily loaded for the power backup monitor type and cached until RefreshData
                // nulls it or the power backup dialog replaces it.
                if (_diffPowerBackupCount == null)
                {
                    //转换器，根据屏地址和类型获取不同配置明细配置并返回数据ViewModel列表
                    _diffPowerBackupCount = monitorItemDataConvert.GetSeniorInfo(ScreenSummaryViewModel.Screen.ScreenAddress, SystemMonitorType.PowerBackup).Select(item => item.ToViewModel()).ToList();
                }
                return _diffPowerBackupCount;
            }
            set
            {
                SetProperty(ref _diffPowerBackupCount, value, () => DiffPowerBackupCount);
            }
        }

        /// <summary>
        /// Per-box monitor card settings. GetConfig reads them only when IsConnectMC is on, and the
        /// hubSet advanced dialog edits them.
        /// </summary>
        private List<RectangleItemViewModel> _MCConfig;
        public List<RectangleItemViewModel> MCConfig
        {
            get
            {
                if (_MCConfig == null)
                {
                    //转换器，根据屏地址和类型获取不同配置明细配置并返回数据ViewModel列表
                    _MCConfig = monitorItemDataConvert.GetSeniorInfo(ScreenSummaryViewModel.Screen.ScreenAddress, SystemMonitorType.MonitorCard).Select(item => item.ToViewModel()).ToList();
                }
                return _MCConfig;
            }
            set
            {
                SetProperty(ref _MCConfig, value, () => MCConfig);
            }
        }
        #endregion
        /// <summary>
        /// 当前屏高级设置
        /// </summary>
        private ICommand _advanceSetting;
        /// <summary>
        /// 复选框设置
        /// </summary>
        private ICommand _checkBoxClickedCommand;

        /// <summary>
        /// 构造方法
        /// </summary>
        public UC_HardwarePageViewModel()
        {
            DBManagerService = GetService<IMonitorDBManagerService>();

            RefreshData();
        }
        #region 命令
        /// <summary>
        /// 高级设置
        /// </summary>
        public ICommand AdvanceSetting
        {
            get
            {
                if (_advanceSetting == null)
                {
                    // The can-execute check always returns true, so the view alone decides when
                    // the command is available; the command object is built once, on first read.
                    _advanceSetting = new RelayCommand<object>(AdvanceSettingClick, (arg) => { return true; });
                }
                return _advanceSetting;
            }
        }
        /// <summary>
        /// 复选框设置
        /// </summary>
        public ICommand CheckBoxClickedCommand
        {
            get
            {
                if (_checkBoxClickedCommand == null)
                {
                    // Built once on first read; the parameter passed to this command is the
                    // checkbox id that CheckBoxClicked parses.
                    _checkBoxClickedCommand = new RelayCommand<object>(CheckBoxClicked, (arg) => { return true; });
                }
                return _checkBoxClickedCommand;
            }
        }
        #endregion
        #region 重写函数
        /// <summary>
        /// 保存配置
        /// </summary>
        protected override bool SaveConfig(object o)
        {
            // The base class's save action runs here; the returned flag reports whether the write
            // through the converter succeeded.
            return Save(o);
        }

        /// <summary>
        /// 单击保存到所有按钮
        /// </summary>
        protected override bool SaveAllConfig(object o)
        {
            // Writes the current page state to every screen in the summary list.
            return SaveToAll(o);
        }

        /// <summary>
        /// 当屏幕配置文件切换时发生的事件
        /// </summary>
        protected override void SelectedScreenChanged()
        {
            // Reloads all flags and lists whenever the base class reports that a different screen
            // is selected.
            RefreshData();
        }
        #endregion
        #region 界面操作
        /// <summary>
        /// 保存
        /// </summary>
        /// <param name="obj"></param>
        private bool Save(object obj)
        {
            ScreenInfo Screen = ScreenSummaryViewModel.Screen;
            // With no selected screen there is nothing to save, so false is returned without
            // showing any message.
            if (Screen == null)
            {
                return false;
            }

            // Converts the current UI state with GetConfig and writes it for the selected screen;
            // on failure false is returned and no success message appears.
            if (!new MonitorItemDataConvert().SetMonitorItemConfig(GetConfig(), Screen.ScreenAddress))
            {
                return false;
            }
                // The success text comes from the application resource dictionary under the
                // "SaveSuccess" key.
                NovaMessageBox.Show(Application.Current.Resources["SaveSuccess"].ToString(), DialogTypeEnum.OK);
            
            return true;
        }

        /// <summary>
        /// 保存到所有屏幕上
        /// </summary>
        /// <param name="obj"></param>
        private bool SaveToAll(object obj)
        {
            // A selected screen is still required, because its address is passed to the converter
            // alongside the full list.
            if (ScreenSummaryViewModel.Screen == null)
            {
                return false;
            }

            // Gathers the address of every screen in the list, including the selected one, which
            // is also passed separately as the third argument.
            List<ScreenAddress> screenAddresses = new List<ScreenAddress>();
            foreach (var item in ScreenSummaryViewModel.Screens)
            {
                ScreenAddress screen = item.ScreenAddress;
                screenAddresses.Add(screen);
            }


            if (!new MonitorItemDataConvert().SetMonitorItemConfig(GetConfig(), screenAddresses, ScreenSummaryViewModel.Screen.ScreenAddress))
            {
                return false;
            }
            NovaMessageBox.Show(Application.Current.Resources["SaveSuccess"].ToString(), DialogTypeEnum.OK);

            return true;
        }
        /// <summary>
        /// 高级设置点击
        /// </summary>
        /// <param name="obj"></param>
        private void AdvanceSettingClick(object obj)
        {
            // obj is expected to be an AdvanceSettingType value. A null argument, a missing screen
            // address or no stored screen info makes the click do nothing.
            if (obj == null)
            {
                return;
            }

            if (ScreenSummaryViewModel?.Screen?.ScreenAddress == null)
            {
                return;
            }
            // The stored screen record supplies the topology that the dialog draws the boxes from.
            SystemScreenInfo screenInfo = DBManagerService.GetSystemScreenInfo(ScreenSummaryViewModel.Screen.ScreenAddress);
            if (screenInfo == null)
            {
                return;
            }

            AdvanceSettingType type = (AdvanceSettingType)obj;
            // Opens a modal dialog owned by the main window and centred on it. Its DataContext
            // must be a UC_AdvanceSettingViewMode for the cast below to succeed.
            UC_AdvanceSetting window = new UC_AdvanceSetting();
            window.Owner = Application.Current.MainWindow;
            window.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterOwner;
            UC_AdvanceSettingViewMode viewMode = (UC_AdvanceSettingViewMode)window.DataContext;

            // Each case draws the topology together with the current list for its monitor type.
            // After ShowDialog returns, the list property is replaced by a copy of the dialog's
            // RectItems, however the dialog was closed. For example, _FanAdvSet passes
            // DiffFansCount with SystemMonitorType.Fans and then writes the edited items back to
            // DiffFansCount.
            switch (type)
            {
                case AdvanceSettingType.hubSet:
                    viewMode.DarwRect(screenInfo.Topologys, ScreenSummaryViewModel.Screen.ScreenAddress, SystemMonitorType.MonitorCard, MCConfig);
                    window.ShowDialog();
                    MCConfig = viewMode.RectItems.ToList();
                    break;
                case AdvanceSettingType._FanAdvSet:
                    viewMode.DarwRect(screenInfo.Topologys, ScreenSummaryViewModel.Screen.ScreenAddress, SystemMonitorType.Fans, DiffFansCount);
                    window.ShowDialog();
                    DiffFansCount = viewMode.RectItems.ToList();
                    break;
                case AdvanceSettingType._PowerSet:
                    viewMode.DarwRect(screenInfo.Topologys, ScreenSummaryViewModel.Screen.ScreenAddress, SystemMonitorType.BoxPower, DiffBoxPowerCount);
                    window.ShowDialog();
                    DiffBoxPowerCount = viewMode.RectItems.ToList();
                    break;
                case AdvanceSettingType._PowerBackupSet:
                    viewMode.DarwRect(screenInfo.Topologys, ScreenSummaryViewModel.Screen.ScreenAddress, SystemMonitorType.PowerBackup, DiffPowerBackupCount);
                    window.ShowDialog();
                    DiffPowerBackupCount = viewMode.RectItems.ToList();
                    break;
                // Any other AdvanceSettingType value returns without the dialog ever being shown.
                default:
                    break;
            }
        }

        /// <summary>
        /// 复选框选中
        /// </summary>
        /// <param name="obj"></param>
        private void CheckBoxClicked(object obj)
        {
            // The argument is the checkbox id as text: 1 is the monitor card, 2 the Hub and 3 the
            // smart module. Text that is not a number makes int.Parse throw a FormatException.
            int i = int.Parse(obj.ToString());
            switch (i)
            {
                // Checking a box applies these rules: the monitor card excludes both Hub and smart
                // module, and Hub or smart module excludes the monitor card, while Hub and smart
                // module may both be on. Unchecking a box changes no other flag here.
                case 1:
                    {
                        if (IsConnectMC)
                        {
                            IsConnectHubMC = false;
                            IsConectSmartModule = false;
                        }
                        break;
                    }
                case 2:
                    {
                        if (IsConnectHubMC)
                        {
                            IsConnectMC = false;
                        }
                        break;
                    }
                case 3:
                    {
                        if (IsConectSmartModule)
                        {
                            IsConnectMC = false;
                        }
                        break;
                    }
                default:
                    break;
            }

            // Runs after every click, including one that cleared no other flag, so enablement
            // always follows the new connection state.
            UpdateVisibleAndEnable();
        }
        #endregion

        #region 界面刷新
        /// <summary>
        /// 刷新数据
        /// </summary>
        private void RefreshData()
        {
            lock (_uiLockObj)
            {
                // With no selected screen the method leaves every property as it was; the lock
                // statement still releases the lock on this early return.
                if (ScreenSummaryViewModel.Screen == null)
                {
                    return;
                }
                // Reads the stored configuration for the selected screen through the shared
                // converter.
                MonitorItemConfigModel configModel = monitorItemDataConvert.GetMonitorItemConfig(ScreenSummaryViewModel.Screen.ScreenAddress);
                IsConnectMC = configModel.HasMonitorCard;
                IsConnectHubMC = configModel.HasMonitorHub;
                IsConectSmartModule = configModel.HasSamrtModule;

                IsRefreshBoxHumidity = configModel.HasBoxHumidity;
                IsUpdateGeneralStatus = configModel.HasBoxDoor;
                IsFan = configModel.HasFans;

                // For separate fans, the IsSepConfigFans setter clears IsAllSameFansCount, and
                // FanCount keeps whatever value it already had.
                if (configModel.HasSepMonitorFans)
                {
                    IsSepConfigFans = true;
                }
                else
                {
                    IsAllSameFansCount = true;
                    FanCount = configModel.FansCount;
                }

                IsRefreshBoxPower = configModel.HasBoxPower;
                // The same choice is made for box power: separate settings select the "different"
                // option, otherwise the "same" option plus the stored count.
                if (configModel.HasSepMonitorPower)
                {
                    IsDiffBoxPower = true;
                }
                else
                {
                    IsSameBoxPower = true;
                    BoxPowerCount = configModel.BoxPowerCount;
                }


                IsSmoke = configModel.HasSmoke;
                IsRowLine = configModel.HasWinding;

                IsModuleVoltage = configModel.HasModuleVoltage;
                IsModuleTempurature = configModel.HasModuleTempurature;

                IsMultipPowerBackup = configModel.HasMultipPower;
                // The power backup pair and its count are updated only when multiple power backup
                // is on.
                if (IsMultipPowerBackup)
                {
                    if (configModel.HasSepMonitorPowerBackup)
                    {
                        IsDiffPowerBackup = true;
                    }
                    else
                    {
                        IsSamePowerBackup = true;
                        PowerBackupCount = configModel.PowerBackupCount;
                    }
                }

                // Clearing the four cached lists makes their getters reload them for this screen
                // on the next read, for example in GetConfig or when a dialog opens.
                MCConfig = null;
                DiffFansCount = null;
                DiffBoxPowerCount = null;
                DiffPowerBackupCount = null;
                // Runs last, so stored flags that the connection state does not allow are cleared.
                // For example, a stored config with fans on but neither monitor card nor Hub ends
                // with IsFan false.
                UpdateVisibleAndEnable();
            }
        }

        /// <summary>
        /// 获取当前配置
        /// </summary>
        /// <returns></returns>
        private MonitorItemConfigModel GetConfig()
        {
            // Any field not assigned below keeps the value the new model starts with.
            MonitorItemConfigModel configModel = new MonitorItemConfigModel();
            configModel.HasMonitorCard = IsConnectMC;
            configModel.HasMonitorHub = IsConnectHubMC;
            configModel.HasSamrtModule = IsConectSmartModule;

            if (IsConnectMC)
            {
                // Reading MCConfig here loads the list from the converter if it is still null.
                configModel.SepMCConfig = MCConfig.Select(item => item.ToParameterAdvanceExtended()).ToList();
            }

            // Humidity, smoke, door, fans and box power are written only when the monitor card or
            // the Hub is on. This matches UpdateVisibleAndEnable, which clears those options
            // otherwise.
            if (IsConnectMC || IsConnectHubMC)
            {
                configModel.HasBoxHumidity = IsRefreshBoxHumidity;
                configModel.HasSmoke = IsSmoke;
                configModel.HasBoxDoor = IsUpdateGeneralStatus;
                // The fan count or per-box fan list is written only when fans are monitored; if
                // neither fan option is selected, only HasFans is set.
                if (IsFan)
                {
                    configModel.HasFans = IsFan;

                    if (IsAllSameFansCount)
                    {//相同配置风扇
                        configModel.FansCount = FanCount;
                    }
                    else if (IsSepConfigFans)
                    {//独立配置风扇
                        configModel.HasSepMonitorFans = IsSepConfigFans;
                        configModel.SepFansConfig = DiffFansCount.Select(item => item.ToParameterAdvanceExtended()).ToList();
                    }
                }

                // Box power follows the same pattern: the "same" option writes a single count, the
                // "different" option writes the per-box list, which may be loaded lazily here.
                if (IsRefreshBoxPower)
                {
                    configModel.HasBoxPower = IsRefreshBoxPower;

                    if (IsSameBoxPower)
                    {//相同配置箱体功率
                        configModel.BoxPowerCount = BoxPowerCount;
                    }
                    else if (IsDiffBoxPower)
                    {//独立配置箱体功率
                        configModel.HasSepMonitorPower = IsDiffBoxPower;
                        configModel.SepPowerConfig = DiffBoxPowerCount.Select(item => item.ToParameterAdvanceExtended()).ToList();
                    }
                }
            }



            // Winding and the two module items are copied unconditionally, because
            // UpdateVisibleAndEnable has already cleared them when their hardware is not
            // connected.
            configModel.HasWinding = IsRowLine;

            configModel.HasModuleVoltage = IsModuleVoltage;
            configModel.HasModuleTempurature = IsModuleTempurature;

            // Backup settings are written only when multiple power backup is on; otherwise none of
            // its fields are set.
            if (IsMultipPowerBackup)
            {
                configModel.HasMultipPower = IsMultipPowerBackup;
                if (IsSamePowerBackup)
                {
                    configModel.PowerBackupCount = PowerBackupCount;
                }
                else if (IsDiffPowerBackup)
                {//独立配置主电源
                    configModel.HasSepMonitorPowerBackup = IsDiffPowerBackup;
                    configModel.SepPowerBackupConfig = DiffPowerBackupCount.Select(item => item.ToParameterAdvanceExtended()).ToList();
                }
            }

            return configModel;
        }

        /// <summary>
        /// 更具当前情况设置界面显示隐藏
        /// </summary>
        private void UpdateVisibleAndEnable()
        {
            //MC/Hub被中勾选,则风扇和箱体功率可用
            bool flag2 = IsConnectMC || IsConnectHubMC;
            // Each chained assignment passes the assigned value along, so all five enable flags
            // below end up equal to flag2; the locals only carry that value.
            bool backBool, dBool, oBool;
            FansEnabled = oBool = PowerSupplyEnabled = flag2;
            DoorSwitchEnabled = dBool = oBool;
            SmokeEnabled = backBool = dBool;
            HumidityEnabled = backBool;
            //MC/Hub都没有勾选,则所到参数不可用
            if (!flag2)
            {
                // Without the monitor card or the Hub, this switches off the five box options,
                // resets both pairs to their "same" option and sets both counts to 1, so GetConfig
                // uses none of the per-box lists.
                IsFan = oBool = IsRefreshBoxPower = false;
                IsUpdateGeneralStatus = dBool = oBool;
                IsSmoke = backBool = dBool;
                IsRefreshBoxHumidity = backBool;

                IsSameBoxPower = backBool = true;
                IsAllSameFansCount = backBool;
                FanCount = BoxPowerCount = 1;
            }

            // Winding is available with the monitor card or the smart module. For example, with
            // only the Hub on, winding is disabled and its flag is cleared.
            IsRowLineEnabled = IsConnectMC || IsConectSmartModule;
            if (!IsRowLineEnabled)
            {
                this.IsRowLine = false;
            }

            // Module temperature and voltage are available only with the smart module, and each
            // flag is cleared when its option is disabled.
            IsModuleTempuratureEnabled = backBool = IsConectSmartModule;
            IsModuleVoltageEnabled = backBool;
            if (!IsModuleVoltageEnabled)
            {
                IsModuleVoltage = false;
            }
            if (!IsModuleTempuratureEnabled)
            {
                IsModuleTempurature = false;
            }
            
        }
        #endregion
    }
}
