namespace Nova.GigabitController
{
    partial class Frm_UpdateInfo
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
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.okButton = new System.Windows.Forms.Button();
            this.txt_UpdateInfo = new System.Windows.Forms.RichTextBox();
            this.SuspendLayout();
            // 
            // okButton
            // 
            this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.okButton.AutoEllipsis = true;
            this.okButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.FlatAppearance.BorderSize = 0;
            this.okButton.Location = new System.Drawing.Point(460, 355);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(74, 26);
            this.okButton.TabIndex = 0;
            this.okButton.Text = "&OK";
            // 
            // txt_UpdateInfo
            // 
            this.txt_UpdateInfo.BackColor = System.Drawing.Color.AliceBlue;
            this.txt_UpdateInfo.Location = new System.Drawing.Point(12, 12);
            this.txt_UpdateInfo.Name = "txt_UpdateInfo";
            this.txt_UpdateInfo.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.ForcedVertical;
            this.txt_UpdateInfo.Size = new System.Drawing.Size(522, 337);
            this.txt_UpdateInfo.TabIndex = 1;
            this.txt_UpdateInfo.Text = "";
            // 
            // Frm_UpdateInfo
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.AliceBlue;
            this.ClientSize = new System.Drawing.Size(546, 393);
            this.Controls.Add(this.txt_UpdateInfo);
            this.Controls.Add(this.okButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Frm_UpdateInfo";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Frm_UpdateInfo";
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.RichTextBox txt_UpdateInfo;
    }
}
