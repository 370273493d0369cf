using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Nova.LCT.GigabitSystem.Common;
using Nova.LCT.GigabitSystem.UI;
using System.Threading.Tasks;
using System.Data;
using System.Threading;
using System.Drawing;
using Nova.Drawing;
using Nova.LCT.GigabitSystem.Files;
using Nova.LCT.GigabitSystem.Log;
using Nova.Windows.Forms;
using Nova.Diagnostics;
using Nova.LCT.GigabitSystem.MonitorClientManager;
using File = System.IO.File;
using KT8RelaySwitch;
using ConfigOperation = ScanBoardConfig.ConfiginfoFile;
using UI = Nova.LCT.GigabitSystem.UI;
using HardwareInfo = Nova.LCT.GigabitSystem.Common.HardwareInfo;

namespace Nova.GigabitController
{
    public partial class FormMain : Form, ILCTFunctionForm
    {
        /// <summary>
        /// LED显示屏管理菜单项
        /// </summary>
        private void toolStripButton_LED_Click(object sender, EventArgs e)
        {
            // 控制卡的设置页面
            if (CustomTransform.IsSystemController(_hwCardType))
            {
                if (Interlocked.Exchange(ref _stripBtLockState, 1) == 0)
                {
                    bool isSucceeded = HideOtherModules(CurDisplayModule.ScreenConfig);
                    if (!_isColseDisplayAdjustment)
                    {
                        _isColseDisplayAdjustment = !_isColseDisplayAdjustment;
                        Interlocked.Exchange(ref _stripBtLockState, 0);
                        return;
                    }
                    else if (!isSucceeded)
                    {
                        Interlocked.Exchange(ref _stripBtLockState, 0);
                        return;
                    }

                    using (FrmSysConfigMode sysConfigfrm = new FrmSysConfigMode())
                    {
                        sysConfigfrm.UpdateLanguage(_frmMainLangFile, _protocalLangFile);
                        _fontAdjust.Attach(sysConfigfrm);
                        sysConfigfrm.ServerProxy = _proxy;
                        sysConfigfrm.SenderProp = _senderProp;
                        sysConfigfrm.SenderPropDict = _sysCOMSenderDict;
                        sysConfigfrm.ScanBoardProp = _scanBoardProp;
                        sysConfigfrm.LEDDisplayInfo = _ledDisplayInfoList;
                        sysConfigfrm.SenderReduInfoList = _senderReduInfoList;
                        sysConfigfrm.SenderModulationInfoList = _senderModulationInfoList;
                        sysConfigfrm.ChipBuildInAttributeDict = _chipInherentPropertyDict;
                        sysConfigfrm.SenderReduInfoDic = _senderRedundancyDic;
                        sysConfigfrm.SenderModulationInfoDic = _senderModulationDict;
                        sysConfigfrm.AllCommPortLedDisplayDic = _allCommPortLedDisplayDic;

                        sysConfigfrm.ScreenConfigType = ScreenConfigType.AdvancedScreenConfig;
                        sysConfigfrm.StartPosition = FormStartPosition.CenterParent;
                        var dr = sysConfigfrm.ShowDialog(this);
                        if (dr == DialogResult.Cancel)
                        {
                            Interlocked.Exchange(ref _stripBtLockState, 0);
                            return;
                        }
                        else if (dr == DialogResult.OK)
                        {
                            if (sysConfigfrm.SendSysCfgRes == FrmSysConfigMode.SendSysConfigRes.Success)
                            {
                                //先赋值  LEDDisplayInfoList，因为判断显示屏配置界面在刷新时需要判断列表里是否有对应基本信息
                                LEDDisplayInfoList = sysConfigfrm.LEDDisplayInfo;
                                if (sysConfigfrm.ScanBoardProp != null)
                                {
                                    this.ScanBoardProp = sysConfigfrm.ScanBoardProp;
                                }
                                SenderReduInfoList = sysConfigfrm.SenderReduInfoList;
                                SenderModulationInfoList = sysConfigfrm.SenderModulationInfoList;
                                if (sysConfigfrm.IsAllCommInfoChanged)
                                {
                                    AllCommPortLedDisplayDic = sysConfigfrm.AllCommPortLedDisplayDic;
                                    SenderReduInfoDic = sysConfigfrm.SenderReduInfoDic;
                                }
                                if (_ledScreenConfig == null)
                                {
                                    CreateScreenConfigDialog(sysConfigfrm.LEDDisplayInfo, sysConfigfrm.SelectedPortName, sysConfigfrm.SenderReduInfoList);
                                }
                                _ledScreenConfig.IsSentReduInfo = true;
                                _ledScreenConfig.IsSendScreenInfo = true;
                            }
                            Interlocked.Exchange(ref _stripBtLockState, 0);
                            return;
                        }

                        HWCardType = sysConfigfrm.HWCardType;
                        _selectedPortName = sysConfigfrm.SelectedPortName;
                        _senderReduInfoList = sysConfigfrm.SenderReduInfoList;
                        _senderProp = sysConfigfrm.SenderProp;
                        if ((ushort)_hwCardType == 12545)//2501K
                        {
                            _senderProp.FieldRate = 60;
                            _graphicsDVIPortInfo.GraphicsWidth = 65535;
                            _graphicsDVIPortInfo.GraphicsHeight = 65535;
                        }

                        if (_commuMessageForm.Visible)
                        {
                            _bShowMessageForm = true;
                            _commuMessageForm.Hide();
                        }
                        if (_ledScreenConfig == null)
                        {
                            CreateScreenConfigDialog(sysConfigfrm.LEDDisplayInfo, sysConfigfrm.SelectedPortName, sysConfigfrm.SenderReduInfoList);
                        }
                        if (_ledScreenConfig.Visible == false || (_ledScreenConfig.SelectedPortName != sysConfigfrm.SelectedPortName))
                        {
                            _ledScreenConfig.SelectedPortName = sysConfigfrm.SelectedPortName;
                            _ledScreenConfig.SenderModulationInfoList = _senderModulationInfoList;
                            _ledScreenConfig.ScanBoardInfo = sysConfigfrm.ScanBoardInfo;
                            if (_allCommPortLedDisplayDic.ContainsKey(sysConfigfrm.SelectedPortName))
                            {
                                _ledScreenConfig.LEDDisplayInfo = _allCommPortLedDisplayDic[sysConfigfrm.SelectedPortName];
                            }
                            else
                            {
                                _ledScreenConfig.LEDDisplayInfo = sysConfigfrm.LEDDisplayInfo;
                            }
                            _ledScreenConfig.HWCardType = sysConfigfrm.HWCardType;
                            _ledScreenConfig.SenderReduInfoList = _senderReduInfoList;
                            _ledScreenConfig.ScanBoardProp = _scanBoardProp;
                            _senderProp.ModalID = (ushort)_hwCardType;
                            _ledScreenConfig.SenderProp = _senderProp;
                            _ledScreenConfig.ModuleCabinetDB = _moduleCabinetDB;
                            _ledScreenConfig.GraphicsDVIInfo = _graphicsDVIPortInfo;
                            _ledScreenConfig.CurUserLoginType = _userLoginInfo.UserLoginType;
                            _ledScreenConfig.SaveDataToHW = _saveDataToHWInfo;
                            _ledScreenConfig.IsDemoMode = _isNoHardware;
                            _ledScreenConfig.IsTestMode = _isDemoMode;

                            if (!string.IsNullOrEmpty(sysConfigfrm.SelectedPortName))
                            {
                                try
                                {
                                    if (sysConfigfrm.ServerProxy.EquipmentTable.ContainsKey(sysConfigfrm.SelectedPortName))
                                    {
                                        int id = sysConfigfrm.ServerProxy.EquipmentTable[sysConfigfrm.SelectedPortName].ModuleID;
                                        if (HardwareInfo.HardwareInfoList.IsAsynchronous(id))
                                        {
                                            _ledScreenConfig.isTheAsynchronous = true;
                                        }
                                        else
                                        {
                                            _ledScreenConfig.isTheAsynchronous = false;
                                        }
                                    }
                                }
                                catch (Exception ex) { SystemLogCtrl.Error("Exception----toolStripButton_LED_Click:" + ex.Message + ":" + ex.StackTrace); _ledScreenConfig.isTheAsynchronous = false; }
                            }
                            else
                            {
                                _ledScreenConfig.isTheAsynchronous = false;
                            }

                            SetChildFrmShowCenter(this, _ledScreenConfig);
                            _ledScreenConfig.isRefreshForm = true;
                        }
                        else
                        {
                            if (_ledScreenConfig.WindowState == FormWindowState.Minimized)
                            {
                                _ledScreenConfig.WindowState = FormWindowState.Normal;
                            }
                            _ledScreenConfig.BringToFront();
                        }
                        _ledScreenConfig.SetQuickConfigButtonVisible(false);
                    }
                    Interlocked.Exchange(ref _stripBtLockState, 0);
                }
            }
            //电视卡的设置页面
            else if ((ushort)_hwCardType == 8449)
            {
                if (null != _ledDisplayInfoList && _ledDisplayInfoList.Count == 1 && _ledDisplayInfoList[0] is ComplexLEDDisplayInfo)
                {
                    UI.Frm_TVScreenConfig frm_TVScreenConfig = new UI.Frm_TVScreenConfig(_selectedPortName, _proxy, (ComplexLEDDisplayInfo)_ledDisplayInfoList[0], _chipInherentPropertyDict, 60);
                    frm_TVScreenConfig.ShowDialog();
                }
                else
                {
                    string tipInfo = string.Empty;
                    if (!CustomTransform.GetLanguageString("TVCardScreenInfoError", _hsLangTable, out tipInfo))
                        tipInfo = "电视卡屏体信息不正确！";
                    CustomMessageBox.ShowCustomMessageBox(this, tipInfo, "", MessageBoxButtons.OK, MessageBoxIconType.Warning);
                }
            }
        }

        private void FormMain_Load(object sender, EventArgs e)
        {
            ExceptionHandle.InitializeNonUIUnhandledExceptionHandler();
            //UI线程异常，隐藏异常框，记录进日志
            ExceptionHandle.UIExceptionEvent += OnExceptionProcess;
            //非UI线程异常，隐藏异常框，记录进日志
            ExceptionHandle.NonUIExceptionEvent += OnExceptionProcessNonUI;

            menuStrip_Main.CanOverflow = true;
            string strTooltipInfo = String.Empty;
            FrmInitial frmInitial = new FrmInitial();
            string strPhotoPath = System.Windows.Forms.Application.StartupPath + "\\Resource\\main.jpg";
            Image backgroundImage = null;
            if (File.Exists(strPhotoPath))
            {
                backgroundImage = System.Drawing.Image.FromFile(strPhotoPath);
                frmInitial.BackgroundImage = backgroundImage;
            }
            frmInitial.TopMost = true;
            frmInitial.ShowInTaskbar = false;
            frmInitial.StartPosition = FormStartPosition.CenterScreen;
            frmInitial.Show();
            KillProgramProc(MONITORMANAGER_IN_NAME);
            KillProgramProc(BRIGHTTOOL_IN_NAME);
            KillProgramProc(SERVER_NAME);
#if (!DISABLE_PROCESS_HELPER_FUNCTION)
            KillProcessHelper.RefreshTrayIcon();
            KillProcessHelper.RefreshNotifyIcon();
#endif
            #region 删除DEMO模式的文件夹
            string strFilePath = ConstValue.CONFIG_FOLDER + "CommonData\\Demonstrate";
            if (System.IO.Directory.Exists(strFilePath))
            {
                try { System.IO.Directory.Delete(strFilePath, true); }
                catch { }
            }
            #endregion DEMO模式的文件夹

            ProgramConfig programConfigTemp = new ProgramConfig();
            programConfigTemp.SetDefaultResolution();

            if (!File.Exists(ConstValue.APPLICATION_CONFIG_FILE))//判断是否存在配置文件
            {
                _programConfig = new ProgramConfig();
                _programConfig.SetDefaultResolution();
            }
            else
            {
                if (ProgramConfig.LoadConfigFile(ConstValue.APPLICATION_CONFIG_FILE, out _programConfig))//添加
                {
                    if (_programConfig.DviResolutionInfoList.Count != programConfigTemp.DviResolutionInfoList.Count)//旧的配置文件与最新的DVI分辨率列表不相等
                    {
                        _programConfig.SetDefaultResolution();
                    }
                }
                else
                {
                    _programConfig = new ProgramConfig();
                    _programConfig.SetDefaultResolution();
                }
            }
            string strLastLangFlag = STR_LANG_ZHCN;
            if (_programConfig.LastLangExtern != "")
            {
                strLastLangFlag = _programConfig.LastLangExtern;
            }

            _curLangFlag = strLastLangFlag;
            string langPath = APPLICATION_LANG_PATH + strLastLangFlag + "\\";
            _frmMainLangFile = langPath + STR_FORMMAIN + "." + strLastLangFlag + ".resources";
            Nova.Resource.Language.MultiLanguageUtils.ReadLanguageResource(_frmMainLangFile, STR_FORMMAIN + "_String", out _hsLangTable);

            System.Diagnostics.Debug.WriteLine("先检测关闭一打开的调节软件");

            // "服务正在启动…";
            if (!CustomTransform.GetLanguageString("LoadingServer", _hsLangTable, out strTooltipInfo))
                strTooltipInfo = "正在启动服务...";
            frmInitial.SetStatus(strTooltipInfo);
            Application.DoEvents();
            CustomTransform.Delay(2000, 10);
            if (File.Exists(SERVER_PATH))
            {
                System.Diagnostics.Process.Start(SERVER_PATH);
            }
            CustomTransform.Delay(1500, 10);
            //整屏亮度调节转移到此处
            SaveLanguageTagForBright(strLastLangFlag);
            LoadProductInfo();

            System.Diagnostics.Debug.WriteLine("打开服务");
            System.Diagnostics.Debug.WriteLine("读取配置文件");
            ChipInherentProperty chipInherentInstance = new ChipInherentProperty();
            _chipInherentPropertyDict = chipInherentInstance.ChipInherentPropertyDict;
            //创建芯片GammaRamTable文件夹
            foreach (ChipType chipType in _chipInherentPropertyDict.Keys)
            {
                string folder = Path.GetDirectoryName(ConstValue.CHIP_RAMTABLE_FILENAME);
                if (!Directory.Exists(folder))
                    Directory.CreateDirectory(folder);
            }
            System.Diagnostics.Debug.WriteLine("初始化驱动芯片");
            if (!HardwareInfo.HardwareInfoList.ReadFromFile(System.Windows.Forms.Application.StartupPath + "\\config\\HardwareInfo.xml"))
            {
                CustomMessageBox.ShowCustomMessageBox(this, "硬件配置文件加载失败", "", MessageBoxButtons.OK, MessageBoxIconType.Warning);
            }
            if (!ConfigOperation.ReadScanBordInfoFromFile(ConfigOperation.ProgramDataPath, out ConfigOperation._delayTimeList))//读延时配置文件
            {
                System.Diagnostics.Debug.WriteLine("延时配置文件加载失败");
            }
            if (!ChipVersionManagement.ReadChipLibVersionInfo(System.Windows.Forms.Application.StartupPath + "\\config\\ChipVersionConfig.xml"))
            {
                System.Diagnostics.Debug.WriteLine("芯片库版本配置文件加载失败！");
            }
            //  "启动监控终端..."
            if (!CustomTransform.GetLanguageString("LoadingBrightTool", _hsLangTable, out strTooltipInfo)) //"启动监控终端软件..."
                strTooltipInfo = "正在启动监控终端软件...";
            frmInitial.SetStatus(strTooltipInfo);

            if (_uc_MonitorInfo == null)
            {
                _uc_MonitorInfo = new UI.UC_ErrInfo();
                _uc_MonitorInfo.OneErrInfoFrm.ClickFaultOrAlarmInfoEvent += OnOneErrInfoFrm_ClickErrInfoEvent;
                _uc_MonitorInfo.Parent = groupBox_MonitorInfo;
                _uc_MonitorInfo.Dock = DockStyle.Fill;
                panel_noScreenInfo.BringToFront();
            }

            MonitorClient.Instance().ApplicationPath = System.Windows.Forms.Application.StartupPath;
            MonitorClient.Instance().ReRegisterMonitorEvent += new EventHandler(FormMain_ReRegisterMonitorEvent);
            MonitorClient.Instance().GetErrorMonitorDataEvent += new Action<string>(FormMain_GetErrorMonitorDataEvent);
            // 打开监控程序，监控程序默认通信端口为完美通信端口
            MonitorClient.Instance().OpenMonitor(false);


            System.Diagnostics.Debug.WriteLine("监控终端软件软件");

            List<OEDiscriptionItem> lstOEDiscriptionItem = null;
            if (!OEDiscriptionFileCreator.LoadFromOEDiscriptionFile(ConstValue.NEW_OE_DISCRIPTION_FILENAME, out lstOEDiscriptionItem))
                lstOEDiscriptionItem = new List<OEDiscriptionItem>();
            OEDiscriptionItemList = lstOEDiscriptionItem;

            System.Diagnostics.Debug.WriteLine("初始化OE表");
            if (!CustomTransform.GetLanguageString("ConnectingServer", _hsLangTable, out strTooltipInfo))//"正在连接服务…";
                strTooltipInfo = "正在连接服务...";
            frmInitial.SetStatus(strTooltipInfo);
            Application.DoEvents();
            System.Diagnostics.Debug.WriteLine("正在连接服务。。。。。。");

            _reRegisterTimer = new System.Threading.Timer(TimerRegisterToServerCallBack, null, Timeout.Infinite, Timeout.Infinite);
            InitalizeServerProxy(SystemType.Synchronous);
            ToolStripMenuItem_synchronized.Checked = true;
            bool bIsConnected = RegisterToServer(SystemType.Synchronous);
            if (bIsConnected)
            {
                OnEquipmentChangeEvent(null, null);
            }
            if (!CustomTransform.GetLanguageString("LoadingParameters", _hsLangTable, out strTooltipInfo))//"正在加载全局参数…";
                strTooltipInfo = "正在初始化...";
            frmInitial.SetStatus(strTooltipInfo);
            Application.DoEvents();
            if (!CustomTransform.LoadScanProFileBySuffix(ConstValue.SCANNER_PAGE_CONFIG_FILE, null, ref _scanBoardProp) || !ChipInherentProperty.IsSupport(_scanBoardProp.StandardLedModuleProp.DriverChipType))//读取文件失败
            {
                InitScanBDProp(_scanBoardProp);
            }

            if (_commuMessageForm == null)//创建通讯消息窗口非模态
            {
                _commuMessageForm = new UI.Form_CommunicationMessage(_proxy);
            }
            _graphicsDVIPortInfo.DviPortCols = 1;
            _graphicsDVIPortInfo.DviPortRows = 1;
            Size szPrimaryScreen = Screen.PrimaryScreen.Bounds.Size;
            _graphicsDVIPortInfo.GraphicsWidth = (ushort)szPrimaryScreen.Width;
            _graphicsDVIPortInfo.GraphicsHeight = (ushort)szPrimaryScreen.Height;

            //切换语言            
            AddLaguaageItem();
            string langExterSelected = STR_LANG_ZHCN;
            int iSelIndex = -1;
            bool bIsFindLanguage = false;
            for (int iIndex = 0; iIndex < ToolStripMenuItem_language.DropDownItems.Count; iIndex++)
            {
                ToolStripMenuItem toolStripMenuItem = (ToolStripMenuItem)ToolStripMenuItem_language.DropDownItems[iIndex];
                if (((string)toolStripMenuItem.Tag).ToLower() == _programConfig.LastLangExtern.ToLower())
                {
                    toolStripMenuItem.Checked = true;
                    langExterSelected = (string)toolStripMenuItem.Tag;
                    bIsFindLanguage = true;
                }
                else
                {
                    toolStripMenuItem.Checked = false;
                }
                if (((string)toolStripMenuItem.Tag).ToLower() == STR_LANG_ZHCN.ToLower())
                    iSelIndex = iIndex;
            }

            if (!bIsFindLanguage && iSelIndex != -1)//如果没有找到上次点击语言， 而且找到了默认语言--中文
            {
                ToolStripMenuItem toolStripMenuItem = (ToolStripMenuItem)ToolStripMenuItem_language.DropDownItems[iSelIndex];
                toolStripMenuItem.Checked = true;
                langExterSelected = (string)toolStripMenuItem.Tag;
            }
            UpdateLanguage(langExterSelected);
            ChangeSystemDisplay();
            frmInitial.Close();
            if (backgroundImage != null)
            {
                backgroundImage.Dispose();
            }
            StartCombineDisplayFileMonitor();
            StartSerilaPortMatch();
            StartCustomPowerControl(false);
            InitializeUDP();
            MainStartPosition();
            CreateDefaultPasswordFile();
            GetPassWord();
            Nova.LCTTest.Engine.DataEngine.StartService();
            StartAutoUpdater();
        }

        private static void RecoverUpdateTmpFile()
        {
            try
            {
                var applicationPath = System.Windows.Forms.Application.StartupPath;
                string[] files = System.IO.Directory.GetFiles(applicationPath, "*.utmp", System.IO.SearchOption.AllDirectories);
                foreach (string file in files)
                {
                    var newFile = file.Replace(".utmp", "");
                    System.IO.File.Copy(file, newFile, true);
                    System.IO.File.Delete(file);
                }

            }
            catch (Exception ex)
            {

            }
        }

        private static void StartAutoUpdater()
        {
            RecoverUpdateTmpFile();

            Task.Factory.StartNew(() =>
            {

                string applicationPath = System.Windows.Forms.Application.StartupPath;
                string copyRightPath = applicationPath + "\\Resource\\CopyRight.xml";
                string udpaterPath = Path.Combine(applicationPath, "AutoUpdater/SyveTra.AutoUpdater.exe");

                if (File.Exists(copyRightPath) && File.Exists(udpaterPath))
                {
                    DataSet ds = new DataSet();
                    ds.ReadXml(copyRightPath);
                    string strName = (string)ds.Tables["CopyRightInfo"].Rows[0].ItemArray[1];
                    string strArg = string.Format("{0} {1} {2}", applicationPath.Replace(" ", "?"), strName.Replace(" ", "?"), true);
                    System.Diagnostics.Process updaterProcess = new System.Diagnostics.Process();
                    updaterProcess.StartInfo.FileName = udpaterPath;
                    updaterProcess.StartInfo.Arguments = strArg;
                    try
                    {
                        updaterProcess.Start();
                    }
                    catch (Exception ex)
                    {
                    }
                }
            });
        }
        /// <summary>
        /// 终止监控进程
        /// </summary>
        private void KillProgramProc(string monitorName)
        {
            try
            {
                System.Diagnostics.Process[] ps = System.Diagnostics.Process.GetProcessesByName(monitorName);

                for (int i = 0; i < ps.Length; i++)
                {
                    TerminateProcess(int.Parse(ps[i].Handle.ToString()), 0);
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine(ex.ToString());
            }
        }

        private void CreateDefaultPasswordFile()
        {
            string strFilePath = String.Format(Application.StartupPath + "{0}", "\\Resource\\PassWord.xml");
            string strKey = PasswordLogType.PrefLogin.ToString();

            // 强制重置【高级模式】密码
            PasswordLogFile.CreateDefaultPasswordFile(strFilePath, strKey, "<DEFAULT_ADVANCED_PASSWORD>");

        }

        private void GetPassWord()
        {
            string strFile = null;
            string strPassWord = null;
            string strKey = PasswordLogType.PrefLogin.ToString();

            //第二优先读取 ../config/PassWord.xml
            strFile = String.Format(ConstValue.CONFIG_FOLDER + "{0}", "PassWord.xml");
            if (File.Exists(strFile))
            {
                //读取配置文件...
                if (PasswordLogFile.ReadPasswordFromXMLFile(strFile, PasswordLogType.Normal.ToString(), out strPassWord))
                {
                    ADVANCED_USER_PW = strPassWord;
                }
                else
                {
                    //密码错误..
                }
            }
            else
            {
                //第三优先读取 ../config/PassWord.txt
                strFile = String.Format(ConstValue.CONFIG_FOLDER + "{0}", "PassWord.txt");
                if (File.Exists(strFile))
                {
                    //读取配置文件...
                    if (PasswordLogFile.ReadPasswordFromTxTFile(strFile, out strPassWord))
                    {
                        ADVANCED_USER_PW = strPassWord;
                    }
                    else
                    {
                        //密码错误..
                    }
                }
                else
                {
                    //第四优先读取 ../resource/PassWord.xml
                    strFile = String.Format(Application.StartupPath + "{0}", "\\Resource\\PassWord.xml");
                    //读取配置文件...
                    if (PasswordLogFile.ReadPasswordFromXMLFile(strFile, strKey, out strPassWord))
                    {
                        ADVANCED_USER_PW = strPassWord;
                    }
                }
            }
        }

        private void InitScanBDProp(ScanBoardProperty scanBDProp)
        {
            scanBDProp.GammaValue = WM_ACTIVATEAPP;
            scanBDProp.Brightness = 120;
            scanBDProp.RedBright = 120;
            scanBDProp.GreenBright = 120;
            scanBDProp.BlueBright = 120;
            scanBDProp.VRedBright = 120;
            scanBDProp.StandardLedModuleProp.DataDirectType = DataDirectionType.Buffer;
            scanBDProp.StandardLedModuleProp.ModulePixelCols = 32;
            scanBDProp.StandardLedModuleProp.ModulePixelRows = 16;
            scanBDProp.StandardLedModuleProp.DriverChipType = ChipType.MBI5024;
            scanBDProp.StandardLedModuleProp.ScanType = ScanType.Static;
            scanBDProp.StandardLedModuleProp.OEPolarity = OEPolarityType.Low_Effective;
            scanBDProp.StandardLedModuleProp.DecType = DecodeType.Decode;
            scanBDProp.StandardLedModuleProp.DataGroup = 2;
            for (int i = 0; i < scanBDProp.StandardLedModuleProp.DataGroupSequence.Length; i++)
            {
                scanBDProp.StandardLedModuleProp.DataGroupSequence[i] = (byte)i;
            }
            scanBDProp.ModuleCols = 1;
            scanBDProp.ModuleRows = 1;
            scanBDProp.Width = scanBDProp.StandardLedModuleProp.ModulePixelCols;
            scanBDProp.Height = scanBDProp.StandardLedModuleProp.ModulePixelRows;
            scanBDProp.PhysicalDataGroupNum = 2;
            scanBDProp.ModCascadeType = ModuleCascadeDiretion.Bottom;
            scanBDProp.StandardLedModuleProp.TotalPointInTable = 128;
            scanBDProp.PointNumberPerDriver = 128;
            scanBDProp.IsIrRegular = false;
            scanBDProp.LogicalDataGroupNum = 8;
            scanBDProp.DriverFucntion = 0;
            scanBDProp.GrayDepth = 12;
            scanBDProp.GrayMode = GrayModeType.BrightLineCorrection;
            scanBDProp.GrayRealize = GrayRealizeType.InternalGray;
            scanBDProp.RefNumPerVs = 2;
            scanBDProp.IsLightFrom1stGray = false;
            scanBDProp.GhostRemoveType = GhostRemoveModeType.DblankClock;
            scanBDProp.BlankUnitNumPerScan = 15;
            scanBDProp.RowChangePoint = 3;
            scanBDProp.ABCDRollOver = false;
            scanBDProp.GclkNumPerScan = 4096;
            scanBDProp.LightTimeRatio = 100;
            scanBDProp.ShiftUnitNum = 128;
            scanBDProp.TotalUnitNum = 128;
            scanBDProp.LightTime = 5000;//ns
            scanBDProp.DclkUnitCycle = 10;
            scanBDProp.DclkPhase = 6;
            scanBDProp.DclkHigh = 5;
            scanBDProp.CtrlEndPoint = 13;
            scanBDProp.DclkHighRatio = 50;
            scanBDProp.GCLKRate = 10;
            scanBDProp.GCLKPhase = 5;
            scanBDProp.GCLKDuty = 5;
            scanBDProp.SubFields = 4;
            scanBDProp.SubFieldPart[0] = 5;
            scanBDProp.SubFieldPart[1] = 5;
            scanBDProp.SubFieldPart[2] = 5;
            scanBDProp.SubFieldPart[3] = 4;
            for (int i = 0; i < scanBDProp.StandardLedModuleProp.RowsCtrlByDataGroup.Length; i++)
            {
                scanBDProp.StandardLedModuleProp.RowsCtrlByDataGroup[i] = 8;
            }
            string[] strPointTableData = ("0-0-1-0-2-0-3-0-4-0-5-0-6-0-7-0-8-0-9-0-10-0-11-0-12-0-13-0-14-0-15-0-16-0-17-0-18-0-19-0-20-0-21-0-22-0-23-0-24-0-25-0-26-0-27-0-28-0-29-0-30-0-31-0").Split('-');
            for (int i = 0; i < strPointTableData.Length; i++)
            {
                if (i < scanBDProp.StandardLedModuleProp.PointTableData.Length)
                {
                    scanBDProp.StandardLedModuleProp.PointTableData[i] = byte.Parse(strPointTableData[i]);
                }
                else
                {
                    break;
                }
            }
            scanBDProp.TotalGclkUnitNumPerScan = 4096;
            scanBDProp.IsEnableCalibration = false;
            scanBDProp.CoefSourceType = CoefficientSourceType.OneScanBoard;
            scanBDProp.OfflineFrame = ShowTypeWhenPortDisconnected.ShowBlackType;
            for (int i = 0; i < scanBDProp.StandardLedModuleProp.ScanABCDCode.Length; i++)
            {
                if (i >= 8)
                {
                    break;
                }
                scanBDProp.StandardLedModuleProp.ScanABCDCode[i] = (byte)i;
            }

            byte data = 0xE4;
            for (int i = 0; i < scanBDProp.StandardLedModuleProp.RGBCode.Length; i++)
            {
                scanBDProp.StandardLedModuleProp.RGBCode[i] = (byte)((data >> (i * 2)) & 3);
            }
            for (int i = 0; i < scanBDProp.ColorMatrix.Length; i++)
            {
                if (i % 5 == 0)
                {
                    scanBDProp.ColorMatrix[i] = 0x7FF;
                }
                else
                {
                    scanBDProp.ColorMatrix[i] = 0x0;
                }
            }
            scanBDProp.SmartSetMode = SmartSetMode.Normal;
            scanBDProp.X = 0;
            scanBDProp.Y = 0;
            scanBDProp.LowGrayCompensation = 0;
            scanBDProp.LowGrayQuery = LowGrayQueryMode.NoQuery;
            scanBDProp.AddrExtend = 5;
            scanBDProp.TwentyDataGroupEnable = false;
            scanBDProp.GroupSwapEnable = false;
            scanBDProp.GroupSwapInfo = new byte[32];
            for (int i = 0; i < scanBDProp.GroupSwapInfo.Length; i++)
            {
                scanBDProp.GroupSwapInfo[i] = (byte)i;
            }
        }
    }
}
