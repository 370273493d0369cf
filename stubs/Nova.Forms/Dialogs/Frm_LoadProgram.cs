// Stand-in for the maker's distributed program loader (DistributeLoadProgram.Frm_LoadProgram): lists the server's ports and the sender data it was given.
using System.Collections.Generic;
using Nova.Forms.Dialogs;
using Nova.LCT.GigabitSystem.Common;
using Nova.LCT.Message.Client;

namespace DistributeLoadProgram
{
    public class Frm_LoadProgram : StandInForm
    {
        public LCTServerMessageProxy LCTServerProxy { get; set; }
        public Dictionary<string, List<SenderModulationInfo>> SenderModulationInfoDic { get; set; }

        public Frm_LoadProgram()
            : base("Load program")
        {
        }

        protected override IEnumerable<string> Describe()
        {
            yield return "Server ports: " + PortsOf(LCTServerProxy);
            yield return "Ports with sender modulation data: " + CountOf(SenderModulationInfoDic);
        }
    }
}
