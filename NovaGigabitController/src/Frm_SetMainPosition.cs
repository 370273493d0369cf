/*
 * Dialog for entering an X and Y start coordinate in two numeric boxes whose upper limits come
 * from the screen's working area less 10 pixels. Callers assign StartX and StartY, which clamp the
 * value before it reaches the boxes, then show the form and read the same properties back after
 * the OK or Cancel button sets DialogResult and closes it. Language text is applied through
 * MultiLanguageUtils, while font updates are accepted without doing anything.
 */
namespace Nova.GigabitController
{
    using Nova.LCT.GigabitSystem.Common;
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using Nova.Resource.Language;

    /// <summary>
    /// 功能：起始坐标设置窗体
    /// 创建日期：2012-1-5
    /// </summary>
    public partial class Frm_SetMainPosition : Form, ILCTFunctionForm
    {
        /// <summary>
        /// 构造函數
        /// </summary>
        public Frm_SetMainPosition()
        {
            InitializeComponent();
            // The maxima can only be set after InitializeComponent has created the boxes, and they
            // must be in place before any StartX/StartY assignment; e.g. a working area 1920 by
            // 1040 gives maxima 1910 and 1030.
            this.textBox_StartX.Maximum = SystemInformation.WorkingArea.Width - 10;
            this.textBox_StartY.Maximum = SystemInformation.WorkingArea.Height - 10;
        }

        /// <summary>
        /// 起始坐标X
        /// </summary>
        public int StartX
        {
            set
            {
                if(value<0)
                {
                    // A negative value becomes 0, because assigning a value below the box's
                    // Minimum makes NumericUpDown throw.
                    this.textBox_StartX.Value = 0;
                }
                else if ((Decimal)value > this.textBox_StartX.Maximum)
                {
                    // A value above the maximum is not set to the maximum but 10 below it; with a
                    // maximum of 1910, an input of 5000 becomes 1900.
                    this.textBox_StartX.Value = this.textBox_StartX.Maximum - (Decimal)10;
                }
                else
                {
                    this.textBox_StartX.Value = value;
                }
            }
            get
            {
                // The box holds a decimal, which is cast back to int for callers.
                return (int)(this.textBox_StartX.Value);
            }
        }

        /// <summary>
        /// 起始坐标Y
        /// </summary>
        public int StartY
        {
            set
            {
                if (value < 0)
                {
                    this.textBox_StartY.Value = 0;
                }
                else if ((Decimal)value > this.textBox_StartY.Maximum)
                {
                    // Same rule as StartX, measured against the working-area height: maximum 1030
                    // turns 2000 into 1020.
                    this.textBox_StartY.Value = this.textBox_StartY.Maximum - (Decimal)10;
                }
                else
                {
                    this.textBox_StartY.Value = value;
                }
            }
            get
            {
                return (int)(this.textBox_StartY.Value);
            }
        }

        /// <summary>
        /// 確認按鈕Click事件
        /// </summary>
        /// <param name="sender">object類型對象</param>
        /// <param name="e">EventArgs型對象</param>
        private void crystalButton_ok_Click(object sender, EventArgs e)
        {
            // Setting DialogResult first lets a modal caller see OK, and Close also ends the form
            // when it was shown modeless.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// 取消按鈕Click事件
        /// </summary>
        /// <param name="sender">object型對象</param>
        /// <param name="e">EventArgs型對象</param>
        private void crystalButton_cancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        #region 多语言及自适配支持

        /// <summary>
        /// 更新字体
        /// </summary>
        /// <param name="windowFont">指定字体</param>
        /// <returns>true表示更新成功</returns>
        public bool UpdateFont(System.Drawing.Font windowFont)
        {
            // The font argument is ignored and success is reported.
            return true;
        }

        /// <summary>
        /// 更新当前窗体控件语言
        /// </summary>
        /// <param name="langFileName">主语言文件名</param>
        /// <param name="proxyLangName">代理语言文件名</param>
        /// <returns>true成功，false失败</returns>
        public bool UpdateLanguage(string langFileName, string proxyLangName)
        {
            // Only the main language file is applied; proxyLangName is not used.
            MultiLanguageUtils.UpdateLanguage(langFileName, this);
            return true;
        }

        #endregion
    }
}
