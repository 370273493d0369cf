// Stand-in for the maker's advanced screen-configuration dialog (Nova.LCT.GigabitSystem.UI.Form_LEDScreenConfig): lists the port, card type, screens and sender data it was given; closing only hides it until SetCloseWindow(true); its quick-config button hands the receiving-card data back.
// As the maker's dialog reports a change, it raises ScreenInfoChangedEvent, SenderModulationInfoChangedEvent and
// ReduInformationChangeEvent with the port and lists it holds when it is first shown and when it is handed new lists.
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Nova.Forms.Dialogs;
using Nova.LCT.GigabitSystem.Common;
using Nova.LCT.GigabitSystem.HWConfigAccessor;
using Nova.LCT.Message.Client;
using Nova.Resource.Language;
using Nova.Windows.Forms;

namespace Nova.LCT.GigabitSystem.UI
{
    public delegate void ScreenInfoChangedEventHandler(object sender, ScreenInfoChangedEventArgs e);
    public delegate void SenderModulationInfoChangedEventHandler(object sender, SenderModulationInfoChangedEventArgs e);
    public delegate void BeginLoadProgramEventHandler(object sender, EventArgs e);
    public delegate void EndLoadProgramHandler(object sender, EventArgs e);
    public delegate void ReturnToQuickConfigModeEventHandler(object sender, ScanBoardProperty scanBoard);

    public class Form_LEDScreenConfig : StandInForm
    {
        private static string _staticLangFile;
        private readonly ILCTServerBaseProxy _proxy;
        private readonly Dictionary<ChipType, ChipInfo> _chipInherentPropertyDict;
        private readonly object _programConfig;
        private readonly Button _quickConfigButton;
        private bool _isCloseWindow;
        private List<ILEDDisplayInfo> _ledDisplayInfo;
        private List<SenderRedundancyInfo> _senderReduInfoList;
        private List<SenderModulationInfo> _senderModulationInfoList;

        public bool isTheAsynchronous;
        public bool isRefreshForm;

        public SenderProperty SenderProp { get; set; }
        public ScanBoardProperty ScanBoardProp { get; set; }
        public Nova.LCT.GigabitSystem.DataBase.ModuleCabinetDataBase ModuleCabinetDB { get; set; }
        public GraphicsDVIPortInfo GraphicsDVIInfo { get; set; }
        public List<ILEDDisplayInfo> LEDDisplayInfo
        {
            get { return _ledDisplayInfo; }
            set
            {
                _ledDisplayInfo = value;
                OnScreenInfoChanged();
            }
        }
        public NSCardType HWCardType { get; set; }
        public string SelectedPortName { get; set; }
        public List<SenderRedundancyInfo> SenderReduInfoList
        {
            get { return _senderReduInfoList; }
            set
            {
                _senderReduInfoList = value;
                OnReduInformationChanged();
            }
        }

        public List<SenderModulationInfo> SenderModulationInfoList
        {
            get { return _senderModulationInfoList; }
            set
            {
                _senderModulationInfoList = value;
                OnSenderModulationInfoChanged();
            }
        }
        public ScanBoardProgramVersion ScanBoardInfo { get; set; }
        public UserLoginType CurUserLoginType { get; set; }
        public SaveDataToHWInfo SaveDataToHW { get; set; }
        public bool IsDemoMode { get; set; }
        public bool IsTestMode { get; set; }
        public bool IsSendScreenInfo { get; set; }
        public bool IsSentReduInfo { get; set; }

        public event EventHandler DataBaseChangeEvent;
        public event ScreenInfoChangedEventHandler ScreenInfoChangedEvent;
        public event SenderModulationInfoChangedEventHandler SenderModulationInfoChangedEvent;
        public event EventHandler ReduInformationChangeEvent;
        public event BeginLoadProgramEventHandler BeginLoadProgramEvent;
        public event EndLoadProgramHandler EndLoadProgramEvent;
        public event ReturnToQuickConfigModeEventHandler ReturnToQuickConfigModeEvent;

        /// <param name="programConfig">The program settings (a ProgramConfig, whose type the stubs do not declare yet).</param>
        public Form_LEDScreenConfig(ILCTServerBaseProxy proxy, SenderProperty senderProp, ScanBoardProperty scanBoardProp,
            Nova.LCT.GigabitSystem.DataBase.ModuleCabinetDataBase moduleCabinetDB, GraphicsDVIPortInfo graphicsDVIPortInfo, List<ILEDDisplayInfo> ledDisplayInfoList,
            Dictionary<ChipType, ChipInfo> chipInherentPropertyDict, NSCardType hwCardType, string selectedPortName,
            object programConfig, bool isAsynchronous)
            : base("Screen configuration")
        {
            _proxy = proxy;
            SenderProp = senderProp;
            ScanBoardProp = scanBoardProp;
            ModuleCabinetDB = moduleCabinetDB;
            GraphicsDVIInfo = graphicsDVIPortInfo;
            LEDDisplayInfo = ledDisplayInfoList;
            _chipInherentPropertyDict = chipInherentPropertyDict;
            HWCardType = hwCardType;
            SelectedPortName = selectedPortName;
            _programConfig = programConfig;
            isTheAsynchronous = isAsynchronous;
            _quickConfigButton = AddButton("button_quickConfig", "Quick configuration", DialogResult.None);
            _quickConfigButton.Click += OnQuickConfigClick;
            if (_staticLangFile != null)
                MultiLanguageUtils.UpdateLanguage(_staticLangFile, this);
        }

        /// <summary>Language a screen-configuration window created later starts in.</summary>
        public static void UpdateStaticLanguage(string langFile, string protocalLangFile)
        {
            _staticLangFile = langFile;
        }

        public static void ShowDemoModeMsg()
        {
            CustomMessageBox.ShowCustomMessageBox(null, "This is not available in demo mode.", "", MessageBoxButtons.OK, MessageBoxIconType.Information);
        }

        public void SetCloseWindow(bool isCloseWindow)
        {
            _isCloseWindow = isCloseWindow;
        }

        public void SetQuickConfigButtonVisible(bool visible)
        {
            _quickConfigButton.Visible = visible;
        }

        /// <summary>Shows the current values again (the stand-in has a single page).</summary>
        public void UpdateLEDScreenConfigSelectedTab()
        {
            ShowDetails();
        }

        /// <summary>
        /// Writing the configuration page by page is the hardware's side; the stand-in has nothing
        /// of its own to save, and nothing reads a result.
        /// </summary>
        public void SaveToHardware()
        {
        }

        /// <summary>Reports the screens of the selected port; nothing while no port is chosen.</summary>
        private void OnScreenInfoChanged()
        {
            if (!string.IsNullOrEmpty(SelectedPortName))
            {
                ScreenInfoChangedEvent?.Invoke(this, new ScreenInfoChangedEventArgs { IsSuccessful = _ledDisplayInfo != null, CommPortName = SelectedPortName, LEDDisplayInfoList = _ledDisplayInfo });
            }
        }

        private void OnSenderModulationInfoChanged()
        {
            if (!string.IsNullOrEmpty(SelectedPortName))
            {
                SenderModulationInfoChangedEvent?.Invoke(this, new SenderModulationInfoChangedEventArgs { IsSuccessful = _senderModulationInfoList != null, CommPortName = SelectedPortName, SenderModulationInfoList = _senderModulationInfoList });
            }
        }

        private void OnReduInformationChanged()
        {
            if (!string.IsNullOrEmpty(SelectedPortName) && _senderReduInfoList != null)
            {
                ReduInformationChangeEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>Shown the first time: reports what it was created with.</summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            OnScreenInfoChanged();
            OnSenderModulationInfoChanged();
            OnReduInformationChanged();
        }

        private void OnQuickConfigClick(object sender, EventArgs e)
        {
            ReturnToQuickConfigModeEvent?.Invoke(this, ScanBoardProp);
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (!_isCloseWindow && e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                Hide();
            }
            base.OnFormClosing(e);
        }

        protected override IEnumerable<string> Describe()
        {
            yield return "Port: " + TextOf(SelectedPortName) + " (server ports: " + PortsOf(_proxy) + ")";
            yield return "Card type: " + HWCardType;
            yield return "Asynchronous device: " + YesNo(isTheAsynchronous);
            yield return "Screens: " + CountOf(LEDDisplayInfo);
            yield return "Redundancy entries: " + CountOf(SenderReduInfoList);
            yield return "Sender modulation entries: " + CountOf(SenderModulationInfoList);
            yield return "Chip types known: " + CountOf(_chipInherentPropertyDict);
            yield return "Sending card data: " + GivenOrNone(SenderProp) + ", receiving card data: " + GivenOrNone(ScanBoardProp);
            yield return "Receiving card versions: " + GivenOrNone(ScanBoardInfo) + ", DVI info: " + GivenOrNone(GraphicsDVIInfo);
            yield return "Module library: " + GivenOrNone(ModuleCabinetDB) + ", program settings: " + GivenOrNone(_programConfig);
            yield return "User: " + CurUserLoginType;
            yield return "Demo mode: " + YesNo(IsDemoMode) + ", test mode: " + YesNo(IsTestMode);
        }
    }
}
