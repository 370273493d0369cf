namespace Nova.GigabitController
{
    partial class SoftSpaceTest
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.btn_ReadSoftSpace = new System.Windows.Forms.Button();
            this.btn_WriteSoftSpace = new System.Windows.Forms.Button();
            this.btn_add = new System.Windows.Forms.Button();
            this.btn_update = new System.Windows.Forms.Button();
            this.btn_get = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // btn_ReadSoftSpace
            // 
            this.btn_ReadSoftSpace.Location = new System.Drawing.Point(197, 42);
            this.btn_ReadSoftSpace.Name = "btn_ReadSoftSpace";
            this.btn_ReadSoftSpace.Size = new System.Drawing.Size(75, 23);
            this.btn_ReadSoftSpace.TabIndex = 0;
            this.btn_ReadSoftSpace.Text = "读软件空间";
            this.btn_ReadSoftSpace.UseVisualStyleBackColor = true;
            this.btn_ReadSoftSpace.Click += new System.EventHandler(this.btn_ReadSoftSpace_Click);
            // 
            // btn_WriteSoftSpace
            // 
            this.btn_WriteSoftSpace.Location = new System.Drawing.Point(197, 202);
            this.btn_WriteSoftSpace.Name = "btn_WriteSoftSpace";
            this.btn_WriteSoftSpace.Size = new System.Drawing.Size(75, 23);
            this.btn_WriteSoftSpace.TabIndex = 0;
            this.btn_WriteSoftSpace.Text = "写软件空间";
            this.btn_WriteSoftSpace.UseVisualStyleBackColor = true;
            this.btn_WriteSoftSpace.Click += new System.EventHandler(this.btn_WriteSoftSpace_Click);
            // 
            // btn_add
            // 
            this.btn_add.Location = new System.Drawing.Point(27, 42);
            this.btn_add.Name = "btn_add";
            this.btn_add.Size = new System.Drawing.Size(75, 23);
            this.btn_add.TabIndex = 1;
            this.btn_add.Text = "添加文件";
            this.btn_add.UseVisualStyleBackColor = true;
            this.btn_add.Click += new System.EventHandler(this.btn_add_Click);
            // 
            // btn_update
            // 
            this.btn_update.Location = new System.Drawing.Point(27, 104);
            this.btn_update.Name = "btn_update";
            this.btn_update.Size = new System.Drawing.Size(75, 23);
            this.btn_update.TabIndex = 1;
            this.btn_update.Text = "更新文件";
            this.btn_update.UseVisualStyleBackColor = true;
            this.btn_update.Click += new System.EventHandler(this.btn_update_Click);
            // 
            // btn_get
            // 
            this.btn_get.Location = new System.Drawing.Point(27, 165);
            this.btn_get.Name = "btn_get";
            this.btn_get.Size = new System.Drawing.Size(75, 23);
            this.btn_get.TabIndex = 1;
            this.btn_get.Text = "获取文件";
            this.btn_get.UseVisualStyleBackColor = true;
            this.btn_get.Click += new System.EventHandler(this.btn_get_Click);
            // 
            // SoftSpaceTest
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 262);
            this.Controls.Add(this.btn_get);
            this.Controls.Add(this.btn_update);
            this.Controls.Add(this.btn_add);
            this.Controls.Add(this.btn_WriteSoftSpace);
            this.Controls.Add(this.btn_ReadSoftSpace);
            this.Name = "SoftSpaceTest";
            this.Text = "SoftSpaceTest";
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Button btn_ReadSoftSpace;
        private System.Windows.Forms.Button btn_WriteSoftSpace;
        private System.Windows.Forms.Button btn_add;
        private System.Windows.Forms.Button btn_update;
        private System.Windows.Forms.Button btn_get;
    }
}
