// Stand-in for the maker's professional settings dialog (Nova.LCT.GigabitSystem.UI.Form_ProfessorSetting): lists the displays, redundancy and chip data it was given.
using System.Collections.Generic;
using Nova.Forms.Dialogs;
using Nova.LCT.GigabitSystem.Common;
using Nova.LCT.Message.Client;

namespace Nova.LCT.GigabitSystem.UI
{
    public class Form_ProfessorSetting : StandInForm
    {
        private readonly Dictionary<string, List<SenderRedundancyInfo>> _senderRedundancyDic;

        public bool IsDemoMode { get; set; }
        public SaveDataToHWInfo SaveInfoToHW { get; set; }
        public ILCTServerBaseProxy ServerProxy { get; set; }
        public Dictionary<ChipType, ChipInfo> ScreenGainStepInfoDict { get; set; }
        public List<PhysicalDisplayInfo> PhysicalDisplayInfoList { get; set; }

        public Form_ProfessorSetting(Dictionary<string, List<SenderRedundancyInfo>> senderRedundancyDic)
            : base("Professional settings")
        {
            _senderRedundancyDic = senderRedundancyDic;
        }

        protected override IEnumerable<string> Describe()
        {
            yield return "Server ports: " + PortsOf(ServerProxy);
            yield return "Physical displays: " + CountOf(PhysicalDisplayInfoList);
            yield return "Ports with redundancy data: " + CountOf(_senderRedundancyDic);
            yield return "Chip types known: " + CountOf(ScreenGainStepInfoDict);
            yield return "Hardware save record: " + GivenOrNone(SaveInfoToHW);
            yield return "Demo mode: " + YesNo(IsDemoMode);
        }
    }
}
