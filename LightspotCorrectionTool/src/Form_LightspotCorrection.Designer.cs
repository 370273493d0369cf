namespace LightspotCorrectionTool
{
    partial class Form_LightspotCorrection
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.button_Topology = new System.Windows.Forms.Button();
            this.button_Simulation = new System.Windows.Forms.Button();
            this.button_ZoomOut = new System.Windows.Forms.Button();
            this.button_ZoomIn = new System.Windows.Forms.Button();
            this.button_PointSelect = new System.Windows.Forms.Button();
            this.button_RectSelect = new System.Windows.Forms.Button();
            this.button_CircleSelect = new System.Windows.Forms.Button();
            this.button_Revocation = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.panel_Background = new System.Windows.Forms.Panel();
            this.panel_Topology = new System.Windows.Forms.Panel();
            this.pictureBox_Topology = new System.Windows.Forms.PictureBox();
            this.panel_Simulation = new System.Windows.Forms.Panel();
            this.pictureBox_Simulate = new System.Windows.Forms.PictureBox();
            this.label_SelectScreen = new System.Windows.Forms.Label();
            this.comboBox_SelectScreen = new System.Windows.Forms.ComboBox();
            this.checkBox_ShowNo = new System.Windows.Forms.CheckBox();
            this.checkBox_ShowBorder = new System.Windows.Forms.CheckBox();
            this.groupBox_DisplayScreen = new System.Windows.Forms.GroupBox();
            this.radioButton_MainScreen = new System.Windows.Forms.RadioButton();
            this.radioButton_ExtendScreen = new System.Windows.Forms.RadioButton();
            this.groupBox_DataBase = new System.Windows.Forms.GroupBox();
            this.radioButton_Screen = new System.Windows.Forms.RadioButton();
            this.radioButton_Cabinet = new System.Windows.Forms.RadioButton();
            this.textBox_DbPath = new System.Windows.Forms.TextBox();
            this.button_Browse = new System.Windows.Forms.Button();
            this.panel_CabinetSelect = new System.Windows.Forms.Panel();
            this.comboBox_CabinetSelect = new System.Windows.Forms.ComboBox();
            this.button_ReadCabinetCoef = new System.Windows.Forms.Button();
            this.label_AvgCoefRed = new System.Windows.Forms.Label();
            this.label_AvgCoefGreen = new System.Windows.Forms.Label();
            this.label_AvgCoefBlue = new System.Windows.Forms.Label();
            this.groupBox = new System.Windows.Forms.GroupBox();
            this.button_CoefSet = new System.Windows.Forms.Button();
            this.button_AdvanceSet = new System.Windows.Forms.Button();
            this.panel_ColorSelect = new System.Windows.Forms.Panel();
            this.radioButton_Red = new System.Windows.Forms.RadioButton();
            this.radioButton_Green = new System.Windows.Forms.RadioButton();
            this.radioButton_Blue = new System.Windows.Forms.RadioButton();
            this.panel_CoefSet = new System.Windows.Forms.Panel();
            this.button_Subtract = new System.Windows.Forms.Button();
            this.colorSlider_coef = new ColorSlider.ColorSlider();
            this.button_Add = new System.Windows.Forms.Button();
            this.label_CoefZoom = new System.Windows.Forms.Label();
            this.linkLabel_AvgCoef = new System.Windows.Forms.LinkLabel();
            this.panel_Advance = new System.Windows.Forms.Panel();
            this.label_NameR = new System.Windows.Forms.Label();
            this.button_SubtractR = new System.Windows.Forms.Button();
            this.colorSlider_coefR = new ColorSlider.ColorSlider();
            this.button_AddR = new System.Windows.Forms.Button();
            this.textBox_CoefR = new System.Windows.Forms.TextBox();
            this.linkLabel_AvgCoefR = new System.Windows.Forms.LinkLabel();
            this.label_RedCoefAvg = new System.Windows.Forms.Label();
            this.label_NameG = new System.Windows.Forms.Label();
            this.button_SubtractG = new System.Windows.Forms.Button();
            this.colorSlider_coefG = new ColorSlider.ColorSlider();
            this.button_AddG = new System.Windows.Forms.Button();
            this.textBox_CoefG = new System.Windows.Forms.TextBox();
            this.linkLabel_AvgCoefG = new System.Windows.Forms.LinkLabel();
            this.label_GreenCoefAvg = new System.Windows.Forms.Label();
            this.label_NameB = new System.Windows.Forms.Label();
            this.button_SubtractB = new System.Windows.Forms.Button();
            this.colorSlider_coefB = new ColorSlider.ColorSlider();
            this.button_AddB = new System.Windows.Forms.Button();
            this.textBox_CoefB = new System.Windows.Forms.TextBox();
            this.linkLabel_AvgCoefB = new System.Windows.Forms.LinkLabel();
            this.label_BlueCoefAvg = new System.Windows.Forms.Label();
            this.dataGridView_SelectedPoint = new System.Windows.Forms.DataGridView();
            this.button_Clear = new System.Windows.Forms.Button();
            this.button_Reset = new System.Windows.Forms.Button();
            this.label_LumName = new System.Windows.Forms.Label();
            this.button_SubtractLum = new System.Windows.Forms.Button();
            this.colorSlider_Lum = new ColorSlider.ColorSlider();
            this.button_SubtractAdd = new System.Windows.Forms.Button();
            this.label_Lum = new System.Windows.Forms.Label();
            this.button_Save = new System.Windows.Forms.Button();
            this.button_UpLoad = new System.Windows.Forms.Button();
            this.button_Solidify = new System.Windows.Forms.Button();
            this.select = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.number = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colNo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.rowNo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.rCoef = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.gCoef = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.bCoef = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.m_toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.panel_Background.SuspendLayout();
            this.panel_Topology.SuspendLayout();
            this.panel_Simulation.SuspendLayout();
            this.groupBox_DisplayScreen.SuspendLayout();
            this.groupBox_DataBase.SuspendLayout();
            this.panel_CabinetSelect.SuspendLayout();
            this.groupBox.SuspendLayout();
            this.panel_ColorSelect.SuspendLayout();
            this.panel_CoefSet.SuspendLayout();
            this.panel_Advance.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.colorSlider_coef)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.colorSlider_coefR)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.colorSlider_coefG)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.colorSlider_coefB)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.colorSlider_Lum)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_SelectedPoint)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_Topology)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_Simulate)).BeginInit();
            this.SuspendLayout();
            // 
            // button_Topology
            // 
            this.button_Topology.Location = new System.Drawing.Point(10, 8);
            this.button_Topology.Name = "button_Topology";
            this.button_Topology.Size = new System.Drawing.Size(70, 26);
            this.button_Topology.Text = "拓扑图";
            this.button_Topology.BackColor = System.Drawing.SystemColors.Highlight;
            this.button_Topology.Click += new System.EventHandler(this.button_Topology_Click);
            // 
            // button_Simulation
            // 
            this.button_Simulation.Location = new System.Drawing.Point(84, 8);
            this.button_Simulation.Name = "button_Simulation";
            this.button_Simulation.Size = new System.Drawing.Size(70, 26);
            this.button_Simulation.Text = "模拟图";
            this.button_Simulation.BackColor = System.Drawing.SystemColors.ControlDark;
            this.button_Simulation.Click += new System.EventHandler(this.button_Simulation_Click);
            // 
            // button_ZoomOut
            // 
            this.button_ZoomOut.Location = new System.Drawing.Point(166, 8);
            this.button_ZoomOut.Name = "button_ZoomOut";
            this.button_ZoomOut.Size = new System.Drawing.Size(30, 26);
            this.button_ZoomOut.Text = "+";
            this.button_ZoomOut.Click += new System.EventHandler(this.button_ZoomOut_Click);
            // 
            // button_ZoomIn
            // 
            this.button_ZoomIn.Location = new System.Drawing.Point(200, 8);
            this.button_ZoomIn.Name = "button_ZoomIn";
            this.button_ZoomIn.Size = new System.Drawing.Size(30, 26);
            this.button_ZoomIn.Text = "-";
            this.button_ZoomIn.Click += new System.EventHandler(this.button_ZoomIn_Click);
            // 
            // button_PointSelect
            // 
            this.button_PointSelect.Location = new System.Drawing.Point(242, 8);
            this.button_PointSelect.Name = "button_PointSelect";
            this.button_PointSelect.Size = new System.Drawing.Size(26, 26);
            this.button_PointSelect.Text = "";
            this.button_PointSelect.BackgroundImage = global::LightspotCorrectionTool.Properties.Resources.highlight_icon_click_sel;
            this.button_PointSelect.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.button_PointSelect.Click += new System.EventHandler(this.button_PointSelect_Click);
            // 
            // button_RectSelect
            // 
            this.button_RectSelect.Location = new System.Drawing.Point(272, 8);
            this.button_RectSelect.Name = "button_RectSelect";
            this.button_RectSelect.Size = new System.Drawing.Size(26, 26);
            this.button_RectSelect.Text = "";
            this.button_RectSelect.BackgroundImage = global::LightspotCorrectionTool.Properties.Resources.highlight_icon_frame_normal;
            this.button_RectSelect.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.button_RectSelect.Click += new System.EventHandler(this.button_RectSelect_Click);
            // 
            // button_CircleSelect
            // 
            this.button_CircleSelect.Location = new System.Drawing.Point(302, 8);
            this.button_CircleSelect.Name = "button_CircleSelect";
            this.button_CircleSelect.Size = new System.Drawing.Size(26, 26);
            this.button_CircleSelect.Text = "";
            this.button_CircleSelect.BackgroundImage = global::LightspotCorrectionTool.Properties.Resources.highlight_icon_oval_normal;
            this.button_CircleSelect.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.button_CircleSelect.Click += new System.EventHandler(this.button_CircleSelect_Click);
            // 
            // button_Revocation
            // 
            this.button_Revocation.Location = new System.Drawing.Point(332, 8);
            this.button_Revocation.Name = "button_Revocation";
            this.button_Revocation.Size = new System.Drawing.Size(26, 26);
            this.button_Revocation.Text = "";
            this.button_Revocation.BackgroundImage = global::LightspotCorrectionTool.Properties.Resources.highlight_icon_cancel_normal;
            this.button_Revocation.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.button_Revocation.Click += new System.EventHandler(this.button_Revocation_Click);
            this.button_Revocation.MouseDown += new System.Windows.Forms.MouseEventHandler(this.button_Revocation_MouseDown);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(370, 13);
            this.label1.Name = "label1";
            this.label1.Text = "黑色：已选灯点";
            this.label1.AutoSize = true;
            this.label1.Visible = false;
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(470, 13);
            this.label7.Name = "label7";
            this.label7.Text = "亮：系数调高";
            this.label7.AutoSize = true;
            this.label7.Visible = false;
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(560, 13);
            this.label8.Name = "label8";
            this.label8.Text = "暗：系数调低";
            this.label8.AutoSize = true;
            this.label8.Visible = false;
            // 
            // panel_Background
            // 
            this.panel_Background.Controls.Add(this.panel_Topology);
            this.panel_Background.Controls.Add(this.panel_Simulation);
            this.panel_Background.Location = new System.Drawing.Point(10, 40);
            this.panel_Background.Name = "panel_Background";
            this.panel_Background.Size = new System.Drawing.Size(600, 600);
            this.panel_Background.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            // 
            // panel_Topology
            // 
            this.panel_Topology.Controls.Add(this.pictureBox_Topology);
            this.panel_Topology.Name = "panel_Topology";
            this.panel_Topology.AutoScroll = true;
            this.panel_Topology.Dock = System.Windows.Forms.DockStyle.Fill;
            // 
            // pictureBox_Topology
            // 
            this.pictureBox_Topology.Location = new System.Drawing.Point(0, 0);
            this.pictureBox_Topology.Name = "pictureBox_Topology";
            this.pictureBox_Topology.Size = new System.Drawing.Size(100, 100);
            this.pictureBox_Topology.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox_Topology.MouseClick += new System.Windows.Forms.MouseEventHandler(this.pictureBox_Topology_MouseClick);
            this.pictureBox_Topology.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.pictureBox_Topology_MouseDoubleClick);
            // 
            // panel_Simulation
            // 
            this.panel_Simulation.Controls.Add(this.pictureBox_Simulate);
            this.panel_Simulation.Name = "panel_Simulation";
            this.panel_Simulation.AutoScroll = true;
            this.panel_Simulation.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel_Simulation.Visible = false;
            // 
            // pictureBox_Simulate
            // 
            this.pictureBox_Simulate.Location = new System.Drawing.Point(0, 0);
            this.pictureBox_Simulate.Name = "pictureBox_Simulate";
            this.pictureBox_Simulate.Size = new System.Drawing.Size(100, 100);
            this.pictureBox_Simulate.Visible = false;
            this.pictureBox_Simulate.MouseClick += new System.Windows.Forms.MouseEventHandler(this.pictureBox_Simulate_MouseClick);
            this.pictureBox_Simulate.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBox_Simulate_MouseDown);
            this.pictureBox_Simulate.MouseEnter += new System.EventHandler(this.pictureBox_Simulate_MouseEnter);
            this.pictureBox_Simulate.MouseLeave += new System.EventHandler(this.pictureBox_Simulate_MouseLeave);
            this.pictureBox_Simulate.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pictureBox_Simulate_MouseMove);
            this.pictureBox_Simulate.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBox_Simulate_MouseUp);
            this.pictureBox_Simulate.Paint += new System.Windows.Forms.PaintEventHandler(this.pictureBox_Simulate_Paint);
            // 
            // label_SelectScreen
            // 
            this.label_SelectScreen.Location = new System.Drawing.Point(620, 13);
            this.label_SelectScreen.Name = "label_SelectScreen";
            this.label_SelectScreen.Text = "屏体：";
            this.label_SelectScreen.AutoSize = true;
            // 
            // comboBox_SelectScreen
            // 
            this.comboBox_SelectScreen.Location = new System.Drawing.Point(670, 10);
            this.comboBox_SelectScreen.Name = "comboBox_SelectScreen";
            this.comboBox_SelectScreen.Size = new System.Drawing.Size(80, 20);
            this.comboBox_SelectScreen.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_SelectScreen.SelectedIndexChanged += new System.EventHandler(this.comboBox_SelectScreen_SelectedIndexChanged);
            this.comboBox_SelectScreen.SelectedValueChanged += new System.EventHandler(this.comboBox_SelectScreen_SelectedValueChanged);
            // 
            // checkBox_ShowNo
            // 
            this.checkBox_ShowNo.Location = new System.Drawing.Point(770, 12);
            this.checkBox_ShowNo.Name = "checkBox_ShowNo";
            this.checkBox_ShowNo.Text = "显示序号";
            this.checkBox_ShowNo.AutoSize = true;
            this.checkBox_ShowNo.Checked = true;
            this.checkBox_ShowNo.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox_ShowNo.CheckedChanged += new System.EventHandler(this.checkBox_ShowNo_CheckedChanged);
            // 
            // checkBox_ShowBorder
            // 
            this.checkBox_ShowBorder.Location = new System.Drawing.Point(860, 12);
            this.checkBox_ShowBorder.Name = "checkBox_ShowBorder";
            this.checkBox_ShowBorder.Text = "显示边框";
            this.checkBox_ShowBorder.AutoSize = true;
            this.checkBox_ShowBorder.Checked = true;
            this.checkBox_ShowBorder.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox_ShowBorder.CheckedChanged += new System.EventHandler(this.checkBox_ShowBorder_CheckedChanged);
            // 
            // groupBox_DisplayScreen
            // 
            this.groupBox_DisplayScreen.Controls.Add(this.radioButton_MainScreen);
            this.groupBox_DisplayScreen.Controls.Add(this.radioButton_ExtendScreen);
            this.groupBox_DisplayScreen.Location = new System.Drawing.Point(620, 38);
            this.groupBox_DisplayScreen.Name = "groupBox_DisplayScreen";
            this.groupBox_DisplayScreen.Size = new System.Drawing.Size(370, 44);
            this.groupBox_DisplayScreen.Text = "校正画面显示位置";
            // 
            // radioButton_MainScreen
            // 
            this.radioButton_MainScreen.Location = new System.Drawing.Point(10, 18);
            this.radioButton_MainScreen.Name = "radioButton_MainScreen";
            this.radioButton_MainScreen.Text = "主屏";
            this.radioButton_MainScreen.AutoSize = true;
            this.radioButton_MainScreen.Checked = true;
            this.radioButton_MainScreen.TabStop = true;
            this.radioButton_MainScreen.CheckedChanged += new System.EventHandler(this.radioButton_MainScreen_CheckedChanged);
            // 
            // radioButton_ExtendScreen
            // 
            this.radioButton_ExtendScreen.Location = new System.Drawing.Point(120, 18);
            this.radioButton_ExtendScreen.Name = "radioButton_ExtendScreen";
            this.radioButton_ExtendScreen.Text = "扩展屏";
            this.radioButton_ExtendScreen.AutoSize = true;
            this.radioButton_ExtendScreen.CheckedChanged += new System.EventHandler(this.radioButton_ExtendScreen_CheckedChanged);
            // 
            // groupBox_DataBase
            // 
            this.groupBox_DataBase.Controls.Add(this.radioButton_Screen);
            this.groupBox_DataBase.Controls.Add(this.radioButton_Cabinet);
            this.groupBox_DataBase.Controls.Add(this.textBox_DbPath);
            this.groupBox_DataBase.Controls.Add(this.button_Browse);
            this.groupBox_DataBase.Controls.Add(this.panel_CabinetSelect);
            this.groupBox_DataBase.Controls.Add(this.label_AvgCoefRed);
            this.groupBox_DataBase.Controls.Add(this.label_AvgCoefGreen);
            this.groupBox_DataBase.Controls.Add(this.label_AvgCoefBlue);
            this.groupBox_DataBase.Location = new System.Drawing.Point(620, 86);
            this.groupBox_DataBase.Name = "groupBox_DataBase";
            this.groupBox_DataBase.Size = new System.Drawing.Size(370, 130);
            this.groupBox_DataBase.Text = "系数数据库";
            // 
            // radioButton_Screen
            // 
            this.radioButton_Screen.Location = new System.Drawing.Point(10, 20);
            this.radioButton_Screen.Name = "radioButton_Screen";
            this.radioButton_Screen.Text = "整屏数据库";
            this.radioButton_Screen.AutoSize = true;
            this.radioButton_Screen.Checked = true;
            this.radioButton_Screen.TabStop = true;
            this.radioButton_Screen.CheckedChanged += new System.EventHandler(this.radioButton_Screen_CheckedChanged);
            // 
            // radioButton_Cabinet
            // 
            this.radioButton_Cabinet.Location = new System.Drawing.Point(120, 20);
            this.radioButton_Cabinet.Name = "radioButton_Cabinet";
            this.radioButton_Cabinet.Text = "箱体数据库";
            this.radioButton_Cabinet.AutoSize = true;
            this.radioButton_Cabinet.CheckedChanged += new System.EventHandler(this.radioButton_Cabinet_CheckedChanged);
            // 
            // textBox_DbPath
            // 
            this.textBox_DbPath.Location = new System.Drawing.Point(10, 44);
            this.textBox_DbPath.Name = "textBox_DbPath";
            this.textBox_DbPath.Size = new System.Drawing.Size(270, 21);
            this.textBox_DbPath.ReadOnly = true;
            // 
            // button_Browse
            // 
            this.button_Browse.Location = new System.Drawing.Point(286, 42);
            this.button_Browse.Name = "button_Browse";
            this.button_Browse.Size = new System.Drawing.Size(74, 24);
            this.button_Browse.Text = "浏览...";
            this.button_Browse.Click += new System.EventHandler(this.button_Browse_Click);
            // 
            // panel_CabinetSelect
            // 
            this.panel_CabinetSelect.Controls.Add(this.comboBox_CabinetSelect);
            this.panel_CabinetSelect.Controls.Add(this.button_ReadCabinetCoef);
            this.panel_CabinetSelect.Location = new System.Drawing.Point(6, 70);
            this.panel_CabinetSelect.Name = "panel_CabinetSelect";
            this.panel_CabinetSelect.Size = new System.Drawing.Size(358, 28);
            this.panel_CabinetSelect.Visible = false;
            // 
            // comboBox_CabinetSelect
            // 
            this.comboBox_CabinetSelect.Location = new System.Drawing.Point(4, 3);
            this.comboBox_CabinetSelect.Name = "comboBox_CabinetSelect";
            this.comboBox_CabinetSelect.Size = new System.Drawing.Size(270, 20);
            this.comboBox_CabinetSelect.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            // 
            // button_ReadCabinetCoef
            // 
            this.button_ReadCabinetCoef.Location = new System.Drawing.Point(280, 1);
            this.button_ReadCabinetCoef.Name = "button_ReadCabinetCoef";
            this.button_ReadCabinetCoef.Size = new System.Drawing.Size(74, 24);
            this.button_ReadCabinetCoef.Text = "读取";
            this.button_ReadCabinetCoef.Enabled = false;
            this.button_ReadCabinetCoef.Click += new System.EventHandler(this.button_ReadCabinetCoef_Click);
            // 
            // label_AvgCoefRed
            // 
            this.label_AvgCoefRed.Location = new System.Drawing.Point(10, 106);
            this.label_AvgCoefRed.Name = "label_AvgCoefRed";
            this.label_AvgCoefRed.Text = "R:---";
            this.label_AvgCoefRed.AutoSize = true;
            // 
            // label_AvgCoefGreen
            // 
            this.label_AvgCoefGreen.Location = new System.Drawing.Point(120, 106);
            this.label_AvgCoefGreen.Name = "label_AvgCoefGreen";
            this.label_AvgCoefGreen.Text = "G:---";
            this.label_AvgCoefGreen.AutoSize = true;
            // 
            // label_AvgCoefBlue
            // 
            this.label_AvgCoefBlue.Location = new System.Drawing.Point(230, 106);
            this.label_AvgCoefBlue.Name = "label_AvgCoefBlue";
            this.label_AvgCoefBlue.Text = "B:---";
            this.label_AvgCoefBlue.AutoSize = true;
            // 
            // groupBox
            // 
            this.groupBox.Controls.Add(this.button_CoefSet);
            this.groupBox.Controls.Add(this.button_AdvanceSet);
            this.groupBox.Controls.Add(this.panel_ColorSelect);
            this.groupBox.Controls.Add(this.panel_CoefSet);
            this.groupBox.Controls.Add(this.panel_Advance);
            this.groupBox.Controls.Add(this.dataGridView_SelectedPoint);
            this.groupBox.Controls.Add(this.button_Clear);
            this.groupBox.Controls.Add(this.button_Reset);
            this.groupBox.Location = new System.Drawing.Point(620, 220);
            this.groupBox.Name = "groupBox";
            this.groupBox.Size = new System.Drawing.Size(370, 370);
            this.groupBox.Text = "系数调整";
            this.groupBox.Enabled = false;
            // 
            // button_CoefSet
            // 
            this.button_CoefSet.Location = new System.Drawing.Point(10, 18);
            this.button_CoefSet.Name = "button_CoefSet";
            this.button_CoefSet.Size = new System.Drawing.Size(80, 24);
            this.button_CoefSet.Text = "系数设置";
            this.button_CoefSet.Enabled = false;
            this.button_CoefSet.BackColor = System.Drawing.SystemColors.Highlight;
            this.button_CoefSet.Click += new System.EventHandler(this.button_CoefSet_Click);
            // 
            // button_AdvanceSet
            // 
            this.button_AdvanceSet.Location = new System.Drawing.Point(94, 18);
            this.button_AdvanceSet.Name = "button_AdvanceSet";
            this.button_AdvanceSet.Size = new System.Drawing.Size(80, 24);
            this.button_AdvanceSet.Text = "高级设置";
            this.button_AdvanceSet.Enabled = false;
            this.button_AdvanceSet.BackColor = System.Drawing.SystemColors.ControlDark;
            this.button_AdvanceSet.Click += new System.EventHandler(this.button_AdvanceSet_Click);
            // 
            // panel_ColorSelect
            // 
            this.panel_ColorSelect.Controls.Add(this.radioButton_Red);
            this.panel_ColorSelect.Controls.Add(this.radioButton_Green);
            this.panel_ColorSelect.Controls.Add(this.radioButton_Blue);
            this.panel_ColorSelect.Location = new System.Drawing.Point(180, 16);
            this.panel_ColorSelect.Name = "panel_ColorSelect";
            this.panel_ColorSelect.Size = new System.Drawing.Size(184, 28);
            this.panel_ColorSelect.Visible = false;
            // 
            // radioButton_Red
            // 
            this.radioButton_Red.Location = new System.Drawing.Point(4, 6);
            this.radioButton_Red.Name = "radioButton_Red";
            this.radioButton_Red.Size = new System.Drawing.Size(56, 16);
            this.radioButton_Red.Text = "红";
            this.radioButton_Red.AutoSize = true;
            this.radioButton_Red.Checked = true;
            this.radioButton_Red.TabStop = true;
            this.radioButton_Red.CheckedChanged += new System.EventHandler(this.radioButton_Color_CheckedChanged);
            // 
            // radioButton_Green
            // 
            this.radioButton_Green.Location = new System.Drawing.Point(64, 6);
            this.radioButton_Green.Name = "radioButton_Green";
            this.radioButton_Green.Size = new System.Drawing.Size(56, 16);
            this.radioButton_Green.Text = "绿";
            this.radioButton_Green.AutoSize = true;
            this.radioButton_Green.CheckedChanged += new System.EventHandler(this.radioButton_Color_CheckedChanged);
            // 
            // radioButton_Blue
            // 
            this.radioButton_Blue.Location = new System.Drawing.Point(124, 6);
            this.radioButton_Blue.Name = "radioButton_Blue";
            this.radioButton_Blue.Size = new System.Drawing.Size(56, 16);
            this.radioButton_Blue.Text = "蓝";
            this.radioButton_Blue.AutoSize = true;
            this.radioButton_Blue.CheckedChanged += new System.EventHandler(this.radioButton_Color_CheckedChanged);
            // 
            // panel_CoefSet
            // 
            this.panel_CoefSet.Controls.Add(this.button_Subtract);
            this.panel_CoefSet.Controls.Add(this.colorSlider_coef);
            this.panel_CoefSet.Controls.Add(this.button_Add);
            this.panel_CoefSet.Controls.Add(this.label_CoefZoom);
            this.panel_CoefSet.Controls.Add(this.linkLabel_AvgCoef);
            this.panel_CoefSet.Location = new System.Drawing.Point(6, 48);
            this.panel_CoefSet.Name = "panel_CoefSet";
            this.panel_CoefSet.Size = new System.Drawing.Size(358, 40);
            // 
            // button_Subtract
            // 
            this.button_Subtract.Location = new System.Drawing.Point(4, 8);
            this.button_Subtract.Name = "button_Subtract";
            this.button_Subtract.Size = new System.Drawing.Size(24, 24);
            this.button_Subtract.Text = "-";
            this.button_Subtract.Click += new System.EventHandler(this.button_Subtract_Click);
            // 
            // colorSlider_coef
            // 
            this.colorSlider_coef.Location = new System.Drawing.Point(30, 4);
            this.colorSlider_coef.Name = "colorSlider_coef";
            this.colorSlider_coef.Size = new System.Drawing.Size(200, 30);
            this.colorSlider_coef.Minimum = 0;
            this.colorSlider_coef.Maximum = 100;
            this.colorSlider_coef.Value = 50;
            this.colorSlider_coef.ValueChanged += new System.EventHandler(this.colorSlider_coef_ValueChanged);
            // 
            // button_Add
            // 
            this.button_Add.Location = new System.Drawing.Point(232, 8);
            this.button_Add.Name = "button_Add";
            this.button_Add.Size = new System.Drawing.Size(24, 24);
            this.button_Add.Text = "+";
            this.button_Add.Click += new System.EventHandler(this.button_Add_Click);
            // 
            // label_CoefZoom
            // 
            this.label_CoefZoom.Location = new System.Drawing.Point(262, 13);
            this.label_CoefZoom.Name = "label_CoefZoom";
            this.label_CoefZoom.Text = "100%";
            this.label_CoefZoom.AutoSize = true;
            // 
            // linkLabel_AvgCoef
            // 
            this.linkLabel_AvgCoef.Location = new System.Drawing.Point(300, 13);
            this.linkLabel_AvgCoef.Name = "linkLabel_AvgCoef";
            this.linkLabel_AvgCoef.Text = "平均值";
            this.linkLabel_AvgCoef.AutoSize = true;
            this.linkLabel_AvgCoef.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel_AvgCoef_LinkClicked);
            // 
            // panel_Advance
            // 
            this.panel_Advance.Controls.Add(this.label_NameR);
            this.panel_Advance.Controls.Add(this.button_SubtractR);
            this.panel_Advance.Controls.Add(this.colorSlider_coefR);
            this.panel_Advance.Controls.Add(this.button_AddR);
            this.panel_Advance.Controls.Add(this.textBox_CoefR);
            this.panel_Advance.Controls.Add(this.linkLabel_AvgCoefR);
            this.panel_Advance.Controls.Add(this.label_RedCoefAvg);
            this.panel_Advance.Controls.Add(this.label_NameG);
            this.panel_Advance.Controls.Add(this.button_SubtractG);
            this.panel_Advance.Controls.Add(this.colorSlider_coefG);
            this.panel_Advance.Controls.Add(this.button_AddG);
            this.panel_Advance.Controls.Add(this.textBox_CoefG);
            this.panel_Advance.Controls.Add(this.linkLabel_AvgCoefG);
            this.panel_Advance.Controls.Add(this.label_GreenCoefAvg);
            this.panel_Advance.Controls.Add(this.label_NameB);
            this.panel_Advance.Controls.Add(this.button_SubtractB);
            this.panel_Advance.Controls.Add(this.colorSlider_coefB);
            this.panel_Advance.Controls.Add(this.button_AddB);
            this.panel_Advance.Controls.Add(this.textBox_CoefB);
            this.panel_Advance.Controls.Add(this.linkLabel_AvgCoefB);
            this.panel_Advance.Controls.Add(this.label_BlueCoefAvg);
            this.panel_Advance.Location = new System.Drawing.Point(6, 48);
            this.panel_Advance.Name = "panel_Advance";
            this.panel_Advance.Size = new System.Drawing.Size(358, 112);
            this.panel_Advance.Visible = false;
            // 
            // label_NameR
            // 
            this.label_NameR.Location = new System.Drawing.Point(2, 12);
            this.label_NameR.Name = "label_NameR";
            this.label_NameR.Text = "R-R";
            this.label_NameR.AutoSize = true;
            // 
            // button_SubtractR
            // 
            this.button_SubtractR.Location = new System.Drawing.Point(40, 8);
            this.button_SubtractR.Name = "button_SubtractR";
            this.button_SubtractR.Size = new System.Drawing.Size(24, 24);
            this.button_SubtractR.Text = "-";
            this.button_SubtractR.Click += new System.EventHandler(this.button_SubtractR_Click);
            // 
            // colorSlider_coefR
            // 
            this.colorSlider_coefR.Location = new System.Drawing.Point(66, 4);
            this.colorSlider_coefR.Name = "colorSlider_coefR";
            this.colorSlider_coefR.Size = new System.Drawing.Size(150, 30);
            this.colorSlider_coefR.Minimum = 0;
            this.colorSlider_coefR.Maximum = 2457;
            this.colorSlider_coefR.Value = 0;
            this.colorSlider_coefR.ValueChanged += new System.EventHandler(this.colorSlider_coefR_ValueChanged);
            // 
            // button_AddR
            // 
            this.button_AddR.Location = new System.Drawing.Point(218, 8);
            this.button_AddR.Name = "button_AddR";
            this.button_AddR.Size = new System.Drawing.Size(24, 24);
            this.button_AddR.Text = "+";
            this.button_AddR.Click += new System.EventHandler(this.button_AddR_Click);
            // 
            // textBox_CoefR
            // 
            this.textBox_CoefR.Location = new System.Drawing.Point(246, 10);
            this.textBox_CoefR.Name = "textBox_CoefR";
            this.textBox_CoefR.Size = new System.Drawing.Size(44, 21);
            this.textBox_CoefR.Text = "0";
            this.textBox_CoefR.TextChanged += new System.EventHandler(this.textBox_CoefR_TextChanged);
            this.textBox_CoefR.Leave += new System.EventHandler(this.textBox_CoefR_Leave);
            this.textBox_CoefR.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBox_Coef_KeyPress);
            // 
            // linkLabel_AvgCoefR
            // 
            this.linkLabel_AvgCoefR.Location = new System.Drawing.Point(294, 13);
            this.linkLabel_AvgCoefR.Name = "linkLabel_AvgCoefR";
            this.linkLabel_AvgCoefR.Text = "平均";
            this.linkLabel_AvgCoefR.AutoSize = true;
            this.linkLabel_AvgCoefR.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel_AvgCoefR_LinkClicked);
            // 
            // label_RedCoefAvg
            // 
            this.label_RedCoefAvg.Location = new System.Drawing.Point(326, 13);
            this.label_RedCoefAvg.Name = "label_RedCoefAvg";
            this.label_RedCoefAvg.Text = "0";
            this.label_RedCoefAvg.AutoSize = true;
            // 
            // label_NameG
            // 
            this.label_NameG.Location = new System.Drawing.Point(2, 48);
            this.label_NameG.Name = "label_NameG";
            this.label_NameG.Text = "G-G";
            this.label_NameG.AutoSize = true;
            // 
            // button_SubtractG
            // 
            this.button_SubtractG.Location = new System.Drawing.Point(40, 44);
            this.button_SubtractG.Name = "button_SubtractG";
            this.button_SubtractG.Size = new System.Drawing.Size(24, 24);
            this.button_SubtractG.Text = "-";
            this.button_SubtractG.Click += new System.EventHandler(this.button_SubtractG_Click);
            // 
            // colorSlider_coefG
            // 
            this.colorSlider_coefG.Location = new System.Drawing.Point(66, 40);
            this.colorSlider_coefG.Name = "colorSlider_coefG";
            this.colorSlider_coefG.Size = new System.Drawing.Size(150, 30);
            this.colorSlider_coefG.Minimum = 0;
            this.colorSlider_coefG.Maximum = 2457;
            this.colorSlider_coefG.Value = 0;
            this.colorSlider_coefG.ValueChanged += new System.EventHandler(this.colorSlider_coefG_ValueChanged);
            // 
            // button_AddG
            // 
            this.button_AddG.Location = new System.Drawing.Point(218, 44);
            this.button_AddG.Name = "button_AddG";
            this.button_AddG.Size = new System.Drawing.Size(24, 24);
            this.button_AddG.Text = "+";
            this.button_AddG.Click += new System.EventHandler(this.button_AddG_Click);
            // 
            // textBox_CoefG
            // 
            this.textBox_CoefG.Location = new System.Drawing.Point(246, 46);
            this.textBox_CoefG.Name = "textBox_CoefG";
            this.textBox_CoefG.Size = new System.Drawing.Size(44, 21);
            this.textBox_CoefG.Text = "0";
            this.textBox_CoefG.TextChanged += new System.EventHandler(this.textBox_CoefG_TextChanged);
            this.textBox_CoefG.Leave += new System.EventHandler(this.textBox_CoefG_Leave);
            this.textBox_CoefG.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBox_Coef_KeyPress);
            // 
            // linkLabel_AvgCoefG
            // 
            this.linkLabel_AvgCoefG.Location = new System.Drawing.Point(294, 49);
            this.linkLabel_AvgCoefG.Name = "linkLabel_AvgCoefG";
            this.linkLabel_AvgCoefG.Text = "平均";
            this.linkLabel_AvgCoefG.AutoSize = true;
            this.linkLabel_AvgCoefG.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel_AvgCoefG_LinkClicked);
            // 
            // label_GreenCoefAvg
            // 
            this.label_GreenCoefAvg.Location = new System.Drawing.Point(326, 49);
            this.label_GreenCoefAvg.Name = "label_GreenCoefAvg";
            this.label_GreenCoefAvg.Text = "0";
            this.label_GreenCoefAvg.AutoSize = true;
            // 
            // label_NameB
            // 
            this.label_NameB.Location = new System.Drawing.Point(2, 84);
            this.label_NameB.Name = "label_NameB";
            this.label_NameB.Text = "B-B";
            this.label_NameB.AutoSize = true;
            // 
            // button_SubtractB
            // 
            this.button_SubtractB.Location = new System.Drawing.Point(40, 80);
            this.button_SubtractB.Name = "button_SubtractB";
            this.button_SubtractB.Size = new System.Drawing.Size(24, 24);
            this.button_SubtractB.Text = "-";
            this.button_SubtractB.Click += new System.EventHandler(this.button_SubtractB_Click);
            // 
            // colorSlider_coefB
            // 
            this.colorSlider_coefB.Location = new System.Drawing.Point(66, 76);
            this.colorSlider_coefB.Name = "colorSlider_coefB";
            this.colorSlider_coefB.Size = new System.Drawing.Size(150, 30);
            this.colorSlider_coefB.Minimum = 0;
            this.colorSlider_coefB.Maximum = 2457;
            this.colorSlider_coefB.Value = 0;
            this.colorSlider_coefB.ValueChanged += new System.EventHandler(this.colorSlider_coefB_ValueChanged);
            // 
            // button_AddB
            // 
            this.button_AddB.Location = new System.Drawing.Point(218, 80);
            this.button_AddB.Name = "button_AddB";
            this.button_AddB.Size = new System.Drawing.Size(24, 24);
            this.button_AddB.Text = "+";
            this.button_AddB.Click += new System.EventHandler(this.button_AddB_Click);
            // 
            // textBox_CoefB
            // 
            this.textBox_CoefB.Location = new System.Drawing.Point(246, 82);
            this.textBox_CoefB.Name = "textBox_CoefB";
            this.textBox_CoefB.Size = new System.Drawing.Size(44, 21);
            this.textBox_CoefB.Text = "0";
            this.textBox_CoefB.TextChanged += new System.EventHandler(this.textBox_CoefB_TextChanged);
            this.textBox_CoefB.Leave += new System.EventHandler(this.textBox_CoefB_Leave);
            this.textBox_CoefB.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBox_Coef_KeyPress);
            // 
            // linkLabel_AvgCoefB
            // 
            this.linkLabel_AvgCoefB.Location = new System.Drawing.Point(294, 85);
            this.linkLabel_AvgCoefB.Name = "linkLabel_AvgCoefB";
            this.linkLabel_AvgCoefB.Text = "平均";
            this.linkLabel_AvgCoefB.AutoSize = true;
            this.linkLabel_AvgCoefB.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel_AvgCoefB_LinkClicked);
            // 
            // label_BlueCoefAvg
            // 
            this.label_BlueCoefAvg.Location = new System.Drawing.Point(326, 85);
            this.label_BlueCoefAvg.Name = "label_BlueCoefAvg";
            this.label_BlueCoefAvg.Text = "0";
            this.label_BlueCoefAvg.AutoSize = true;
            // 
            // dataGridView_SelectedPoint
            // 
            this.dataGridView_SelectedPoint.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.select,
            this.number,
            this.colNo,
            this.rowNo,
            this.rCoef,
            this.gCoef,
            this.bCoef});
            this.dataGridView_SelectedPoint.Location = new System.Drawing.Point(6, 164);
            this.dataGridView_SelectedPoint.Name = "dataGridView_SelectedPoint";
            this.dataGridView_SelectedPoint.Size = new System.Drawing.Size(358, 150);
            this.dataGridView_SelectedPoint.AllowUserToAddRows = false;
            this.dataGridView_SelectedPoint.AllowUserToDeleteRows = false;
            this.dataGridView_SelectedPoint.RowHeadersVisible = false;
            this.dataGridView_SelectedPoint.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView_SelectedPoint.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView_SelectedPoint_CellValueChanged);
            this.dataGridView_SelectedPoint.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dataGridView_SelectedPoint_DataError);
            // 
            // button_Clear
            // 
            this.button_Clear.Location = new System.Drawing.Point(6, 320);
            this.button_Clear.Name = "button_Clear";
            this.button_Clear.Size = new System.Drawing.Size(80, 24);
            this.button_Clear.Text = "清空";
            this.button_Clear.Click += new System.EventHandler(this.button_Clear_Click);
            // 
            // button_Reset
            // 
            this.button_Reset.Location = new System.Drawing.Point(90, 320);
            this.button_Reset.Name = "button_Reset";
            this.button_Reset.Size = new System.Drawing.Size(80, 24);
            this.button_Reset.Text = "恢复";
            this.button_Reset.Click += new System.EventHandler(this.button_Reset_Click);
            // 
            // label_LumName
            // 
            this.label_LumName.Location = new System.Drawing.Point(620, 603);
            this.label_LumName.Name = "label_LumName";
            this.label_LumName.Text = "屏体亮度：";
            this.label_LumName.AutoSize = true;
            // 
            // button_SubtractLum
            // 
            this.button_SubtractLum.Location = new System.Drawing.Point(690, 598);
            this.button_SubtractLum.Name = "button_SubtractLum";
            this.button_SubtractLum.Size = new System.Drawing.Size(24, 24);
            this.button_SubtractLum.Text = "-";
            this.button_SubtractLum.Click += new System.EventHandler(this.button_SubtractLum_Click);
            // 
            // colorSlider_Lum
            // 
            this.colorSlider_Lum.Location = new System.Drawing.Point(716, 594);
            this.colorSlider_Lum.Name = "colorSlider_Lum";
            this.colorSlider_Lum.Size = new System.Drawing.Size(180, 30);
            this.colorSlider_Lum.Minimum = 0;
            this.colorSlider_Lum.Maximum = 100;
            this.colorSlider_Lum.Value = 30;
            this.colorSlider_Lum.ValueChanged += new System.EventHandler(this.colorSlider_Lum_ValueChanged);
            // 
            // button_SubtractAdd
            // 
            this.button_SubtractAdd.Location = new System.Drawing.Point(898, 598);
            this.button_SubtractAdd.Name = "button_SubtractAdd";
            this.button_SubtractAdd.Size = new System.Drawing.Size(24, 24);
            this.button_SubtractAdd.Text = "+";
            this.button_SubtractAdd.Click += new System.EventHandler(this.button_SubtractAdd_Click);
            // 
            // label_Lum
            // 
            this.label_Lum.Location = new System.Drawing.Point(926, 603);
            this.label_Lum.Name = "label_Lum";
            this.label_Lum.Text = "30%";
            this.label_Lum.AutoSize = true;
            // 
            // button_Save
            // 
            this.button_Save.Location = new System.Drawing.Point(620, 632);
            this.button_Save.Name = "button_Save";
            this.button_Save.Size = new System.Drawing.Size(110, 28);
            this.button_Save.Text = "保存到数据库";
            this.button_Save.Enabled = false;
            this.button_Save.Click += new System.EventHandler(this.button_Save_Click);
            // 
            // button_UpLoad
            // 
            this.button_UpLoad.Location = new System.Drawing.Point(744, 632);
            this.button_UpLoad.Name = "button_UpLoad";
            this.button_UpLoad.Size = new System.Drawing.Size(110, 28);
            this.button_UpLoad.Text = "上传系数";
            this.button_UpLoad.Enabled = false;
            this.button_UpLoad.Click += new System.EventHandler(this.button_UpLoad_Click);
            // 
            // button_Solidify
            // 
            this.button_Solidify.Location = new System.Drawing.Point(868, 632);
            this.button_Solidify.Name = "button_Solidify";
            this.button_Solidify.Size = new System.Drawing.Size(110, 28);
            this.button_Solidify.Text = "固化系数";
            this.button_Solidify.Enabled = false;
            this.button_Solidify.Click += new System.EventHandler(this.button_Solidify_Click);
            // 
            // select
            // 
            this.select.HeaderText = "";
            this.select.Name = "select";
            this.select.Width = 30;
            // 
            // number
            // 
            this.number.HeaderText = "序号";
            this.number.Name = "number";
            this.number.ReadOnly = true;
            this.number.Width = 40;
            // 
            // colNo
            // 
            this.colNo.HeaderText = "列";
            this.colNo.Name = "colNo";
            this.colNo.ReadOnly = true;
            this.colNo.Width = 44;
            // 
            // rowNo
            // 
            this.rowNo.HeaderText = "行";
            this.rowNo.Name = "rowNo";
            this.rowNo.ReadOnly = true;
            this.rowNo.Width = 44;
            // 
            // rCoef
            // 
            this.rCoef.HeaderText = "R系数";
            this.rCoef.Name = "rCoef";
            this.rCoef.Width = 64;
            // 
            // gCoef
            // 
            this.gCoef.HeaderText = "G系数";
            this.gCoef.Name = "gCoef";
            this.gCoef.Width = 64;
            // 
            // bCoef
            // 
            this.bCoef.HeaderText = "B系数";
            this.bCoef.Name = "bCoef";
            this.bCoef.Width = 64;
            // 
            // Form_LightspotCorrection
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1000, 670);
            this.Controls.Add(this.button_Topology);
            this.Controls.Add(this.button_Simulation);
            this.Controls.Add(this.button_ZoomOut);
            this.Controls.Add(this.button_ZoomIn);
            this.Controls.Add(this.button_PointSelect);
            this.Controls.Add(this.button_RectSelect);
            this.Controls.Add(this.button_CircleSelect);
            this.Controls.Add(this.button_Revocation);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.panel_Background);
            this.Controls.Add(this.label_SelectScreen);
            this.Controls.Add(this.comboBox_SelectScreen);
            this.Controls.Add(this.checkBox_ShowNo);
            this.Controls.Add(this.checkBox_ShowBorder);
            this.Controls.Add(this.groupBox_DisplayScreen);
            this.Controls.Add(this.groupBox_DataBase);
            this.Controls.Add(this.groupBox);
            this.Controls.Add(this.label_LumName);
            this.Controls.Add(this.button_SubtractLum);
            this.Controls.Add(this.colorSlider_Lum);
            this.Controls.Add(this.button_SubtractAdd);
            this.Controls.Add(this.label_Lum);
            this.Controls.Add(this.button_Save);
            this.Controls.Add(this.button_UpLoad);
            this.Controls.Add(this.button_Solidify);
            this.Name = "Form_LightspotCorrection";
            this.Text = "光斑校正";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form_LightspotCorrection_FormClosing);
            this.Load += new System.EventHandler(this.Form_Main_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_Topology)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_Simulate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.colorSlider_coef)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.colorSlider_coefR)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.colorSlider_coefG)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.colorSlider_coefB)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.colorSlider_Lum)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_SelectedPoint)).EndInit();
            this.panel_Background.ResumeLayout(false);
            this.panel_Background.PerformLayout();
            this.panel_Topology.ResumeLayout(false);
            this.panel_Topology.PerformLayout();
            this.panel_Simulation.ResumeLayout(false);
            this.panel_Simulation.PerformLayout();
            this.groupBox_DisplayScreen.ResumeLayout(false);
            this.groupBox_DisplayScreen.PerformLayout();
            this.groupBox_DataBase.ResumeLayout(false);
            this.groupBox_DataBase.PerformLayout();
            this.panel_CabinetSelect.ResumeLayout(false);
            this.panel_CabinetSelect.PerformLayout();
            this.groupBox.ResumeLayout(false);
            this.groupBox.PerformLayout();
            this.panel_ColorSelect.ResumeLayout(false);
            this.panel_ColorSelect.PerformLayout();
            this.panel_CoefSet.ResumeLayout(false);
            this.panel_CoefSet.PerformLayout();
            this.panel_Advance.ResumeLayout(false);
            this.panel_Advance.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button button_Topology;
        private System.Windows.Forms.Button button_Simulation;
        private System.Windows.Forms.Button button_ZoomOut;
        private System.Windows.Forms.Button button_ZoomIn;
        private System.Windows.Forms.Button button_PointSelect;
        private System.Windows.Forms.Button button_RectSelect;
        private System.Windows.Forms.Button button_CircleSelect;
        private System.Windows.Forms.Button button_Revocation;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Panel panel_Background;
        private System.Windows.Forms.Panel panel_Topology;
        private System.Windows.Forms.PictureBox pictureBox_Topology;
        private System.Windows.Forms.Panel panel_Simulation;
        private System.Windows.Forms.PictureBox pictureBox_Simulate;
        private System.Windows.Forms.Label label_SelectScreen;
        private System.Windows.Forms.ComboBox comboBox_SelectScreen;
        private System.Windows.Forms.CheckBox checkBox_ShowNo;
        private System.Windows.Forms.CheckBox checkBox_ShowBorder;
        private System.Windows.Forms.GroupBox groupBox_DisplayScreen;
        private System.Windows.Forms.RadioButton radioButton_MainScreen;
        private System.Windows.Forms.RadioButton radioButton_ExtendScreen;
        private System.Windows.Forms.GroupBox groupBox_DataBase;
        private System.Windows.Forms.RadioButton radioButton_Screen;
        private System.Windows.Forms.RadioButton radioButton_Cabinet;
        private System.Windows.Forms.TextBox textBox_DbPath;
        private System.Windows.Forms.Button button_Browse;
        private System.Windows.Forms.Panel panel_CabinetSelect;
        private System.Windows.Forms.ComboBox comboBox_CabinetSelect;
        private System.Windows.Forms.Button button_ReadCabinetCoef;
        private System.Windows.Forms.Label label_AvgCoefRed;
        private System.Windows.Forms.Label label_AvgCoefGreen;
        private System.Windows.Forms.Label label_AvgCoefBlue;
        private System.Windows.Forms.GroupBox groupBox;
        private System.Windows.Forms.Button button_CoefSet;
        private System.Windows.Forms.Button button_AdvanceSet;
        private System.Windows.Forms.Panel panel_ColorSelect;
        private System.Windows.Forms.RadioButton radioButton_Red;
        private System.Windows.Forms.RadioButton radioButton_Green;
        private System.Windows.Forms.RadioButton radioButton_Blue;
        private System.Windows.Forms.Panel panel_CoefSet;
        private System.Windows.Forms.Button button_Subtract;
        private ColorSlider.ColorSlider colorSlider_coef;
        private System.Windows.Forms.Button button_Add;
        private System.Windows.Forms.Label label_CoefZoom;
        private System.Windows.Forms.LinkLabel linkLabel_AvgCoef;
        private System.Windows.Forms.Panel panel_Advance;
        private System.Windows.Forms.Label label_NameR;
        private System.Windows.Forms.Button button_SubtractR;
        private ColorSlider.ColorSlider colorSlider_coefR;
        private System.Windows.Forms.Button button_AddR;
        private System.Windows.Forms.TextBox textBox_CoefR;
        private System.Windows.Forms.LinkLabel linkLabel_AvgCoefR;
        private System.Windows.Forms.Label label_RedCoefAvg;
        private System.Windows.Forms.Label label_NameG;
        private System.Windows.Forms.Button button_SubtractG;
        private ColorSlider.ColorSlider colorSlider_coefG;
        private System.Windows.Forms.Button button_AddG;
        private System.Windows.Forms.TextBox textBox_CoefG;
        private System.Windows.Forms.LinkLabel linkLabel_AvgCoefG;
        private System.Windows.Forms.Label label_GreenCoefAvg;
        private System.Windows.Forms.Label label_NameB;
        private System.Windows.Forms.Button button_SubtractB;
        private ColorSlider.ColorSlider colorSlider_coefB;
        private System.Windows.Forms.Button button_AddB;
        private System.Windows.Forms.TextBox textBox_CoefB;
        private System.Windows.Forms.LinkLabel linkLabel_AvgCoefB;
        private System.Windows.Forms.Label label_BlueCoefAvg;
        private System.Windows.Forms.DataGridView dataGridView_SelectedPoint;
        private System.Windows.Forms.Button button_Clear;
        private System.Windows.Forms.Button button_Reset;
        private System.Windows.Forms.Label label_LumName;
        private System.Windows.Forms.Button button_SubtractLum;
        private ColorSlider.ColorSlider colorSlider_Lum;
        private System.Windows.Forms.Button button_SubtractAdd;
        private System.Windows.Forms.Label label_Lum;
        private System.Windows.Forms.Button button_Save;
        private System.Windows.Forms.Button button_UpLoad;
        private System.Windows.Forms.Button button_Solidify;
        private System.Windows.Forms.DataGridViewCheckBoxColumn select;
        private System.Windows.Forms.DataGridViewTextBoxColumn number;
        private System.Windows.Forms.DataGridViewTextBoxColumn colNo;
        private System.Windows.Forms.DataGridViewTextBoxColumn rowNo;
        private System.Windows.Forms.DataGridViewTextBoxColumn rCoef;
        private System.Windows.Forms.DataGridViewTextBoxColumn gCoef;
        private System.Windows.Forms.DataGridViewTextBoxColumn bCoef;
        private System.Windows.Forms.ToolTip m_toolTip;
    }
}
