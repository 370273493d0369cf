namespace Nova.GigabitController
{
    partial class Frm_UserPwdUpdate
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.textBox_NewPwdDouble = new System.Windows.Forms.TextBox();
            this.crystalButton_cancel = new Nova.Control.CrystalButton();
            this.crystalButton_ok = new Nova.Control.CrystalButton();
            this.label_NewDoublePwd = new System.Windows.Forms.Label();
            this.textBox_NewPwd = new System.Windows.Forms.TextBox();
            this.label_NewPwd = new System.Windows.Forms.Label();
            this.textBox_OldPwd = new System.Windows.Forms.TextBox();
            this.label_OldPwd = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // textBox_NewPwdDouble
            // 
            this.textBox_NewPwdDouble.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBox_NewPwdDouble.Location = new System.Drawing.Point(136, 87);
            this.textBox_NewPwdDouble.MaxLength = 20;
            this.textBox_NewPwdDouble.Name = "textBox_NewPwdDouble";
            this.textBox_NewPwdDouble.PasswordChar = '*';
            this.textBox_NewPwdDouble.Size = new System.Drawing.Size(131, 21);
            this.textBox_NewPwdDouble.TabIndex = 3;
            this.textBox_NewPwdDouble.TextChanged += new System.EventHandler(this.textBox_NewPwdDouble_TextChanged);
            // 
            // crystalButton_cancel
            // 
            this.crystalButton_cancel.AutoEllipsis = true;
            this.crystalButton_cancel.BackColor = System.Drawing.Color.DodgerBlue;
            this.crystalButton_cancel.BottonActivatedColor = System.Drawing.Color.LimeGreen;
            this.crystalButton_cancel.ButtonBusyBorderColor = System.Drawing.Color.DimGray;
            this.crystalButton_cancel.ButtonClickColor = System.Drawing.Color.Green;
            this.crystalButton_cancel.ButtonCornorRadius = 3;
            this.crystalButton_cancel.ButtonFreeBorderColor = System.Drawing.Color.DimGray;
            this.crystalButton_cancel.ButtonSelectedColor = System.Drawing.Color.LimeGreen;
            this.crystalButton_cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.crystalButton_cancel.ForeColor = System.Drawing.Color.Black;
            this.crystalButton_cancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.crystalButton_cancel.IsButtonFoucs = false;
            this.crystalButton_cancel.Location = new System.Drawing.Point(177, 133);
            this.crystalButton_cancel.Name = "crystalButton_cancel";
            this.crystalButton_cancel.Size = new System.Drawing.Size(77, 30);
            this.crystalButton_cancel.TabIndex = 5;
            this.crystalButton_cancel.Text = "取消";
            this.crystalButton_cancel.Transparency = 50;
            this.crystalButton_cancel.UseVisualStyleBackColor = false;
            this.crystalButton_cancel.Click += new System.EventHandler(this.crystalButton_cancel_Click);
            // 
            // crystalButton_ok
            // 
            this.crystalButton_ok.AutoEllipsis = true;
            this.crystalButton_ok.BackColor = System.Drawing.Color.DodgerBlue;
            this.crystalButton_ok.BottonActivatedColor = System.Drawing.Color.LimeGreen;
            this.crystalButton_ok.ButtonBusyBorderColor = System.Drawing.Color.DimGray;
            this.crystalButton_ok.ButtonClickColor = System.Drawing.Color.Green;
            this.crystalButton_ok.ButtonCornorRadius = 3;
            this.crystalButton_ok.ButtonFreeBorderColor = System.Drawing.Color.DimGray;
            this.crystalButton_ok.ButtonSelectedColor = System.Drawing.Color.LimeGreen;
            this.crystalButton_ok.ForeColor = System.Drawing.Color.Black;
            this.crystalButton_ok.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.crystalButton_ok.IsButtonFoucs = false;
            this.crystalButton_ok.Location = new System.Drawing.Point(59, 133);
            this.crystalButton_ok.Name = "crystalButton_ok";
            this.crystalButton_ok.Size = new System.Drawing.Size(77, 30);
            this.crystalButton_ok.TabIndex = 4;
            this.crystalButton_ok.Text = "确定";
            this.crystalButton_ok.Transparency = 50;
            this.crystalButton_ok.UseVisualStyleBackColor = false;
            this.crystalButton_ok.Click += new System.EventHandler(this.crystalButton_ok_Click);
            // 
            // label_NewDoublePwd
            // 
            this.label_NewDoublePwd.AutoEllipsis = true;
            this.label_NewDoublePwd.Location = new System.Drawing.Point(9, 89);
            this.label_NewDoublePwd.Name = "label_NewDoublePwd";
            this.label_NewDoublePwd.Size = new System.Drawing.Size(120, 17);
            this.label_NewDoublePwd.TabIndex = 5;
            this.label_NewDoublePwd.Text = "确认密码：";
            this.label_NewDoublePwd.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // textBox_NewPwd
            // 
            this.textBox_NewPwd.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBox_NewPwd.Location = new System.Drawing.Point(136, 52);
            this.textBox_NewPwd.MaxLength = 20;
            this.textBox_NewPwd.Name = "textBox_NewPwd";
            this.textBox_NewPwd.PasswordChar = '*';
            this.textBox_NewPwd.Size = new System.Drawing.Size(131, 21);
            this.textBox_NewPwd.TabIndex = 2;
            this.textBox_NewPwd.TextChanged += new System.EventHandler(this.textBox_NewPwd_TextChanged);
            // 
            // label_NewPwd
            // 
            this.label_NewPwd.AutoEllipsis = true;
            this.label_NewPwd.Location = new System.Drawing.Point(9, 54);
            this.label_NewPwd.Name = "label_NewPwd";
            this.label_NewPwd.Size = new System.Drawing.Size(120, 17);
            this.label_NewPwd.TabIndex = 8;
            this.label_NewPwd.Text = "新密码：";
            this.label_NewPwd.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // textBox_OldPwd
            // 
            this.textBox_OldPwd.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBox_OldPwd.Location = new System.Drawing.Point(136, 18);
            this.textBox_OldPwd.MaxLength = 27;
            this.textBox_OldPwd.Name = "textBox_OldPwd";
            this.textBox_OldPwd.PasswordChar = '*';
            this.textBox_OldPwd.Size = new System.Drawing.Size(131, 21);
            this.textBox_OldPwd.TabIndex = 1;
            this.textBox_OldPwd.TextChanged += new System.EventHandler(this.textBox_OldPwd_TextChanged);
            // 
            // label_OldPwd
            // 
            this.label_OldPwd.AutoEllipsis = true;
            this.label_OldPwd.Location = new System.Drawing.Point(9, 20);
            this.label_OldPwd.Name = "label_OldPwd";
            this.label_OldPwd.Size = new System.Drawing.Size(120, 17);
            this.label_OldPwd.TabIndex = 10;
            this.label_OldPwd.Text = "原始密码：";
            this.label_OldPwd.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // Frm_UserPwdUpdate
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.AliceBlue;
            this.ClientSize = new System.Drawing.Size(314, 180);
            this.Controls.Add(this.textBox_OldPwd);
            this.Controls.Add(this.label_OldPwd);
            this.Controls.Add(this.textBox_NewPwd);
            this.Controls.Add(this.label_NewPwd);
            this.Controls.Add(this.textBox_NewPwdDouble);
            this.Controls.Add(this.crystalButton_cancel);
            this.Controls.Add(this.crystalButton_ok);
            this.Controls.Add(this.label_NewDoublePwd);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Frm_UserPwdUpdate";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "修改密码";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TextBox textBox_NewPwdDouble;
        private Nova.Control.CrystalButton crystalButton_cancel;
        private Nova.Control.CrystalButton crystalButton_ok;
        private System.Windows.Forms.Label label_NewDoublePwd;
        private System.Windows.Forms.TextBox textBox_NewPwd;
        private System.Windows.Forms.Label label_NewPwd;
        private System.Windows.Forms.TextBox textBox_OldPwd;
        private System.Windows.Forms.Label label_OldPwd;
    }
}
