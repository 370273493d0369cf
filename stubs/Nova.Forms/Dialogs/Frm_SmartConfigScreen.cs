// Stand-in for the maker's quick screen-configuration dialog (Nova.LCT.GigabitSystem.UI.Frm_SmartConfigScreen): lists the port, card type, screens and sender data it was given; closing only hides it until SetCloseWindow(true); its advanced-configuration button hides it and hands the receiving-card data and versions it holds to the main window (EnterAdvancedConfigModeEvent).
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Nova.Forms.Dialogs;
using Nova.LCT.GigabitSystem.Common;
using Nova.LCT.GigabitSystem.HWConfigAccessor;
using Nova.LCT.Message.Client;

namespace Nova.LCT.GigabitSystem.UI
{
    public class Frm_SmartConfigScreen : StandInForm
    {
        private readonly SenderProperty _senderProp;
        private readonly ScanBoardProperty _scanBoardProp;
        private readonly Nova.LCT.GigabitSystem.DataBase.ModuleCabinetDataBase _moduleCabinetDB;
        private readonly Dictionary<ChipType, ChipInfo> _chipInherentPropertyDict;
        private readonly object _programConfig;
        private readonly bool _isAsynchronous;
        private bool _isCloseWindow;

        public ILCTServerBaseProxy ServerProxy { get; set; }
        public NSCardType HWCardType { get; set; }
        public string SelectedPortName { get; set; }
        public List<SenderRedundancyInfo> SenderReduInfoList { get; set; }
        public List<ILEDDisplayInfo> LEDDisplayInfo { get; set; }
        public ScanBoardProgramVersion ScanBoardVersionInfo { get; set; }

        public event EventHandler<EnterAdvancedConfigModeEventArgs> EnterAdvancedConfigModeEvent;

        /// <param name="programConfig">The program settings (a ProgramConfig, whose type the stubs do not declare yet).</param>
        public Frm_SmartConfigScreen(ILCTServerBaseProxy proxy, SenderProperty senderProp, ScanBoardProperty scanBoardProp,
            Nova.LCT.GigabitSystem.DataBase.ModuleCabinetDataBase moduleCabinetDB, Dictionary<ChipType, ChipInfo> chipInherentPropertyDict, NSCardType hwCardType,
            string selectedPortName, object programConfig, bool isAsynchronous)
            : base("Quick screen configuration")
        {
            ServerProxy = proxy;
            _senderProp = senderProp;
            _scanBoardProp = scanBoardProp;
            _moduleCabinetDB = moduleCabinetDB;
            _chipInherentPropertyDict = chipInherentPropertyDict;
            HWCardType = hwCardType;
            SelectedPortName = selectedPortName;
            _programConfig = programConfig;
            _isAsynchronous = isAsynchronous;
            AddButton("button_advancedConfig", "Advanced configuration", DialogResult.None).Click += OnAdvancedConfigClick;
        }

        private void OnAdvancedConfigClick(object sender, EventArgs e)
        {
            Hide();
            EnterAdvancedConfigModeEvent?.Invoke(this, new EnterAdvancedConfigModeEventArgs { IsLoadConfigFileSuccess = _scanBoardProp != null, ScanBoardProp = _scanBoardProp, ScanBoardVersionInfo = ScanBoardVersionInfo });
        }

        public void SetCloseWindow(bool isCloseWindow)
        {
            _isCloseWindow = isCloseWindow;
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
            yield return "Port: " + TextOf(SelectedPortName) + " (server ports: " + PortsOf(ServerProxy) + ")";
            yield return "Card type: " + HWCardType;
            yield return "Asynchronous device: " + YesNo(_isAsynchronous);
            yield return "Screens: " + CountOf(LEDDisplayInfo);
            yield return "Redundancy entries: " + CountOf(SenderReduInfoList);
            yield return "Chip types known: " + CountOf(_chipInherentPropertyDict);
            yield return "Sending card data: " + GivenOrNone(_senderProp) + ", receiving card data: " + GivenOrNone(_scanBoardProp);
            yield return "Receiving card versions: " + GivenOrNone(ScanBoardVersionInfo);
            yield return "Module library: " + GivenOrNone(_moduleCabinetDB) + ", program settings: " + GivenOrNone(_programConfig);
        }
    }
}
