/*
 * Dialog that shows update information in a rich text box, closed by an OK button whose
 * DialogResult is OK. Description and ButtonOKText read and write the text box and button captions
 * directly, so callers set them before showing the form. UpdateFont hands the form to a
 * FontAdjuster and applies the given font through it, while UpdateLanguage loads no text and
 * returns true.
 */
using System.Drawing;
using System.Windows.Forms;
using Nova.LCT.GigabitSystem.Common;
using Nova.Resource.Language;
using Nova.Drawing;

namespace Nova.GigabitController
{
    /// <summary>
    /// 自动升级提示窗体类
    /// </summary>
    public partial class Frm_UpdateInfo : Form, ILCTFunctionForm
    {
        #region 指定更新信息、指定固件升级、确定按钮点击后文本

        /// <summary>
        /// 提示更新信息
        /// </summary>
        public string Description
        {
            get
            {
                return txt_UpdateInfo.Text;
            }
            set
            {
                // Any text, including an empty string, replaces the box's whole content.
                txt_UpdateInfo.Text = value;
            }
        }

        /// <summary>
        /// 找到更新时对话框的Button_Ok的Text
        /// </summary>
        public string ButtonOKText
        {
            get
            {
                return okButton.Text;
            }
            set
            {
                // Lets callers give the OK button a caption other than the designer's "&OK".
                this.okButton.Text = value;
            }
        }


        #endregion

        /// <summary>
        /// 字体自适应对象
        /// </summary>
        public FontAdjuster AdjusterFontObj = new FontAdjuster();

        /// <summary>
        /// 构造函數
        /// </summary>
        public Frm_UpdateInfo()
        {
            // The window text stays the designer's "Frm_UpdateInfo" unless a caller changes it.
            InitializeComponent();          
        }

        /// <summary>
        /// 更新当前窗体控件语言
        /// </summary>
        /// <param name="langFileName">主语言文件名</param>
        /// <param name="proxyLangName">代理语言文件名</param>
        /// <returns>true成功，失败</returns>
        public bool UpdateLanguage(string langFileName, string proxyLangName)
        {
            // No language file is read, so all visible text comes from the designer or from the
            // two properties.
            return true;
        }

        #region 自适配支持

        /// <summary>
        /// 更新字体
        /// </summary>
        /// <param name="windowFont">指定字体</param>
        /// <returns>true表示更新成功</returns>
        public bool UpdateFont(System.Drawing.Font windowFont)
        {
            // The adjuster is attached to this form on every call, right before windowFont is
            // applied through it.
            AdjusterFontObj.Attach(this);
            AdjusterFontObj.UpdateFont(windowFont);
            return true;
        }

        #endregion

    }
}
