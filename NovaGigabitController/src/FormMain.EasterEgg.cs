/*
 * Watches the main window's typed characters for several secret key sequences and opens hidden
 * tools when one is completed. Any user can toggle a self-test toolbar button. advanceUser and
 * SysEngineer logins can open a program-loading dialog or OpenLoadDISProgram, and advanceUser
 * alone can open an EDID-writing dialog. Each sequence keeps its own index into its password
 * field, so all of them are followed at once from one stream of KeyPress characters. The two
 * overrides keep that stream flowing: plain letters that match a menu mnemonic still reach
 * KeyPress, and focus returns to the form after a modal dialog.
 */
namespace Nova.GigabitController
{
    using Nova.LCT.GigabitSystem.Common;
    using Nova.LCT.GigabitSystem.UI;
    using System;
    using System.Linq;
    using System.Windows.Forms;

    public partial class FormMain
    {
        /// <summary>
        /// Mono hands a plain letter to the menu whose mnemonic it is (系统(&amp;S), 工具(&amp;T), …);
        /// Windows does so only with Alt held. Without Alt the letter goes on to KeyPress.
        /// </summary>
        protected override bool ProcessDialogChar(char charCode)
        {
            // IsMnemonic tests whether the character is the &-marked letter of a top-level menu
            // item's text. Returning false when Alt is up and such an item exists keeps the base
            // class from seeing the character, so no menu opens and the character goes on to
            // FormMain_KeyPress. With Alt held, or for a letter no top-level item uses, normal
            // dialog-character handling runs.
            if ((Control.ModifierKeys & Keys.Alt) != Keys.Alt && this.menuStrip_Main.Items.Cast<ToolStripItem>().Any(item => IsMnemonic(charCode, item.Text)))
            {
                return false;
            }
            return base.ProcessDialogChar(charCode);
        }

        /// <summary>
        /// Mono disables the window while one of its dialogs is open and leaves the keyboard nowhere
        /// once it is enabled again; Windows gives it back, so the key sequences typed next are read.
        /// </summary>
        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            if (this.Enabled && this.IsHandleCreated)
            {
                // BeginInvoke queues the focus check to run after the current message has been
                // handled, so it runs once re-enabling is complete. IsHandleCreated is checked
                // first because BeginInvoke throws on a form that has no window handle.
                this.BeginInvoke((MethodInvoker)delegate
                {
                    // Focus is taken only when no control on the form already holds it, so a child
                    // control the user focused keeps the keyboard.
                    if (!this.ContainsFocus)
                    {
                        this.Focus();
                    }
                });
            }
        }

        /// <summary>
        /// Per-character matcher: each index counts how many leading characters of its sequence
        /// have matched in a row. A match advances the index. A mismatch resets it to 0 without
        /// retrying the same character as a fresh start. For a sequence "ab", the input "aab" goes
        /// 1, then 0 (the second 'a' is not 'b'), then 0 ('b' is not 'a'), so it never completes.
        /// </summary>
        private void FormMain_KeyPress(object sender, KeyPressEventArgs e)
        {
            // The index stays below the sequence length because reaching the length resets it to 0
            // just below, so indexing is in range as long as the sequence is not empty.
            if (e.KeyChar == this._password[this._currentIndex])
            {
                this._currentIndex++;
            }
            else
            {
                this._currentIndex = 0;
            }
            if (this._currentIndex == this._password.Length)
            {
                this._currentIndex = 0;
                // Each completion flips the self-test button's visibility and records it in
                // _isCurShowSelfTest, so typing the sequence a second time hides the button again.
                if (!this._isCurShowSelfTest)
                {
                    this.toolStripButton_selfTest.Visible = true;
                }
                else
                {
                    this.toolStripButton_selfTest.Visible = false;
                }
                this._isCurShowSelfTest = !this._isCurShowSelfTest;
            }
            // The program-loading and DIS sequences are only advanced for these two login types;
            // for other users their indices keep whatever value they last had.
            if ((this._userLoginInfo.UserLoginType == UserLoginType.advanceUser) || (this._userLoginInfo.UserLoginType == UserLoginType.SysEngineer))
            {
                // Three alternative sequences are matched side by side against the same character,
                // and completing any one of them opens the same program-loading dialog.
                if (e.KeyChar == this._passwordP[this._currentIndexP])
                {
                    this._currentIndexP++;
                }
                else
                {
                    this._currentIndexP = 0;
                }
                if (e.KeyChar == this._passwordP1[this._currentIndexP1])
                {
                    this._currentIndexP1++;
                }
                else
                {
                    this._currentIndexP1 = 0;
                }
                if (e.KeyChar == this._passwordP2[this._currentIndexP2])
                {
                    this._currentIndexP2++;
                }
                else
                {
                    this._currentIndexP2 = 0;
                }
                if (((this._currentIndexP == this._passwordP.Length) || (this._currentIndexP1 == this._passwordP1.Length)) || (this._currentIndexP2 == this._passwordP2.Length))
                {
                    // All three indices are reset, not only the one that completed, so partial
                    // progress on another sequence cannot finish right after the dialog closes.
                    this._currentIndexP = 0;
                    this._currentIndexP1 = 0;
                    this._currentIndexP2 = 0;
                    // The dialog is disposed when the using block ends after ShowDialog returns;
                    // the handlers attached below live only as long as this instance.
                    using (Nova.LCT.GigabitSystem.UI.LoadProgramsForm form2 = new Nova.LCT.GigabitSystem.UI.LoadProgramsForm(this._proxy))
                    {
                        try
                        {
                            form2.StartPosition = FormStartPosition.CenterParent;
                            form2.DistributorLangFile = this._distributorLangFile;
                            form2.Sender3DLangFile = this._sender3DLangFile;
                            form2.HWInfoLangFileName = this._hwInfoFile;
                            form2.UpdateLanguage(this._proHDLangFile, this._protocalLangFile);
                            form2.UpdateFont(this._softwareFont);
                            // UpdateHardwareFromClosed gets two handlers, OnClosedUIResumeMonitor
                            // and ResumeAutoConnectSwitch, while loading stops the auto-connect
                            // switch and the begin and end program-update events pause and resume
                            // monitoring around an update.
                            form2.UpdateHardwareFromClosed += new FromChangeEventHandle(this.OnClosedUIResumeMonitor);
                            form2.UpdateHardwareFromLoad += new FromChangeEventHandle(this.StopAutoConnectSwitch);
                            form2.UpdateHardwareFromClosed += new FromChangeEventHandle(this.ResumeAutoConnectSwitch);
                            form2.BegainUpdateProgramEvent += new UpdateProgramChangeEventHandle(this.OnOpenUIStopMonitor);
                            form2.EndUpdateProgramEvent += new UpdateProgramChangeEventHandle(this.OnClosedUIResumeMonitor);
                            form2.IsEnableSender = this._isSenderEnable;
                            form2.ShowDialog(this);
                        }
                        catch (Exception exception)
                        {
                            // Any failure while setting up or showing the dialog is only written
                            // to debug output, and matching continues with the DIS sequence below.
                            System.Diagnostics.Debug.WriteLine(exception.ToString());
                        }
                    }
                }
                // This sequence uses its own index, _currentIndexProgram, and is checked against
                // the same character even when a program-loading sequence has just completed.
                if (e.KeyChar == this._passwordSID[this._currentIndexProgram])
                {
                    this._currentIndexProgram++;
                }
                else
                {
                    this._currentIndexProgram = 0;
                }
                if (this._currentIndexProgram == this._passwordSID.Length)
                {
                    this._currentIndexProgram = 0;
                    this.OpenLoadDISProgram();
                }
            }
            // The EDID sequence is tracked only for advanceUser, which is narrower than the check
            // above that also admits SysEngineer.
            if (this._userLoginInfo.UserLoginType == UserLoginType.advanceUser)
            {
                if (e.KeyChar == this._edidPW[this._curEdidPWIndex])
                {
                    this._curEdidPWIndex++;
                }
                else
                {
                    this._curEdidPWIndex = 0;
                }
                if (this._curEdidPWIndex == this._edidPW.Length)
                {
                    this._curEdidPWIndex = 0;
                    // An earlier EDID form that is still alive is disposed before a new one
                    // replaces it, so _frmWriteEDID holds at most one live instance.
                    if ((this._frmWriteEDID != null) && !this._frmWriteEDID.IsDisposed)
                    {
                        this._frmWriteEDID.Dispose();
                    }
                    this._frmWriteEDID = new Form_WriteEDID();
                    this._frmWriteEDID.LCTServerProxy = this._proxy;
                    this._frmWriteEDID.StartPosition = FormStartPosition.CenterParent;
                    // DefaultEDIDFilePath is set through the type rather than the instance, so it
                    // applies to every Form_WriteEDID.
                    Form_WriteEDID.DefaultEDIDFilePath = ConstFilePath.EDID_FILE_PATH;
                    this._frmWriteEDID.UpdateLanguage(this._frmWriteEDIDLangFile, this._protocalLangFile);
                    this._frmWriteEDID.UpdateFont(this._softwareFont);
                    // Demo mode follows _isNoHardware, and the serial-port list is filled after
                    // the proxy, language, font and demo flag have been set.
                    this._frmWriteEDID.IsDemoMode = this._isNoHardware;
                    this._frmWriteEDID.UpdateSerialPortComBox();
                    this._frmWriteEDID.ShowDialog(this);
                }
            }
        }
    }
}
