namespace Nova.GigabitController
{
    partial class FormMain
    {
        // components 字段在 FormMain.cs 中声明，Dispose(bool) 在 FormMain.QuickConfig.cs 中实现。

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.menuStrip_Main = new System.Windows.Forms.MenuStrip();
            this.toolStrip_Main = new System.Windows.Forms.ToolStrip();
            this.statusStrip_Main = new System.Windows.Forms.StatusStrip();
            this.toolStripMenuItem_system = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem_systemSelected = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem_synchronized = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_testItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem_searchAsySys = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem_netCommunication = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_changeDevice = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_Reconnect = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_CommuMessageList = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem_enterDemo = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem_SetStart = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem_ConfigImpExp = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_user = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem_AdvanceLogin = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem_LoginAsynDevice = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem_debugerLogin = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem_Demo = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem_AdvanceLogout = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem_UpdatePassWord = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem_debugPage = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_control = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem_screenConfig = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem_brightness = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem_calibration = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem_graphicControl = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem_monitor = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem_funcCard = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem_globalParams = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem_pointDetect = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem_prestorePicture = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem_combineManager = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem_MouduelId = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem_ScanBoardRelay = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem_VideoControl = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem_screenEffectAdjust = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem_expertConfigure = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem_colorRestore = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem_LightspotCorrection = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem_QuicklyAdjustLines = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem_NewAdjustLine = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem_AdjustLines = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem_RestoreAdjustLine = new System.Windows.Forms.ToolStripMenuItem();
            this.MultiBatch_ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_tools = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem_hwInfo = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem_managerLib = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem_libManage = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem_CreateDB = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem_selectDB = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem_ERB = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem_LightPlankIDSetting = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem_settingSender660 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_LoadProgram = new System.Windows.Forms.ToolStripMenuItem();
            this.SenderRelayToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.LightToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ThresholdToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.EquiSetToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem_DHCP = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem_option = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_plugIn = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem_caculator = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem_testTool = new System.Windows.Forms.ToolStripMenuItem();
            this.EToolStripMenuItem_externalProgram = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem_language = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem_china_zhcn = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem_english_en = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_help = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem_userDocument = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem_NovaiCare = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem_MyNovaiCare = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem_AutoUpdate = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem_UpdateInfo = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem_aboutFrom = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripButton_LED = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton_QuickScreenConfig = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator_QuickScreenConfig = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButton_Brightness = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton_correction = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator_correction = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButton_screenCotrol = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton_sysMonitor = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton_functionCard = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton_globalControl = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton_dataBaseManager = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton_pointDetect = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton_ImagequalityEngine = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator_ImagequalityEngine = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButton_CareRegistration = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator_CareRegistration = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonTestTool = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton_ColorTemper = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton_selfTest = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
            this.toolStripStatusLabel_ServerStatus = new System.Windows.Forms.ToolStripStatusLabel();
            this.groupBox_connectInfo = new System.Windows.Forms.GroupBox();
            this.label_sysTpey = new System.Windows.Forms.Label();
            this.linkLabel_DetailInfo = new System.Windows.Forms.LinkLabel();
            this.linkLabel_LastCtrlInfo = new System.Windows.Forms.LinkLabel();
            this.panel_Syn = new System.Windows.Forms.Panel();
            this.label_ControlSystemCount = new System.Windows.Forms.Label();
            this.label_ControlSystem = new System.Windows.Forms.Label();
            this.label_OtherDevice = new System.Windows.Forms.Label();
            this.label_OtherDeviceCount = new System.Windows.Forms.Label();
            this.panel_Asyn = new System.Windows.Forms.Panel();
            this.label_remoteAddr = new System.Windows.Forms.Label();
            this.label_connectedStatus = new System.Windows.Forms.Label();
            this.label_AsynComInfo = new System.Windows.Forms.Label();
            this.label_AsynTypeInfo = new System.Windows.Forms.Label();
            this.label_AsynTypeCountInfo = new System.Windows.Forms.Label();
            this.groupBox_MonitorInfo = new System.Windows.Forms.GroupBox();
            this.panel_noScreenInfo = new System.Windows.Forms.Panel();
            this.label_noScreenInfo = new System.Windows.Forms.LinkLabel();
            this.timer_countDown = new System.Windows.Forms.Timer(this.components);
            this.timer_PointCheck = new System.Windows.Forms.Timer(this.components);
            this.timer_CheckIP = new System.Windows.Forms.Timer(this.components);
            this.timer_heartbitWithMonitor = new System.Windows.Forms.Timer(this.components);
            this.menuStrip_Main.SuspendLayout();
            this.toolStrip_Main.SuspendLayout();
            this.statusStrip_Main.SuspendLayout();
            this.groupBox_connectInfo.SuspendLayout();
            this.panel_Syn.SuspendLayout();
            this.panel_Asyn.SuspendLayout();
            this.groupBox_MonitorInfo.SuspendLayout();
            this.panel_noScreenInfo.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip_Main
            // 
            this.menuStrip_Main.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem_system,
            this.toolStripMenuItem_user,
            this.toolStripMenuItem_control,
            this.toolStripMenuItem_tools,
            this.toolStripMenuItem_plugIn,
            this.ToolStripMenuItem_language,
            this.toolStripMenuItem_help});
            this.menuStrip_Main.Location = new System.Drawing.Point(0, 0);
            this.menuStrip_Main.Name = "menuStrip_Main";
            this.menuStrip_Main.Size = new System.Drawing.Size(800, 25);
            this.menuStrip_Main.TabIndex = 0;
            this.menuStrip_Main.Text = "menuStrip_Main";
            this.menuStrip_Main.MouseMove += new System.Windows.Forms.MouseEventHandler(this.menuStrip_Main_MouseMove);
            // 
            // toolStripMenuItem_system
            // 
            this.toolStripMenuItem_system.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItem_systemSelected,
            this.toolStripMenuItem_changeDevice,
            this.toolStripMenuItem_Reconnect,
            this.toolStripMenuItem_CommuMessageList,
            this.ToolStripMenuItem_enterDemo,
            this.ToolStripMenuItem_SetStart,
            this.ToolStripMenuItem_ConfigImpExp,
            this.toolStripSeparator7,
            this.toolStripMenuItem1});
            this.toolStripMenuItem_system.Name = "toolStripMenuItem_system";
            this.toolStripMenuItem_system.Size = new System.Drawing.Size(88, 21);
            this.toolStripMenuItem_system.Text = "系统(&S)";
            this.toolStripMenuItem_system.Click += new System.EventHandler(this.toolStripMenuItem_system_Click);
            // 
            // ToolStripMenuItem_systemSelected
            // 
            this.ToolStripMenuItem_systemSelected.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItem_synchronized,
            this.toolStripMenuItem_testItem,
            this.ToolStripMenuItem_searchAsySys,
            this.ToolStripMenuItem_netCommunication});
            this.ToolStripMenuItem_systemSelected.Name = "ToolStripMenuItem_systemSelected";
            this.ToolStripMenuItem_systemSelected.Size = new System.Drawing.Size(180, 22);
            this.ToolStripMenuItem_systemSelected.Text = "系统选择";
            // 
            // ToolStripMenuItem_synchronized
            // 
            this.ToolStripMenuItem_synchronized.Name = "ToolStripMenuItem_synchronized";
            this.ToolStripMenuItem_synchronized.Size = new System.Drawing.Size(180, 22);
            this.ToolStripMenuItem_synchronized.Text = "本地系统";
            this.ToolStripMenuItem_synchronized.Click += new System.EventHandler(this.ToolStripMenuItem_synchronized_Click);
            // 
            // toolStripMenuItem_testItem
            // 
            this.toolStripMenuItem_testItem.Name = "toolStripMenuItem_testItem";
            this.toolStripMenuItem_testItem.Size = new System.Drawing.Size(180, 22);
            this.toolStripMenuItem_testItem.Text = "异步系统";
            this.toolStripMenuItem_testItem.Click += new System.EventHandler(this.toolStripMenuItem_testItem_Click);
            // 
            // ToolStripMenuItem_searchAsySys
            // 
            this.ToolStripMenuItem_searchAsySys.Name = "ToolStripMenuItem_searchAsySys";
            this.ToolStripMenuItem_searchAsySys.Size = new System.Drawing.Size(180, 22);
            this.ToolStripMenuItem_searchAsySys.Text = "搜索异步系统";
            this.ToolStripMenuItem_searchAsySys.Click += new System.EventHandler(this.ToolStripMenuItem_searchAsySys_Click);
            // 
            // ToolStripMenuItem_netCommunication
            // 
            this.ToolStripMenuItem_netCommunication.Name = "ToolStripMenuItem_netCommunication";
            this.ToolStripMenuItem_netCommunication.Size = new System.Drawing.Size(180, 22);
            this.ToolStripMenuItem_netCommunication.Text = "网络通讯";
            this.ToolStripMenuItem_netCommunication.Visible = false;
            this.ToolStripMenuItem_netCommunication.Click += new System.EventHandler(this.ToolStripMenuItem_netCommunication_Click);
            // 
            // toolStripMenuItem_changeDevice
            // 
            this.toolStripMenuItem_changeDevice.Name = "toolStripMenuItem_changeDevice";
            this.toolStripMenuItem_changeDevice.Size = new System.Drawing.Size(180, 22);
            this.toolStripMenuItem_changeDevice.Text = "切换设备";
            // 
            // toolStripMenuItem_Reconnect
            // 
            this.toolStripMenuItem_Reconnect.Name = "toolStripMenuItem_Reconnect";
            this.toolStripMenuItem_Reconnect.Size = new System.Drawing.Size(180, 22);
            this.toolStripMenuItem_Reconnect.Text = "重新连接";
            this.toolStripMenuItem_Reconnect.Click += new System.EventHandler(this.toolStripMenuItem_Reconnect_Click);
            // 
            // toolStripMenuItem_CommuMessageList
            // 
            this.toolStripMenuItem_CommuMessageList.Name = "toolStripMenuItem_CommuMessageList";
            this.toolStripMenuItem_CommuMessageList.Size = new System.Drawing.Size(180, 22);
            this.toolStripMenuItem_CommuMessageList.Text = "通讯消息";
            this.toolStripMenuItem_CommuMessageList.Click += new System.EventHandler(this.toolStripMenuItem_CommuMessageList_Click);
            // 
            // ToolStripMenuItem_enterDemo
            // 
            this.ToolStripMenuItem_enterDemo.Name = "ToolStripMenuItem_enterDemo";
            this.ToolStripMenuItem_enterDemo.Size = new System.Drawing.Size(180, 22);
            this.ToolStripMenuItem_enterDemo.Text = "进入演示模式";
            this.ToolStripMenuItem_enterDemo.Click += new System.EventHandler(this.ToolStripMenuItem_enterDemo_Click);
            // 
            // ToolStripMenuItem_SetStart
            // 
            this.ToolStripMenuItem_SetStart.Name = "ToolStripMenuItem_SetStart";
            this.ToolStripMenuItem_SetStart.Size = new System.Drawing.Size(180, 22);
            this.ToolStripMenuItem_SetStart.Text = "设置启动位置";
            this.ToolStripMenuItem_SetStart.Click += new System.EventHandler(this.ToolStripMenuItem_SetStart_Click);
            // 
            // ToolStripMenuItem_ConfigImpExp
            // 
            this.ToolStripMenuItem_ConfigImpExp.Name = "ToolStripMenuItem_ConfigImpExp";
            this.ToolStripMenuItem_ConfigImpExp.Size = new System.Drawing.Size(180, 22);
            this.ToolStripMenuItem_ConfigImpExp.Text = "配置导入导出";
            this.ToolStripMenuItem_ConfigImpExp.Click += new System.EventHandler(this.ToolStripMenuItem_ConfigImpExp_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(177, 6);
            this.toolStripSeparator7.Click += new System.EventHandler(this.toolStripSeparator7_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(180, 22);
            this.toolStripMenuItem1.Text = "toolStripMenuItem1";
            this.toolStripMenuItem1.Visible = false;
            this.toolStripMenuItem1.Click += new System.EventHandler(this.toolStripMenuItem1_Click);
            // 
            // toolStripMenuItem_user
            // 
            this.toolStripMenuItem_user.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItem_AdvanceLogin,
            this.ToolStripMenuItem_LoginAsynDevice,
            this.ToolStripMenuItem_debugerLogin,
            this.ToolStripMenuItem_Demo,
            this.ToolStripMenuItem_AdvanceLogout,
            this.ToolStripMenuItem_UpdatePassWord,
            this.ToolStripMenuItem_debugPage});
            this.toolStripMenuItem_user.Name = "toolStripMenuItem_user";
            this.toolStripMenuItem_user.Size = new System.Drawing.Size(88, 21);
            this.toolStripMenuItem_user.Text = "用户(&U)";
            // 
            // ToolStripMenuItem_AdvanceLogin
            // 
            this.ToolStripMenuItem_AdvanceLogin.Name = "ToolStripMenuItem_AdvanceLogin";
            this.ToolStripMenuItem_AdvanceLogin.Size = new System.Drawing.Size(180, 22);
            this.ToolStripMenuItem_AdvanceLogin.Text = "高级用户登录";
            this.ToolStripMenuItem_AdvanceLogin.Click += new System.EventHandler(this.ToolStripMenuItem_AdvanceLogin_Click);
            // 
            // ToolStripMenuItem_LoginAsynDevice
            // 
            this.ToolStripMenuItem_LoginAsynDevice.Name = "ToolStripMenuItem_LoginAsynDevice";
            this.ToolStripMenuItem_LoginAsynDevice.Size = new System.Drawing.Size(180, 22);
            this.ToolStripMenuItem_LoginAsynDevice.Text = "异步设备登录";
            this.ToolStripMenuItem_LoginAsynDevice.Click += new System.EventHandler(this.ToolStripMenuItem_LoginAsynDevice_Click);
            // 
            // ToolStripMenuItem_debugerLogin
            // 
            this.ToolStripMenuItem_debugerLogin.Name = "ToolStripMenuItem_debugerLogin";
            this.ToolStripMenuItem_debugerLogin.Size = new System.Drawing.Size(180, 22);
            this.ToolStripMenuItem_debugerLogin.Text = "调试人员登录";
            this.ToolStripMenuItem_debugerLogin.Click += new System.EventHandler(this.ToolStripMenuItem_debugerLogin_Click);
            // 
            // ToolStripMenuItem_Demo
            // 
            this.ToolStripMenuItem_Demo.Name = "ToolStripMenuItem_Demo";
            this.ToolStripMenuItem_Demo.Size = new System.Drawing.Size(180, 22);
            this.ToolStripMenuItem_Demo.Text = "进入演示模式";
            this.ToolStripMenuItem_Demo.Click += new System.EventHandler(this.ToolStripMenuItem_Demo_Click);
            // 
            // ToolStripMenuItem_AdvanceLogout
            // 
            this.ToolStripMenuItem_AdvanceLogout.Name = "ToolStripMenuItem_AdvanceLogout";
            this.ToolStripMenuItem_AdvanceLogout.Size = new System.Drawing.Size(180, 22);
            this.ToolStripMenuItem_AdvanceLogout.Text = "退出登录";
            this.ToolStripMenuItem_AdvanceLogout.Visible = false;
            this.ToolStripMenuItem_AdvanceLogout.Click += new System.EventHandler(this.ToolStripMenuItem_AdvanceLogout_Click);
            // 
            // ToolStripMenuItem_UpdatePassWord
            // 
            this.ToolStripMenuItem_UpdatePassWord.Name = "ToolStripMenuItem_UpdatePassWord";
            this.ToolStripMenuItem_UpdatePassWord.Size = new System.Drawing.Size(180, 22);
            this.ToolStripMenuItem_UpdatePassWord.Text = "修改密码";
            this.ToolStripMenuItem_UpdatePassWord.Visible = false;
            this.ToolStripMenuItem_UpdatePassWord.Click += new System.EventHandler(this.ToolStripMenuItem_UpdatePassWord_Click);
            // 
            // ToolStripMenuItem_debugPage
            // 
            this.ToolStripMenuItem_debugPage.Name = "ToolStripMenuItem_debugPage";
            this.ToolStripMenuItem_debugPage.Size = new System.Drawing.Size(180, 22);
            this.ToolStripMenuItem_debugPage.Text = "调试页面";
            this.ToolStripMenuItem_debugPage.Visible = false;
            this.ToolStripMenuItem_debugPage.Click += new System.EventHandler(this.ToolStripMenuItem_debugPage_Click);
            // 
            // toolStripMenuItem_control
            // 
            this.toolStripMenuItem_control.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItem_screenConfig,
            this.ToolStripMenuItem_brightness,
            this.ToolStripMenuItem_calibration,
            this.ToolStripMenuItem_graphicControl,
            this.ToolStripMenuItem_monitor,
            this.ToolStripMenuItem_funcCard,
            this.ToolStripMenuItem_globalParams,
            this.ToolStripMenuItem_pointDetect,
            this.ToolStripMenuItem_prestorePicture,
            this.ToolStripMenuItem_combineManager,
            this.ToolStripMenuItem_MouduelId,
            this.ToolStripMenuItem_ScanBoardRelay,
            this.ToolStripMenuItem_VideoControl,
            this.ToolStripMenuItem_screenEffectAdjust,
            this.ToolStripMenuItem_expertConfigure});
            this.toolStripMenuItem_control.Name = "toolStripMenuItem_control";
            this.toolStripMenuItem_control.Size = new System.Drawing.Size(88, 21);
            this.toolStripMenuItem_control.Text = "控制(&C)";
            // 
            // ToolStripMenuItem_screenConfig
            // 
            this.ToolStripMenuItem_screenConfig.Name = "ToolStripMenuItem_screenConfig";
            this.ToolStripMenuItem_screenConfig.Size = new System.Drawing.Size(180, 22);
            this.ToolStripMenuItem_screenConfig.Text = "显示屏配置";
            this.ToolStripMenuItem_screenConfig.Visible = false;
            this.ToolStripMenuItem_screenConfig.Click += new System.EventHandler(this.ToolStripMenuItem_screenConfig_Click);
            // 
            // ToolStripMenuItem_brightness
            // 
            this.ToolStripMenuItem_brightness.Name = "ToolStripMenuItem_brightness";
            this.ToolStripMenuItem_brightness.Size = new System.Drawing.Size(180, 22);
            this.ToolStripMenuItem_brightness.Text = "亮度调节";
            this.ToolStripMenuItem_brightness.Click += new System.EventHandler(this.ToolStripMenuItem_brightness_Click);
            // 
            // ToolStripMenuItem_calibration
            // 
            this.ToolStripMenuItem_calibration.Name = "ToolStripMenuItem_calibration";
            this.ToolStripMenuItem_calibration.Size = new System.Drawing.Size(180, 22);
            this.ToolStripMenuItem_calibration.Text = "逐点校正";
            this.ToolStripMenuItem_calibration.Visible = false;
            this.ToolStripMenuItem_calibration.Click += new System.EventHandler(this.ToolStripMenuItem_calibration_Click);
            // 
            // ToolStripMenuItem_graphicControl
            // 
            this.ToolStripMenuItem_graphicControl.Name = "ToolStripMenuItem_graphicControl";
            this.ToolStripMenuItem_graphicControl.Size = new System.Drawing.Size(180, 22);
            this.ToolStripMenuItem_graphicControl.Text = "屏体控制";
            this.ToolStripMenuItem_graphicControl.Click += new System.EventHandler(this.ToolStripMenuItem_graphicControl_Click);
            // 
            // ToolStripMenuItem_monitor
            // 
            this.ToolStripMenuItem_monitor.Name = "ToolStripMenuItem_monitor";
            this.ToolStripMenuItem_monitor.Size = new System.Drawing.Size(180, 22);
            this.ToolStripMenuItem_monitor.Text = "系统监控";
            this.ToolStripMenuItem_monitor.Click += new System.EventHandler(this.ToolStripMenuItem_monitor_Click);
            // 
            // ToolStripMenuItem_funcCard
            // 
            this.ToolStripMenuItem_funcCard.Name = "ToolStripMenuItem_funcCard";
            this.ToolStripMenuItem_funcCard.Size = new System.Drawing.Size(180, 22);
            this.ToolStripMenuItem_funcCard.Text = "多功能卡";
            this.ToolStripMenuItem_funcCard.Click += new System.EventHandler(this.ToolStripMenuItem_funcCard_Click);
            // 
            // ToolStripMenuItem_globalParams
            // 
            this.ToolStripMenuItem_globalParams.Name = "ToolStripMenuItem_globalParams";
            this.ToolStripMenuItem_globalParams.Size = new System.Drawing.Size(180, 22);
            this.ToolStripMenuItem_globalParams.Text = "全局参数设置";
            this.ToolStripMenuItem_globalParams.Click += new System.EventHandler(this.ToolStripMenuItem_globalParams_Click);
            // 
            // ToolStripMenuItem_pointDetect
            // 
            this.ToolStripMenuItem_pointDetect.Name = "ToolStripMenuItem_pointDetect";
            this.ToolStripMenuItem_pointDetect.Size = new System.Drawing.Size(180, 22);
            this.ToolStripMenuItem_pointDetect.Text = "逐点检测";
            this.ToolStripMenuItem_pointDetect.Click += new System.EventHandler(this.ToolStripMenuItem_pointDetect_Click);
            // 
            // ToolStripMenuItem_prestorePicture
            // 
            this.ToolStripMenuItem_prestorePicture.Name = "ToolStripMenuItem_prestorePicture";
            this.ToolStripMenuItem_prestorePicture.Size = new System.Drawing.Size(180, 22);
            this.ToolStripMenuItem_prestorePicture.Text = "画面预存";
            this.ToolStripMenuItem_prestorePicture.Click += new System.EventHandler(this.ToolStripMenuItem_prestorePicture_Click);
            // 
            // ToolStripMenuItem_combineManager
            // 
            this.ToolStripMenuItem_combineManager.Name = "ToolStripMenuItem_combineManager";
            this.ToolStripMenuItem_combineManager.Size = new System.Drawing.Size(180, 22);
            this.ToolStripMenuItem_combineManager.Text = "拼接管理";
            this.ToolStripMenuItem_combineManager.Visible = false;
            this.ToolStripMenuItem_combineManager.Click += new System.EventHandler(this.ToolStripMenuItem_combineManager_Click);
            // 
            // ToolStripMenuItem_MouduelId
            // 
            this.ToolStripMenuItem_MouduelId.Name = "ToolStripMenuItem_MouduelId";
            this.ToolStripMenuItem_MouduelId.Size = new System.Drawing.Size(180, 22);
            this.ToolStripMenuItem_MouduelId.Text = "模组ID";
            this.ToolStripMenuItem_MouduelId.Visible = false;
            this.ToolStripMenuItem_MouduelId.Click += new System.EventHandler(this.ToolStripMenuItem_MouduelId_Click);
            // 
            // ToolStripMenuItem_ScanBoardRelay
            // 
            this.ToolStripMenuItem_ScanBoardRelay.Name = "ToolStripMenuItem_ScanBoardRelay";
            this.ToolStripMenuItem_ScanBoardRelay.Size = new System.Drawing.Size(180, 22);
            this.ToolStripMenuItem_ScanBoardRelay.Text = "扫描板开关";
            this.ToolStripMenuItem_ScanBoardRelay.Visible = false;
            this.ToolStripMenuItem_ScanBoardRelay.Click += new System.EventHandler(this.ToolStripMenuItem_ScanBoardRelay_Click);
            // 
            // ToolStripMenuItem_VideoControl
            // 
            this.ToolStripMenuItem_VideoControl.Name = "ToolStripMenuItem_VideoControl";
            this.ToolStripMenuItem_VideoControl.Size = new System.Drawing.Size(180, 22);
            this.ToolStripMenuItem_VideoControl.Text = "视频控制";
            this.ToolStripMenuItem_VideoControl.Click += new System.EventHandler(this.ToolStripMenuItem_VideoControl_Click);
            // 
            // ToolStripMenuItem_screenEffectAdjust
            // 
            this.ToolStripMenuItem_screenEffectAdjust.Name = "ToolStripMenuItem_screenEffectAdjust";
            this.ToolStripMenuItem_screenEffectAdjust.Size = new System.Drawing.Size(180, 22);
            this.ToolStripMenuItem_screenEffectAdjust.Text = "屏幕效果调节";
            this.ToolStripMenuItem_screenEffectAdjust.Visible = false;
            this.ToolStripMenuItem_screenEffectAdjust.Click += new System.EventHandler(this.ToolStripMenuItem_screenEffectAdjust_Click);
            // 
            // ToolStripMenuItem_expertConfigure
            // 
            this.ToolStripMenuItem_expertConfigure.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItem_colorRestore,
            this.ToolStripMenuItem_LightspotCorrection,
            this.ToolStripMenuItem_QuicklyAdjustLines,
            this.MultiBatch_ToolStripMenuItem});
            this.ToolStripMenuItem_expertConfigure.Name = "ToolStripMenuItem_expertConfigure";
            this.ToolStripMenuItem_expertConfigure.Size = new System.Drawing.Size(180, 22);
            this.ToolStripMenuItem_expertConfigure.Text = "专家配置";
            this.ToolStripMenuItem_expertConfigure.Visible = false;
            // 
            // ToolStripMenuItem_colorRestore
            // 
            this.ToolStripMenuItem_colorRestore.Name = "ToolStripMenuItem_colorRestore";
            this.ToolStripMenuItem_colorRestore.Size = new System.Drawing.Size(180, 22);
            this.ToolStripMenuItem_colorRestore.Text = "色彩还原";
            this.ToolStripMenuItem_colorRestore.Click += new System.EventHandler(this.ToolStripMenuItem_colorRestore_Click);
            // 
            // ToolStripMenuItem_LightspotCorrection
            // 
            this.ToolStripMenuItem_LightspotCorrection.Name = "ToolStripMenuItem_LightspotCorrection";
            this.ToolStripMenuItem_LightspotCorrection.Size = new System.Drawing.Size(180, 22);
            this.ToolStripMenuItem_LightspotCorrection.Text = "光斑校正";
            this.ToolStripMenuItem_LightspotCorrection.Click += new System.EventHandler(this.ToolStripMenuItem_LightspotCorrection_Click);
            // 
            // ToolStripMenuItem_QuicklyAdjustLines
            // 
            this.ToolStripMenuItem_QuicklyAdjustLines.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItem_NewAdjustLine,
            this.ToolStripMenuItem_AdjustLines,
            this.ToolStripMenuItem_RestoreAdjustLine});
            this.ToolStripMenuItem_QuicklyAdjustLines.Name = "ToolStripMenuItem_QuicklyAdjustLines";
            this.ToolStripMenuItem_QuicklyAdjustLines.Size = new System.Drawing.Size(180, 22);
            this.ToolStripMenuItem_QuicklyAdjustLines.Text = "快速调线";
            // 
            // ToolStripMenuItem_NewAdjustLine
            // 
            this.ToolStripMenuItem_NewAdjustLine.Name = "ToolStripMenuItem_NewAdjustLine";
            this.ToolStripMenuItem_NewAdjustLine.Size = new System.Drawing.Size(180, 22);
            this.ToolStripMenuItem_NewAdjustLine.Text = "调线";
            this.ToolStripMenuItem_NewAdjustLine.Click += new System.EventHandler(this.ToolStripMenuItem_NewAdjustLine_Click);
            // 
            // ToolStripMenuItem_AdjustLines
            // 
            this.ToolStripMenuItem_AdjustLines.Name = "ToolStripMenuItem_AdjustLines";
            this.ToolStripMenuItem_AdjustLines.Size = new System.Drawing.Size(180, 22);
            this.ToolStripMenuItem_AdjustLines.Text = "经典调线";
            this.ToolStripMenuItem_AdjustLines.Click += new System.EventHandler(this.ToolStripMenuItem_AdjustLines_Click);
            // 
            // ToolStripMenuItem_RestoreAdjustLine
            // 
            this.ToolStripMenuItem_RestoreAdjustLine.Name = "ToolStripMenuItem_RestoreAdjustLine";
            this.ToolStripMenuItem_RestoreAdjustLine.Size = new System.Drawing.Size(180, 22);
            this.ToolStripMenuItem_RestoreAdjustLine.Text = "调线恢复";
            this.ToolStripMenuItem_RestoreAdjustLine.Click += new System.EventHandler(this.ToolStripMenuItem_RestoreAdjustLine_Click);
            // 
            // MultiBatch_ToolStripMenuItem
            // 
            this.MultiBatch_ToolStripMenuItem.Name = "MultiBatch_ToolStripMenuItem";
            this.MultiBatch_ToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.MultiBatch_ToolStripMenuItem.Text = "多功能批控";
            this.MultiBatch_ToolStripMenuItem.Click += new System.EventHandler(this.MultiBatch_ToolStripMenuItem_Click);
            // 
            // toolStripMenuItem_tools
            // 
            this.toolStripMenuItem_tools.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItem_hwInfo,
            this.ToolStripMenuItem_managerLib,
            this.ToolStripMenuItem_libManage,
            this.ToolStripMenuItem_CreateDB,
            this.ToolStripMenuItem_selectDB,
            this.ToolStripMenuItem_ERB,
            this.ToolStripMenuItem_LightPlankIDSetting,
            this.ToolStripMenuItem_settingSender660,
            this.toolStripMenuItem_LoadProgram,
            this.SenderRelayToolStripMenuItem,
            this.LightToolStripMenuItem,
            this.ThresholdToolStripMenuItem,
            this.EquiSetToolStripMenuItem,
            this.ToolStripMenuItem_DHCP,
            this.ToolStripMenuItem_option});
            this.toolStripMenuItem_tools.Name = "toolStripMenuItem_tools";
            this.toolStripMenuItem_tools.Size = new System.Drawing.Size(88, 21);
            this.toolStripMenuItem_tools.Text = "工具(&T)";
            // 
            // ToolStripMenuItem_hwInfo
            // 
            this.ToolStripMenuItem_hwInfo.Name = "ToolStripMenuItem_hwInfo";
            this.ToolStripMenuItem_hwInfo.Size = new System.Drawing.Size(180, 22);
            this.ToolStripMenuItem_hwInfo.Text = "硬件信息";
            this.ToolStripMenuItem_hwInfo.Click += new System.EventHandler(this.ToolStripMenuItem_hwInfo_Click);
            // 
            // ToolStripMenuItem_managerLib
            // 
            this.ToolStripMenuItem_managerLib.Name = "ToolStripMenuItem_managerLib";
            this.ToolStripMenuItem_managerLib.Size = new System.Drawing.Size(180, 22);
            this.ToolStripMenuItem_managerLib.Text = "库管理";
            this.ToolStripMenuItem_managerLib.Click += new System.EventHandler(this.ToolStripMenuItem_managerLib_Click);
            // 
            // ToolStripMenuItem_libManage
            // 
            this.ToolStripMenuItem_libManage.Name = "ToolStripMenuItem_libManage";
            this.ToolStripMenuItem_libManage.Size = new System.Drawing.Size(180, 22);
            this.ToolStripMenuItem_libManage.Text = "灯箱库管理";
            this.ToolStripMenuItem_libManage.Click += new System.EventHandler(this.ToolStripMenuItem_libManage_Click);
            // 
            // ToolStripMenuItem_CreateDB
            // 
            this.ToolStripMenuItem_CreateDB.Name = "ToolStripMenuItem_CreateDB";
            this.ToolStripMenuItem_CreateDB.Size = new System.Drawing.Size(180, 22);
            this.ToolStripMenuItem_CreateDB.Text = "创建库";
            this.ToolStripMenuItem_CreateDB.Visible = false;
            this.ToolStripMenuItem_CreateDB.Click += new System.EventHandler(this.ToolStripMenuItem_CreateDB_Click);
            // 
            // ToolStripMenuItem_selectDB
            // 
            this.ToolStripMenuItem_selectDB.Name = "ToolStripMenuItem_selectDB";
            this.ToolStripMenuItem_selectDB.Size = new System.Drawing.Size(180, 22);
            this.ToolStripMenuItem_selectDB.Text = "选择库";
            this.ToolStripMenuItem_selectDB.Visible = false;
            this.ToolStripMenuItem_selectDB.Click += new System.EventHandler(this.ToolStripMenuItem_selectDB_Click);
            // 
            // ToolStripMenuItem_ERB
            // 
            this.ToolStripMenuItem_ERB.Name = "ToolStripMenuItem_ERB";
            this.ToolStripMenuItem_ERB.Size = new System.Drawing.Size(180, 22);
            this.ToolStripMenuItem_ERB.Text = "误码率检测";
            this.ToolStripMenuItem_ERB.Click += new System.EventHandler(this.ToolStripMenuItem_ERB_Click);
            // 
            // ToolStripMenuItem_LightPlankIDSetting
            // 
            this.ToolStripMenuItem_LightPlankIDSetting.Name = "ToolStripMenuItem_LightPlankIDSetting";
            this.ToolStripMenuItem_LightPlankIDSetting.Size = new System.Drawing.Size(180, 22);
            this.ToolStripMenuItem_LightPlankIDSetting.Text = "灯板ID设置";
            this.ToolStripMenuItem_LightPlankIDSetting.Click += new System.EventHandler(this.ToolStripMenuItem_LightPlankIDSetting_Click);
            // 
            // ToolStripMenuItem_settingSender660
            // 
            this.ToolStripMenuItem_settingSender660.Name = "ToolStripMenuItem_settingSender660";
            this.ToolStripMenuItem_settingSender660.Size = new System.Drawing.Size(180, 22);
            this.ToolStripMenuItem_settingSender660.Text = "发送卡配置";
            this.ToolStripMenuItem_settingSender660.Click += new System.EventHandler(this.ToolStripMenuItem_settingSender660_Click);
            // 
            // toolStripMenuItem_LoadProgram
            // 
            this.toolStripMenuItem_LoadProgram.Name = "toolStripMenuItem_LoadProgram";
            this.toolStripMenuItem_LoadProgram.Size = new System.Drawing.Size(180, 22);
            this.toolStripMenuItem_LoadProgram.Text = "加载程序";
            this.toolStripMenuItem_LoadProgram.Visible = false;
            this.toolStripMenuItem_LoadProgram.Click += new System.EventHandler(this.toolStripMenuItem_LoadProgram_Click);
            // 
            // SenderRelayToolStripMenuItem
            // 
            this.SenderRelayToolStripMenuItem.Name = "SenderRelayToolStripMenuItem";
            this.SenderRelayToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.SenderRelayToolStripMenuItem.Text = "继电器设置";
            this.SenderRelayToolStripMenuItem.Visible = false;
            this.SenderRelayToolStripMenuItem.Click += new System.EventHandler(this.SenderRelayToolStripMenuItem_Click);
            // 
            // LightToolStripMenuItem
            // 
            this.LightToolStripMenuItem.Name = "LightToolStripMenuItem";
            this.LightToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.LightToolStripMenuItem.Text = "光感设置";
            this.LightToolStripMenuItem.Visible = false;
            this.LightToolStripMenuItem.Click += new System.EventHandler(this.LightToolStripMenuItem_Click);
            // 
            // ThresholdToolStripMenuItem
            // 
            this.ThresholdToolStripMenuItem.Name = "ThresholdToolStripMenuItem";
            this.ThresholdToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.ThresholdToolStripMenuItem.Text = "阈值设置";
            this.ThresholdToolStripMenuItem.Click += new System.EventHandler(this.ThresholdToolStripMenuItem_Click);
            // 
            // EquiSetToolStripMenuItem
            // 
            this.EquiSetToolStripMenuItem.Name = "EquiSetToolStripMenuItem";
            this.EquiSetToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.EquiSetToolStripMenuItem.Text = "设备状态设置";
            this.EquiSetToolStripMenuItem.Click += new System.EventHandler(this.EquiSetToolStripMenuItem_Click);
            // 
            // ToolStripMenuItem_DHCP
            // 
            this.ToolStripMenuItem_DHCP.Name = "ToolStripMenuItem_DHCP";
            this.ToolStripMenuItem_DHCP.Size = new System.Drawing.Size(180, 22);
            this.ToolStripMenuItem_DHCP.Text = "DHCP服务器配置";
            this.ToolStripMenuItem_DHCP.Click += new System.EventHandler(this.ToolStripMenuItem_DHCP_Click);
            // 
            // ToolStripMenuItem_option
            // 
            this.ToolStripMenuItem_option.Name = "ToolStripMenuItem_option";
            this.ToolStripMenuItem_option.Size = new System.Drawing.Size(180, 22);
            this.ToolStripMenuItem_option.Text = "参数设置";
            this.ToolStripMenuItem_option.Click += new System.EventHandler(this.ToolStripMenuItem_option_Click);
            // 
            // toolStripMenuItem_plugIn
            // 
            this.toolStripMenuItem_plugIn.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItem_caculator,
            this.ToolStripMenuItem_testTool,
            this.EToolStripMenuItem_externalProgram});
            this.toolStripMenuItem_plugIn.Name = "toolStripMenuItem_plugIn";
            this.toolStripMenuItem_plugIn.Size = new System.Drawing.Size(112, 21);
            this.toolStripMenuItem_plugIn.Text = "插件工具(&P)";
            this.toolStripMenuItem_plugIn.Click += new System.EventHandler(this.toolStripMenuItem_plugIn_Click);
            // 
            // ToolStripMenuItem_caculator
            // 
            this.ToolStripMenuItem_caculator.Name = "ToolStripMenuItem_caculator";
            this.ToolStripMenuItem_caculator.Size = new System.Drawing.Size(180, 22);
            this.ToolStripMenuItem_caculator.Text = "计算器";
            this.ToolStripMenuItem_caculator.Click += new System.EventHandler(this.ToolStripMenuItem_caculator_Click);
            // 
            // ToolStripMenuItem_testTool
            // 
            this.ToolStripMenuItem_testTool.Name = "ToolStripMenuItem_testTool";
            this.ToolStripMenuItem_testTool.Size = new System.Drawing.Size(180, 22);
            this.ToolStripMenuItem_testTool.Text = "测试工具";
            this.ToolStripMenuItem_testTool.Click += new System.EventHandler(this.ToolStripMenuItem_testTool_Click);
            // 
            // EToolStripMenuItem_externalProgram
            // 
            this.EToolStripMenuItem_externalProgram.Name = "EToolStripMenuItem_externalProgram";
            this.EToolStripMenuItem_externalProgram.Size = new System.Drawing.Size(180, 22);
            this.EToolStripMenuItem_externalProgram.Text = "外部程序";
            this.EToolStripMenuItem_externalProgram.Click += new System.EventHandler(this.EToolStripMenuItem_externalProgram_Click);
            // 
            // ToolStripMenuItem_language
            // 
            this.ToolStripMenuItem_language.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItem_china_zhcn,
            this.ToolStripMenuItem_english_en});
            this.ToolStripMenuItem_language.Name = "ToolStripMenuItem_language";
            this.ToolStripMenuItem_language.Size = new System.Drawing.Size(88, 21);
            this.ToolStripMenuItem_language.Text = "语言(&L)";
            this.ToolStripMenuItem_language.Click += new System.EventHandler(this.ToolStripMenuItem_language_Click);
            // 
            // ToolStripMenuItem_china_zhcn
            // 
            this.ToolStripMenuItem_china_zhcn.Name = "ToolStripMenuItem_china_zhcn";
            this.ToolStripMenuItem_china_zhcn.Size = new System.Drawing.Size(180, 22);
            this.ToolStripMenuItem_china_zhcn.Tag = "zh-CN";
            this.ToolStripMenuItem_china_zhcn.Text = "中文(简体)";
            this.ToolStripMenuItem_china_zhcn.Click += new System.EventHandler(this.ToolStripMenuItem_china_zhcn_Click);
            // 
            // ToolStripMenuItem_english_en
            // 
            this.ToolStripMenuItem_english_en.Name = "ToolStripMenuItem_english_en";
            this.ToolStripMenuItem_english_en.Size = new System.Drawing.Size(180, 22);
            this.ToolStripMenuItem_english_en.Tag = "en";
            this.ToolStripMenuItem_english_en.Text = "English";
            this.ToolStripMenuItem_english_en.Click += new System.EventHandler(this.ToolStripMenuItem_english_en_Click);
            // 
            // toolStripMenuItem_help
            // 
            this.toolStripMenuItem_help.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItem_userDocument,
            this.ToolStripMenuItem_NovaiCare,
            this.ToolStripMenuItem_MyNovaiCare,
            this.ToolStripMenuItem_AutoUpdate,
            this.ToolStripMenuItem_UpdateInfo,
            this.ToolStripMenuItem_aboutFrom});
            this.toolStripMenuItem_help.Name = "toolStripMenuItem_help";
            this.toolStripMenuItem_help.Size = new System.Drawing.Size(88, 21);
            this.toolStripMenuItem_help.Text = "帮助(&H)";
            this.toolStripMenuItem_help.Click += new System.EventHandler(this.toolStripMenuItem_help_Click);
            // 
            // ToolStripMenuItem_userDocument
            // 
            this.ToolStripMenuItem_userDocument.Name = "ToolStripMenuItem_userDocument";
            this.ToolStripMenuItem_userDocument.Size = new System.Drawing.Size(180, 22);
            this.ToolStripMenuItem_userDocument.Text = "用户手册";
            // 
            // ToolStripMenuItem_NovaiCare
            // 
            this.ToolStripMenuItem_NovaiCare.Name = "ToolStripMenuItem_NovaiCare";
            this.ToolStripMenuItem_NovaiCare.Size = new System.Drawing.Size(180, 22);
            this.ToolStripMenuItem_NovaiCare.Text = "iCare注册";
            this.ToolStripMenuItem_NovaiCare.Click += new System.EventHandler(this.ToolStripMenuItem_NovaiCare_Click);
            // 
            // ToolStripMenuItem_MyNovaiCare
            // 
            this.ToolStripMenuItem_MyNovaiCare.Name = "ToolStripMenuItem_MyNovaiCare";
            this.ToolStripMenuItem_MyNovaiCare.Size = new System.Drawing.Size(180, 22);
            this.ToolStripMenuItem_MyNovaiCare.Text = "我的iCare";
            this.ToolStripMenuItem_MyNovaiCare.Click += new System.EventHandler(this.ToolStripMenuItem_MyNovaiCare_Click);
            // 
            // ToolStripMenuItem_AutoUpdate
            // 
            this.ToolStripMenuItem_AutoUpdate.Name = "ToolStripMenuItem_AutoUpdate";
            this.ToolStripMenuItem_AutoUpdate.Size = new System.Drawing.Size(180, 22);
            this.ToolStripMenuItem_AutoUpdate.Text = "软件升级";
            this.ToolStripMenuItem_AutoUpdate.Click += new System.EventHandler(this.ToolStripMenuItem_AutoUpdate_Click);
            // 
            // ToolStripMenuItem_UpdateInfo
            // 
            this.ToolStripMenuItem_UpdateInfo.Name = "ToolStripMenuItem_UpdateInfo";
            this.ToolStripMenuItem_UpdateInfo.Size = new System.Drawing.Size(180, 22);
            this.ToolStripMenuItem_UpdateInfo.Text = "升级说明";
            this.ToolStripMenuItem_UpdateInfo.Click += new System.EventHandler(this.ToolStripMenuItem_UpdateInfo_Click);
            // 
            // ToolStripMenuItem_aboutFrom
            // 
            this.ToolStripMenuItem_aboutFrom.Name = "ToolStripMenuItem_aboutFrom";
            this.ToolStripMenuItem_aboutFrom.Size = new System.Drawing.Size(180, 22);
            this.ToolStripMenuItem_aboutFrom.Text = "关于";
            this.ToolStripMenuItem_aboutFrom.Click += new System.EventHandler(this.ToolStripMenuItem_aboutFrom_Click);
            // 
            // toolStrip_Main
            // 
            this.toolStrip_Main.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButton_LED,
            this.toolStripButton_QuickScreenConfig,
            this.toolStripSeparator_QuickScreenConfig,
            this.toolStripButton_Brightness,
            this.toolStripButton_correction,
            this.toolStripSeparator_correction,
            this.toolStripButton_screenCotrol,
            this.toolStripButton_sysMonitor,
            this.toolStripButton_functionCard,
            this.toolStripButton_globalControl,
            this.toolStripButton_dataBaseManager,
            this.toolStripButton_pointDetect,
            this.toolStripButton_ImagequalityEngine,
            this.toolStripSeparator_ImagequalityEngine,
            this.toolStripButton_CareRegistration,
            this.toolStripSeparator_CareRegistration,
            this.toolStripButtonTestTool,
            this.toolStripButton_ColorTemper,
            this.toolStripButton_selfTest,
            this.toolStripButton1});
            this.toolStrip_Main.Location = new System.Drawing.Point(0, 25);
            this.toolStrip_Main.Name = "toolStrip_Main";
            this.toolStrip_Main.Size = new System.Drawing.Size(800, 25);
            this.toolStrip_Main.TabIndex = 1;
            this.toolStrip_Main.Text = "toolStrip_Main";
            this.toolStrip_Main.MouseMove += new System.Windows.Forms.MouseEventHandler(this.toolStrip_Main_MouseMove);
            // 
            // toolStripButton_LED
            // 
            this.toolStripButton_LED.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButton_LED.Name = "toolStripButton_LED";
            this.toolStripButton_LED.Size = new System.Drawing.Size(58, 22);
            this.toolStripButton_LED.Text = "屏幕配置";
            this.toolStripButton_LED.ToolTipText = "屏幕配置";
            this.toolStripButton_LED.Visible = false;
            this.toolStripButton_LED.Click += new System.EventHandler(this.toolStripButton_LED_Click);
            // 
            // toolStripButton_QuickScreenConfig
            // 
            this.toolStripButton_QuickScreenConfig.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButton_QuickScreenConfig.Name = "toolStripButton_QuickScreenConfig";
            this.toolStripButton_QuickScreenConfig.Size = new System.Drawing.Size(58, 22);
            this.toolStripButton_QuickScreenConfig.Text = "智能配置";
            this.toolStripButton_QuickScreenConfig.ToolTipText = "智能配置";
            this.toolStripButton_QuickScreenConfig.Visible = false;
            this.toolStripButton_QuickScreenConfig.Click += new System.EventHandler(this.toolStripButton_QuickScreenConfig_Click);
            // 
            // toolStripSeparator_QuickScreenConfig
            // 
            this.toolStripSeparator_QuickScreenConfig.Name = "toolStripSeparator_QuickScreenConfig";
            this.toolStripSeparator_QuickScreenConfig.Size = new System.Drawing.Size(6, 25);
            this.toolStripSeparator_QuickScreenConfig.Visible = false;
            // 
            // toolStripButton_Brightness
            // 
            this.toolStripButton_Brightness.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButton_Brightness.Name = "toolStripButton_Brightness";
            this.toolStripButton_Brightness.Size = new System.Drawing.Size(58, 22);
            this.toolStripButton_Brightness.Text = "亮度调节";
            this.toolStripButton_Brightness.ToolTipText = "亮度调节";
            this.toolStripButton_Brightness.Click += new System.EventHandler(this.toolStripButton_Brightness_Click);
            // 
            // toolStripButton_correction
            // 
            this.toolStripButton_correction.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButton_correction.Name = "toolStripButton_correction";
            this.toolStripButton_correction.Size = new System.Drawing.Size(34, 22);
            this.toolStripButton_correction.Text = "校正";
            this.toolStripButton_correction.ToolTipText = "校正";
            this.toolStripButton_correction.Visible = false;
            this.toolStripButton_correction.Click += new System.EventHandler(this.toolStripButton_correction_Click);
            // 
            // toolStripSeparator_correction
            // 
            this.toolStripSeparator_correction.Name = "toolStripSeparator_correction";
            this.toolStripSeparator_correction.Size = new System.Drawing.Size(6, 25);
            this.toolStripSeparator_correction.Visible = false;
            // 
            // toolStripButton_screenCotrol
            // 
            this.toolStripButton_screenCotrol.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButton_screenCotrol.Name = "toolStripButton_screenCotrol";
            this.toolStripButton_screenCotrol.Size = new System.Drawing.Size(58, 22);
            this.toolStripButton_screenCotrol.Text = "屏体控制";
            this.toolStripButton_screenCotrol.ToolTipText = "屏体控制";
            this.toolStripButton_screenCotrol.Click += new System.EventHandler(this.toolStripButton_screenCotrol_Click);
            // 
            // toolStripButton_sysMonitor
            // 
            this.toolStripButton_sysMonitor.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButton_sysMonitor.Name = "toolStripButton_sysMonitor";
            this.toolStripButton_sysMonitor.Size = new System.Drawing.Size(34, 22);
            this.toolStripButton_sysMonitor.Text = "监控";
            this.toolStripButton_sysMonitor.ToolTipText = "监控";
            this.toolStripButton_sysMonitor.Click += new System.EventHandler(this.toolStripButton_sysMonitor_Click);
            // 
            // toolStripButton_functionCard
            // 
            this.toolStripButton_functionCard.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButton_functionCard.Name = "toolStripButton_functionCard";
            this.toolStripButton_functionCard.Size = new System.Drawing.Size(58, 22);
            this.toolStripButton_functionCard.Text = "多功能卡";
            this.toolStripButton_functionCard.ToolTipText = "多功能卡";
            this.toolStripButton_functionCard.Click += new System.EventHandler(this.toolStripButton_functionCard_Click);
            // 
            // toolStripButton_globalControl
            // 
            this.toolStripButton_globalControl.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButton_globalControl.Name = "toolStripButton_globalControl";
            this.toolStripButton_globalControl.Size = new System.Drawing.Size(58, 22);
            this.toolStripButton_globalControl.Text = "全局设置";
            this.toolStripButton_globalControl.ToolTipText = "全局设置";
            this.toolStripButton_globalControl.Click += new System.EventHandler(this.toolStripButton_globalControl_Click);
            // 
            // toolStripButton_dataBaseManager
            // 
            this.toolStripButton_dataBaseManager.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButton_dataBaseManager.Name = "toolStripButton_dataBaseManager";
            this.toolStripButton_dataBaseManager.Size = new System.Drawing.Size(46, 22);
            this.toolStripButton_dataBaseManager.Text = "库管理";
            this.toolStripButton_dataBaseManager.ToolTipText = "库管理";
            this.toolStripButton_dataBaseManager.Click += new System.EventHandler(this.toolStripButton_dataBaseManager_Click);
            // 
            // toolStripButton_pointDetect
            // 
            this.toolStripButton_pointDetect.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButton_pointDetect.Name = "toolStripButton_pointDetect";
            this.toolStripButton_pointDetect.Size = new System.Drawing.Size(58, 22);
            this.toolStripButton_pointDetect.Text = "逐点检测";
            this.toolStripButton_pointDetect.ToolTipText = "逐点检测";
            this.toolStripButton_pointDetect.Click += new System.EventHandler(this.toolStripButton_pointDetect_Click);
            // 
            // toolStripButton_ImagequalityEngine
            // 
            this.toolStripButton_ImagequalityEngine.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButton_ImagequalityEngine.Name = "toolStripButton_ImagequalityEngine";
            this.toolStripButton_ImagequalityEngine.Size = new System.Drawing.Size(58, 22);
            this.toolStripButton_ImagequalityEngine.Text = "图像引擎";
            this.toolStripButton_ImagequalityEngine.ToolTipText = "图像引擎";
            this.toolStripButton_ImagequalityEngine.Visible = false;
            this.toolStripButton_ImagequalityEngine.Click += new System.EventHandler(this.toolStripButton_ImagequalityEngine_Click);
            // 
            // toolStripSeparator_ImagequalityEngine
            // 
            this.toolStripSeparator_ImagequalityEngine.Name = "toolStripSeparator_ImagequalityEngine";
            this.toolStripSeparator_ImagequalityEngine.Size = new System.Drawing.Size(6, 25);
            this.toolStripSeparator_ImagequalityEngine.Visible = false;
            // 
            // toolStripButton_CareRegistration
            // 
            this.toolStripButton_CareRegistration.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButton_CareRegistration.Name = "toolStripButton_CareRegistration";
            this.toolStripButton_CareRegistration.Size = new System.Drawing.Size(142, 22);
            this.toolStripButton_CareRegistration.Text = "iCare注册";
            this.toolStripButton_CareRegistration.ToolTipText = "iCare注册";
            this.toolStripButton_CareRegistration.Click += new System.EventHandler(this.toolStripButton_CareRegistration_Click);
            // 
            // toolStripSeparator_CareRegistration
            // 
            this.toolStripSeparator_CareRegistration.Name = "toolStripSeparator_CareRegistration";
            this.toolStripSeparator_CareRegistration.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripButtonTestTool
            // 
            this.toolStripButtonTestTool.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButtonTestTool.Name = "toolStripButtonTestTool";
            this.toolStripButtonTestTool.Size = new System.Drawing.Size(58, 22);
            this.toolStripButtonTestTool.Text = "测试工具";
            this.toolStripButtonTestTool.ToolTipText = "测试工具";
            this.toolStripButtonTestTool.Click += new System.EventHandler(this.toolStripButtonTestTool_Click);
            // 
            // toolStripButton_ColorTemper
            // 
            this.toolStripButton_ColorTemper.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButton_ColorTemper.Name = "toolStripButton_ColorTemper";
            this.toolStripButton_ColorTemper.Size = new System.Drawing.Size(34, 22);
            this.toolStripButton_ColorTemper.Text = "色温";
            this.toolStripButton_ColorTemper.ToolTipText = "色温";
            this.toolStripButton_ColorTemper.Visible = false;
            this.toolStripButton_ColorTemper.Click += new System.EventHandler(this.toolStripButton_ColorTemper_Click);
            // 
            // toolStripButton_selfTest
            // 
            this.toolStripButton_selfTest.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButton_selfTest.Name = "toolStripButton_selfTest";
            this.toolStripButton_selfTest.Size = new System.Drawing.Size(58, 22);
            this.toolStripButton_selfTest.Text = "自检测试";
            this.toolStripButton_selfTest.ToolTipText = "自检测试";
            this.toolStripButton_selfTest.Visible = false;
            this.toolStripButton_selfTest.Click += new System.EventHandler(this.toolStripButton_selfTest_Click);
            // 
            // toolStripButton1
            // 
            this.toolStripButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButton1.Name = "toolStripButton1";
            this.toolStripButton1.Size = new System.Drawing.Size(82, 22);
            this.toolStripButton1.Text = "软件空间测试";
            this.toolStripButton1.ToolTipText = "软件空间测试";
            this.toolStripButton1.Click += new System.EventHandler(this.toolStripButton1_Click);
            // 
            // statusStrip_Main
            // 
            this.statusStrip_Main.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel_ServerStatus});
            this.statusStrip_Main.Location = new System.Drawing.Point(0, 538);
            this.statusStrip_Main.Name = "statusStrip_Main";
            this.statusStrip_Main.Size = new System.Drawing.Size(800, 22);
            this.statusStrip_Main.TabIndex = 4;
            this.statusStrip_Main.Text = "statusStrip_Main";
            // 
            // toolStripStatusLabel_ServerStatus
            // 
            this.toolStripStatusLabel_ServerStatus.Name = "toolStripStatusLabel_ServerStatus";
            this.toolStripStatusLabel_ServerStatus.Size = new System.Drawing.Size(785, 17);
            this.toolStripStatusLabel_ServerStatus.Spring = true;
            this.toolStripStatusLabel_ServerStatus.Text = "未连接到底层服务，请打开服务！";
            this.toolStripStatusLabel_ServerStatus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // groupBox_connectInfo
            // 
            this.groupBox_connectInfo.Controls.Add(this.panel_Asyn);
            this.groupBox_connectInfo.Controls.Add(this.panel_Syn);
            this.groupBox_connectInfo.Controls.Add(this.linkLabel_LastCtrlInfo);
            this.groupBox_connectInfo.Controls.Add(this.linkLabel_DetailInfo);
            this.groupBox_connectInfo.Controls.Add(this.label_sysTpey);
            this.groupBox_connectInfo.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox_connectInfo.Location = new System.Drawing.Point(0, 50);
            this.groupBox_connectInfo.Name = "groupBox_connectInfo";
            this.groupBox_connectInfo.Size = new System.Drawing.Size(800, 100);
            this.groupBox_connectInfo.TabIndex = 2;
            this.groupBox_connectInfo.TabStop = false;
            this.groupBox_connectInfo.Text = "本地系统连接信息";
            // 
            // label_sysTpey
            // 
            this.label_sysTpey.AutoSize = true;
            this.label_sysTpey.Location = new System.Drawing.Point(12, 22);
            this.label_sysTpey.Name = "label_sysTpey";
            this.label_sysTpey.Size = new System.Drawing.Size(53, 12);
            this.label_sysTpey.TabIndex = 0;
            this.label_sysTpey.Text = "本地系统";
            // 
            // linkLabel_DetailInfo
            // 
            this.linkLabel_DetailInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.linkLabel_DetailInfo.AutoSize = true;
            this.linkLabel_DetailInfo.Location = new System.Drawing.Point(728, 22);
            this.linkLabel_DetailInfo.Name = "linkLabel_DetailInfo";
            this.linkLabel_DetailInfo.Size = new System.Drawing.Size(53, 12);
            this.linkLabel_DetailInfo.TabIndex = 1;
            this.linkLabel_DetailInfo.TabStop = true;
            this.linkLabel_DetailInfo.Text = "详细信息";
            this.linkLabel_DetailInfo.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel_DetailInfo_LinkClicked);
            // 
            // linkLabel_LastCtrlInfo
            // 
            this.linkLabel_LastCtrlInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.linkLabel_LastCtrlInfo.AutoSize = true;
            this.linkLabel_LastCtrlInfo.Location = new System.Drawing.Point(630, 22);
            this.linkLabel_LastCtrlInfo.Name = "linkLabel_LastCtrlInfo";
            this.linkLabel_LastCtrlInfo.Size = new System.Drawing.Size(77, 12);
            this.linkLabel_LastCtrlInfo.TabIndex = 2;
            this.linkLabel_LastCtrlInfo.TabStop = true;
            this.linkLabel_LastCtrlInfo.Text = "上次控制信息";
            this.linkLabel_LastCtrlInfo.Visible = false;
            this.linkLabel_LastCtrlInfo.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel_LastCtrlInfo_LinkClicked);
            // 
            // panel_Syn
            // 
            this.panel_Syn.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.panel_Syn.Controls.Add(this.label_OtherDeviceCount);
            this.panel_Syn.Controls.Add(this.label_ControlSystemCount);
            this.panel_Syn.Controls.Add(this.label_ControlSystem);
            this.panel_Syn.Controls.Add(this.label_OtherDevice);
            this.panel_Syn.Location = new System.Drawing.Point(6, 44);
            this.panel_Syn.Name = "panel_Syn";
            this.panel_Syn.Size = new System.Drawing.Size(788, 50);
            this.panel_Syn.TabIndex = 3;
            // 
            // label_ControlSystemCount
            // 
            this.label_ControlSystemCount.AutoSize = true;
            this.label_ControlSystemCount.Location = new System.Drawing.Point(100, 8);
            this.label_ControlSystemCount.Name = "label_ControlSystemCount";
            this.label_ControlSystemCount.Size = new System.Drawing.Size(29, 12);
            this.label_ControlSystemCount.TabIndex = 0;
            this.label_ControlSystemCount.Text = "未知";
            // 
            // label_ControlSystem
            // 
            this.label_ControlSystem.AutoSize = true;
            this.label_ControlSystem.Location = new System.Drawing.Point(6, 8);
            this.label_ControlSystem.Name = "label_ControlSystem";
            this.label_ControlSystem.Text = "控制系统：";
            // 
            // label_OtherDevice
            // 
            this.label_OtherDevice.AutoSize = true;
            this.label_OtherDevice.Location = new System.Drawing.Point(200, 8);
            this.label_OtherDevice.Name = "label_OtherDevice";
            this.label_OtherDevice.Text = "其他设备：";
            // 
            // label_OtherDeviceCount
            // 
            this.label_OtherDeviceCount.AutoSize = true;
            this.label_OtherDeviceCount.Location = new System.Drawing.Point(300, 8);
            this.label_OtherDeviceCount.Name = "label_OtherDeviceCount";
            this.label_OtherDeviceCount.Size = new System.Drawing.Size(29, 12);
            this.label_OtherDeviceCount.TabIndex = 1;
            this.label_OtherDeviceCount.Text = "未知";
            // 
            // panel_Asyn
            // 
            this.panel_Asyn.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.panel_Asyn.Controls.Add(this.label_AsynTypeCountInfo);
            this.panel_Asyn.Controls.Add(this.label_AsynTypeInfo);
            this.panel_Asyn.Controls.Add(this.label_AsynComInfo);
            this.panel_Asyn.Controls.Add(this.label_connectedStatus);
            this.panel_Asyn.Controls.Add(this.label_remoteAddr);
            this.panel_Asyn.Location = new System.Drawing.Point(6, 44);
            this.panel_Asyn.Name = "panel_Asyn";
            this.panel_Asyn.Size = new System.Drawing.Size(788, 50);
            this.panel_Asyn.TabIndex = 4;
            this.panel_Asyn.Visible = false;
            // 
            // label_remoteAddr
            // 
            this.label_remoteAddr.AutoSize = true;
            this.label_remoteAddr.Location = new System.Drawing.Point(6, 8);
            this.label_remoteAddr.Name = "label_remoteAddr";
            this.label_remoteAddr.Size = new System.Drawing.Size(29, 12);
            this.label_remoteAddr.TabIndex = 0;
            this.label_remoteAddr.Text = "未知";
            // 
            // label_connectedStatus
            // 
            this.label_connectedStatus.AutoSize = true;
            this.label_connectedStatus.Location = new System.Drawing.Point(200, 8);
            this.label_connectedStatus.Name = "label_connectedStatus";
            this.label_connectedStatus.Size = new System.Drawing.Size(29, 12);
            this.label_connectedStatus.TabIndex = 1;
            this.label_connectedStatus.Text = "未知";
            // 
            // label_AsynComInfo
            // 
            this.label_AsynComInfo.AutoSize = true;
            this.label_AsynComInfo.Location = new System.Drawing.Point(6, 30);
            this.label_AsynComInfo.Name = "label_AsynComInfo";
            this.label_AsynComInfo.Size = new System.Drawing.Size(29, 12);
            this.label_AsynComInfo.TabIndex = 2;
            this.label_AsynComInfo.Text = "未知";
            // 
            // label_AsynTypeInfo
            // 
            this.label_AsynTypeInfo.AutoSize = true;
            this.label_AsynTypeInfo.Location = new System.Drawing.Point(200, 30);
            this.label_AsynTypeInfo.Name = "label_AsynTypeInfo";
            this.label_AsynTypeInfo.Size = new System.Drawing.Size(29, 12);
            this.label_AsynTypeInfo.TabIndex = 3;
            this.label_AsynTypeInfo.Text = "未知";
            // 
            // label_AsynTypeCountInfo
            // 
            this.label_AsynTypeCountInfo.AutoSize = true;
            this.label_AsynTypeCountInfo.Location = new System.Drawing.Point(400, 30);
            this.label_AsynTypeCountInfo.Name = "label_AsynTypeCountInfo";
            this.label_AsynTypeCountInfo.Size = new System.Drawing.Size(29, 12);
            this.label_AsynTypeCountInfo.TabIndex = 4;
            this.label_AsynTypeCountInfo.Text = "未知";
            // 
            // groupBox_MonitorInfo
            // 
            this.groupBox_MonitorInfo.Controls.Add(this.panel_noScreenInfo);
            this.groupBox_MonitorInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox_MonitorInfo.Location = new System.Drawing.Point(0, 150);
            this.groupBox_MonitorInfo.Name = "groupBox_MonitorInfo";
            this.groupBox_MonitorInfo.Size = new System.Drawing.Size(800, 388);
            this.groupBox_MonitorInfo.TabIndex = 3;
            this.groupBox_MonitorInfo.TabStop = false;
            this.groupBox_MonitorInfo.Text = "监控信息";
            // 
            // panel_noScreenInfo
            // 
            this.panel_noScreenInfo.Controls.Add(this.label_noScreenInfo);
            this.panel_noScreenInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel_noScreenInfo.Location = new System.Drawing.Point(3, 17);
            this.panel_noScreenInfo.Name = "panel_noScreenInfo";
            this.panel_noScreenInfo.Size = new System.Drawing.Size(794, 368);
            this.panel_noScreenInfo.TabIndex = 0;
            // 
            // label_noScreenInfo
            // 
            this.label_noScreenInfo.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.label_noScreenInfo.AutoSize = true;
            this.label_noScreenInfo.Location = new System.Drawing.Point(262, 178);
            this.label_noScreenInfo.Name = "label_noScreenInfo";
            this.label_noScreenInfo.Size = new System.Drawing.Size(269, 12);
            this.label_noScreenInfo.TabIndex = 0;
            this.label_noScreenInfo.TabStop = true;
            this.label_noScreenInfo.Text = "未检测到显示屏配置信息，请点击此处配置显示屏";
            this.label_noScreenInfo.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.label_noScreenInfo_LinkClicked);
            // 
            // timer_countDown
            // 
            this.timer_countDown.Interval = 1000;
            this.timer_countDown.Tick += new System.EventHandler(this.timer_countDown_Tick);
            // 
            // timer_PointCheck
            // 
            this.timer_PointCheck.Enabled = true;
            this.timer_PointCheck.Interval = 10000;
            this.timer_PointCheck.Tick += new System.EventHandler(this.timer_PointCheck_Tick);
            // 
            // timer_CheckIP
            // 
            this.timer_CheckIP.Enabled = true;
            this.timer_CheckIP.Interval = 5000;
            this.timer_CheckIP.Tick += new System.EventHandler(this.timer_CheckIP_Tick);
            // 
            // timer_heartbitWithMonitor
            // 
            this.timer_heartbitWithMonitor.Enabled = true;
            this.timer_heartbitWithMonitor.Interval = 5000;
            this.timer_heartbitWithMonitor.Tick += new System.EventHandler(this.timer_heartbitWithMonitor_Tick);
            // 
            // FormMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 560);
            this.Controls.Add(this.groupBox_MonitorInfo);
            this.Controls.Add(this.groupBox_connectInfo);
            this.Controls.Add(this.toolStrip_Main);
            this.Controls.Add(this.statusStrip_Main);
            this.Controls.Add(this.menuStrip_Main);
            this.KeyPreview = true;
            this.MainMenuStrip = this.menuStrip_Main;
            this.MinimumSize = new System.Drawing.Size(640, 480);
            this.Name = "FormMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "LED Display Controller";
            this.Activated += new System.EventHandler(this.FormMain_Activated);
            this.Deactivate += new System.EventHandler(this.FormMain_Deactivate);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormMain_FormClosing);
            this.Load += new System.EventHandler(this.FormMain_Load);
            this.Click += new System.EventHandler(this.FormMain_Click);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.FormMain_KeyPress);
            this.menuStrip_Main.ResumeLayout(false);
            this.menuStrip_Main.PerformLayout();
            this.toolStrip_Main.ResumeLayout(false);
            this.toolStrip_Main.PerformLayout();
            this.statusStrip_Main.ResumeLayout(false);
            this.statusStrip_Main.PerformLayout();
            this.groupBox_connectInfo.ResumeLayout(false);
            this.groupBox_connectInfo.PerformLayout();
            this.panel_Syn.ResumeLayout(false);
            this.panel_Syn.PerformLayout();
            this.panel_Asyn.ResumeLayout(false);
            this.panel_Asyn.PerformLayout();
            this.groupBox_MonitorInfo.ResumeLayout(false);
            this.panel_noScreenInfo.ResumeLayout(false);
            this.panel_noScreenInfo.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.MenuStrip menuStrip_Main;
        private System.Windows.Forms.ToolStrip toolStrip_Main;
        private System.Windows.Forms.StatusStrip statusStrip_Main;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_system;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItem_systemSelected;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItem_synchronized;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_testItem;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItem_searchAsySys;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItem_netCommunication;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_changeDevice;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_Reconnect;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_CommuMessageList;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItem_enterDemo;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItem_SetStart;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItem_ConfigImpExp;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_user;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItem_AdvanceLogin;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItem_LoginAsynDevice;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItem_debugerLogin;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItem_Demo;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItem_AdvanceLogout;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItem_UpdatePassWord;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItem_debugPage;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_control;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItem_screenConfig;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItem_brightness;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItem_calibration;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItem_graphicControl;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItem_monitor;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItem_funcCard;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItem_globalParams;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItem_pointDetect;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItem_prestorePicture;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItem_combineManager;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItem_MouduelId;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItem_ScanBoardRelay;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItem_VideoControl;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItem_screenEffectAdjust;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItem_expertConfigure;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItem_colorRestore;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItem_LightspotCorrection;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItem_QuicklyAdjustLines;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItem_NewAdjustLine;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItem_AdjustLines;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItem_RestoreAdjustLine;
        private System.Windows.Forms.ToolStripMenuItem MultiBatch_ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_tools;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItem_hwInfo;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItem_managerLib;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItem_libManage;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItem_CreateDB;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItem_selectDB;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItem_ERB;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItem_LightPlankIDSetting;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItem_settingSender660;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_LoadProgram;
        private System.Windows.Forms.ToolStripMenuItem SenderRelayToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem LightToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ThresholdToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem EquiSetToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItem_DHCP;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItem_option;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_plugIn;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItem_caculator;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItem_testTool;
        private System.Windows.Forms.ToolStripMenuItem EToolStripMenuItem_externalProgram;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItem_language;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItem_china_zhcn;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItem_english_en;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_help;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItem_userDocument;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItem_NovaiCare;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItem_MyNovaiCare;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItem_AutoUpdate;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItem_UpdateInfo;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItem_aboutFrom;
        private System.Windows.Forms.ToolStripButton toolStripButton_LED;
        private System.Windows.Forms.ToolStripButton toolStripButton_QuickScreenConfig;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator_QuickScreenConfig;
        private System.Windows.Forms.ToolStripButton toolStripButton_Brightness;
        private System.Windows.Forms.ToolStripButton toolStripButton_correction;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator_correction;
        private System.Windows.Forms.ToolStripButton toolStripButton_screenCotrol;
        private System.Windows.Forms.ToolStripButton toolStripButton_sysMonitor;
        private System.Windows.Forms.ToolStripButton toolStripButton_functionCard;
        private System.Windows.Forms.ToolStripButton toolStripButton_globalControl;
        private System.Windows.Forms.ToolStripButton toolStripButton_dataBaseManager;
        private System.Windows.Forms.ToolStripButton toolStripButton_pointDetect;
        private System.Windows.Forms.ToolStripButton toolStripButton_ImagequalityEngine;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator_ImagequalityEngine;
        private System.Windows.Forms.ToolStripButton toolStripButton_CareRegistration;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator_CareRegistration;
        private System.Windows.Forms.ToolStripButton toolStripButtonTestTool;
        private System.Windows.Forms.ToolStripButton toolStripButton_ColorTemper;
        private System.Windows.Forms.ToolStripButton toolStripButton_selfTest;
        private System.Windows.Forms.ToolStripButton toolStripButton1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel_ServerStatus;
        private System.Windows.Forms.GroupBox groupBox_connectInfo;
        private System.Windows.Forms.Label label_sysTpey;
        private System.Windows.Forms.LinkLabel linkLabel_DetailInfo;
        private System.Windows.Forms.LinkLabel linkLabel_LastCtrlInfo;
        private System.Windows.Forms.Panel panel_Syn;
        private System.Windows.Forms.Label label_ControlSystemCount;
        private System.Windows.Forms.Label label_ControlSystem;
        private System.Windows.Forms.Label label_OtherDevice;
        private System.Windows.Forms.Label label_OtherDeviceCount;
        private System.Windows.Forms.Panel panel_Asyn;
        private System.Windows.Forms.Label label_remoteAddr;
        private System.Windows.Forms.Label label_connectedStatus;
        private System.Windows.Forms.Label label_AsynComInfo;
        private System.Windows.Forms.Label label_AsynTypeInfo;
        private System.Windows.Forms.Label label_AsynTypeCountInfo;
        private System.Windows.Forms.GroupBox groupBox_MonitorInfo;
        private System.Windows.Forms.Panel panel_noScreenInfo;
        private System.Windows.Forms.LinkLabel label_noScreenInfo;
        private System.Windows.Forms.Timer timer_countDown;
        private System.Windows.Forms.Timer timer_PointCheck;
        private System.Windows.Forms.Timer timer_CheckIP;
        private System.Windows.Forms.Timer timer_heartbitWithMonitor;
    }
}
