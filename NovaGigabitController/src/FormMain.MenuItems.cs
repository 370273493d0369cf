/*
 * Handles the main window's menu and toolbar clicks. Each handler opens, reuses or raises a child
 * window, changes the login level or system type, or starts an external program, and passes along
 * the shared proxy, port name, display dictionaries, language files and font held by the main
 * form. Child windows are cached in fields and rebuilt only when null or disposed, so their state
 * persists between clicks. The module-page handlers take the _stripBtLockState flag with
 * Interlocked.Exchange, call HideOtherModules and release the flag before returning, so a click
 * that arrives while one is being handled is dropped. The gamma helpers fill the scan board's red
 * gamma table from native gamma routines and send that table to the hardware.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.IO;
using System.Xml;
using System.Security.Cryptography;

using Nova.Drawing;

using Nova.GigabitController;
using System.Net;
using System.Net.Sockets;

using Nova.Windows.Forms;

using Nova.IO;
using Nova.LCT.GigabitSystem.Common;
using Nova.LCT.Message.Client;
using Nova.Xml.Serialization;

using Nova.IO.Port;
using Nova.LCT.GigabitSystem.Log;



using Nova.LCT.GigabitSystem.MonitorClientManager;

using Nova.Message.Common;
using Nova.GigabitController.Properties;

using Nova.LCT.GigabitSystem.UI;
using Nova.LCT.GigabitSystem.Files;
using Nova.Message.Common;
using Nova.Equipment.Protocol.TGProtocol;

namespace Nova.GigabitController
{
    public partial class FormMain : Form, ILCTFunctionForm
    {
        #region SelfTest Button

        /// <summary>
        /// Keeps one self-test window. It creates the window when none exists or the old one was
        /// disposed, shows it again when hidden, and restores and raises it when already visible.
        /// Each case first hands it the current _allCommPortLedDisplayDic, so the window gets the
        /// dictionary as it stands at this click.
        /// </summary>
        private void toolStripButton_selfTest_Click(object sender, EventArgs e)
        {
            if (_selfTestFrm == null || _selfTestFrm.IsDisposed == true)
            {
                _selfTestFrm = new SelfTest(_proxy, _selectedPortName);
                 _selfTestFrm.StartPosition = FormStartPosition.CenterParent;
                  _selfTestFrm.AllLedDisplayDic = _allCommPortLedDisplayDic;
                _selfTestFrm.Show(this);
            }
            else if ((_selfTestFrm.IsDisposed == false)&&(_selfTestFrm.Visible==false))
            {
                _selfTestFrm.StartPosition = FormStartPosition.CenterParent;
                _selfTestFrm.AllLedDisplayDic = _allCommPortLedDisplayDic;
                _selfTestFrm.Show(this);
            }
            else if ((_selfTestFrm.IsDisposed == false) && (_selfTestFrm.Visible == true))
            {
                if (_selfTestFrm.WindowState == FormWindowState.Minimized)
                {
                    _selfTestFrm.WindowState = FormWindowState.Normal;
                }
                _selfTestFrm.AllLedDisplayDic = _allCommPortLedDisplayDic;
                _selfTestFrm.BringToFront();
            }
        }
        #endregion

        private void ToolStripMenuItem_caculator_Click(object sender, EventArgs e)
        {
            // When the file at CACULATOR_PATH is missing, the alert text comes from the language
            // table under "NotFileCacls", with the built-in text as a fallback, and nothing is
            // started.
            if (!File.Exists(CACULATOR_PATH))
            {
                string msg = string.Empty;
                if (!CustomTransform.GetLanguageString("NotFileCacls", _hsLangTable, out msg))
                {
                    msg = "在系统目录下找不到计算器！";
                }
                CustomMessageBox.ShowCustomMessageBox(this, msg, "", MessageBoxButtons.OK, MessageBoxIconType.Alert);
                return;
            }
            // The started process is kept in _myStartProcessList, the same list the test tool
            // process goes into.
            Process p = Process.Start(CACULATOR_PATH);
            _myStartProcessList.Add(p);
        }

        private void ToolStripMenuItem_testTool_Click(object sender, EventArgs e)
        {
            
            // Gigabit and Demo launch the external test tool. Every other system type opens the
            // built-in display test instead, and only when the proxy is an LCTServerNetProxy; any
            // other proxy type makes this click do nothing.
            if (_curSystemType == SystemType.Gigabit || _curSystemType == SystemType.Demo)
            {
                if (!File.Exists(PLUG_IN_PATH))
                {
                    string msg = string.Empty;
                    if (!CustomTransform.GetLanguageString("NotFileTestTool", _hsLangTable, out msg))
                    {
                        msg = "在程序路径下找不到测试工具！";
                    }
                    CustomMessageBox.ShowCustomMessageBox(this, msg, "", MessageBoxButtons.OK, MessageBoxIconType.Alert);
                    return;
                }

                // The tool's config folder under the user's application data is created first if
                // it is missing. CreateDirectory also creates any missing parent folders.
                string tmpDir = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\NovaLCT 2012\Config\TestToolConfig";
                if (!Directory.Exists(tmpDir))
                {
                    Directory.CreateDirectory(tmpDir);
                }

                // _testToolsLangFlag is passed to the tool as its command-line argument.
                Process p = Process.Start(PLUG_IN_PATH, _testToolsLangFlag);
                _myStartProcessList.Add(p);
            }
            else
            {
                if (_proxy is LCTServerNetProxy)
                {
                    // Any previous display test window is closed and replaced, so each click
                    // builds a new one and at most one stays open.
                    if (_displayTest != null)
                    {
                        _displayTest.Close();
                        _displayTest = null;
                    }
                    _displayTest = new Form_PlutoDisplayTest();
                    _displayTest.NetProxy = (LCTServerNetProxy)_proxy;
                    _displayTest.Show();
                }
            }
        }

        private void ToolStripMenuItem_AdvanceLogout_Click(object sender, EventArgs e)
        {
            // Only an async debugger session logs out on the device proxy first. Other login types
            // only change local state.
            if (_userLoginInfo.UserLoginType == UserLoginType.AsyncDebuger)
            {
                if (_proxy is LCTServerMessageProxyAsyncDevice)
                {
                    ((LCTServerMessageProxyAsyncDevice)_proxy).LogOut();
                }
            }
                
            // Dropping back to Normal and calling EnableFunction refreshes the toolbar and
            // function access for the lower level. HideCustomGamma(false) below is the counterpart
            // of the HideCustomGamma(true) call made at advanced login.
            _userLoginInfo.UserLoginType = UserLoginType.Normal;
            ChangeToolStripStatus(_userLoginInfo.UserLoginType);
            ChangeNovaiCareStatus();
            EnableFunction();
            //如果是演示模式，进入到咨询模式时不可以进入到Demo模式
            if (_curSystemType == SystemType.Demo)
            {
                // The Demo handler is called with null sender and arguments, so it must not depend
                // on them.
                ToolStripMenuItem_Demo_Click(null, null);
            }
            if (_displayAdjustment != null)
            {
                _displayAdjustment.HideCustomGamma(false);
            }
        }

        /// <summary>
        /// 进入到配置显示屏界面
        /// </summary>
        private void ToolStripMenuItem_screenConfig_Click(object sender, EventArgs e)
        {
            // Exceptions from the LED page are logged with their message and stack trace and then
            // swallowed. label_noScreenInfo_LinkClicked calls the same handler without this guard.
            try
            {
                toolStripButton_LED_Click(null, null);
            }
            catch(Exception ex)
            {
                SystemLogCtrl.Error("Exception----ToolStripMenuItem_screenConfig_Click:" + ex.Message + ":" + ex.StackTrace);
            }
      
        }

        /// <summary>
        /// This handler and the ones below forward to the matching toolbar handlers with null
        /// arguments, so the menu and the toolbar share one code path.
        /// </summary>
        private void ToolStripMenuItem_brightness_Click(object sender, EventArgs e)
        {
            toolStripButton_Brightness_Click(null, null);
        }

        private void ToolStripMenuItem_calibration_Click(object sender, EventArgs e)
        {
            toolStripButton_correction_Click(null, null);
        }

        private void ToolStripMenuItem_monitor_Click(object sender, EventArgs e)
        {
            toolStripButton_sysMonitor_Click(null, null);
        }

        private void ToolStripMenuItem_funcCard_Click(object sender, EventArgs e)
        {
            toolStripButton_functionCard_Click(null, null);
        }

        private void ToolStripMenuItem_globalParams_Click(object sender, EventArgs e)
        {
            toolStripButton_globalControl_Click(null, null);
        }

        private void FormMain_Click(object sender, EventArgs e)
        {
            this.BringToFront();
        }

        private void menuStrip_Main_MouseMove(object sender, MouseEventArgs e)
        {
        }

        private void toolStrip_Main_MouseMove(object sender, MouseEventArgs e)
        {
        }

        //read gamma max value from xml file
        private void Read2053GammaMaxValueFromXml(string path, string nodename, out float value)
        {
            // Reads one float from the XML file at path, where nodename is an XPath expression. A
            // missing node yields 100. Load and parse errors are rethrown to the caller, which
            // then receives no value.
            value = 100f;
            try
            {
                XmlDocument doc = new XmlDocument();
                // With no resolver, external references in the file such as DTDs are not fetched
                // while loading.
                doc.XmlResolver = null;
                doc.Load(path);
                XmlElement node = (XmlElement)doc.SelectSingleNode(nodename);
                string strValue = "";
                if (node == null)
                {
                    // The default is formatted and parsed with the same current culture, so it
                    // round-trips. Node text is also parsed with the current culture's decimal
                    // separator.
                    strValue = 100.0f.ToString();
                }
                else
                {
                    strValue = node.InnerText;
                }
                value = float.Parse(strValue);
            }
            catch (Exception)
            {
                throw;
            }
        }

        private void toolStripButton_globalControl_Click(object sender, EventArgs e)
        {
            // Interlocked.Exchange sets the flag to 1 and returns its old value. A nonzero old
            // value means another module handler holds the flag, so this click is dropped.
            if (Interlocked.Exchange(ref _stripBtLockState, 1) != 0)
            {
                return;
            }

            // The constructor data is fixed when the window is created. IsDemoMode is reapplied
            // from _isNoHardware on every click.
            if (_frmGlobalSetting == null || _frmGlobalSetting.IsDisposed)
            {

                _frmGlobalSetting = new Frm_GlobalSetting(_ledDisplayInfoList, _proxy, _selectedPortName);
                _frmGlobalSetting.UpdateLanguage(_frmGlobalLangFile, _protocalLangFile);
            }
            _frmGlobalSetting.IsDemoMode = _isNoHardware;

            // HideOtherModules runs on every click, including the click that only flips
            // _isColseDisplayAdjustment. Its result decides whether the window is centred and
            // shown.
            bool bResult = HideOtherModules(CurDisplayModule.GlobalSetting);

            // While _isColseDisplayAdjustment is false, this click only flips it to true and shows
            // nothing. The lock is released in both branches.
            if (_isColseDisplayAdjustment == false)
            {
                _isColseDisplayAdjustment = !_isColseDisplayAdjustment; //change to true
                Interlocked.Exchange(ref _stripBtLockState, 0);
            }
            else
            {
                if (bResult == true)
                {
                    SetChildFrmShowCenter(this, _frmGlobalSetting);
                }
                Interlocked.Exchange(ref _stripBtLockState, 0);
            }
        }

        /// <summary>
        /// chinese language form
        /// </summary>
        private void ToolStripMenuItem_china_zhcn_Click(object sender, EventArgs e)
        {
            
        }

        /// <summary>
        /// english language form
        /// </summary>
        private void ToolStripMenuItem_english_en_Click(object sender, EventArgs e)
        {
           
        }

        private void ToolStripMenuItem_hwInfo_Click(object sender, EventArgs e)
        {
            // The window is modal and built afresh each time. The using block disposes it after
            // ShowDialog returns, so between clicks _frmHwInfo refers to a disposed form.
            using (_frmHwInfo = new Nova.LCT.GigabitSystem.UI.Frm_HWInfo(_proxy, _selectedPortName, _userLoginInfo))
            {
                _frmHwInfo.HWInfoLangFile = _hwInfoFile;
                _frmHwInfo.UpdateLanguage(_frmHWInfoLangFile, _protocalLangFile);
				_frmHwInfo.UpdateFont(_softwareFont);
                _frmHwInfo.SenderModulationInfoDic = SenderModulationInfoDic;

                _frmHwInfo.StartPosition = FormStartPosition.CenterParent;
                _frmHwInfo.ShowInTaskbar = false;
                _frmHwInfo.IsDemoMode = _isDemoMode;
                _frmHwInfo.IsNoHardware = _isNoHardware;
                _frmHwInfo.ShowDialog();
            }
        }

       

        /// <summary>
        /// Configuration Screen Manager
        /// </summary>
        private void ToolStripMenuItem_combineManager_Click(object sender, EventArgs e)
        {
            // Uses the same drop-if-busy flag as the global settings handler.
            if (Interlocked.Exchange(ref _stripBtLockState, 1) != 0)
            {
                return;
            }

            if (_frmCombineManager == null || _frmCombineManager.IsDisposed == true)
            {

                List<SupperDisplayInfo> supperDisplaySNList;
                // The saved combined-display list is read from its config file only when the
                // manager window is created. Later clicks reuse the list the window already holds.
                SupperDisplayConfigFile.LoadAllSupperDisplayInfo(ConfigFile.SUPPERDISPLAY_CONFIGSNFILE, out supperDisplaySNList);

                _frmCombineManager = new Frm_ConfigCombineDisplay(_proxy, AllCommPortLedDisplayDic, supperDisplaySNList, _commPortSNDic);
            }
            // Language and font are reapplied on every click, unlike the constructor data.
            _frmCombineManager.UpdateLanguage(_frmScreenManagerLangFile, _protocalLangFile);
			_frmCombineManager.UpdateFont(_softwareFont);
            bool bResult = HideOtherModules(CurDisplayModule.CombineManager);
            if (_isColseDisplayAdjustment == false)
            {
                _isColseDisplayAdjustment = !_isColseDisplayAdjustment; //change to true
                Interlocked.Exchange(ref _stripBtLockState, 0);
            }
            else
            {
                if (bResult == true)
                {
                    SetChildFrmShowCenter(this, _frmCombineManager);
                }
                Interlocked.Exchange(ref _stripBtLockState, 0);
            }
        }

        /// <summary>
        /// enter advanced user mode
        /// </summary>
        private void ToolStripMenuItem_AdvanceLogin_Click(object sender, EventArgs e)
        {
            // ADVANCED_USER_PW is handed to the dialog, which decides whether to return OK. On OK
            // the session becomes AdvanceUser and the system type is forced to Gigabit, whatever
            // it was before.
            using (var frmUserLogin = new Frm_UserLogin(ADVANCED_USER_PW))
            {
                frmUserLogin.UpdateLanguage(_frmUserLoginLangFile, _protocalLangFile);
                _fontAdjust.Attach(frmUserLogin);
                if (frmUserLogin.ShowDialog(this) == DialogResult.OK)
                {
                    _userLoginInfo.UserLoginType = UserLoginType.AdvanceUser;

                    _curSystemType = SystemType.Gigabit;

                    ChangeToolStripStatus(_userLoginInfo.UserLoginType);
                        if (_displayAdjustment != null)
                        {
                            _displayAdjustment.HideCustomGamma(true);
                        }
                    // After login, Hide1600ProConfigFunction decides whether the screen
                    // configuration controls are enabled.
                    Hide1600ProConfigFunction();
                }
            }
        }

        private void Hide1600ProConfigFunction()
        {
            // The four screen configuration controls are enabled unless a module with ID 0x1105 is
            // present. With such a module they stay enabled only when both _curLangFlag and the
            // thread culture are zh-CN. For example, an English UI flag with a zh-CN culture
            // disables them.
            if (IsHasQ600ProModelID())
            {
                if ((_curLangFlag == "zh-CN") && Thread.CurrentThread.CurrentCulture.Name.Equals("zh-CN",StringComparison.CurrentCultureIgnoreCase))
                {
                    ToolStripMenuItem_screenConfig.Enabled = true;
                    toolStripButton_LED.Enabled = true;
                    toolStripButton_QuickScreenConfig.Enabled = true;
                    label_noScreenInfo.Enabled = true;
                }
                else
                {
                    ToolStripMenuItem_screenConfig.Enabled = false;
                    toolStripButton_LED.Enabled = false;
                    toolStripButton_QuickScreenConfig.Enabled = false;
                    label_noScreenInfo.Enabled = false;
                }
            }
            else
            {
                ToolStripMenuItem_screenConfig.Enabled = true;
                toolStripButton_LED.Enabled = true;
                toolStripButton_QuickScreenConfig.Enabled = true;
                label_noScreenInfo.Enabled = true;
            }
        }

        private bool IsHasQ600ProModelID()
        {
            try
            {
                // Scans the proxy's equipment table for ModuleID 0x1105 and stops at the first
                // match.
                foreach (KeyValuePair<string, EquipmentInfo> kvp in _proxy.EquipmentTable)
                {
                    if (kvp.Value.ModuleID == 0x1105)  //Q600Pro
                    {
                        return true;
                    }
                }
                return false;
            }
            catch
            {
                // Any exception counts as no such module, including the NullReferenceException
                // from a null proxy or a null table.
                return false;
            }
        }

        /// <summary>
        /// update user password
        /// </summary>
        private void ToolStripMenuItem_UpdatePassWord_Click(object sender, EventArgs e)
        {
            using (var frmUserLogin = new Frm_UserPwdUpdate(ADVANCED_USER_PW))
            {
                frmUserLogin.UpdateLanguage(_frmUserLoginLangFile, _protocalLangFile);
                _fontAdjust.Attach(frmUserLogin);
                if (frmUserLogin.ShowDialog(this) == DialogResult.OK)
                {
                    // The dialog has saved the new password (read again at the next start); it
                    // replaces ADVANCED_USER_PW for this run at once.
                    ADVANCED_USER_PW = frmUserLogin.Password;
                }
            }
        }
        /// <summary>
        /// enter debugger mode
        /// </summary>
        private void ToolStripMenuItem_debugerLogin_Click(object sender, EventArgs e)
        {
            // Checks against DEBUGER_USER_PW. Unlike advanced login, this leaves the system type
            // and custom gamma alone and attaches no font adjuster.
            using (var frmLogin = new Frm_UserLogin(DEBUGER_USER_PW))
            {
                frmLogin.UpdateLanguage(_frmUserLoginLangFile, _protocalLangFile);
                if (frmLogin.ShowDialog(this) == DialogResult.OK)
                {
                    _userLoginInfo.UserLoginType = UserLoginType.Debuger;
                    ChangeToolStripStatus(_userLoginInfo.UserLoginType);

                    //如果configshow显示打开则改变状态
                    if(_ledScreenConfig != null && _ledScreenConfig.IsDisposed != true)
                    {
                        // An open screen configuration window gets the new login type at once. A
                        // null or disposed one is skipped.
                        _ledScreenConfig.CurUserLoginType = _userLoginInfo.UserLoginType;
                    }
                }
            }
        }

        private void ToolStripMenuItem_debugPage_Click(object sender, EventArgs e)
        {
            // The debug window is created once and reused. Its display dictionary is set only at
            // creation, and each click shows it modeless and centred on the screen.
            if (_frmDebuger == null || _frmDebuger.IsDisposed == true)
            {
                _frmDebuger = new FrmDebuger(_proxy, _selectedPortName, _scanBoardProp);                                                                                        
                _frmDebuger.AllCommPortLedDisplayDic = _allCommPortLedDisplayDic;
            }
            _frmDebuger.Owner = this;
            _frmDebuger.StartPosition = FormStartPosition.CenterScreen;
            _frmDebuger.Show(this);
        }

        private void ToolStripMenuItem_searchAsySys_Click(object sender, EventArgs e)
        {
            // Only ToolStripMenuItem entries are unchecked. Separators and other item types in the
            // drop-down are skipped by the type test.
            foreach (ToolStripItem item in ToolStripMenuItem_systemSelected.DropDownItems)
            {
                if (item is ToolStripMenuItem)
                {
                    ((ToolStripMenuItem)item).Checked = false;
                }
            }
            // Only a Gigabit session unregisters from the message proxy before searching; for this
            // call the proxy is cast to LCTServerMessageProxy.
            if (_curSystemType == SystemType.Gigabit)
            {
                ((LCTServerMessageProxy)_proxy).UnRegister();
            }

            // Buttons are disabled, the device list is emptied and _bFirstSys is reset to true
            // before each search.
            EnableButton(false);
            toolStripMenuItem_changeDevice.DropDownItems.Clear();
            _bFirstSys = true;
            // The switch to AsyncDev, with its placeholder item and display refresh, happens only
            // when the type is not already AsyncDev. A repeated search just resends the broadcast.
            if (_curSystemType != SystemType.AsyncDev)
            {
                ChangeSystemType(SystemType.AsyncDev);
                AddNoDeviceItem();
                ChangeSoftwareMode(true);
                ChangeSystemDisplay();
            }

            byte[] array;
            IPEndPoint ipEndPt;

            // The search packet is the window name encoded as UTF-16, sent to the broadcast
            // address of the settings on _port.
            array = System.Text.Encoding.Unicode.GetBytes(_windowsName);
            // IPAddress.Parse throws a FormatException if _broadcastIP is not a valid address.
            ipEndPt = new IPEndPoint(IPAddress.Parse(_broadcastIP), _port);
            _udpper.Send(array, ipEndPt);
        }

        private void toolStripSeparator7_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// 检测IP地址是否发生变化
        /// </summary>
        private void timer_CheckIP_Tick(object sender, EventArgs e)
        {
            // Nothing changes when no address is found or when _localIP is still among the current
            // addresses. Otherwise the first address found becomes _localIP and the UDP link is
            // rebuilt. For example, a list holding only address A while _localIP is B sets
            // _localIP to A and restarts UDP.
            List<string> localAddressList = new List<string>();
            GetAvaliableIPAddress(ref localAddressList);
            if (localAddressList.Count > 0)
            {
                if (localAddressList.Contains(_localIP))
                {
                    //无变化
                    return;
                }
                //IP地址发生变化
                _localIP = localAddressList[0];
                //Reset UDP
                UnInitializeUDP();
                // UnInitializeUDP runs before InitializeUDP, so the old link is torn down before
                // it is rebuilt for the new _localIP.
                InitializeUDP();
            }
        }

        private void toolStripMenuItem_system_Click(object sender, EventArgs e)
        {
        }

        private void linkLabel_DetailInfo_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // One connection-info popup is reused; it is rebuilt only when null or disposed.
            if (_frmConnectInfo == null || _frmConnectInfo.IsDisposed == true)
            {
                _frmConnectInfo = new FrmConnectInfo();
            }

            // The popup is placed 5 pixels right of and 20 pixels below the link's top-left
            // corner. The position is converted to screen coordinates through the link's parent.
            Point ps = linkLabel_DetailInfo.Parent.PointToScreen(linkLabel_DetailInfo.Location);
            int x = ps.X + 5;
            int y = ps.Y + 20;
            _frmConnectInfo.Location = new Point(x, y);
            // The popup is shown fully transparent and then set to 0.95 opacity. TopMost is
            // switched on and off again, which lifts the popup above other windows without leaving
            // it always on top. Language, font, grid and data are loaded only after it is shown.
            _frmConnectInfo.Opacity = 0;
            _frmConnectInfo.Show();
            _frmConnectInfo.Opacity = 0.95;
            _frmConnectInfo.TopMost = true;
            _frmConnectInfo.BringToFront();
            _frmConnectInfo.TopMost = false;
            _frmConnectInfo.Activate();
            _frmConnectInfo.SetFrmRegion();
            _frmConnectInfo.UpdateLanguage(_frmMainLangFile, _protocalLangFile);
            _fontAdjust.Attach(_frmConnectInfo);
            _frmConnectInfo.InitializationDataGridView();
            _frmConnectInfo.Font = this.Font;
            _fontAdjust.UpdateFont(_softwareFont);
            // With a null proxy, null is passed to UpdateConnectInfo instead of reading an
            // equipment table.
            if (_proxy != null)
            {
                _frmConnectInfo.UpdateConnectInfo(_proxy.EquipmentTable);
            }
            else
            {
                _frmConnectInfo.UpdateConnectInfo(null);
            }
        }

        private void label_noScreenInfo_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // A normal user is sent to the advanced login first. Any other login type goes
            // straight to the LED configuration page.
            if (_userLoginInfo.UserLoginType == UserLoginType.Normal)
            {
                ToolStripMenuItem_AdvanceLogin_Click(null, null);
            }
            else
            {
                toolStripButton_LED_Click(null, null);
            }
        }

        #region 点检
        private void ToolStripMenuItem_pointDetect_Click(object sender, EventArgs e)
        {
            toolStripButton_pointDetect_Click(null, null);
        }
        #endregion
        #region  图片预存
        private void ToolStripMenuItem_prestorePicture_Click(object sender, EventArgs e)
        {
            if (Interlocked.Exchange(ref _stripBtLockState, 1) != 0)
            {
                return;
            }
            // The Load and FormClosed handlers are attached once per new instance. They stop
            // monitoring while the window is loaded and resume it when the window closes.
            if (_frmStroeSetting == null || _frmStroeSetting.IsDisposed == true)
            {
                _frmStroeSetting = new FrmStoreSetting();
                _frmStroeSetting.Load += LoadFrmStoreSetting;
                _frmStroeSetting.FormClosed += CloseFrmStoreSetting;
                _frmStroeSetting.ServerProxy = _proxy;
                // A missing dictionary is created and stored in _programConfig, and the window
                // receives that same instance, so both hold one dictionary object.
                if(_programConfig.PicturePrestoreConfigDict==null)
                {
                    _programConfig.PicturePrestoreConfigDict=new SerializableDictionary<string,PicturePrestoreConfig>();
                }
                _frmStroeSetting.PicturePrestoreConfigDict = _programConfig.PicturePrestoreConfigDict;
                _frmStroeSetting.AllCommPortLedDisplayDic = _allCommPortLedDisplayDic;
            }
            // IsDemoMode, language and font are reapplied on every click, not only at creation.
            _frmStroeSetting.IsDemoMode = _isNoHardware;
            _frmStroeSetting.UpdateLanguage(_frmStroeSettingFile, _protocalLangFile);
            _frmStroeSetting.UpdateFont(_softwareFont);
            bool bResult = HideOtherModules(CurDisplayModule.PicturePrestore);
            if (_isColseDisplayAdjustment == false)
            {
                _isColseDisplayAdjustment = !_isColseDisplayAdjustment; //change to true
                Interlocked.Exchange(ref _stripBtLockState, 0);
            }
            else
            {
                if (bResult == true)
                {
                    SetChildFrmShowCenter(this, _frmStroeSetting);
                }
                Interlocked.Exchange(ref _stripBtLockState, 0);
            }
        }

        private void CloseFrmStoreSetting(object sender, FormClosedEventArgs e)
        {
            // Forwards the closing window as sender, with null arguments.
            OnClosedUIResumeMonitor(sender, null);
        }

        private void LoadFrmStoreSetting(object sender, EventArgs e)
        {
            OnOpenUIStopMonitor(sender, null);
        }
        #endregion
        
        private void ToolStripMenuItem_enterDemo_Click(object sender, EventArgs e)
        {
            // If CloseAllModule reports failure, the switch is abandoned before the proxy is torn
            // down.
            if (!CloseAllModule())
            {
                return;
            }
            // The old proxy is terminated before a new one is built. The branch below toggles
            // between Demo and the type saved in _lastSystemType.
            TerminateServerProxy();
            bool bRegSuccess = false;
            string content = "";
            if (_curSystemType != SystemType.Demo)
            {
                // The current type is saved so that leaving Demo returns to it. The monitor client
                // is sent command 0x1f with the name of the new mode.
                _lastSystemType = _curSystemType;
                InitalizeServerProxy(SystemType.Demo);
                bRegSuccess = RegisterToServer(SystemType.Demo);
                MonitorClient.Instance().SendCommand(0x1f, SystemType.Demo.ToString(), null);
                // The label set afterwards names the opposite action: entering Demo gives the
                // items the exit text, and leaving gives them the enter text.
                if (!CustomTransform.GetLanguageString("ExitDemoMode", _hsLangTable, out content))
                {
                    content = "退出演示模式";
                }
            }
            else
            {
                InitalizeServerProxy(_lastSystemType);
                bRegSuccess = RegisterToServer(_lastSystemType);
                // On leaving Demo the monitor receives the Classic name whatever _lastSystemType
                // is, and the window title is reset to _windowsName.
                MonitorClient.Instance().SendCommand(0x1f, SystemType.Classic.ToString(), null);
                if (!CustomTransform.GetLanguageString("EnterDemoMode", _hsLangTable, out content))
                {
                    content = "进入演示模式";
                }
                this.Text = _windowsName;
            }
            // Reconnect runs on the newly built proxy. Both menu items then get the same label,
            // and the equipment-change handler is called with null arguments.
            toolStripMenuItem_Reconnect_Click(null, null);

            ToolStripMenuItem_enterDemo.Text = ToolStripMenuItem_Demo.Text = content;
            OnEquipmentChangeEvent(null, null);
        }

        #region Form_LastConfig
        private void linkLabel_LastCtrlInfo_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
        }
        #endregion

        private void ToolStripMenuItem_colorRestore_Click(object sender, EventArgs e)
        {
            // Uses the same drop-if-busy flag as the other module handlers.
            if (Interlocked.Exchange(ref _stripBtLockState, 1) != 0)
            {
                return;
            }
            // Created once. The demo flag, language, font, proxy and data dictionaries are set
            // only at creation, unlike the store-setting window, which reapplies some of them on
            // every click.
            if (_frmProfessor == null || _frmProfessor.IsDisposed == true)
            {
                _frmProfessor = new Form_ProfessorSetting(_senderRedundancyDic);
                _frmProfessor.IsDemoMode = _isNoHardware;
                _frmProfessor.UpdateLanguage(_frmProfessorFile, _protocalLangFile);
                _frmProfessor.UpdateFont(_softwareFont);
                _frmProfessor.SaveInfoToHW = _saveDataToHWInfo;
                _frmProfessor.ServerProxy = _proxy;
                _frmProfessor.ScreenGainStepInfoDict = _chipInherentPropertyDict;
                _frmProfessor.PhysicalDisplayInfoList = _phyDisplayInfoList; //用于亮度指令刷新
            }

            bool bResult = HideOtherModules(CurDisplayModule.ProfessorSetting);
            if (_isColseDisplayAdjustment == false)
            {
                _isColseDisplayAdjustment = !_isColseDisplayAdjustment; //change to true
                Interlocked.Exchange(ref _stripBtLockState, 0);
            }
            else
            {
                if (bResult == true)
                {
                    // The modal dialog runs while _stripBtLockState is still 1, so the flag is
                    // released only after the dialog closes.
                    _frmProfessor.ShowDialog();
                }
                Interlocked.Exchange(ref _stripBtLockState, 0);
            }
        }

        private void ToolStripMenuItem_screenEffectAdjust_Click(object sender, EventArgs e)
        {
            if (Interlocked.Exchange(ref _stripBtLockState, 1) != 0)
            {
                return;
            }
            // A fresh window is built and initialised with the proxy, the physical display list
            // and the sender dictionary. The using block disposes it on every exit.
            using (Form_ScreenEffectAdjust FrmEffectAdjust = new Form_ScreenEffectAdjust())
            {
                FrmEffectAdjust.UpdateLanguage(_form_ScreenEffectAdjustLangFile, _protocalLangFile);
                FrmEffectAdjust.SetReLoadFileStr(_frmProfessorFile, _protocalLangFile, _testToolsLangFlag);
                FrmEffectAdjust.UpdateFont(_softwareFont);
                FrmEffectAdjust.Initialize(_proxy, _phyDisplayInfoList, _sysCOMSenderDict);
                bool bResult = HideOtherModules(CurDisplayModule.ScreenEffectAdjust);
                if (_isColseDisplayAdjustment == false)
                {
                    _isColseDisplayAdjustment = !_isColseDisplayAdjustment; //change to true
                    Interlocked.Exchange(ref _stripBtLockState, 0);
                    // This return leaves the using block, which disposes the window; the lock is
                    // released just above.
                    return;
                }
                if (bResult == true)
                {
                    // The flag stays held while this dialog is open and is released after the
                    // using block ends.
                    FrmEffectAdjust.ShowDialog(this);
                }
            }
            Interlocked.Exchange(ref _stripBtLockState, 0);
        }

        private void Enable18BitModelEventHandler(object sender, object e)
        {
        }

        private void SetGammaForScreenEffect()
        {
            // Runs only for 2053 and 2153 driver chips. The current RedGammaTable is written to
            // the temp gamma file and sent as a file-write request to the broadcast sender, port
            // and scan board addresses, so GenerateGammaTable must fill the table first if new
            // values are to be sent.
            if ((_scanBoardProp != null) && ((_scanBoardProp.StandardLedModuleProp.DriverChipType == ChipType.CHIP_2053) || (_scanBoardProp.StandardLedModuleProp.DriverChipType == ChipType.CHIP_2153)))
            {
                GammaFileCreator.WriteGammaTable(ConstValue.TEMP_GAMMA_FILE, _scanBoardProp.RedGammaTable, true);
                PackageRequestWriteFile request = TGProtocolParser.SetRedGammaTable(_selectedPortName, SystemAddress.SENDER_BROADCAST_ADDRESS, 
                    SystemAddress.PORT_BROADCAST_ADDRESS, SystemAddress.SCANBOARD_BROADCAST_ADDRESS, 
                    CommandTimeOut.SENDER_SIMPLYFILE_TIMEOUT, "SetRedGammaTable", true, ConstValue.TEMP_GAMMA_FILE, 0, 
                    new BeginPackageRequestEventHandler(BeginRequestDealing),
                    new CompletePackageRequestEventHandler(OnWriteCompleteRequest));
                _proxy.SendRequestWriteFile(request);
            }
        }

        private void OnWriteCompleteRequest(object sender, CompletePackageRequestEventArgs e)
        {
        }

        private unsafe void GenerateGammaTable()
        {
            // Runs only when ChipPropey is a Chip2053ExtendPropety and the driver chip is 2053 or
            // 2153. Otherwise RedGammaTable is left as it is.
            if ((_scanBoardProp != null) && (_scanBoardProp.ChipPropey is Chip2053ExtendPropety))
            {
                if ((_scanBoardProp.StandardLedModuleProp.DriverChipType == ChipType.CHIP_2053)
                    || (_scanBoardProp.StandardLedModuleProp.DriverChipType == ChipType.CHIP_2153))
                {
                    byte[] gammaBuf = new byte[512];
                    int[] gammaOut = new int[256];

                    // Max2053Gamma is a percentage of 65535, and the cast truncates: 100 gives
                    // 65535, and 50 gives 32767 (32767.5 cut down).
                    int iGammaMax = (int)(_scanBoardProp.Max2053Gamma / 100.0f * 65535);
                    int iRefreshRate = 0;
                    if (_scanBoardProp.StandardLedModuleProp.ScanType == ScanType.Scanning)
                    {
                        int gCLK, curScreenHeight, rowNumPerScan;
                        CommonCaculator.GetGclkInfoByPartNumPerRef(_scanBoardProp.StandardLedModuleProp.DriverChipType, _scanBoardProp.SubFields, out gCLK, out rowNumPerScan, out curScreenHeight);
                        // Scanning modules take the rate from GCLKRate and the rows per scan. For
                        // example, GCLKRate 10 with 16 rows gives 125 / 10 * 1000000 / 16 =
                        // 781250. Convert.ToInt32 rounds to the nearest integer rather than
                        // truncating.
                        iRefreshRate = Convert.ToInt32(125.0f / _scanBoardProp.GCLKRate * 1000000f / rowNumPerScan);
                    }
                    else//Static
                    {
                        // Static modules use RefNumPerVs times 60; for example, 4 gives 240.
                        iRefreshRate = _scanBoardProp.RefNumPerVs * 60;
                    }
                    int useAberrationCorrection = 0;
                    int iLowAshPitsImprove;
                    if (((Chip2053ExtendPropety)_scanBoardProp.ChipPropey).RAberrationOptimize)
                    {
                        useAberrationCorrection = 1;
                    }

                    iLowAshPitsImprove = ((Chip2053ExtendPropety)_scanBoardProp.ChipPropey).RLowAshPitsImprove;

                    int ret;

                    // fixed pins gammaOut so the native routine can write its 256 values through
                    // the pointer while the array cannot move.
                    fixed (int* p2 = &gammaOut[0])
                    {

                        // Enable18BitModel selects ExtendedGamma, which takes an extra true
                        // argument. A negative result from either routine returns at once, leaving
                        // RedGammaTable unchanged.
                        if (_scanBoardProp.Enable18BitModel)
                        {
                            ret = ExtendedGamma(p2, iGammaMax, iRefreshRate, iLowAshPitsImprove, useAberrationCorrection==0?false:true,true);
                            if (ret < 0)
                            {
                                return;
                            }

                        }
                        else
                        {
                            ret = Gamma(p2, iGammaMax, iRefreshRate, iLowAshPitsImprove, useAberrationCorrection == 0 ? false : true);
                            if (ret < 0)
                            {
                                return;
                            }
                        }

                    }
                    // The 256 computed values are converted to a byte buffer, and its first 512
                    // bytes are copied over RedGammaTable. Array.Copy throws if either array is
                    // shorter than 512.
                    gammaBuf = GammaTableInfo.GetGammaTableValue(gammaOut);

                    Array.Copy(gammaBuf, 0, _scanBoardProp.RedGammaTable, 0, 512);
                }
            }
        }

        private void ToolStripMenuItem_MyNovaiCare_Click(object sender, EventArgs e)
        {
            // Forwards to the care registration toolbar handler with null arguments.
            toolStripButton_CareRegistration_Click(null, null);
        }

    }//end of class
}//end of namespace
