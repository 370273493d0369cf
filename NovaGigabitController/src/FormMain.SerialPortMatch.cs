/*
 * Starts and stops the serial-port matching helper. Starting builds a SerialPortMatch over the
 * serial-match and sender-SN configuration files, attaches the change handler and initialises it.
 * Stopping detaches the handler, terminates the helper and clears the field, and does nothing when
 * no helper is held.
 */
namespace Nova.GigabitController
{
    using Nova.LCT.GigabitSystem.Common;
    using System;

    public partial class FormMain
    {
        private void StartSerilaPortMatch()
        {
            this._serialPortMatch = new SerialPortMatch(this._proxy, ConfigFile.LCT_SERIALMATCH_CONFIGFILE, ConfigFile.LCT_SENDERSNLIST_CONFIGFILE);
            this._serialPortMatch.CommPortMatchInfoIsChangedEvent += new EventHandler(this.SerialPortMatch_CommPortMatchInfoIsChangedEvent);
            this._serialPortMatch.Initalize();
        }

        private void StopSerilaPortMatch()
        {
            if (this._serialPortMatch != null)
            {
                this._serialPortMatch.CommPortMatchInfoIsChangedEvent -= new EventHandler(this.SerialPortMatch_CommPortMatchInfoIsChangedEvent);
                this._serialPortMatch.Terminate();
                this._serialPortMatch = null;
            }
        }
    }
}
