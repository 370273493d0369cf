using System;
using System.Drawing;
using System.Windows.Forms;

namespace ImagequalityEngine
{
    public partial class ImagequalityEdit : System.Windows.Forms.Form
    {
        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ImagequalityEdit));
            this.crystalButton_start = new Nova.Control.CrystalButton();
            this.label_serport = new System.Windows.Forms.Label();
            this.comboBox_SerilPort = new System.Windows.Forms.ComboBox();
            this.comboBox_screenList = new System.Windows.Forms.ComboBox();
            this.label_Screenlist = new System.Windows.Forms.Label();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.colorGamut_colorAdjust = new Nova.Control.ColorGamut.ColorGamut();
            this.groupBox_ComInfo = new System.Windows.Forms.GroupBox();
            this.listBox_communication = new System.Windows.Forms.ListBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.crystalButton_saveLog = new Nova.Control.CrystalButton();
            this.crystalButton_clearLog = new Nova.Control.CrystalButton();
            this.panel_draw = new System.Windows.Forms.Panel();
            this.panel_Ver2 = new System.Windows.Forms.Panel();
            this.comboBox_GammaMode = new System.Windows.Forms.ComboBox();
            this.GammaModeLabel = new System.Windows.Forms.Label();
            this.groupBox_ColorMar = new System.Windows.Forms.GroupBox();
            this.trackBar_OrignalColorTemp = new System.Windows.Forms.HScrollBar();
            this.textBox_TargetColorTemp = new System.Windows.Forms.NumericUpDown();
            this.label2 = new System.Windows.Forms.Label();
            this.label_Temp = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.comboBox_colorManageType2 = new System.Windows.Forms.ComboBox();
            this.button_22bit2 = new System.Windows.Forms.Button();
            this.button_SGrayCoefficient2 = new System.Windows.Forms.Button();
            this.label_Xbit = new System.Windows.Forms.Label();
            this.label_gary = new System.Windows.Forms.Label();
            this.panel_Ver1 = new System.Windows.Forms.Panel();
            this.label_GrayCoefficient = new System.Windows.Forms.Label();
            this.comboBox_colorManageType = new System.Windows.Forms.ComboBox();
            this.label_Color = new System.Windows.Forms.Label();
            this.button_22bit = new System.Windows.Forms.Button();
            this.label_22bit = new System.Windows.Forms.Label();
            this.button_SGrayCoefficient = new System.Windows.Forms.Button();
            this.seperatePanel_correction = new Nova.Control.Panel.SeperatePanel();
            this.seperatePanel_enabel = new Nova.Control.Panel.SeperatePanel();
            this.seperatePanel_headText = new Nova.Control.Panel.SeperatePanel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.pBox_help = new System.Windows.Forms.PictureBox();
            this.pBox_close = new System.Windows.Forms.PictureBox();
            this.label_imagequalityEngine = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).BeginInit();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.groupBox_ComInfo.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel_Ver2.SuspendLayout();
            this.groupBox_ColorMar.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textBox_TargetColorTemp)).BeginInit();
            this.panel_Ver1.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pBox_help)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pBox_close)).BeginInit();
            this.SuspendLayout();
            // 
            // crystalButton_start
            // 
            this.crystalButton_start.Anchor = AnchorStyles.Right;
            this.crystalButton_start.AutoEllipsis = true;
            this.crystalButton_start.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(48)))), ((int)(((byte)(48)))), ((int)(((byte)(56)))));
            this.crystalButton_start.BottonActivatedColor = System.Drawing.Color.LimeGreen;
            this.crystalButton_start.ButtonBusyBorderColor = System.Drawing.Color.DimGray;
            this.crystalButton_start.ButtonClickColor = System.Drawing.Color.Green;
            this.crystalButton_start.ButtonCornorRadius = 5;
            this.crystalButton_start.ButtonFreeBorderColor = System.Drawing.Color.DimGray;
            this.crystalButton_start.ButtonSelectedColor = System.Drawing.Color.LimeGreen;
            this.crystalButton_start.Enabled = false;
            this.crystalButton_start.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.crystalButton_start.FlatAppearance.BorderSize = 0;
            this.crystalButton_start.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.crystalButton_start.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.crystalButton_start.ForeColor = System.Drawing.Color.Black;
            this.crystalButton_start.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.crystalButton_start.IsButtonFoucs = false;
            this.crystalButton_start.Location = new System.Drawing.Point(155, 421);
            this.crystalButton_start.Name = "crystalButton_start";
            this.crystalButton_start.Size = new System.Drawing.Size(87, 30);
            this.crystalButton_start.TabIndex = 16;
            this.crystalButton_start.Text = "校准";
            this.crystalButton_start.Transparency = 50;
            this.crystalButton_start.UseVisualStyleBackColor = false;
            this.crystalButton_start.Click += new System.EventHandler(this.crystalButton_start_Click);
            // 
            // label_serport
            // 
            this.label_serport.AutoEllipsis = true;
            this.label_serport.ForeColor = System.Drawing.Color.White;
            this.label_serport.Location = new System.Drawing.Point(17, 50);
            this.label_serport.Name = "label_serport";
            this.label_serport.Size = new System.Drawing.Size(65, 12);
            this.label_serport.TabIndex = 18;
            this.label_serport.Text = "通讯口：";
            // 
            // comboBox_SerilPort
            // 
            this.comboBox_SerilPort.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(48)))), ((int)(((byte)(48)))), ((int)(((byte)(56)))));
            this.comboBox_SerilPort.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_SerilPort.ForeColor = System.Drawing.Color.White;
            this.comboBox_SerilPort.FormattingEnabled = true;
            this.comboBox_SerilPort.Location = new System.Drawing.Point(88, 47);
            this.comboBox_SerilPort.Name = "comboBox_SerilPort";
            this.comboBox_SerilPort.Size = new System.Drawing.Size(171, 20);
            this.comboBox_SerilPort.TabIndex = 21;
            this.comboBox_SerilPort.SelectedIndexChanged += new System.EventHandler(this.comboBox_SerilPort_SelectedIndexChanged);
            // 
            // comboBox_screenList
            // 
            this.comboBox_screenList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_screenList.FormattingEnabled = true;
            this.comboBox_screenList.Location = new System.Drawing.Point(88, 94);
            this.comboBox_screenList.Name = "comboBox_screenList";
            this.comboBox_screenList.Size = new System.Drawing.Size(171, 20);
            this.comboBox_screenList.TabIndex = 26;
            this.comboBox_screenList.SelectedIndexChanged += new System.EventHandler(this.comboBox_screenList_SelectedIndexChanged);
            // 
            // label_Screenlist
            // 
            this.label_Screenlist.AutoEllipsis = true;
            this.label_Screenlist.ForeColor = System.Drawing.Color.White;
            this.label_Screenlist.Location = new System.Drawing.Point(17, 97);
            this.label_Screenlist.Name = "label_Screenlist";
            this.label_Screenlist.Size = new System.Drawing.Size(65, 12);
            this.label_Screenlist.TabIndex = 25;
            this.label_Screenlist.Text = "显示屏：";
            // 
            // splitContainer1
            // 
            this.splitContainer1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.splitContainer1.IsSplitterFixed = true;
            this.splitContainer1.Location = new System.Drawing.Point(12, 40);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.splitContainer2);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.panel_Ver2);
            this.splitContainer1.Panel2.Controls.Add(this.panel_Ver1);
            this.splitContainer1.Panel2.Controls.Add(this.seperatePanel_correction);
            this.splitContainer1.Panel2.Controls.Add(this.seperatePanel_enabel);
            this.splitContainer1.Panel2.Controls.Add(this.seperatePanel_headText);
            this.splitContainer1.Panel2.Controls.Add(this.comboBox_screenList);
            this.splitContainer1.Panel2.Controls.Add(this.crystalButton_start);
            this.splitContainer1.Panel2.Controls.Add(this.label_serport);
            this.splitContainer1.Panel2.Controls.Add(this.label_Screenlist);
            this.splitContainer1.Panel2.Controls.Add(this.comboBox_SerilPort);
            this.splitContainer1.Size = new System.Drawing.Size(769, 475);
            this.splitContainer1.SplitterDistance = 413;
            this.splitContainer1.TabIndex = 27;
            // 
            // splitContainer2
            // 
            this.splitContainer2.Dock = DockStyle.Fill;
            this.splitContainer2.IsSplitterFixed = true;
            this.splitContainer2.Location = new System.Drawing.Point(0, 0);
            this.splitContainer2.Name = "splitContainer2";
            this.splitContainer2.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.Controls.Add(this.colorGamut_colorAdjust);
            this.splitContainer2.Panel1.Controls.Add(this.groupBox_ComInfo);
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel2.Controls.Add(this.panel_draw);
            this.splitContainer2.Size = new System.Drawing.Size(413, 475);
            this.splitContainer2.SplitterDistance = 391;
            this.splitContainer2.TabIndex = 0;
            // 
            // colorGamut_colorAdjust
            // 
            this.colorGamut_colorAdjust.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.colorGamut_colorAdjust.BigCircle = 12F;
            this.colorGamut_colorAdjust.BitmapSize = new System.Drawing.Size(335, 314);
            this.colorGamut_colorAdjust.ChromaDistributionFiltrate = 2F;
            this.colorGamut_colorAdjust.CommonColorT = new int[0];
            this.colorGamut_colorAdjust.DragType = Nova.Control.ColorGamut.ColorGamut.ControlDragType.Horizonal;
            this.colorGamut_colorAdjust.IsDrawBlackBodyLine = true;
            this.colorGamut_colorAdjust.IsDrawColorTempertureValue = true;
            this.colorGamut_colorAdjust.IsDrawRectCoordinateSystem = true;
            this.colorGamut_colorAdjust.IsDrawWavelength = true;
            this.colorGamut_colorAdjust.IsMouseOper = true;
            this.colorGamut_colorAdjust.IsMoveWhite = false;
            this.colorGamut_colorAdjust.ListLxy = null;
            this.colorGamut_colorAdjust.Location = new System.Drawing.Point(0, 0);
            this.colorGamut_colorAdjust.MagnificationTimes = 1F;
            this.colorGamut_colorAdjust.MaxMultiple = 1F;
            this.colorGamut_colorAdjust.MixMultiple = 0.5F;
            this.colorGamut_colorAdjust.MouserHoverColor = System.Drawing.Color.White;
            this.colorGamut_colorAdjust.MultiplyingPower = 0.1F;
            this.colorGamut_colorAdjust.Name = "colorGamut_colorAdjust";
            this.colorGamut_colorAdjust.SetFunctionKey = Nova.Control.ColorGamut.ColorGamut.FunctionKeyShortcuts.None;
            this.colorGamut_colorAdjust.Size = new System.Drawing.Size(413, 388);
            this.colorGamut_colorAdjust.SmallCircle = 6F;
            this.colorGamut_colorAdjust.TabIndex = 12;
            this.colorGamut_colorAdjust.XIndex = 0;
            this.colorGamut_colorAdjust.YIndex = 0;
            // 
            // groupBox_ComInfo
            // 
            this.groupBox_ComInfo.Controls.Add(this.listBox_communication);
            this.groupBox_ComInfo.Controls.Add(this.panel1);
            this.groupBox_ComInfo.Location = new System.Drawing.Point(-30, 99);
            this.groupBox_ComInfo.Name = "groupBox_ComInfo";
            this.groupBox_ComInfo.Size = new System.Drawing.Size(436, 0);
            this.groupBox_ComInfo.TabIndex = 3;
            this.groupBox_ComInfo.TabStop = false;
            this.groupBox_ComInfo.Text = "通信信息";
            // 
            // listBox_communication
            // 
            this.listBox_communication.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listBox_communication.FormattingEnabled = true;
            this.listBox_communication.ItemHeight = 12;
            this.listBox_communication.Location = new System.Drawing.Point(3, 17);
            this.listBox_communication.Name = "listBox_communication";
            this.listBox_communication.Size = new System.Drawing.Size(430, 0);
            this.listBox_communication.TabIndex = 0;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.crystalButton_saveLog);
            this.panel1.Controls.Add(this.crystalButton_clearLog);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(3, -23);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(430, 40);
            this.panel1.TabIndex = 0;
            // 
            // crystalButton_saveLog
            // 
            this.crystalButton_saveLog.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.crystalButton_saveLog.AutoEllipsis = true;
            this.crystalButton_saveLog.BackColor = System.Drawing.Color.DodgerBlue;
            this.crystalButton_saveLog.BottonActivatedColor = System.Drawing.Color.LimeGreen;
            this.crystalButton_saveLog.ButtonBusyBorderColor = System.Drawing.Color.DimGray;
            this.crystalButton_saveLog.ButtonClickColor = System.Drawing.Color.Green;
            this.crystalButton_saveLog.ButtonCornorRadius = 5;
            this.crystalButton_saveLog.ButtonFreeBorderColor = System.Drawing.Color.DimGray;
            this.crystalButton_saveLog.ButtonSelectedColor = System.Drawing.Color.LimeGreen;
            this.crystalButton_saveLog.ForeColor = System.Drawing.Color.Black;
            this.crystalButton_saveLog.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.crystalButton_saveLog.IsButtonFoucs = false;
            this.crystalButton_saveLog.Location = new System.Drawing.Point(-39, 6);
            this.crystalButton_saveLog.Name = "crystalButton_saveLog";
            this.crystalButton_saveLog.Size = new System.Drawing.Size(87, 28);
            this.crystalButton_saveLog.TabIndex = 0;
            this.crystalButton_saveLog.Text = "导出日志";
            this.crystalButton_saveLog.Transparency = 50;
            this.crystalButton_saveLog.UseVisualStyleBackColor = false;
            this.crystalButton_saveLog.Click += new System.EventHandler(this.crystalButton_saveLog_Click);
            // 
            // crystalButton_clearLog
            // 
            this.crystalButton_clearLog.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.crystalButton_clearLog.AutoEllipsis = true;
            this.crystalButton_clearLog.BackColor = System.Drawing.Color.DodgerBlue;
            this.crystalButton_clearLog.BottonActivatedColor = System.Drawing.Color.LimeGreen;
            this.crystalButton_clearLog.ButtonBusyBorderColor = System.Drawing.Color.DimGray;
            this.crystalButton_clearLog.ButtonClickColor = System.Drawing.Color.Green;
            this.crystalButton_clearLog.ButtonCornorRadius = 5;
            this.crystalButton_clearLog.ButtonFreeBorderColor = System.Drawing.Color.DimGray;
            this.crystalButton_clearLog.ButtonSelectedColor = System.Drawing.Color.LimeGreen;
            this.crystalButton_clearLog.ForeColor = System.Drawing.Color.Black;
            this.crystalButton_clearLog.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.crystalButton_clearLog.IsButtonFoucs = false;
            this.crystalButton_clearLog.Location = new System.Drawing.Point(54, 6);
            this.crystalButton_clearLog.Name = "crystalButton_clearLog";
            this.crystalButton_clearLog.Size = new System.Drawing.Size(87, 28);
            this.crystalButton_clearLog.TabIndex = 1;
            this.crystalButton_clearLog.Text = "清空";
            this.crystalButton_clearLog.Transparency = 50;
            this.crystalButton_clearLog.UseVisualStyleBackColor = false;
            this.crystalButton_clearLog.Click += new System.EventHandler(this.crystalButton_clearLog_Click);
            // 
            // panel_draw
            // 
            this.panel_draw.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel_draw.Location = new System.Drawing.Point(0, 0);
            this.panel_draw.Name = "panel_draw";
            this.panel_draw.Size = new System.Drawing.Size(413, 80);
            this.panel_draw.TabIndex = 0;
            this.panel_draw.Paint += new System.Windows.Forms.PaintEventHandler(this.panel_draw_Paint);
            // 
            // panel_Ver2
            // 
            this.panel_Ver2.Controls.Add(this.comboBox_GammaMode);
            this.panel_Ver2.Controls.Add(this.GammaModeLabel);
            this.panel_Ver2.Controls.Add(this.groupBox_ColorMar);
            this.panel_Ver2.Controls.Add(this.button_22bit2);
            this.panel_Ver2.Controls.Add(this.button_SGrayCoefficient2);
            this.panel_Ver2.Controls.Add(this.label_Xbit);
            this.panel_Ver2.Controls.Add(this.label_gary);
            this.panel_Ver2.Location = new System.Drawing.Point(3, 168);
            this.panel_Ver2.Name = "panel_Ver2";
            this.panel_Ver2.Size = new System.Drawing.Size(349, 217);
            this.panel_Ver2.TabIndex = 33;
            // 
            // comboBox_GammaMode
            // 
            this.comboBox_GammaMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_GammaMode.Enabled = false;
            this.comboBox_GammaMode.FormattingEnabled = true;
            this.comboBox_GammaMode.Location = new System.Drawing.Point(104, 169);
            this.comboBox_GammaMode.Name = "comboBox_GammaMode";
            this.comboBox_GammaMode.Size = new System.Drawing.Size(135, 20);
            this.comboBox_GammaMode.TabIndex = 41;
            this.comboBox_GammaMode.SelectedIndexChanged += new System.EventHandler(this.comboBox_GammaMode_SelectedIndexChanged);
            // 
            // GammaModeLabel
            // 
            this.GammaModeLabel.AutoEllipsis = true;
            this.GammaModeLabel.ForeColor = System.Drawing.Color.White;
            this.GammaModeLabel.Location = new System.Drawing.Point(18, 173);
            this.GammaModeLabel.Name = "GammaModeLabel";
            this.GammaModeLabel.Size = new System.Drawing.Size(80, 16);
            this.GammaModeLabel.TabIndex = 40;
            this.GammaModeLabel.Text = "显示模式：";
            // 
            // groupBox_ColorMar
            // 
            this.groupBox_ColorMar.Controls.Add(this.trackBar_OrignalColorTemp);
            this.groupBox_ColorMar.Controls.Add(this.textBox_TargetColorTemp);
            this.groupBox_ColorMar.Controls.Add(this.label2);
            this.groupBox_ColorMar.Controls.Add(this.label_Temp);
            this.groupBox_ColorMar.Controls.Add(this.label4);
            this.groupBox_ColorMar.Controls.Add(this.comboBox_colorManageType2);
            this.groupBox_ColorMar.Enabled = false;
            this.groupBox_ColorMar.ForeColor = System.Drawing.SystemColors.ButtonHighlight;
            this.groupBox_ColorMar.Location = new System.Drawing.Point(16, 3);
            this.groupBox_ColorMar.Name = "groupBox_ColorMar";
            this.groupBox_ColorMar.Size = new System.Drawing.Size(319, 90);
            this.groupBox_ColorMar.TabIndex = 39;
            this.groupBox_ColorMar.TabStop = false;
            this.groupBox_ColorMar.Text = "色彩管理";
            // 
            // trackBar_OrignalColorTemp
            // 
            this.trackBar_OrignalColorTemp.LargeChange = 1;
            this.trackBar_OrignalColorTemp.Location = new System.Drawing.Point(63, 58);
            this.trackBar_OrignalColorTemp.Maximum = 15000;
            this.trackBar_OrignalColorTemp.Minimum = 1700;
            this.trackBar_OrignalColorTemp.Name = "trackBar_OrignalColorTemp";
            this.trackBar_OrignalColorTemp.Size = new System.Drawing.Size(183, 18);
            this.trackBar_OrignalColorTemp.TabIndex = 36;
            this.trackBar_OrignalColorTemp.TabStop = true;
            this.trackBar_OrignalColorTemp.Value = 1700;
            this.trackBar_OrignalColorTemp.Scroll += new System.Windows.Forms.ScrollEventHandler(this.trackBar_OrignalColorTemp_Scroll);
            // 
            // textBox_TargetColorTemp
            // 
            this.textBox_TargetColorTemp.Location = new System.Drawing.Point(249, 56);
            this.textBox_TargetColorTemp.Maximum = new decimal(new int[] {
            15000,
            0,
            0,
            0});
            this.textBox_TargetColorTemp.Minimum = new decimal(new int[] {
            1700,
            0,
            0,
            0});
            this.textBox_TargetColorTemp.Name = "textBox_TargetColorTemp";
            this.textBox_TargetColorTemp.Size = new System.Drawing.Size(53, 21);
            this.textBox_TargetColorTemp.TabIndex = 35;
            this.textBox_TargetColorTemp.Value = new decimal(new int[] {
            1700,
            0,
            0,
            0});
            this.textBox_TargetColorTemp.ValueChanged += new System.EventHandler(this.textBox_TargetColorTemp_TextChanged);
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(306, 58);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(10, 19);
            this.label2.TabIndex = 33;
            this.label2.Text = "K";
            // 
            // label_Temp
            // 
            this.label_Temp.Anchor = AnchorStyles.Left;
            this.label_Temp.AutoEllipsis = true;
            this.label_Temp.ForeColor = System.Drawing.Color.White;
            this.label_Temp.Location = new System.Drawing.Point(5, 62);
            this.label_Temp.Name = "label_Temp";
            this.label_Temp.Size = new System.Drawing.Size(57, 12);
            this.label_Temp.TabIndex = 6;
            this.label_Temp.Text = "色温：";
            // 
            // label4
            // 
            this.label4.Anchor = AnchorStyles.Left;
            this.label4.AutoEllipsis = true;
            this.label4.ForeColor = System.Drawing.Color.White;
            this.label4.Location = new System.Drawing.Point(4, 26);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(65, 12);
            this.label4.TabIndex = 5;
            this.label4.Text = "色域选择：";
            // 
            // comboBox_colorManageType2
            // 
            this.comboBox_colorManageType2.Anchor = AnchorStyles.Left;
            this.comboBox_colorManageType2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_colorManageType2.FormattingEnabled = true;
            this.comboBox_colorManageType2.Location = new System.Drawing.Point(88, 22);
            this.comboBox_colorManageType2.Name = "comboBox_colorManageType2";
            this.comboBox_colorManageType2.Size = new System.Drawing.Size(135, 20);
            this.comboBox_colorManageType2.TabIndex = 4;
            this.comboBox_colorManageType2.SelectedIndexChanged += new System.EventHandler(this.comboBox_colorManageType2_SelectedIndexChanged);
            // 
            // button_22bit2
            // 
            this.button_22bit2.BackgroundImage = global::ImagequalityEngine.Properties.Resources.btnclose;
            this.button_22bit2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.button_22bit2.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.button_22bit2.FlatAppearance.BorderSize = 0;
            this.button_22bit2.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.button_22bit2.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.button_22bit2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button_22bit2.Location = new System.Drawing.Point(110, 137);
            this.button_22bit2.Name = "button_22bit2";
            this.button_22bit2.Size = new System.Drawing.Size(38, 21);
            this.button_22bit2.TabIndex = 38;
            this.button_22bit2.UseVisualStyleBackColor = true;
            this.button_22bit2.Click += new System.EventHandler(this.button_22bit2_Click);
            // 
            // button_SGrayCoefficient2
            // 
            this.button_SGrayCoefficient2.BackgroundImage = global::ImagequalityEngine.Properties.Resources.btnclose;
            this.button_SGrayCoefficient2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.button_SGrayCoefficient2.Enabled = false;
            this.button_SGrayCoefficient2.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.button_SGrayCoefficient2.FlatAppearance.BorderSize = 0;
            this.button_SGrayCoefficient2.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.button_SGrayCoefficient2.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.button_SGrayCoefficient2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button_SGrayCoefficient2.Location = new System.Drawing.Point(110, 99);
            this.button_SGrayCoefficient2.Name = "button_SGrayCoefficient2";
            this.button_SGrayCoefficient2.Size = new System.Drawing.Size(38, 20);
            this.button_SGrayCoefficient2.TabIndex = 37;
            this.button_SGrayCoefficient2.UseVisualStyleBackColor = true;
            this.button_SGrayCoefficient2.Click += new System.EventHandler(this.button_SGrayCoefficient2_Click);
            // 
            // label_Xbit
            // 
            this.label_Xbit.AutoEllipsis = true;
            this.label_Xbit.ForeColor = System.Drawing.Color.White;
            this.label_Xbit.Location = new System.Drawing.Point(20, 142);
            this.label_Xbit.Name = "label_Xbit";
            this.label_Xbit.Size = new System.Drawing.Size(80, 16);
            this.label_Xbit.TabIndex = 36;
            this.label_Xbit.Text = "22bit+：";
            // 
            // label_gary
            // 
            this.label_gary.AutoEllipsis = true;
            this.label_gary.ForeColor = System.Drawing.Color.White;
            this.label_gary.Location = new System.Drawing.Point(18, 102);
            this.label_gary.Name = "label_gary";
            this.label_gary.Size = new System.Drawing.Size(80, 16);
            this.label_gary.TabIndex = 35;
            this.label_gary.Text = "精细灰度：";
            // 
            // panel_Ver1
            // 
            this.panel_Ver1.Controls.Add(this.label_GrayCoefficient);
            this.panel_Ver1.Controls.Add(this.comboBox_colorManageType);
            this.panel_Ver1.Controls.Add(this.label_Color);
            this.panel_Ver1.Controls.Add(this.button_22bit);
            this.panel_Ver1.Controls.Add(this.label_22bit);
            this.panel_Ver1.Controls.Add(this.button_SGrayCoefficient);
            this.panel_Ver1.Location = new System.Drawing.Point(3, 169);
            this.panel_Ver1.Name = "panel_Ver1";
            this.panel_Ver1.Size = new System.Drawing.Size(349, 219);
            this.panel_Ver1.TabIndex = 32;
            // 
            // label_GrayCoefficient
            // 
            this.label_GrayCoefficient.AutoEllipsis = true;
            this.label_GrayCoefficient.ForeColor = System.Drawing.Color.White;
            this.label_GrayCoefficient.Location = new System.Drawing.Point(14, 88);
            this.label_GrayCoefficient.Name = "label_GrayCoefficient";
            this.label_GrayCoefficient.Size = new System.Drawing.Size(80, 16);
            this.label_GrayCoefficient.TabIndex = 26;
            this.label_GrayCoefficient.Text = "精细灰度：";
            // 
            // comboBox_colorManageType
            // 
            this.comboBox_colorManageType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_colorManageType.Enabled = false;
            this.comboBox_colorManageType.FormattingEnabled = true;
            this.comboBox_colorManageType.Location = new System.Drawing.Point(85, 29);
            this.comboBox_colorManageType.Name = "comboBox_colorManageType";
            this.comboBox_colorManageType.Size = new System.Drawing.Size(121, 20);
            this.comboBox_colorManageType.TabIndex = 4;
            this.comboBox_colorManageType.SelectedIndexChanged += new System.EventHandler(this.comboBox_colorManageType_SelectedIndexChanged);
            // 
            // label_Color
            // 
            this.label_Color.AutoEllipsis = true;
            this.label_Color.ForeColor = System.Drawing.Color.White;
            this.label_Color.Location = new System.Drawing.Point(14, 33);
            this.label_Color.Name = "label_Color";
            this.label_Color.Size = new System.Drawing.Size(65, 12);
            this.label_Color.TabIndex = 5;
            this.label_Color.Text = "色域选择：";
            // 
            // button_22bit
            // 
            this.button_22bit.BackgroundImage = global::ImagequalityEngine.Properties.Resources.btnclose;
            this.button_22bit.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.button_22bit.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.button_22bit.FlatAppearance.BorderSize = 0;
            this.button_22bit.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.button_22bit.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.button_22bit.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button_22bit.Location = new System.Drawing.Point(100, 123);
            this.button_22bit.Name = "button_22bit";
            this.button_22bit.Size = new System.Drawing.Size(38, 20);
            this.button_22bit.TabIndex = 29;
            this.button_22bit.UseVisualStyleBackColor = true;
            this.button_22bit.Click += new System.EventHandler(this.button_22bit_Click);
            // 
            // label_22bit
            // 
            this.label_22bit.AutoEllipsis = true;
            this.label_22bit.ForeColor = System.Drawing.Color.White;
            this.label_22bit.Location = new System.Drawing.Point(16, 128);
            this.label_22bit.Name = "label_22bit";
            this.label_22bit.Size = new System.Drawing.Size(80, 16);
            this.label_22bit.TabIndex = 27;
            this.label_22bit.Text = "22bit+：";
            // 
            // button_SGrayCoefficient
            // 
            this.button_SGrayCoefficient.BackgroundImage = global::ImagequalityEngine.Properties.Resources.btnclose;
            this.button_SGrayCoefficient.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.button_SGrayCoefficient.Enabled = false;
            this.button_SGrayCoefficient.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.button_SGrayCoefficient.FlatAppearance.BorderSize = 0;
            this.button_SGrayCoefficient.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.button_SGrayCoefficient.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.button_SGrayCoefficient.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button_SGrayCoefficient.Location = new System.Drawing.Point(100, 85);
            this.button_SGrayCoefficient.Name = "button_SGrayCoefficient";
            this.button_SGrayCoefficient.Size = new System.Drawing.Size(38, 20);
            this.button_SGrayCoefficient.TabIndex = 28;
            this.button_SGrayCoefficient.UseVisualStyleBackColor = true;
            this.button_SGrayCoefficient.Click += new System.EventHandler(this.button_SGrayCoefficient_Click);
            // 
            // seperatePanel_correction
            // 
            this.seperatePanel_correction.BackColor = System.Drawing.Color.Transparent;
            this.seperatePanel_correction.ColorGradualType = Nova.Control.Panel.GradualColorPanel.GradualType.Gradual_Horizontal;
            this.seperatePanel_correction.ForeColor = System.Drawing.Color.White;
            this.seperatePanel_correction.GradualStartColor = System.Drawing.Color.Blue;
            this.seperatePanel_correction.GradualStopColor = System.Drawing.Color.LightBlue;
            this.seperatePanel_correction.Location = new System.Drawing.Point(0, 395);
            this.seperatePanel_correction.Name = "seperatePanel_correction";
            this.seperatePanel_correction.SeperateLineHeight = 2;
            this.seperatePanel_correction.Size = new System.Drawing.Size(338, 19);
            this.seperatePanel_correction.TabIndex = 31;
            this.seperatePanel_correction.Text = "显示屏校准";
            // 
            // seperatePanel_enabel
            // 
            this.seperatePanel_enabel.BackColor = System.Drawing.Color.Transparent;
            this.seperatePanel_enabel.ColorGradualType = Nova.Control.Panel.GradualColorPanel.GradualType.Gradual_Horizontal;
            this.seperatePanel_enabel.ForeColor = System.Drawing.Color.White;
            this.seperatePanel_enabel.GradualStartColor = System.Drawing.Color.Blue;
            this.seperatePanel_enabel.GradualStopColor = System.Drawing.Color.LightBlue;
            this.seperatePanel_enabel.Location = new System.Drawing.Point(3, 142);
            this.seperatePanel_enabel.Name = "seperatePanel_enabel";
            this.seperatePanel_enabel.SeperateLineHeight = 2;
            this.seperatePanel_enabel.Size = new System.Drawing.Size(335, 19);
            this.seperatePanel_enabel.TabIndex = 30;
            this.seperatePanel_enabel.Text = "画质开关";
            // 
            // seperatePanel_headText
            // 
            this.seperatePanel_headText.BackColor = System.Drawing.Color.Transparent;
            this.seperatePanel_headText.ColorGradualType = Nova.Control.Panel.GradualColorPanel.GradualType.Gradual_Horizontal;
            this.seperatePanel_headText.ForeColor = System.Drawing.Color.White;
            this.seperatePanel_headText.GradualStartColor = System.Drawing.Color.Blue;
            this.seperatePanel_headText.GradualStopColor = System.Drawing.Color.LightBlue;
            this.seperatePanel_headText.Location = new System.Drawing.Point(3, 14);
            this.seperatePanel_headText.Name = "seperatePanel_headText";
            this.seperatePanel_headText.SeperateLineHeight = 2;
            this.seperatePanel_headText.Size = new System.Drawing.Size(335, 19);
            this.seperatePanel_headText.TabIndex = 27;
            this.seperatePanel_headText.Text = "显示屏";
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(32)))), ((int)(((byte)(30)))), ((int)(((byte)(36)))));
            this.panel2.Controls.Add(this.pBox_help);
            this.panel2.Controls.Add(this.pBox_close);
            this.panel2.Controls.Add(this.label_imagequalityEngine);
            this.panel2.ForeColor = System.Drawing.Color.White;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(791, 35);
            this.panel2.TabIndex = 28;
            this.panel2.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panel2_MouseDown);
            // 
            // pBox_help
            // 
            this.pBox_help.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.pBox_help.Image = global::ImagequalityEngine.Properties.Resources.tittlebar_icon_help_hover;
            this.pBox_help.InitialImage = global::ImagequalityEngine.Properties.Resources.tittlebar_icon_help_normal;
            this.pBox_help.Location = new System.Drawing.Point(703, 3);
            this.pBox_help.Name = "pBox_help";
            this.pBox_help.Size = new System.Drawing.Size(41, 32);
            this.pBox_help.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pBox_help.TabIndex = 28;
            this.pBox_help.TabStop = false;
            this.pBox_help.Click += new System.EventHandler(this.pBox_help_Click);
            this.pBox_help.MouseLeave += new System.EventHandler(this.pBox_help_MouseLeave);
            this.pBox_help.MouseHover += new System.EventHandler(this.pBox_help_MouseHover);
            // 
            // pBox_close
            // 
            this.pBox_close.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.pBox_close.Image = global::ImagequalityEngine.Properties.Resources.tittlebar_icon_close_hover;
            this.pBox_close.Location = new System.Drawing.Point(750, 2);
            this.pBox_close.Name = "pBox_close";
            this.pBox_close.Size = new System.Drawing.Size(41, 32);
            this.pBox_close.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pBox_close.TabIndex = 27;
            this.pBox_close.TabStop = false;
            this.pBox_close.Click += new System.EventHandler(this.pictureBox1_Click);
            this.pBox_close.MouseLeave += new System.EventHandler(this.pBox_close_MouseLeave);
            this.pBox_close.MouseHover += new System.EventHandler(this.pBox_close_MouseHover);
            // 
            // label_imagequalityEngine
            // 
            this.label_imagequalityEngine.AutoEllipsis = true;
            this.label_imagequalityEngine.ForeColor = System.Drawing.Color.White;
            this.label_imagequalityEngine.Location = new System.Drawing.Point(12, 11);
            this.label_imagequalityEngine.Name = "label_imagequalityEngine";
            this.label_imagequalityEngine.Size = new System.Drawing.Size(101, 15);
            this.label_imagequalityEngine.TabIndex = 26;
            this.label_imagequalityEngine.Text = "画质引擎";
            this.label_imagequalityEngine.MouseDown += new System.Windows.Forms.MouseEventHandler(this.label_imagequalityEngine_MouseDown);
            // 
            // label3
            // 
            this.label3.AutoEllipsis = true;
            this.label3.ForeColor = System.Drawing.Color.White;
            this.label3.Location = new System.Drawing.Point(18, 173);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(80, 16);
            this.label3.TabIndex = 40;
            this.label3.Text = "显示模式：";
            // 
            // label6
            // 
            this.label6.AutoEllipsis = true;
            this.label6.ForeColor = System.Drawing.Color.White;
            this.label6.Location = new System.Drawing.Point(18, 102);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(80, 16);
            this.label6.TabIndex = 35;
            this.label6.Text = "精细灰度：";
            // 
            // label1
            // 
            this.label1.Anchor = AnchorStyles.Left;
            this.label1.AutoEllipsis = true;
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.Location = new System.Drawing.Point(5, 62);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(57, 12);
            this.label1.TabIndex = 6;
            this.label1.Text = "色温：";
            // 
            // ImagequalityEdit
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(48)))), ((int)(((byte)(48)))), ((int)(((byte)(56)))));
            this.ClientSize = new System.Drawing.Size(792, 526);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.splitContainer1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ImagequalityEdit";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "画质引擎";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ImagequalityEdit_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.ImagequalityEdit_FormClosed);
            this.Load += new System.EventHandler(this.ImagequalityEdit_Load);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).EndInit();
            this.splitContainer2.ResumeLayout(false);
            this.groupBox_ComInfo.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel_Ver2.ResumeLayout(false);
            this.groupBox_ColorMar.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.textBox_TargetColorTemp)).EndInit();
            this.panel_Ver1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pBox_help)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pBox_close)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        #region 变量区
        private Nova.Control.CrystalButton crystalButton_start;
        private System.Windows.Forms.Label label_serport;
        private System.Windows.Forms.ComboBox comboBox_SerilPort;
        private System.Windows.Forms.ComboBox comboBox_screenList;
        private System.Windows.Forms.Label label_Screenlist;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.SplitContainer splitContainer2;
        private System.Windows.Forms.Panel panel_draw;
        private Nova.Control.ColorGamut.ColorGamut colorGamut_colorAdjust;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.GroupBox groupBox_ColorMar;
        private System.Windows.Forms.HScrollBar trackBar_OrignalColorTemp;
        private System.Windows.Forms.NumericUpDown textBox_TargetColorTemp;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label_Temp;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ComboBox comboBox_colorManageType;
        private System.Windows.Forms.Label label_Color;
        private System.Windows.Forms.Button button_22bit;
        private System.Windows.Forms.Label label_22bit;
        private System.Windows.Forms.Button button_SGrayCoefficient;
        private System.Windows.Forms.Label label_GrayCoefficient;
        private Nova.Control.Panel.SeperatePanel seperatePanel_correction;
        private Nova.Control.Panel.SeperatePanel seperatePanel_enabel;
        private Nova.Control.Panel.SeperatePanel seperatePanel_headText;
        private System.Windows.Forms.Panel panel_Ver1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.PictureBox pBox_help;
        private System.Windows.Forms.PictureBox pBox_close;
        private System.Windows.Forms.Label label_imagequalityEngine;
        private System.Windows.Forms.Panel panel_Ver2;
        private System.Windows.Forms.Label label_gary;
        private System.Windows.Forms.Label label_Xbit;
        private System.Windows.Forms.Button button_22bit2;
        private System.Windows.Forms.Button button_SGrayCoefficient2;
        private System.Windows.Forms.ComboBox comboBox_colorManageType2;
        private System.Windows.Forms.GroupBox groupBox_ComInfo;
        private System.Windows.Forms.ListBox listBox_communication;
        private System.Windows.Forms.Panel panel1;
        private Nova.Control.CrystalButton crystalButton_saveLog;
        private Nova.Control.CrystalButton crystalButton_clearLog;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label GammaModeLabel;
        private System.Windows.Forms.ComboBox comboBox_GammaMode;
        #endregion
    }
}
