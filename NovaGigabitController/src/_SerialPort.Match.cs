/*
 * Reacts to serial-port match changes by having the function-card management form refresh its
 * configured serial port, creating that form on first use or after it was disposed. Calls from
 * other threads are forwarded to the UI thread with a synchronous Invoke, and any exception is
 * only written to debug output.
 */
namespace Nova.GigabitController
{
    using Nova.FuncCard.UI;
    using Nova.LCT.Message.Client;
    using System;

    public partial class FormMain
    {
        private void SerialPortMatch_CommPortMatchInfoIsChangedEvent(object sender, EventArgs e)
        {
            try
            {
                if (!base.InvokeRequired)
                {
                    if ((this._frmFuncCard == null) || this._frmFuncCard.IsDisposed)
                    {
                        // The server proxy is cast to LCTServerMessageProxy; if it is another type
                        // the cast throws and the catch below logs it.
                        this._frmFuncCard = new Frm_FuncCardManagement((LCTServerMessageProxy) this._proxy);
                    }
                    this._frmFuncCard.UpdateConfigSerialPort();
                }
                else
                {
                    EventHandler handler = new EventHandler(this.SerialPortMatch_CommPortMatchInfoIsChangedEvent);
                    base.Invoke(handler, new object[] { sender, e });
                }
            }
            catch (Exception exception)
            {
                System.Diagnostics.Debug.WriteLine(exception.ToString());
            }
        }
    }
}
