/*
 * Drives the main window's debug, device-state, soft-space and network-display handlers through
 * reflection, then checks their effects by reading bytes back from the simulated controller.
 * AnswerMessages installs a timer that answers each message box and counts it in _messages.
 * ClickAndWait waits on that count, so AnswerMessages must run before any click that leads to a
 * box. WhenOpen must be set up before the call that opens a modal form, because that call only
 * returns once the form closes; its action then runs from a timer tick inside the form's own
 * message loop. ReadBack pumps the message loop until its request's callback has set the result.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Nova.Equipment.Protocol.TGProtocol;
using Nova.GigabitController.StateSetting;
using Nova.IO.Port;
using Nova.LCT.GigabitSystem.Common;
using Nova.LCT.GigabitSystem.CommonInfoAccessor;
using Nova.LCT.Message.Client;
using Nova.Message.Common;
using Nova.Windows.Forms;

namespace Embedded.Tests
{
    /// <summary>
    /// The debug page (FrmDebuger), the device state settings (SenderStateForm), the soft space
    /// test (SoftSpaceTest) and the network display test (Form_PlutoDisplayTest), each opened by
    /// the main window's own handler; every message box is answered and shown as "message".
    /// </summary>
    public static partial class ControllerHost
    {
        /// <summary>
        /// Only ever grows; ClickAndWait compares it against the value taken just before its click.
        /// </summary>
        private static int _messages;

        /// <summary>Reads bytes back from the simulated controller through the program's proxy ("timeout" when no card answers).</summary>
        private static string ReadBack(string port, byte device, byte sender, byte portIndex, ushort board, uint address, int length)
        {
            // The result stays null until the callback runs, so if no callback comes within Pump's
            // 15 s the method returns null, not "timeout". The address is split into its high and
            // low 16 bits, for example 0x020001E9 into 0x0200 and 0x01E9.
            string result = null;
            ((ILCTServerBaseProxy)Field("_proxy")).SendRequestReadData(new PackageRequestReadData(port, 0xFE, sender, device, portIndex, board, address >> 16, (ushort)address, 0, 1000, "ReadBack", length, null,
                (s, e) => result = e.Request.CommResult == CommResults.Success ? BitConverter.ToString(((PackageRequestReadData)e.Request).Data) : "timeout"));
            Pump(() => result != null);
            return result;
        }

        /// <summary>Answers every message box that opens (the program's and Mono's own) with its first button.</summary>
        private static void AnswerMessages()
        {
            // A Windows Forms timer ticks in whichever message loop the UI thread is running, so
            // boxes opened inside modal calls are answered too.
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f is CustomMessageBox || f.GetType().Name == "MessageBoxForm").ToList())
                {
                    // Mono's MessageBox keeps its text in a field of its own.
                    Show("message", box is CustomMessageBox ? ((CustomMessageBox)box).Message : box.GetType().GetField("msgbox_text", Members).GetValue(box));
                    // Setting DialogResult ends the box's modal loop, so the program's call that
                    // showed it returns OK.
                    box.DialogResult = DialogResult.OK;
                    _messages++;
                }
            };
            timer.Start();
        }

        /// <summary>Runs the action once on the first visible form of type T (a modal dialog, say).</summary>
        private static void WhenOpen<T>(Action<T> action) where T : Form
        {
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                // Only a visible form counts, so the action waits until the dialog is actually
                // shown, not merely created.
                T form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
                if (form == null)
                    return;
                // The timer is stopped before the action runs because the action pumps messages
                // itself, and a second tick would otherwise run it again.
                timer.Stop();
                action(form);
            };
            timer.Start();
        }

        private static T Find<T>(Form form, string name) where T : Control
        {
            // Single throws when the name is missing or matches more than one control, so a
            // renamed control fails the scenario at once.
            return (T)form.Controls.Find(name, true).Single();
        }

        /// <summary>Clicks the button and waits until the message box it leads to has been answered.</summary>
        private static void ClickAndWait(Form form, string button)
        {
            int before = _messages;
            Find<Button>(form, button).PerformClick();
            // The wait ends after any box is answered following the click; if none comes, it gives
            // up after 15 s and the scenario goes on.
            Pump(() => _messages > before);
        }

        private static void DebugPage(string[] args)
        {
            AnswerMessages();
            Call("ToolStripMenuItem_debugPage_Click", null, EventArgs.Empty);
            var debuger = (Form)Field("_frmDebuger");
            Show("port", Find<Control>(debuger, "comboBox_SerilPort").Text);
            // The byte cast prints the chip type as two hex digits, so a value of 10 shows as
            // "0A".
            Show("chip", ((byte)((ScanBoardProperty)Field("_scanBoardProp")).StandardLedModuleProp.DriverChipType).ToString("X2"));
            foreach (string bit in new[] { "numericUpDownR_low7", "numericUpDownR_low0", "numericUpDownG_high1", "numericUpDownB_low2", "numericUpDownRS_high3" })
                Find<NumericUpDown>(debuger, bit).Value = 1;
            ClickAndWait(debuger, "crystalButton_SendChipCfg");
            ClickAndWait(debuger, "crystalButton_SendChipCfgSecond");
            // sender 1 of COM3: the broadcast reached every receiving card of the port
            Show("config register", ReadBack("COM3", 1, 1, 0, 0, AddressMapping.Scanner_ConfigRegisterAddr, 11));
            Show("second register", ReadBack("COM3", 1, 0, 1, 0, AddressMapping.Scanner_ConfigRegisterWrite3Addr, 11));
            Show("other port", ReadBack("COM4", 1, 0, 0, 0, AddressMapping.Scanner_ConfigRegisterAddr, 11));
        }

        private static void DebugPageFaults(string[] args)
        {
            AnswerMessages();
            Call("ToolStripMenuItem_debugPage_Click", null, EventArgs.Empty);
            var debuger = (Form)Field("_frmDebuger");
            // Sends first to sender 5 alone, then again after the proxy has been unregistered;
            // each attempt is expected to end in a message box.
            Find<RadioButton>(debuger, "radioButton_sendToSpecial").Checked = true;
            Find<NumericUpDown>(debuger, "numericUpDown_sender").Value = 5;
            ClickAndWait(debuger, "crystalButton_SendChipCfg");
            ((LCTServerMessageProxy)Field("_proxy")).UnRegister();
            ClickAndWait(debuger, "crystalButton_SendChipCfg");
        }

        /// <summary>
        /// Each argument after the settings file is one press of Set: the ports to tick, a slash,
        /// the function boxes to tick (comma separated, either may be empty).
        /// </summary>
        private static void DeviceState(string[] args)
        {
            AnswerMessages();
            WhenOpen<SenderStateForm>(form =>
            {
                var grid = Find<DataGridView>(form, "dataGridViewDeviceList");
                // Every argument must contain the slash, for example "COM3,COM4/checkBox_a" ticks
                // ports COM3 and COM4 and one function box.
                foreach (string[] choice in args.Skip(3).Select(a => a.Split('/')))
                {
                    foreach (DataGridViewRow row in grid.Rows)
                        row.Cells[0].Value = choice[0].Split(',').Contains(((DeviceInfo)row.DataBoundItem).Comport);
                    // RemoveEmptyEntries lets the part after the slash be empty, in which case no
                    // function box is ticked.
                    foreach (Control function in choice[1].Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(name => form.Controls.Find(name, true).Single()))
                    {
                        // Any control other than a check box is cast to a radio button, so another
                        // kind of control throws here.
                        if (function is CheckBox)
                            ((CheckBox)function).Checked = true;
                        else
                            ((RadioButton)function).Checked = true;
                    }
                    ClickAndWait(form, "crystalButton_Set");
                }
                // Closing the form ends the modal call below, letting the scenario move on to the
                // read-backs.
                form.Close();
            });
            // This call blocks while the state form is open, so every press is made from inside
            // the WhenOpen action.
            Call("EquiSetToolStripMenuItem_Click", null, EventArgs.Empty);
            foreach (string port in new[] { "COM3", "COM4" })
            {
                // Each read returns a single byte, and the two recovery reads are joined with a
                // space, as in "01 00".
                Show(port + " recovery", ReadBack(port, 0, 0, 0, 0, 0x020001E9, 1) + " " + ReadBack(port, 0, 0, 0, 0, 0x0200009C, 1));
                Show(port + " switch", ReadBack(port, 1, 0, 0, 0, 0x02000051, 1));
            }
        }

        private static void SoftSpace(string[] args)
        {
            AnswerMessages();
            Call("toolStripButton1_Click", null, EventArgs.Empty);
            var test = (Form)Field("_softSpaceTestFrm");
            // args[3] lists button names separated by commas; each button is clicked and its
            // message box awaited in turn.
            foreach (string button in args[3].Split(','))
                ClickAndWait(test, button);
            test.Close();
            // a new window reads the soft space again
            Call("toolStripButton1_Click", null, EventArgs.Empty);
            test = (Form)Field("_softSpaceTestFrm");
            ClickAndWait(test, "btn_ReadSoftSpace");
            var accessor = (NewSoftSpaceBasicAccessor)test.GetType().GetField("_newSoftSpaceAccessor", Members).GetValue(test);
            FileObject file;
            // Indices start at 0 and the loop stops at the first index GetFileInfo rejects; every
            // file's data must hold at least 130 bytes.
            for (int i = 0; accessor.GetFileInfo(i, out file); i++)
                Show("file", file.FileType + " " + file.Version + " " + file.Data.Length + " " + file.Data[129]);
        }

        private static void NetDisplayTest(string[] args)
        {
            AnswerMessages();
            // Any fourth argument deletes the simulated settings file before the test system is
            // chosen.
            if (args.Length > 3)
                File.Delete(args[2]);
            Call("toolStripMenuItem_testItem_Click", null, EventArgs.Empty);
            var proxy = (ILCTServerBaseProxy)Field("_proxy");
            // With that extra argument the condition holds at once, so the counts are shown
            // without waiting for two controllers.
            Pump(() => proxy.EquipmentTable.Count == 2 || args.Length > 3);
            Show("proxy", proxy.GetType().Name);
            Show("net controllers", proxy.EquipmentTable.Count);
            Show("address", TextOf("label_remoteAddr"));
            Show("connected", TextOf("label_connectedStatus"));
            Show("net status", TextOf("toolStripStatusLabel_ServerStatus"));
            Call("ToolStripMenuItem_testTool_Click", null, EventArgs.Empty);
            var test = (Form)Field("_displayTest");
            Show("display test", string.Join("|", ((ListBox)test.Controls.Find("listBox_state", true).Single()).Items.Cast<object>()));
            // Checks that the display test was handed the very proxy object the main window holds.
            Show("same server", ReferenceEquals(test.GetType().GetProperty("NetProxy").GetValue(test), proxy));
        }
    }
}
