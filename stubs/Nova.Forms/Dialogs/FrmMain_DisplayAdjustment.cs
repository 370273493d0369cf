// Stand-in for the maker's brightness/display adjustment window (Nova.LCT.GigabitSystem.UI.FrmMain_DisplayAdjustment): lists the card type, displays and sender data it was given; HideCustomGamma hides its custom-gamma button; once closed it reports so (ColseDisplayAdjustFormEvent with true).
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Nova.Forms.Dialogs;
using Nova.LCT.GigabitSystem.Common;
using Nova.LCT.Message.Client;

namespace Nova.LCT.GigabitSystem.UI
{
    public class FrmMain_DisplayAdjustment : StandInForm
    {
        private readonly ILCTServerBaseProxy _proxy;
        private readonly ScanBoardProperty _scanBoardProp;
        private readonly SenderProperty _senderProp;
        private readonly NSCardType _hwCardType;
        private readonly List<PhysicalDisplayInfo> _phyDisplayInfoList;
        private readonly Dictionary<ChipType, ChipInfo> _chipInherentPropertyDict;
        private readonly Dictionary<string, List<SenderRedundancyInfo>> _senderRedundancyDic;
        private readonly Dictionary<string, SenderProperty> _sysCOMSenderDict;
        private readonly Button _customGammaButton;

        public SystemType CurSystemType { get; set; }
        public bool IsLogin { get; set; }
        public SaveDataToHWInfo SaveDataToHW { get; set; }
        public bool IsDemoMode { get; set; }
        public bool IsEnableAutoAdjust { get; set; }

        /// <summary>Raised by the maker's window with its closed state (a bool) as sender.</summary>
        public event EventHandler ColseDisplayAdjustFormEvent;

        public FrmMain_DisplayAdjustment(ILCTServerBaseProxy proxy, ScanBoardProperty scanBoardProp, SenderProperty senderProp,
            NSCardType hwCardType, List<PhysicalDisplayInfo> phyDisplayInfoList, Dictionary<ChipType, ChipInfo> chipInherentPropertyDict,
            Dictionary<string, List<SenderRedundancyInfo>> senderRedundancyDic, Dictionary<string, SenderProperty> sysCOMSenderDict)
            : base("Display adjustment")
        {
            _proxy = proxy;
            _scanBoardProp = scanBoardProp;
            _senderProp = senderProp;
            _hwCardType = hwCardType;
            _phyDisplayInfoList = phyDisplayInfoList;
            _chipInherentPropertyDict = chipInherentPropertyDict;
            _senderRedundancyDic = senderRedundancyDic;
            _sysCOMSenderDict = sysCOMSenderDict;
            _customGammaButton = AddButton("button_customGamma", "Custom gamma", DialogResult.None);
        }

        public void HideCustomGamma(bool isHide)
        {
            _customGammaButton.Visible = !isHide;
        }

        /// <summary>Nothing keeps the stand-in open: it reports itself closed.</summary>
        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            base.OnFormClosed(e);
            ColseDisplayAdjustFormEvent?.Invoke(true, EventArgs.Empty);
        }

        protected override IEnumerable<string> Describe()
        {
            yield return "Server ports: " + PortsOf(_proxy);
            yield return "Card type: " + _hwCardType + ", system: " + CurSystemType;
            yield return "Physical displays: " + CountOf(_phyDisplayInfoList);
            yield return "Ports with redundancy data: " + CountOf(_senderRedundancyDic) + ", ports with sending card data: " + CountOf(_sysCOMSenderDict);
            yield return "Chip types known: " + CountOf(_chipInherentPropertyDict);
            yield return "Sending card data: " + GivenOrNone(_senderProp) + ", receiving card data: " + GivenOrNone(_scanBoardProp);
            yield return "Hardware save record: " + GivenOrNone(SaveDataToHW);
            yield return "Logged in: " + YesNo(IsLogin) + ", automatic adjustment allowed: " + YesNo(IsEnableAutoAdjust) + ", demo mode: " + YesNo(IsDemoMode);
        }
    }
}
