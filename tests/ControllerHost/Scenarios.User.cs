using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Nova.LCT.GigabitSystem.Common;
using Nova.Windows.Forms;

namespace Embedded.Tests
{
    /// <summary>
    /// Scenarios of the program's own dialogs: configuration export / import, password change and
    /// logins, hardware information, about, start position and update notes. Modal dialogs are
    /// answered by steps that a timer runs in turn while the dialog's own message loop runs.
    /// </summary>
    public static partial class ControllerHost
    {
        private static readonly Queue<Func<Action>> _userSteps = new Queue<Func<Action>>();
        private static Timer _userStepTimer;

        /// <summary>Queues a step: ready() returns what to do once it can be done, else null.</summary>
        private static void UserStep(Func<Action> ready)
        {
            _userSteps.Enqueue(ready);
            if (_userStepTimer != null)
                return;
            _userStepTimer = new Timer { Interval = 100 };
            _userStepTimer.Tick += (s, e) =>
            {
                Action act = _userSteps.Count > 0 ? _userSteps.Peek()() : null;
                if (act == null)
                    return;
                _userSteps.Dequeue();
                // Run outside the tick: a timer does not tick again while its handler runs, and
                // the step may open another modal dialog that a later step answers.
                _form.BeginInvoke(act);
            };
            _userStepTimer.Start();
        }

        /// <summary>Queues a step on the open window of the given class.</summary>
        private static void UserOn(string formClass, Action<Form> act)
        {
            UserStep(() =>
            {
                Form form = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.GetType().Name == formClass && f.Visible);
                return form == null ? (Action)null : () => act(form);
            });
        }

        private static T UserFind<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true).Single();
        }

        /// <summary>Shows the next message box's text under the name and closes it.</summary>
        private static void UserAnswerMessage(string name)
        {
            UserOn("CustomMessageBox", box =>
            {
                Show(name, ((CustomMessageBox)box).Message);
                box.DialogResult = DialogResult.OK;
            });
        }

        /// <summary>Types the file name into the next open / save file dialog and confirms it.</summary>
        private static void UserChooseFile(string fileName)
        {
            UserOn("DialogForm", form =>
            {
                var dialog = (FileDialog)form.GetType().GetField("owner", Members).GetValue(form);
                ((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", Members).GetValue(dialog)).Text = fileName;
                ((Button)typeof(FileDialog).GetField("openSaveButton", Members).GetValue(dialog)).PerformClick();
            });
        }

        /// <summary>The login and configuration menu items now available.</summary>
        private static void ShowUserMenus()
        {
            string[] items = { "ToolStripMenuItem_AdvanceLogin", "ToolStripMenuItem_AdvanceLogout", "ToolStripMenuItem_UpdatePassWord", "ToolStripMenuItem_screenConfig", "ToolStripMenuItem_debugPage" };
            Show("menus", string.Join(",", items.Where(i => ((ToolStripItem)Field(i)).Available).Select(i => i.Substring(i.IndexOf('_') + 1))));
        }

        /// <summary>
        /// Exports the configuration to args[3], loses the configuration's and the documents' LCT
        /// folders, imports args[4] and shows what is back.
        /// </summary>
        private static void ConfigExportImport(string[] args)
        {
            string configLct = ConstValue.CONFIG_FOLDER + "LCT";
            string documentsLct = ConstValue.MYDOCUMENT_PATH + "LCT";
            UserOn("Frm_ImportExportAllConfig", form => UserFind<Button>(form, "crystalButton_Export").PerformClick());
            UserChooseFile(args[3]);
            UserAnswerMessage("export");
            UserOn("Frm_ImportExportAllConfig", form =>
            {
                foreach (string folder in new[] { configLct, documentsLct }.Where(Directory.Exists))
                    Directory.Delete(folder, true);
                UserFind<Button>(form, "crystalButton_Import").PerformClick();
            });
            UserChooseFile(args[4]);
            UserAnswerMessage("import");
            UserOn("Frm_ImportExportAllConfig", form => UserFind<Button>(form, "crystalButton_cancel").PerformClick());
            Call("ToolStripMenuItem_ConfigImpExp_Click", null, EventArgs.Empty);
            Show("configLct", string.Join(",", Directory.Exists(configLct) ? Directory.GetFiles(configLct).Select(Path.GetFileName) : new string[0]));
            Show("documentsLct", string.Join(",", Directory.Exists(documentsLct) ? Directory.GetFiles(documentsLct).Select(Path.GetFileName) : new string[0]));
        }

        /// <summary>Answers the next password dialog with the old and new password and shows its message.</summary>
        private static void UserUpdatePassword(string oldPassword, string newPassword)
        {
            UserOn("Frm_UserPwdUpdate", form =>
            {
                UserFind<TextBox>(form, "textBox_OldPwd").Text = oldPassword;
                UserFind<TextBox>(form, "textBox_NewPwd").Text = newPassword;
                UserFind<TextBox>(form, "textBox_NewPwdDouble").Text = newPassword;
                UserFind<Button>(form, "crystalButton_ok").PerformClick();
            });
            UserAnswerMessage("message " + newPassword);
        }

        /// <summary>
        /// Logs in as advanced user with the password in use, then changes it: a wrong old one,
        /// 666 and 123456 first, then args[3].
        /// </summary>
        private static void PasswordChange(string[] args)
        {
            string password = (string)Field("ADVANCED_USER_PW");
            Show("passwordInUse", password);
            LoginWhenAsked(password);
            Call("ToolStripMenuItem_AdvanceLogin_Click", null, EventArgs.Empty);
            ShowUserMenus();
            UserUpdatePassword("not" + password, args[3]);
            UserUpdatePassword(password, "666");
            UserUpdatePassword(password, "123456");
            UserUpdatePassword(password, args[3]);
            Call("ToolStripMenuItem_UpdatePassWord_Click", null, EventArgs.Empty);
            Show("passwordInUse", Field("ADVANCED_USER_PW"));
        }

        /// <summary>Advanced login with the passwords args[3..] in turn, logout, then debugger login.</summary>
        private static void UserLogins(string[] args)
        {
            ShowUserMenus();
            LoginWhenAsked(args.Skip(3).ToArray());
            Call("ToolStripMenuItem_AdvanceLogin_Click", null, EventArgs.Empty);
            ShowUserMenus();
            Call("ToolStripMenuItem_AdvanceLogout_Click", null, EventArgs.Empty);
            ShowUserMenus();
            LoginWhenAsked("555");
            Call("ToolStripMenuItem_debugerLogin_Click", null, EventArgs.Empty);
            ShowUserMenus();
        }

        /// <summary>
        /// Opens the hardware information and refreshes every card ("all" in args[3]) or only the
        /// receiving card args[3] of the first port; shows the version tree and the read log.
        /// </summary>
        private static void HardwareInfo(string[] args)
        {
            UserOn("Frm_HWInfo", form =>
            {
                if (args[3] != "all")
                {
                    UserFind<RadioButton>(form, "radioButton_RefreshSingle1").Checked = true;
                    UserFind<NumericUpDown>(form, "numericUpDown_ScanerBo").Value = int.Parse(args[3]);
                }
                UserFind<Button>(form, "button_RefreshVer1").PerformClick();
            });
            UserStep(() =>
            {
                Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "Frm_HWInfo");
                if (form == null || !UserFind<Button>(form, "button_RefreshVer1").Enabled || UserFind<ListBox>(form, "listBoxUserMessage").Items.Count == 0
                    || Application.OpenForms.OfType<Nova.LCT.GigabitSystem.UI.Form_ProcessingEx>().Any())
                    return null;
                return () =>
                {
                    var nodes = new Stack<TreeNode>(UserFind<TreeView>(form, "TreeView_HWVersionInfo").Nodes.Cast<TreeNode>().Reverse());
                    while (nodes.Count > 0)
                    {
                        TreeNode node = nodes.Pop();
                        Show("node", node.FullPath.Replace(node.TreeView.PathSeparator, " > "));
                        foreach (TreeNode child in node.Nodes.Cast<TreeNode>().Reverse())
                            nodes.Push(child);
                    }
                    foreach (object line in UserFind<ListBox>(form, "listBoxUserMessage").Items)
                        Show("log", line.ToString().Substring(line.ToString().IndexOf("--") + 2));
                    form.Close();
                };
            });
            Call("ToolStripMenuItem_hwInfo_Click", null, EventArgs.Empty);
        }

        /// <summary>Opens the about box, sets the start position to args[3], args[4] and opens the update notes.</summary>
        private static void AboutPositionUpdateInfo(string[] args)
        {
            UserOn("AboutBox", form =>
            {
                Show("aboutTitle", form.Text);
                foreach (string label in new[] { "labelVersion", "labelCompanyName", "labelCopyright", "linkLabel_URLAddress" })
                    Show("about", UserFind<Control>(form, label).Text);
                form.Close();
            });
            Call("ToolStripMenuItem_aboutFrom_Click", null, EventArgs.Empty);

            UserOn("Frm_SetMainPosition", form =>
            {
                UserFind<NumericUpDown>(form, "textBox_StartX").Value = int.Parse(args[3]);
                UserFind<NumericUpDown>(form, "textBox_StartY").Value = int.Parse(args[4]);
                UserFind<Button>(form, "crystalButton_ok").PerformClick();
            });
            Call("ToolStripMenuItem_SetStart_Click", null, EventArgs.Empty);
            Show("location", _form.Location.X + "," + _form.Location.Y);

            UserOn("Frm_UpdateInfo", form =>
            {
                Show("updateTitle", form.Text);
                Show("updateText", UserFind<Control>(form, "txt_UpdateInfo").Text.Trim().Replace("\r", "").Replace("\n", "|"));
                Show("updateButton", UserFind<Button>(form, "okButton").Text);
                UserFind<Button>(form, "okButton").PerformClick();
            });
            Call("ToolStripMenuItem_UpdateInfo_Click", null, EventArgs.Empty);
        }

        /// <summary>The window's position after the start.</summary>
        private static void StartLocation(string[] args)
        {
            Show("location", _form.Location.X + "," + _form.Location.Y);
        }
    }
}
