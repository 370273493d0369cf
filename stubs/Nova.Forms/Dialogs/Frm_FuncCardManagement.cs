// Stand-in for the maker's function-card manager (Nova.FuncCard.UI.Frm_FuncCardManagement): lists the server's serial ports and what it was given; closing only hides it until IsCloseFrm is set.
using System.Collections.Generic;
using System.Windows.Forms;
using Nova.Forms.Dialogs;
using Nova.LCT.GigabitSystem.Common;
using Nova.LCT.Message.Client;

namespace Nova.FuncCard.UI
{
    public class Frm_FuncCardManagement : StandInForm
    {
        private readonly LCTServerMessageProxy _proxy;
        private string _serialPorts;
        private bool _isCustomPowerRunning;

        public SystemType CurSystemType { get; set; }
        public string CurrentAsyncSN { get; set; }
        public Dictionary<string, List<SenderRedundancyInfo>> CurSenderRedundancyDic { get; set; }
        /// <summary>True lets Close close the window; otherwise it is only hidden.</summary>
        public bool IsCloseFrm { get; set; }

        /// <summary>Nothing in the stand-in runs that must finish before the window may go.</summary>
        public bool IsAllowCloseFrm
        {
            get { return true; }
        }

        public Frm_FuncCardManagement(LCTServerMessageProxy proxy)
            : base("Function card management")
        {
            _proxy = proxy;
            UpdateConfigSerialPort();
        }

        /// <summary>Reads the server's serial ports again.</summary>
        public void UpdateConfigSerialPort()
        {
            _serialPorts = PortsOf(_proxy);
            ShowDetails();
        }

        /// <summary>
        /// The custom power control runs on the function cards; the stand-in only notes that it
        /// was started, and nothing reads a result.
        /// </summary>
        public void StartCustomPowerThread()
        {
            _isCustomPowerRunning = true;
            ShowDetails();
        }

        public void StopCustomPowerThread()
        {
            _isCustomPowerRunning = false;
            ShowDetails();
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (!IsCloseFrm && e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                Hide();
            }
            base.OnFormClosing(e);
        }

        protected override IEnumerable<string> Describe()
        {
            yield return "Serial ports: " + _serialPorts;
            yield return "System: " + CurSystemType + ", asynchronous device: " + TextOf(CurrentAsyncSN);
            yield return "Ports with redundancy data: " + CountOf(CurSenderRedundancyDic);
            yield return "Custom power control: " + (_isCustomPowerRunning ? "started" : "stopped");
        }
    }
}
