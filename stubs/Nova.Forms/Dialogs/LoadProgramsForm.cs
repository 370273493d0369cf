// Stand-in for the maker's program-loading dialog (Nova.LCT.GigabitSystem.UI.LoadProgramsForm): lists the server's ports and the language files it was given; raises its load and close events as it opens and closes.
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Nova.Forms.Dialogs;
using Nova.LCT.Message.Client;

namespace Nova.LCT.GigabitSystem.UI
{
    public delegate void FromChangeEventHandle(object sender, EventArgs e);
    public delegate void UpdateProgramChangeEventHandle(object sender, EventArgs e);

    public class LoadProgramsForm : StandInForm
    {
        private readonly ILCTServerBaseProxy _proxy;

        public string DistributorLangFile { get; set; }
        public string Sender3DLangFile { get; set; }
        public string HWInfoLangFileName { get; set; }
        public bool IsEnableSender { get; set; }

        /// <summary>Raised when the dialog opens.</summary>
        public event FromChangeEventHandle UpdateHardwareFromLoad;
        /// <summary>Raised when the dialog has closed.</summary>
        public event FromChangeEventHandle UpdateHardwareFromClosed;
        /// <summary>Raised by the maker's dialog around a program update; the stand-in updates nothing.</summary>
        public event UpdateProgramChangeEventHandle BegainUpdateProgramEvent;
        public event UpdateProgramChangeEventHandle EndUpdateProgramEvent;

        public LoadProgramsForm(ILCTServerBaseProxy proxy)
            : base("Load programs")
        {
            _proxy = proxy;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            UpdateHardwareFromLoad?.Invoke(this, EventArgs.Empty);
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            base.OnFormClosed(e);
            UpdateHardwareFromClosed?.Invoke(this, EventArgs.Empty);
        }

        protected override IEnumerable<string> Describe()
        {
            yield return "Server ports: " + PortsOf(_proxy);
            yield return "Sending cards may be updated: " + YesNo(IsEnableSender);
            yield return "Distributor language file: " + TextOf(DistributorLangFile);
            yield return "3D sender language file: " + TextOf(Sender3DLangFile);
            yield return "Hardware information language file: " + TextOf(HWInfoLangFileName);
        }
    }
}
