using System;
using System.Linq;
using System.Windows.Forms;
using Nova.LCT.GigabitSystem.Common;
using Nova.LCT.Message.Client;

namespace Embedded.Tests
{
    /// <summary>
    /// Scenarios of the asynchronous system search and device login, the hidden key sequences and
    /// the outside tools started by path.
    /// </summary>
    public static partial class ControllerHost
    {
        /// <summary>
        /// Chooses the asynchronous system, searches for asynchronous systems and shows the systems
        /// listed and the proxy registered.
        /// </summary>
        private static void AsyncSearch(string[] args)
        {
            Call("toolStripMenuItem_testItem_Click", null, EventArgs.Empty);
            Call("ToolStripMenuItem_searchAsySys_Click", null, EventArgs.Empty);
            var devices = (ToolStripMenuItem)Field("toolStripMenuItem_changeDevice");
            Pump(() => devices.DropDownItems.OfType<ToolStripMenuItem>().Any(i => i.Checked));
            foreach (ToolStripMenuItem item in devices.DropDownItems)
                Show("system", item.Text + (item.Checked ? " checked" : ""));
            Show("asySystemIP", Field("_asySystemIP"));
            Show("proxy", Field("_proxy").GetType().Name + " registered " + ((ILCTServerBaseProxy)Field("_proxy")).IsRegisted);
            Show("remoteAddr", TextOf("label_remoteAddr"));
            Show("connected", TextOf("label_connectedStatus"));
        }

        /// <summary>
        /// In the system args[3] (asynchronous: chosen from the system menu first), logs in to the
        /// first asynchronous device with each password args[4..] in turn.
        /// </summary>
        private static void AsyncDeviceLogin(string[] args)
        {
            if (args[3] == "asynchronous")
                Call("toolStripMenuItem_testItem_Click", null, EventArgs.Empty);
            Pump(() => ((ILCTServerBaseProxy)Field("_proxy")).EquipmentTable.Count > 0);
            Show("proxy", Field("_proxy").GetType().Name);
            UserOn("Frm_AsyncDeviceList", form =>
            {
                Show("devices", string.Join(",", UserFind<ListBox>(form, "listBox_devices").Items.Cast<AsyncDeviceInfo>().Select(d => d.Sn)));
                foreach (string password in args.Skip(4))
                {
                    UserFind<TextBox>(form, "textBox_password").Text = password;
                    UserFind<Button>(form, "button_login").PerformClick();
                    Show("login " + password, form.DialogResult);
                }
                // the program's login handler has run before the dialog returns
                Show("handled", ((UserLoginInfo)Field("_userLoginInfo")).UserLoginType);
                if (form.DialogResult != DialogResult.OK)
                    form.Close();
            });
            Call("ToolStripMenuItem_LoginAsynDevice_Click", null, EventArgs.Empty);
            Show("loginType", ((UserLoginInfo)Field("_userLoginInfo")).UserLoginType);
            Show("selected", _form.SelectDeviceInfo == null ? "none" : _form.SelectDeviceInfo.Sn);
            Show("careRegistration", ((ToolStripItem)Field("toolStripButton_CareRegistration")).Available);
        }

        /// <summary>
        /// Types each key sequence args[4..] into the window after an advanced login with the
        /// password args[3] ("right": the one in use) and shows the hidden dialogs that opened.
        /// </summary>
        private static void HiddenKeys(string[] args)
        {
            var watch = new Timer { Interval = 100 };
            watch.Tick += (s, e) =>
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Visible && f != _form && f.Modal).ToList())
                {
                    Show("opened", form.GetType().Name);
                    form.Close();
                }
            };
            UserOn("Frm_UserLogin", form =>
            {
                UserFind<TextBox>(form, "textBox_password").Text = args[3] == "right" ? (string)Field("ADVANCED_USER_PW") : args[3];
                UserFind<Button>(form, "button_ok").PerformClick();
                Show("login", form.DialogResult);
                if (form.DialogResult != DialogResult.OK)
                    form.Close();
            });
            Call("ToolStripMenuItem_AdvanceLogin_Click", null, EventArgs.Empty);
            watch.Start();
            foreach (string keys in args.Skip(4))
            {
                // typed a moment later, as a user does once the window is back
                DateTime now = DateTime.Now;
                Pump(() => DateTime.Now > now.AddSeconds(0.5));
                Show("typed", keys);
                TypeKeys(keys);
            }
            watch.Stop();
            Show("selfTestButton", ((ToolStripItem)Field("toolStripButton_selfTest")).Available);
        }

        /// <summary>
        /// Hands each key to the window's focused control as the message loop does: the dialog keys
        /// (mnemonics) first, then the control, whose form previews it. Keys are lost while nothing
        /// has the focus, as a user's are.
        /// </summary>
        private static void TypeKeys(string keys)
        {
            Control focused = _form.Focused ? _form : null;
            for (Control c = _form; c != null; c = c is ContainerControl ? ((ContainerControl)c).ActiveControl : null)
            {
                if (c.Focused)
                    focused = c;
            }
            if (focused == null)
            {
                Show("keysLost", keys);
                return;
            }
            foreach (char key in keys)
            {
                Message message = Message.Create(focused.Handle, 0x0102, (IntPtr)key, IntPtr.Zero); // WM_CHAR
                if (!focused.PreProcessMessage(ref message))
                    typeof(Control).GetMethod("WndProc", Members).Invoke(focused, new object[] { message });
            }
        }

        /// <summary>Starts the calculator and the test tool (menu and toolbar) and shows their messages.</summary>
        private static void OutsideTools(string[] args)
        {
            UserAnswerMessage("calculator");
            Call("ToolStripMenuItem_caculator_Click", null, EventArgs.Empty);
            UserAnswerMessage("testTool");
            Call("ToolStripMenuItem_testTool_Click", null, EventArgs.Empty);
            UserAnswerMessage("testToolButton");
            Call("toolStripButtonTestTool_Click", null, EventArgs.Empty);
        }
    }
}
