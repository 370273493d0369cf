/*
 * Lets the user export the LCT settings folder under the documents path to a zip archive, and
 * import such an archive back. Export copies MYDOCUMENT_PATH\LCT into ConfigFilePath\LCT and then
 * zips the whole ConfigFilePath folder, subfolders included, into the file the user picks. Import
 * does the reverse: it extracts the chosen zip into ConfigFilePath and then copies that folder's
 * LCT subfolder back to the documents path. ConfigFilePath is the staging folder shared by both
 * directions. User messages come from the table UpdateLanguage loads, with built-in defaults when
 * a key is not found.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Nova.Control;
using Nova.LCT.GigabitSystem.Common;
using Nova.Resource.Language;
using Nova.Windows.Forms;
using ICSharpCode.SharpZipLib.Zip;
using System.Collections;
using System.Diagnostics;

namespace Nova.GigabitController
{
    /// <summary>
    /// Dialog form with Import, Export and Cancel buttons, driven by the host through the
    /// ILCTFunctionForm font and language calls.
    /// </summary>
    public class Frm_ImportExportAllConfig : Form, ILCTFunctionForm
    {
        /// <summary>
        /// Staging folder that archives are built from and extracted into; the constructor sets it
        /// to ConstValue.CONFIG_FOLDER.
        /// </summary>
        private string _configFilePath = string.Empty;
        /// <summary>
        /// Localized strings for this form, null until UpdateLanguage fills it.
        /// </summary>
        private Hashtable _hsLangTable = null;
        private CrystalButton crystalButton_cancel;
        private CrystalButton crystalButton_Export;
        private CrystalButton crystalButton_Import;
        private IContainer components = null;

        public Frm_ImportExportAllConfig()
        {
            this.InitializeComponent();
            this._configFilePath = ConstValue.CONFIG_FOLDER;
        }

        private void crystalButton_cancel_Click(object sender, EventArgs e)
        {
            base.Close();
        }

        private void crystalButton_Export_Click(object sender, EventArgs e)
        {
            using (SaveFileDialog dialog = new SaveFileDialog())
            {
                dialog.Filter = "Zip(*.zip)|*.zip";
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    // The documents folder is copied into the staging folder first, so the archive
                    // holds the current settings.
                    string sourcePath = ConstValue.MYDOCUMENT_PATH + "\\LCT";
                    string targetPath = this.ConfigFilePath + "\\LCT";
                    bool flag = this.CopyDir(sourcePath, targetPath);
                    if (!flag)
                    {
                        CustomMessageBox.ShowCustomMessageBox(this, GetCustomMessage("ZipFailed", "导出配置失败!"), "", MessageBoxButtons.OK, MessageBoxIconType.Information);
                        return;
                    }
                    // The first argument is the archive to write and the second is the folder
                    // whose contents go into it.
                    if (this.ZipAllFile(dialog.FileName, this.ConfigFilePath))
                    {
                        CustomMessageBox.ShowCustomMessageBox(this, GetCustomMessage("ZipSuccess", "导出配置成功!"), "", MessageBoxButtons.OK, MessageBoxIconType.Information);
                    }
                    else
                    {
                        CustomMessageBox.ShowCustomMessageBox(this, GetCustomMessage("ZipFailed", "导出配置失败!"), "", MessageBoxButtons.OK, MessageBoxIconType.Information);
                    }
                }
            }
        }

        private void crystalButton_Import_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Filter = "Zip(*.zip)|*.zip";
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    if (this.UNZipFile(dialog.FileName, this.ConfigFilePath))
                    {
                        CustomMessageBox.ShowCustomMessageBox(this, GetCustomMessage("UnZipSuccess", "导入配置成功!"), "", MessageBoxButtons.OK, MessageBoxIconType.Information);
                    }
                    else
                    {
                        CustomMessageBox.ShowCustomMessageBox(this, GetCustomMessage("UnZipFailed", "导入配置失败!"), "", MessageBoxButtons.OK, MessageBoxIconType.Information);
                        // Returning here leaves the documents folder untouched when extraction
                        // fails.
                        return;
                    }
                    // Copies the config folder's LCT subfolder back into the documents folder,
                    // overwriting files of the same name, once the archive is extracted.
                    string sourcePath = this.ConfigFilePath + "\\LCT";
                    string targetPath = ConstValue.MYDOCUMENT_PATH + "\\LCT";
                    if (!this.CopyDir(sourcePath, targetPath))
                    {
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Looks messageKey up in the language table and falls back to messageDefault when the
        /// lookup reports failure.
        /// </summary>
        private string GetCustomMessage(string messageKey, string messageDefault)
        {
            string custom_message = "";
            if (!CustomTransform.GetLanguageString(messageKey, this._hsLangTable, out custom_message))
            {
                custom_message = messageDefault;
            }
            return custom_message;
        }

        /// <summary>
        /// Recursively copies every file and subfolder of srcPath into aimPath, creating aimPath if
        /// needed; any exception, such as a missing srcPath or an empty aimPath, is caught and
        /// turned into false.
        /// </summary>
        private bool CopyDir(string srcPath, string aimPath)
        {
            try
            {
                // A trailing separator lets names be appended directly: "C:\a\LCT" becomes
                // "C:\a\LCT\", so file "x.cfg" is copied to "C:\a\LCT\x.cfg".
                if (aimPath[aimPath.Length - 1] != Path.DirectorySeparatorChar)
                {
                    aimPath = aimPath + Path.DirectorySeparatorChar;
                }
                if (!Directory.Exists(aimPath))
                {
                    Directory.CreateDirectory(aimPath);
                }
                string[] fileList = Directory.GetFileSystemEntries(srcPath);
                foreach (string file in fileList)
                {
                    if (Directory.Exists(file))
                    {
                        // Each subfolder is copied into a folder of the same name under aimPath.
                        this.CopyDir(file, aimPath + Path.GetFileName(file));
                    }
                    else
                    {
                        // Existing files of the same name are overwritten.
                        File.Copy(file, aimPath + Path.GetFileName(file), true);
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                Debug.WriteLine("复制文件失败：" + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Fonts are not changed here; the method only reports success.
        /// </summary>
        public bool UpdateFont(Font windowFont)
        {
            return true;
        }

        public bool UpdateLanguage(string langFileName, string proxyLangName)
        {
            MultiLanguageUtils.UpdateLanguage(langFileName, this);
            // Loads the "Frm_ImportExportAllConfig_String" section that GetCustomMessage looks
            // keys up in.
            MultiLanguageUtils.ReadLanguageResource(langFileName, "Frm_ImportExportAllConfig_String", out this._hsLangTable);
            return true;
        }

        /// <summary>
        /// Writes the folder named by the second argument, recursively, into the archive named by
        /// the first; any exception becomes false.
        /// </summary>
        private bool ZipAllFile(string FileToZip, string ZipedFile)
        {
            try
            {
                FastZip zipClass = new FastZip();
                zipClass.CreateZip(FileToZip, ZipedFile, true, "");
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Extracts the archive named by the first argument into the folder named by the second;
        /// any exception becomes false.
        /// </summary>
        private bool UNZipFile(string FileToZip, string ZipedFile)
        {
            try
            {
                FastZip zipClass = new FastZip();
                zipClass.ExtractZip(FileToZip, ZipedFile, "");
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Disposes the designer component container, if there is one, before the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.crystalButton_cancel = new CrystalButton();
            this.crystalButton_Export = new CrystalButton();
            this.crystalButton_Import = new CrystalButton();
            base.SuspendLayout();
            this.crystalButton_cancel.AutoEllipsis = true;
            this.crystalButton_cancel.BackColor = Color.DodgerBlue;
            this.crystalButton_cancel.BottonActivatedColor = Color.LimeGreen;
            this.crystalButton_cancel.ButtonBusyBorderColor = Color.DimGray;
            this.crystalButton_cancel.ButtonClickColor = Color.Green;
            this.crystalButton_cancel.ButtonCornorRadius = 3;
            this.crystalButton_cancel.ButtonFreeBorderColor = Color.DimGray;
            this.crystalButton_cancel.ButtonSelectedColor = Color.LimeGreen;
            this.crystalButton_cancel.DialogResult = DialogResult.Cancel;
            this.crystalButton_cancel.ForeColor = Color.Black;
            this.crystalButton_cancel.ImageAlign = ContentAlignment.MiddleLeft;
            this.crystalButton_cancel.IsButtonFoucs = false;
            this.crystalButton_cancel.Location = new Point(0x10d, 0x1a);
            this.crystalButton_cancel.Name = "crystalButton_cancel";
            this.crystalButton_cancel.Size = new Size(80, 0x20);
            this.crystalButton_cancel.TabIndex = 5;
            this.crystalButton_cancel.Text = "取消";
            this.crystalButton_cancel.Transparency = 50;
            this.crystalButton_cancel.UseVisualStyleBackColor = false;
            this.crystalButton_cancel.Click += new EventHandler(this.crystalButton_cancel_Click);
            this.crystalButton_Export.AutoEllipsis = true;
            this.crystalButton_Export.BackColor = Color.DodgerBlue;
            this.crystalButton_Export.BottonActivatedColor = Color.LimeGreen;
            this.crystalButton_Export.ButtonBusyBorderColor = Color.DimGray;
            this.crystalButton_Export.ButtonClickColor = Color.Green;
            this.crystalButton_Export.ButtonCornorRadius = 3;
            this.crystalButton_Export.ButtonFreeBorderColor = Color.DimGray;
            this.crystalButton_Export.ButtonSelectedColor = Color.LimeGreen;
            this.crystalButton_Export.ForeColor = Color.Black;
            this.crystalButton_Export.ImageAlign = ContentAlignment.MiddleLeft;
            this.crystalButton_Export.IsButtonFoucs = false;
            this.crystalButton_Export.Location = new Point(0x8d, 0x1a);
            this.crystalButton_Export.Name = "crystalButton_Export";
            this.crystalButton_Export.Size = new Size(120, 0x20);
            this.crystalButton_Export.TabIndex = 4;
            this.crystalButton_Export.Text = "导出配置";
            this.crystalButton_Export.Transparency = 50;
            this.crystalButton_Export.UseVisualStyleBackColor = false;
            this.crystalButton_Export.Click += new EventHandler(this.crystalButton_Export_Click);
            this.crystalButton_Import.AutoEllipsis = true;
            this.crystalButton_Import.BackColor = Color.DodgerBlue;
            this.crystalButton_Import.BottonActivatedColor = Color.LimeGreen;
            this.crystalButton_Import.ButtonBusyBorderColor = Color.DimGray;
            this.crystalButton_Import.ButtonClickColor = Color.Green;
            this.crystalButton_Import.ButtonCornorRadius = 3;
            this.crystalButton_Import.ButtonFreeBorderColor = Color.DimGray;
            this.crystalButton_Import.ButtonSelectedColor = Color.LimeGreen;
            this.crystalButton_Import.ForeColor = Color.Black;
            this.crystalButton_Import.ImageAlign = ContentAlignment.MiddleLeft;
            this.crystalButton_Import.IsButtonFoucs = false;
            this.crystalButton_Import.Location = new Point(13, 0x1a);
            this.crystalButton_Import.Name = "crystalButton_Import";
            this.crystalButton_Import.Size = new Size(120, 0x20);
            this.crystalButton_Import.TabIndex = 5;
            this.crystalButton_Import.Text = "导入配置";
            this.crystalButton_Import.Transparency = 50;
            this.crystalButton_Import.UseVisualStyleBackColor = false;
            this.crystalButton_Import.Click += new EventHandler(this.crystalButton_Import_Click);
            base.AutoScaleDimensions = new SizeF(6f, 12f);
            base.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.AliceBlue;
            base.ClientSize = new Size(0x169, 0x54);
            base.Controls.Add(this.crystalButton_Import);
            base.Controls.Add(this.crystalButton_cancel);
            base.Controls.Add(this.crystalButton_Export);
            base.FormBorderStyle = FormBorderStyle.FixedSingle;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "Frm_ImportExportAllConfig";
            base.ShowIcon = false;
            this.Text = "配置文件管理";
            base.ResumeLayout(false);
        }

        /// <summary>
        /// Export and import read this on each click, so changing it redirects both the staging
        /// copy and the archive contents.
        /// </summary>
        public string ConfigFilePath
        {
            get
            {
                return this._configFilePath;
            }
            set
            {
                this._configFilePath = value;
            }
        }
    }
}
