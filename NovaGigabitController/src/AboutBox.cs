/*
 * Shows an about dialog whose texts, link and two logos are filled in by the caller through
 * write-only setters after construction. The constructor saves the designer's percentage widths of
 * the first two table columns. Each picture setter then restores one of those widths, loads the
 * image file into its picture box, fits the box to its panel by aspect ratio, and rewrites that
 * column's percentage from the box width. Clicking the link hands its text to the shell, then to
 * the browser, and shows a localized warning from HsLangTable if both fail. Font changes go
 * through a font adjuster, while language updates leave the form unchanged.
 */
using Nova.LCT.GigabitSystem.Common;
using Nova.Windows.Forms;
using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace Nova.GigabitController
{
    /// <summary>
    /// About dialog whose public setters write straight into its labels and link. The two picture
    /// path setters swap a logo and resize its table column to fit.
    /// </summary>
    class AboutBox : Form, ILCTFunctionForm
    {
        private TableLayoutPanel tableLayoutPanel;
        private Label labelCopyright;
        private Label labelCompanyName;
        private Button okButton;
        private LinkLabel linkLabel_URLAddress;
        private Panel panel1;
        private PictureBox logoPictureBox;
        /// <summary>
        /// Its panel is placed by location and size and is not docked, so it keeps the designer's
        /// 164x30 size, which is what the fit in ChangePicture measures against.
        /// </summary>
        private PictureBox pictureBox_MarsLogo;
        private Panel panel_MarsLogo;
        /// <summary>
        /// Docked to fill column 0 across all five rows, so its size follows that column's width
        /// and the table height.
        /// </summary>
        private Panel panel_Logo;
        private Label labelVersion;
        private Panel panel2;
        private IContainer components = null;

        public Nova.Drawing.FontAdjuster AdjusterFontObj = new Nova.Drawing.FontAdjuster();

        /// <summary>
        /// Language table for the warning shown when the link cannot be opened. If the key is
        /// missing, a built-in Chinese message is used instead.
        /// </summary>
        public Hashtable HsLangTable { get; set; }

        public string CopyRight
        {
            set
            {
                // The label ends in an ellipsis and its height is capped at 16, so long text is
                // cut on one line instead of wrapping. The company and version labels behave the
                // same way.
                labelCopyright.Text = value;
            }
        }

        public string CompanyName
        {
            set
            {
                labelCompanyName.Text = value;
            }
        }

        public string CompanyURLAddress
        {
            set
            {
                // The shown text is also the target passed to Process.Start, so it must be
                // something the shell or the browser can open.
                linkLabel_URLAddress.Text = value;
            }
        }

        public string ProductVersion
        {
            set
            {
                labelVersion.Text = value;
            }
        }

        private string sSoftDesp = "";

        /// <summary>
        /// Both stay 0 until the constructor reads them. Each picture setter passes one of them to
        /// ChangePicture as the width to restore.
        /// </summary>
        float s_picDefaultWidth = 0f;
        float s_picMarsDefaultWidth = 0f;

        public AboutBox()
        {
            // Must run first, because the column styles read below exist only once it has built
            // the table.
            InitializeComponent();
            // Keep the designer column percentages (18 and 42) so ChangePicture can restore them
            // before each resize.
            s_picDefaultWidth = this.tableLayoutPanel.ColumnStyles[0].Width;
            s_picMarsDefaultWidth = this.tableLayoutPanel.ColumnStyles[1].Width;
            SetSoftwareDescription();
        }

        /// <summary>
        /// Calls to this method are dropped from non-DEBUG builds, so sSoftDesp is "Beta" only in
        /// debug builds and "" otherwise.
        /// </summary>
        [Conditional("DEBUG")]
        private void SetSoftwareDescription()
        {
            sSoftDesp = "Beta";
        }

        /// <summary>
        /// A stored value only, unlike the getters that read assembly attributes, so setting it
        /// changes no label. AssemblyCopyright works the same way.
        /// </summary>
        public string AssemblyTitle { get; set; }

        public string AssemblyVersion
        {
            // Version of the assembly that contains this form, not of the process entry assembly.
            get { return Assembly.GetExecutingAssembly().GetName().Version.ToString(); }
        }

        public string AssemblyDescription
        {
            get
            {
                // Returns "" when the attribute is absent. The same applies to the product and
                // company getters.
                object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyDescriptionAttribute), false);
                if (attributes.Length == 0)
                    return "";
                // Only the first matching attribute is used. The cast cannot fail because the type
                // filter returns only that attribute type.
                return ((AssemblyDescriptionAttribute)attributes[0]).Description;
            }
        }

        public string AssemblyProduct
        {
            get
            {
                object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyProductAttribute), false);
                if (attributes.Length == 0)
                    return "";
                return ((AssemblyProductAttribute)attributes[0]).Product;
            }
        }

        public string AssemblyCopyright { get; set; }

        public string AssemblyCompany
        {
            get
            {
                object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyCompanyAttribute), false);
                if (attributes.Length == 0)
                    return "";
                return ((AssemblyCompanyAttribute)attributes[0]).Company;
            }
        }

        public string AboutPicturePath
        {
            set
            {
                // Column 0 holds the tall left logo panel.
                ChangePicture(value, 0, s_picDefaultWidth, logoPictureBox, panel_Logo, DockStyle.Top);
            }
        }

        public string AboutMarsPicturePath
        {
            set
            {
                // Column 1 holds the short top logo panel.
                ChangePicture(value, 1, s_picMarsDefaultWidth, pictureBox_MarsLogo, panel_MarsLogo, DockStyle.Left);
            }
        }

        /// <summary>
        /// Empty handler wired up in InitializeComponent, so loading the form changes nothing and
        /// all content comes from the setters.
        /// </summary>
        private void AboutBox_Load(object sender, EventArgs e)
        {
        }

        private void linkLabel_URLAddress_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // First let the shell open the text. If that throws, fall back to launching the
                // browser with it. If both fail, only a warning is shown.
                Process.Start(this.linkLabel_URLAddress.Text);
            }
            catch
            {
                try
                {
                    Process.Start("IEXPLORE.EXE", this.linkLabel_URLAddress.Text);
                }
                catch
                {
                    string sInfo = string.Empty;
                    if (!CustomTransform.GetLanguageString("AboutBox_About_error", this.HsLangTable, out sInfo))
                    {
                        sInfo = "打开失败，请手动尝试浏览器打开!";
                    }
                    // The warning uses this form as its owner and an empty caption, and no
                    // exception details are shown.
                    CustomMessageBox.ShowCustomMessageBox(this, sInfo, "", MessageBoxButtons.OK, MessageBoxIconType.Warning);
                }
            }
        }

        /// <summary>
        /// Does nothing when the file does not exist. FileShare.ReadWrite lets the image be read
        /// while another process has the file open for writing.
        /// </summary>
        private void ChangePicture(string filePath, int columnIndex, float columnWidth, PictureBox pic_logo, Panel panel_logo, DockStyle dockStyle)
        {
            if (File.Exists(filePath))
            {
                Image img = null;
                using (FileStream fs = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                using (Image src = Image.FromStream(fs))
                {
                    // Copying into a new Bitmap detaches the pixels from the stream. An image from
                    // Image.FromStream needs its stream open for its whole lifetime, and both are
                    // closed here. A file that is not a valid image makes FromStream throw, and
                    // nothing here catches it, so the setter's caller receives the exception.
                    img = new Bitmap(src);
                }

                if (img != null)
                {
                    // Restore the default percentage so repeated calls start from the same column
                    // width.
                    this.tableLayoutPanel.ColumnStyles[columnIndex].Width = columnWidth;

                    Image temp = pic_logo.Image;
                    // The box gets a clone because img is disposed at the end of this method. The
                    // old image is disposed only after it has been replaced.
                    pic_logo.Image = (Image)img.Clone();
                    if (temp != null)    //需要先释放内存再进行刷新UI，否则会前捕获"对象正在其他地方使用"的异常情况。
                    {
                        temp.Dispose();
                    }

                    // A zero height would divide by zero in the ratio, so the box keeps its
                    // current size.
                    if (img.Height != 0)
                    {
                        // 按照长短边等比铺满panel原则，缩放pic_logo的宽度或高度
                        float scale = (float)img.Width / (float)img.Height;
                        // Fit by width first. For example, a 200x100 image (scale 2) in the 67x140
                        // panel gives a height of 33.5, which fits, so the height becomes 33. In
                        // the 164x30 panel it gives 82, which is too tall, so the width becomes
                        // 30*2=60 instead.
                        float temp_H = (float)panel_logo.Width / scale;
                        if (temp_H <= panel_logo.Height)
                        {
                            pic_logo.Height = (int)temp_H;
                            // Top docking keeps the height just set and stretches the width to the
                            // panel, which in this branch equals the fitted width.
                            pic_logo.Dock = dockStyle;
                        }
                        else
                        {
                            float temp_W = (float)panel_logo.Height * scale;
                            if (temp_W <= panel_logo.Width)
                            {
                                pic_logo.Width = (int)temp_W;
                            }
                            else
                            {
                                pic_logo.Width = panel_MarsLogo.Width;
                            }
                            // Left docking keeps the width just set and stretches the height to
                            // fill the panel.
                            pic_logo.Dock = DockStyle.Left;
                        }

                        // Store the width as a percentage of the table. For example, 60/406 gives
                        // a column of about 14.8%.
                        float preLogoWidthScale = (float)pic_logo.Width / (float)this.tableLayoutPanel.Width;
                        // The column uses SizeType.Percent, so the value is a percentage. The
                        // table shares its width among percent columns in proportion, and the
                        // other two columns keep their values.
                        this.tableLayoutPanel.ColumnStyles[columnIndex].Width = preLogoWidthScale * 100;
                    }
                }
                img.Dispose();
                img = null;
            }
        }

        /// <summary>
        /// Returns true in every case once the adjuster has applied the font.
        /// </summary>
        public bool UpdateFont(System.Drawing.Font windowFont)
        {
            // Attach is called again on every font update.
            this.AdjusterFontObj.Attach(this);
            this.AdjusterFontObj.UpdateFont(windowFont);
            return true;
        }

        /// <summary>
        /// Ignores both arguments and returns true. The form's texts change only through its
        /// setters, and the link warning reads HsLangTable only when it is shown.
        /// </summary>
        public bool UpdateLanguage(string langFileName, string proxyLangName)
        {
            return true;
        }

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
            ComponentResourceManager resources = new ComponentResourceManager(typeof(AboutBox));
            this.tableLayoutPanel = new TableLayoutPanel();
            this.panel_Logo = new Panel();
            this.logoPictureBox = new PictureBox();
            this.panel1 = new Panel();
            this.okButton = new Button();
            this.panel_MarsLogo = new Panel();
            this.pictureBox_MarsLogo = new PictureBox();
            this.labelCompanyName = new Label();
            this.labelCopyright = new Label();
            this.linkLabel_URLAddress = new LinkLabel();
            this.panel2 = new Panel();
            this.labelVersion = new Label();
            this.tableLayoutPanel.SuspendLayout();
            this.panel_Logo.SuspendLayout();
            ((ISupportInitialize)(this.logoPictureBox)).BeginInit();
            this.panel1.SuspendLayout();
            this.panel_MarsLogo.SuspendLayout();
            ((ISupportInitialize)(this.pictureBox_MarsLogo)).BeginInit();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel
            // 
            this.tableLayoutPanel.BackColor = Color.Transparent;
            this.tableLayoutPanel.ColumnCount = 3;
            this.tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 18F));
            this.tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 42F));
            this.tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 40F));
            this.tableLayoutPanel.Controls.Add(this.panel_Logo, 0, 0);
            this.tableLayoutPanel.Controls.Add(this.panel1, 1, 4);
            this.tableLayoutPanel.Controls.Add(this.panel_MarsLogo, 1, 0);
            this.tableLayoutPanel.Controls.Add(this.labelCompanyName, 1, 2);
            this.tableLayoutPanel.Controls.Add(this.labelCopyright, 1, 1);
            this.tableLayoutPanel.Controls.Add(this.linkLabel_URLAddress, 1, 3);
            this.tableLayoutPanel.Controls.Add(this.panel2, 2, 0);
            this.tableLayoutPanel.Dock = DockStyle.Fill;
            this.tableLayoutPanel.Location = new Point(5, 5);
            this.tableLayoutPanel.Margin = new Padding(0);
            this.tableLayoutPanel.Name = "tableLayoutPanel";
            this.tableLayoutPanel.RowCount = 5;
            this.tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 36F));
            this.tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 24F));
            this.tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 24F));
            this.tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 24F));
            this.tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel.Size = new Size(406, 146);
            this.tableLayoutPanel.TabIndex = 0;
            // 
            // panel_Logo
            // 
            this.panel_Logo.Controls.Add(this.logoPictureBox);
            this.panel_Logo.Dock = DockStyle.Fill;
            this.panel_Logo.Location = new Point(3, 3);
            this.panel_Logo.Name = "panel_Logo";
            this.tableLayoutPanel.SetRowSpan(this.panel_Logo, 5);
            this.panel_Logo.Size = new Size(67, 140);
            this.panel_Logo.TabIndex = 13;
            // 
            // logoPictureBox
            // 
            this.logoPictureBox.Image = ((Image)(resources.GetObject("logoPictureBox.Image")));
            this.logoPictureBox.Location = new Point(0, 0);
            this.logoPictureBox.Margin = new Padding(0);
            this.logoPictureBox.Name = "logoPictureBox";
            this.logoPictureBox.Size = new Size(67, 60);
            this.logoPictureBox.SizeMode = PictureBoxSizeMode.Zoom;
            this.logoPictureBox.TabIndex = 12;
            this.logoPictureBox.TabStop = false;
            // 
            // panel1
            // 
            this.tableLayoutPanel.SetColumnSpan(this.panel1, 2);
            this.panel1.Controls.Add(this.okButton);
            this.panel1.Dock = DockStyle.Fill;
            this.panel1.Location = new Point(76, 111);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(327, 32);
            this.panel1.TabIndex = 26;
            // 
            // okButton
            // 
            this.okButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.okButton.AutoEllipsis = true;
            this.okButton.BackgroundImageLayout = ImageLayout.Stretch;
            this.okButton.DialogResult = DialogResult.OK;
            this.okButton.FlatAppearance.BorderSize = 0;
            this.okButton.Location = new Point(244, 3);
            this.okButton.Name = "okButton";
            this.okButton.Size = new Size(74, 26);
            this.okButton.TabIndex = 24;
            this.okButton.Text = "&OK";
            this.okButton.Visible = false;
            // 
            // panel_MarsLogo
            // 
            this.panel_MarsLogo.Controls.Add(this.pictureBox_MarsLogo);
            this.panel_MarsLogo.Location = new Point(76, 3);
            this.panel_MarsLogo.Name = "panel_MarsLogo";
            this.panel_MarsLogo.Size = new Size(164, 30);
            this.panel_MarsLogo.TabIndex = 25;
            // 
            // pictureBox_MarsLogo
            // 
            this.pictureBox_MarsLogo.Dock = DockStyle.Fill;
            this.pictureBox_MarsLogo.Image = ((Image)(resources.GetObject("pictureBox_MarsLogo.Image")));
            this.pictureBox_MarsLogo.Location = new Point(0, 0);
            this.pictureBox_MarsLogo.Name = "pictureBox_MarsLogo";
            this.pictureBox_MarsLogo.Size = new Size(164, 30);
            this.pictureBox_MarsLogo.SizeMode = PictureBoxSizeMode.Zoom;
            this.pictureBox_MarsLogo.TabIndex = 27;
            this.pictureBox_MarsLogo.TabStop = false;
            // 
            // labelCompanyName
            // 
            this.labelCompanyName.Anchor = AnchorStyles.Left;
            this.labelCompanyName.AutoEllipsis = true;
            this.tableLayoutPanel.SetColumnSpan(this.labelCompanyName, 2);
            this.labelCompanyName.Location = new Point(76, 64);
            this.labelCompanyName.Margin = new Padding(3);
            this.labelCompanyName.MaximumSize = new Size(0, 16);
            this.labelCompanyName.Name = "labelCompanyName";
            this.labelCompanyName.Size = new Size(323, 16);
            this.labelCompanyName.TabIndex = 22;
            this.labelCompanyName.Text = "Contoso Displays";
            this.labelCompanyName.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // labelCopyright
            // 
            this.labelCopyright.Anchor = AnchorStyles.Left;
            this.labelCopyright.AutoEllipsis = true;
            this.tableLayoutPanel.SetColumnSpan(this.labelCopyright, 2);
            this.labelCopyright.Location = new Point(76, 40);
            this.labelCopyright.Margin = new Padding(3);
            this.labelCopyright.MaximumSize = new Size(0, 16);
            this.labelCopyright.Name = "labelCopyright";
            this.labelCopyright.Size = new Size(323, 16);
            this.labelCopyright.TabIndex = 21;
            this.labelCopyright.Text = "CopyRight (C) 2015 Contoso.All rights reserved.";
            this.labelCopyright.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // linkLabel_URLAddress
            // 
            this.linkLabel_URLAddress.Anchor = AnchorStyles.Left;
            this.linkLabel_URLAddress.AutoEllipsis = true;
            this.tableLayoutPanel.SetColumnSpan(this.linkLabel_URLAddress, 2);
            this.linkLabel_URLAddress.Location = new Point(76, 87);
            this.linkLabel_URLAddress.Margin = new Padding(3);
            this.linkLabel_URLAddress.Name = "linkLabel_URLAddress";
            this.linkLabel_URLAddress.Size = new Size(323, 18);
            this.linkLabel_URLAddress.TabIndex = 25;
            this.linkLabel_URLAddress.TabStop = true;
            this.linkLabel_URLAddress.Text = "www.contoso.example";
            this.linkLabel_URLAddress.TextAlign = ContentAlignment.MiddleLeft;
            this.linkLabel_URLAddress.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkLabel_URLAddress_LinkClicked);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.labelVersion);
            this.panel2.Dock = DockStyle.Fill;
            this.panel2.Location = new Point(243, 0);
            this.panel2.Margin = new Padding(0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(163, 36);
            this.panel2.TabIndex = 27;
            // 
            // labelVersion
            // 
            this.labelVersion.Anchor = AnchorStyles.Left;
            this.labelVersion.AutoEllipsis = true;
            this.labelVersion.ImageAlign = ContentAlignment.BottomLeft;
            this.labelVersion.Location = new Point(3, 13);
            this.labelVersion.Margin = new Padding(3);
            this.labelVersion.MaximumSize = new Size(0, 16);
            this.labelVersion.Name = "labelVersion";
            this.labelVersion.Size = new Size(154, 16);
            this.labelVersion.TabIndex = 0;
            this.labelVersion.Text = "V4.4.0 CTM 19.0.0.T1";
            this.labelVersion.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // AboutBox
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = Color.AliceBlue;
            this.BackgroundImageLayout = ImageLayout.Stretch;
            this.ClientSize = new Size(416, 156);
            this.Controls.Add(this.tableLayoutPanel);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.ImeMode = ImeMode.KatakanaHalf;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AboutBox";
            this.Padding = new Padding(5);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "关于";
            this.TopMost = true;
            this.Load += new EventHandler(this.AboutBox_Load);
            this.tableLayoutPanel.ResumeLayout(false);
            this.panel_Logo.ResumeLayout(false);
            ((ISupportInitialize)(this.logoPictureBox)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel_MarsLogo.ResumeLayout(false);
            ((ISupportInitialize)(this.pictureBox_MarsLogo)).EndInit();
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
