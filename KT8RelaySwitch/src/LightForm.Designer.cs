namespace KT8RelaySwitch {
    partial class LightForm {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent() {
            this.panel1 = new System.Windows.Forms.Panel();
            this.comboBox_SerilPort = new Nova.Control.ComboBoxWithTooltip();
            this.panel2 = new System.Windows.Forms.Panel();
            this.label_mode = new System.Windows.Forms.Label();
            this.label_Func = new System.Windows.Forms.Label();
            this.label_stateinfo = new System.Windows.Forms.Label();
            this.label_operation = new System.Windows.Forms.Label();
            this.label_state = new System.Windows.Forms.Label();
            this.crystalButton_StartOne = new Nova.Control.CrystalButton();
            this.crystalButton_StopOne = new Nova.Control.CrystalButton();
            this.label_CurrentSerilPort = new System.Windows.Forms.Label();
            this.panel3 = new System.Windows.Forms.Panel();
            this.label5 = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.comboBox_SerilPort);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Controls.Add(this.label_CurrentSerilPort);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(433, 259);
            this.panel1.TabIndex = 0;
            // 
            // comboBox_SerilPort
            // 
            this.comboBox_SerilPort.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_SerilPort.FormattingEnabled = true;
            this.comboBox_SerilPort.Location = new System.Drawing.Point(27, 44);
            this.comboBox_SerilPort.Name = "comboBox_SerilPort";
            this.comboBox_SerilPort.Size = new System.Drawing.Size(178, 20);
            this.comboBox_SerilPort.TabIndex = 35;
            this.comboBox_SerilPort.SelectedIndexChanged += new System.EventHandler(this.ComboBox_SerilPort_SelectedIndexChanged);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.label_mode);
            this.panel2.Controls.Add(this.label_Func);
            this.panel2.Controls.Add(this.label_stateinfo);
            this.panel2.Controls.Add(this.label_operation);
            this.panel2.Controls.Add(this.label_state);
            this.panel2.Controls.Add(this.crystalButton_StartOne);
            this.panel2.Controls.Add(this.crystalButton_StopOne);
            this.panel2.Location = new System.Drawing.Point(23, 74);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(383, 136);
            this.panel2.TabIndex = 36;
            // 
            // label_mode
            // 
            this.label_mode.AutoEllipsis = true;
            this.label_mode.BackColor = System.Drawing.Color.Transparent;
            this.label_mode.Location = new System.Drawing.Point(4, 75);
            this.label_mode.Name = "label_mode";
            this.label_mode.Size = new System.Drawing.Size(82, 20);
            this.label_mode.TabIndex = 126;
            this.label_mode.Text = "光口配对模式";
            // 
            // label_Func
            // 
            this.label_Func.AutoEllipsis = true;
            this.label_Func.BackColor = System.Drawing.Color.Transparent;
            this.label_Func.Location = new System.Drawing.Point(5, 42);
            this.label_Func.Name = "label_Func";
            this.label_Func.Size = new System.Drawing.Size(70, 20);
            this.label_Func.TabIndex = 125;
            this.label_Func.Text = "功能:";
            // 
            // label_stateinfo
            // 
            this.label_stateinfo.AutoEllipsis = true;
            this.label_stateinfo.BackColor = System.Drawing.Color.Transparent;
            this.label_stateinfo.Location = new System.Drawing.Point(112, 76);
            this.label_stateinfo.Name = "label_stateinfo";
            this.label_stateinfo.Size = new System.Drawing.Size(70, 20);
            this.label_stateinfo.TabIndex = 124;
            this.label_stateinfo.Text = "未知";
            // 
            // label_operation
            // 
            this.label_operation.AutoEllipsis = true;
            this.label_operation.BackColor = System.Drawing.Color.Transparent;
            this.label_operation.Location = new System.Drawing.Point(230, 42);
            this.label_operation.Name = "label_operation";
            this.label_operation.Size = new System.Drawing.Size(70, 20);
            this.label_operation.TabIndex = 123;
            this.label_operation.Text = "操作:";
            // 
            // label_state
            // 
            this.label_state.AutoEllipsis = true;
            this.label_state.BackColor = System.Drawing.Color.Transparent;
            this.label_state.Location = new System.Drawing.Point(112, 42);
            this.label_state.Name = "label_state";
            this.label_state.Size = new System.Drawing.Size(70, 20);
            this.label_state.TabIndex = 122;
            this.label_state.Text = "状态:";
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
            this.crystalButton_StartOne.Location = new System.Drawing.Point(218, 67);
            this.crystalButton_StartOne.Name = "crystalButton_StartOne";
            this.crystalButton_StartOne.Size = new System.Drawing.Size(60, 30);
            this.crystalButton_StartOne.TabIndex = 118;
            this.crystalButton_StartOne.Text = "开启";
            this.crystalButton_StartOne.Transparency = 50;
            this.crystalButton_StartOne.UseVisualStyleBackColor = false;
            this.crystalButton_StartOne.Click += new System.EventHandler(this.CrystalButton_StartOne_Click_1);
            // 
            // crystalButton_StopOne
            // 
            this.crystalButton_StopOne.AutoEllipsis = true;
            this.crystalButton_StopOne.BackColor = System.Drawing.Color.DodgerBlue;
            this.crystalButton_StopOne.BottonActivatedColor = System.Drawing.Color.LimeGreen;
            this.crystalButton_StopOne.ButtonBusyBorderColor = System.Drawing.Color.DimGray;
            this.crystalButton_StopOne.ButtonClickColor = System.Drawing.Color.Green;
            this.crystalButton_StopOne.ButtonCornorRadius = 3;
            this.crystalButton_StopOne.ButtonFreeBorderColor = System.Drawing.Color.DimGray;
            this.crystalButton_StopOne.ButtonSelectedColor = System.Drawing.Color.DodgerBlue;
            this.crystalButton_StopOne.ForeColor = System.Drawing.Color.Black;
            this.crystalButton_StopOne.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.crystalButton_StopOne.IsButtonFoucs = false;
            this.crystalButton_StopOne.Location = new System.Drawing.Point(292, 67);
            this.crystalButton_StopOne.Name = "crystalButton_StopOne";
            this.crystalButton_StopOne.Size = new System.Drawing.Size(60, 30);
            this.crystalButton_StopOne.TabIndex = 120;
            this.crystalButton_StopOne.Text = "关闭";
            this.crystalButton_StopOne.Transparency = 50;
            this.crystalButton_StopOne.UseVisualStyleBackColor = false;
            this.crystalButton_StopOne.Click += new System.EventHandler(this.CrystalButton_StopOne_Click_1);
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
            this.panel3.Size = new System.Drawing.Size(433, 259);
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
            // LightForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.AliceBlue;
            this.ClientSize = new System.Drawing.Size(433, 259);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panel3);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LightForm";
            this.Text = "光口设置";
            this.Load += new System.EventHandler(this.LightForm_Load);
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label_CurrentSerilPort;
        private Nova.Control.ComboBoxWithTooltip comboBox_SerilPort;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Label label_stateinfo;
        private System.Windows.Forms.Label label_operation;
        private System.Windows.Forms.Label label_state;
        private Nova.Control.CrystalButton crystalButton_StartOne;
        private Nova.Control.CrystalButton crystalButton_StopOne;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label_mode;
        private System.Windows.Forms.Label label_Func;
    }
}
