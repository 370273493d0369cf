namespace KT8RelaySwitch
{
    partial class ThresholdtForm
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。 
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.label_scanner = new System.Windows.Forms.Label();
            this.numericUpDown_connect = new System.Windows.Forms.NumericUpDown();
            this.label_port = new System.Windows.Forms.Label();
            this.numericUpDown_port = new System.Windows.Forms.NumericUpDown();
            this.label_sender = new System.Windows.Forms.Label();
            this.numericUpDown_sender = new System.Windows.Forms.NumericUpDown();
            this.comboBox_SerilPort = new Nova.Control.ComboBoxWithTooltip();
            this.panel2 = new System.Windows.Forms.Panel();
            this.crystalButton_read = new Nova.Control.CrystalButton();
            this.crystalButton_send = new Nova.Control.CrystalButton();
            this.label_B = new System.Windows.Forms.Label();
            this.numericUpDown3 = new System.Windows.Forms.NumericUpDown();
            this.label_G = new System.Windows.Forms.Label();
            this.numericUpDown2 = new System.Windows.Forms.NumericUpDown();
            this.crystalButton2 = new Nova.Control.CrystalButton();
            this.crystalButton1 = new Nova.Control.CrystalButton();
            this.label_R = new System.Windows.Forms.Label();
            this.numericUpDown1 = new System.Windows.Forms.NumericUpDown();
            this.crystalButton_StartOne = new Nova.Control.CrystalButton();
            this.label_CurrentSerilPort = new System.Windows.Forms.Label();
            this.panel3 = new System.Windows.Forms.Panel();
            this.label5 = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_connect)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_port)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_sender)).BeginInit();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).BeginInit();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.label_scanner);
            this.panel1.Controls.Add(this.numericUpDown_connect);
            this.panel1.Controls.Add(this.label_port);
            this.panel1.Controls.Add(this.numericUpDown_port);
            this.panel1.Controls.Add(this.label_sender);
            this.panel1.Controls.Add(this.numericUpDown_sender);
            this.panel1.Controls.Add(this.comboBox_SerilPort);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Controls.Add(this.label_CurrentSerilPort);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(499, 294);
            this.panel1.TabIndex = 0;
            // 
            // label_scanner
            // 
            this.label_scanner.AutoSize = true;
            this.label_scanner.Location = new System.Drawing.Point(336, 86);
            this.label_scanner.Name = "label_scanner";
            this.label_scanner.Size = new System.Drawing.Size(47, 12);
            this.label_scanner.TabIndex = 42;
            this.label_scanner.Text = "接收卡:";
            // 
            // numericUpDown_connect
            // 
            this.numericUpDown_connect.Location = new System.Drawing.Point(385, 82);
            this.numericUpDown_connect.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.numericUpDown_connect.Name = "numericUpDown_connect";
            this.numericUpDown_connect.Size = new System.Drawing.Size(67, 21);
            this.numericUpDown_connect.TabIndex = 39;
            // 
            // label_port
            // 
            this.label_port.AutoSize = true;
            this.label_port.Location = new System.Drawing.Point(187, 86);
            this.label_port.Name = "label_port";
            this.label_port.Size = new System.Drawing.Size(35, 12);
            this.label_port.TabIndex = 41;
            this.label_port.Text = "网口:";
            // 
            // numericUpDown_port
            // 
            this.numericUpDown_port.Location = new System.Drawing.Point(236, 82);
            this.numericUpDown_port.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.numericUpDown_port.Name = "numericUpDown_port";
            this.numericUpDown_port.Size = new System.Drawing.Size(61, 21);
            this.numericUpDown_port.TabIndex = 38;
            // 
            // label_sender
            // 
            this.label_sender.AutoSize = true;
            this.label_sender.Location = new System.Drawing.Point(30, 86);
            this.label_sender.Name = "label_sender";
            this.label_sender.Size = new System.Drawing.Size(47, 12);
            this.label_sender.TabIndex = 40;
            this.label_sender.Text = "发送卡:";
            // 
            // numericUpDown_sender
            // 
            this.numericUpDown_sender.Location = new System.Drawing.Point(79, 82);
            this.numericUpDown_sender.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.numericUpDown_sender.Name = "numericUpDown_sender";
            this.numericUpDown_sender.Size = new System.Drawing.Size(69, 21);
            this.numericUpDown_sender.TabIndex = 37;
            // 
            // comboBox_SerilPort
            // 
            this.comboBox_SerilPort.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_SerilPort.FormattingEnabled = true;
            this.comboBox_SerilPort.Location = new System.Drawing.Point(27, 44);
            this.comboBox_SerilPort.Name = "comboBox_SerilPort";
            this.comboBox_SerilPort.Size = new System.Drawing.Size(134, 20);
            this.comboBox_SerilPort.TabIndex = 35;
            this.comboBox_SerilPort.SelectedIndexChanged += new System.EventHandler(this.ComboBox_SerilPort_SelectedIndexChanged);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.crystalButton_read);
            this.panel2.Controls.Add(this.crystalButton_send);
            this.panel2.Controls.Add(this.label_B);
            this.panel2.Controls.Add(this.numericUpDown3);
            this.panel2.Controls.Add(this.label_G);
            this.panel2.Controls.Add(this.numericUpDown2);
            this.panel2.Controls.Add(this.crystalButton2);
            this.panel2.Controls.Add(this.crystalButton1);
            this.panel2.Controls.Add(this.label_R);
            this.panel2.Controls.Add(this.numericUpDown1);
            this.panel2.Controls.Add(this.crystalButton_StartOne);
            this.panel2.Location = new System.Drawing.Point(12, 132);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(475, 136);
            this.panel2.TabIndex = 36;
            // 
            // crystalButton_read
            // 
            this.crystalButton_read.AutoEllipsis = true;
            this.crystalButton_read.BackColor = System.Drawing.Color.DodgerBlue;
            this.crystalButton_read.BottonActivatedColor = System.Drawing.Color.LimeGreen;
            this.crystalButton_read.ButtonBusyBorderColor = System.Drawing.Color.DimGray;
            this.crystalButton_read.ButtonClickColor = System.Drawing.Color.Green;
            this.crystalButton_read.ButtonCornorRadius = 3;
            this.crystalButton_read.ButtonFreeBorderColor = System.Drawing.Color.DimGray;
            this.crystalButton_read.ButtonSelectedColor = System.Drawing.Color.DodgerBlue;
            this.crystalButton_read.ForeColor = System.Drawing.Color.Black;
            this.crystalButton_read.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.crystalButton_read.IsButtonFoucs = false;
            this.crystalButton_read.Location = new System.Drawing.Point(86, 67);
            this.crystalButton_read.Name = "crystalButton_read";
            this.crystalButton_read.Size = new System.Drawing.Size(96, 30);
            this.crystalButton_read.TabIndex = 130;
            this.crystalButton_read.Text = "回读";
            this.crystalButton_read.Transparency = 50;
            this.crystalButton_read.UseVisualStyleBackColor = false;
            this.crystalButton_read.Click += new System.EventHandler(this.crystalButton4_Click);
            // 
            // crystalButton_send
            // 
            this.crystalButton_send.AutoEllipsis = true;
            this.crystalButton_send.BackColor = System.Drawing.Color.DodgerBlue;
            this.crystalButton_send.BottonActivatedColor = System.Drawing.Color.LimeGreen;
            this.crystalButton_send.ButtonBusyBorderColor = System.Drawing.Color.DimGray;
            this.crystalButton_send.ButtonClickColor = System.Drawing.Color.Green;
            this.crystalButton_send.ButtonCornorRadius = 3;
            this.crystalButton_send.ButtonFreeBorderColor = System.Drawing.Color.DimGray;
            this.crystalButton_send.ButtonSelectedColor = System.Drawing.Color.DodgerBlue;
            this.crystalButton_send.ForeColor = System.Drawing.Color.Black;
            this.crystalButton_send.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.crystalButton_send.IsButtonFoucs = false;
            this.crystalButton_send.Location = new System.Drawing.Point(245, 67);
            this.crystalButton_send.Name = "crystalButton_send";
            this.crystalButton_send.Size = new System.Drawing.Size(96, 30);
            this.crystalButton_send.TabIndex = 129;
            this.crystalButton_send.Text = "发送";
            this.crystalButton_send.Transparency = 50;
            this.crystalButton_send.UseVisualStyleBackColor = false;
            this.crystalButton_send.Click += new System.EventHandler(this.crystalButton3_Click);
            // 
            // label_B
            // 
            this.label_B.AutoSize = true;
            this.label_B.Location = new System.Drawing.Point(330, 27);
            this.label_B.Name = "label_B";
            this.label_B.Size = new System.Drawing.Size(41, 12);
            this.label_B.TabIndex = 128;
            this.label_B.Text = "B数值:";
            // 
            // numericUpDown3
            // 
            this.numericUpDown3.Location = new System.Drawing.Point(379, 23);
            this.numericUpDown3.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.numericUpDown3.Name = "numericUpDown3";
            this.numericUpDown3.Size = new System.Drawing.Size(67, 21);
            this.numericUpDown3.TabIndex = 127;
            // 
            // label_G
            // 
            this.label_G.AutoSize = true;
            this.label_G.Location = new System.Drawing.Point(166, 29);
            this.label_G.Name = "label_G";
            this.label_G.Size = new System.Drawing.Size(41, 12);
            this.label_G.TabIndex = 126;
            this.label_G.Text = "G数值:";
            // 
            // numericUpDown2
            // 
            this.numericUpDown2.Location = new System.Drawing.Point(215, 25);
            this.numericUpDown2.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.numericUpDown2.Name = "numericUpDown2";
            this.numericUpDown2.Size = new System.Drawing.Size(67, 21);
            this.numericUpDown2.TabIndex = 125;
            // 
            // crystalButton2
            // 
            this.crystalButton2.AutoEllipsis = true;
            this.crystalButton2.BackColor = System.Drawing.Color.DodgerBlue;
            this.crystalButton2.BottonActivatedColor = System.Drawing.Color.LimeGreen;
            this.crystalButton2.ButtonBusyBorderColor = System.Drawing.Color.DimGray;
            this.crystalButton2.ButtonClickColor = System.Drawing.Color.Green;
            this.crystalButton2.ButtonCornorRadius = 3;
            this.crystalButton2.ButtonFreeBorderColor = System.Drawing.Color.DimGray;
            this.crystalButton2.ButtonSelectedColor = System.Drawing.Color.DodgerBlue;
            this.crystalButton2.ForeColor = System.Drawing.Color.Black;
            this.crystalButton2.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.crystalButton2.IsButtonFoucs = false;
            this.crystalButton2.Location = new System.Drawing.Point(303, 103);
            this.crystalButton2.Name = "crystalButton2";
            this.crystalButton2.Size = new System.Drawing.Size(96, 30);
            this.crystalButton2.TabIndex = 124;
            this.crystalButton2.Text = "蓝色不校正阈值";
            this.crystalButton2.Transparency = 50;
            this.crystalButton2.UseVisualStyleBackColor = false;
            this.crystalButton2.Visible = false;
            this.crystalButton2.Click += new System.EventHandler(this.crystalButton2_Click);
            // 
            // crystalButton1
            // 
            this.crystalButton1.AutoEllipsis = true;
            this.crystalButton1.BackColor = System.Drawing.Color.DodgerBlue;
            this.crystalButton1.BottonActivatedColor = System.Drawing.Color.LimeGreen;
            this.crystalButton1.ButtonBusyBorderColor = System.Drawing.Color.DimGray;
            this.crystalButton1.ButtonClickColor = System.Drawing.Color.Green;
            this.crystalButton1.ButtonCornorRadius = 3;
            this.crystalButton1.ButtonFreeBorderColor = System.Drawing.Color.DimGray;
            this.crystalButton1.ButtonSelectedColor = System.Drawing.Color.DodgerBlue;
            this.crystalButton1.ForeColor = System.Drawing.Color.Black;
            this.crystalButton1.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.crystalButton1.IsButtonFoucs = false;
            this.crystalButton1.Location = new System.Drawing.Point(170, 103);
            this.crystalButton1.Name = "crystalButton1";
            this.crystalButton1.Size = new System.Drawing.Size(96, 30);
            this.crystalButton1.TabIndex = 123;
            this.crystalButton1.Text = "绿色不校正阈值";
            this.crystalButton1.Transparency = 50;
            this.crystalButton1.UseVisualStyleBackColor = false;
            this.crystalButton1.Visible = false;
            this.crystalButton1.Click += new System.EventHandler(this.crystalButton1_Click);
            // 
            // label_R
            // 
            this.label_R.AutoSize = true;
            this.label_R.Location = new System.Drawing.Point(18, 29);
            this.label_R.Name = "label_R";
            this.label_R.Size = new System.Drawing.Size(41, 12);
            this.label_R.TabIndex = 122;
            this.label_R.Text = "R数值:";
            // 
            // numericUpDown1
            // 
            this.numericUpDown1.Location = new System.Drawing.Point(67, 25);
            this.numericUpDown1.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.numericUpDown1.Name = "numericUpDown1";
            this.numericUpDown1.Size = new System.Drawing.Size(67, 21);
            this.numericUpDown1.TabIndex = 121;
            // 
            // crystalButton_StartOne
            // 
            this.crystalButton_StartOne.AutoEllipsis = true;
            this.crystalButton_StartOne.BackColor = System.Drawing.Color.DodgerBlue;
            this.crystalButton_StartOne.BottonActivatedColor = System.Drawing.Color.LimeGreen;
            this.crystalButton_StartOne.ButtonBusyBorderColor = System.Drawing.Color.DimGray;
            this.crystalButton_StartOne.ButtonClickColor = System.Drawing.Color.Green;
            this.crystalButton_StartOne.ButtonCornorRadius = 3;
            this.crystalButton_StartOne.ButtonFreeBorderColor = System.Drawing.Color.DimGray;
            this.crystalButton_StartOne.ButtonSelectedColor = System.Drawing.Color.DodgerBlue;
            this.crystalButton_StartOne.ForeColor = System.Drawing.Color.Black;
            this.crystalButton_StartOne.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.crystalButton_StartOne.IsButtonFoucs = false;
            this.crystalButton_StartOne.Location = new System.Drawing.Point(40, 103);
            this.crystalButton_StartOne.Name = "crystalButton_StartOne";
            this.crystalButton_StartOne.Size = new System.Drawing.Size(96, 30);
            this.crystalButton_StartOne.TabIndex = 118;
            this.crystalButton_StartOne.Text = "红色不校正阈值";
            this.crystalButton_StartOne.Transparency = 50;
            this.crystalButton_StartOne.UseVisualStyleBackColor = false;
            this.crystalButton_StartOne.Visible = false;
            this.crystalButton_StartOne.Click += new System.EventHandler(this.CrystalButton_StartOne_Click_1);
            // 
            // label_CurrentSerilPort
            // 
            this.label_CurrentSerilPort.AutoEllipsis = true;
            this.label_CurrentSerilPort.Location = new System.Drawing.Point(28, 21);
            this.label_CurrentSerilPort.Name = "label_CurrentSerilPort";
            this.label_CurrentSerilPort.Size = new System.Drawing.Size(120, 20);
            this.label_CurrentSerilPort.TabIndex = 32;
            this.label_CurrentSerilPort.Text = "当前通讯口：";
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.label5);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(0, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(499, 294);
            this.panel3.TabIndex = 1;
            this.panel3.Visible = false;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("宋体", 15.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label5.Location = new System.Drawing.Point(167, 63);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(186, 21);
            this.label5.TabIndex = 116;
            this.label5.Text = "没有找到对应设备";
            // 
            // ThresholdtForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.AliceBlue;
            this.ClientSize = new System.Drawing.Size(499, 294);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panel3);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ThresholdtForm";
            this.Text = "阈值设置";
            this.Load += new System.EventHandler(this.ThresholdtForm_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_connect)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_port)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_sender)).EndInit();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).EndInit();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
        public static Nova.Drawing.FontAdjuster FontAdjuster = null;
        private System.Drawing.Font CurrentFont;
        private System.Collections.Hashtable _hsLangTable = null;
        private Nova.LCT.Message.Client.ILCTServerBaseProxy _serverProxy;
        private string _selectedPortName;

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label_CurrentSerilPort;
        private Nova.Control.ComboBoxWithTooltip comboBox_SerilPort;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel3;
        private Nova.Control.CrystalButton crystalButton_StartOne;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label_scanner;
        private System.Windows.Forms.NumericUpDown numericUpDown_connect;
        private System.Windows.Forms.Label label_port;
        private System.Windows.Forms.NumericUpDown numericUpDown_port;
        private System.Windows.Forms.Label label_sender;
        private System.Windows.Forms.NumericUpDown numericUpDown_sender;
        private System.Windows.Forms.Label label_R;
        private System.Windows.Forms.NumericUpDown numericUpDown1;
        private Nova.Control.CrystalButton crystalButton2;
        private Nova.Control.CrystalButton crystalButton1;
        private Nova.Control.CrystalButton crystalButton_read;
        private Nova.Control.CrystalButton crystalButton_send;
        private System.Windows.Forms.Label label_B;
        private System.Windows.Forms.NumericUpDown numericUpDown3;
        private System.Windows.Forms.Label label_G;
        private System.Windows.Forms.NumericUpDown numericUpDown2;
    }
}
