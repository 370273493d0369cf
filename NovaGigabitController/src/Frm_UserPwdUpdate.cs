/*
 * Dialog that checks the current password and stores a new one as the normal password in
 * PassWord.xml under the configuration folder. The constructor takes the current password and,
 * when it equals the literal "666", also keeps two further strings as accepted old passwords. The
 * OK handler applies its checks in a fixed order (old password accepted, both new fields filled,
 * both equal, new value not one of two barred literals, new differs from the typed old one), and
 * the first failing check shows a warning and stops. Messages are looked up by key in
 * _hsLangTable, which stays null until UpdateLanguage runs, falling back to built-in default text.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Nova.LCT.GigabitSystem.Common;
using Nova.LCT.GigabitSystem.Files;
using System.IO;
using Nova.Windows.Forms;
using Nova.Resource.Language;
using Nova.Drawing;

namespace Nova.GigabitController
{
    /// <summary>
    /// 描述：密码修改
    /// 
    /// 时间：2011-1-16
    /// </summary>
    public partial class Frm_UserPwdUpdate : Form, ILCTFunctionForm
    {
        #region 变量

        /// <summary>
        /// 语言文件不存项存储
        /// </summary>
        Hashtable _hsLangTable = null;
        
        /// <summary>
        /// 通讯协议
        /// </summary>
        Hashtable _hsProtocalTable = null;

        #endregion

        /// <summary>
        /// 用户密码
        /// </summary>
        public string Password { get; private set; }

        /// <summary>
        /// 原始密码
        /// </summary>
        string _OldPwd = string.Empty;

        /// <summary>
        /// Extra accepted old-password strings; they keep these defaults only when the constructor
        /// receives "666".
        /// </summary>
        string _passwordCmp1 = "admin";

        string _passwordCmp2 = "123456";

        /// <summary>
        /// 构造函數
        /// </summary>
        /// <param name="oldPwd">老密碼</param>
        public Frm_UserPwdUpdate(string oldPwd)
        {
            InitializeComponent();
            _OldPwd = oldPwd;
            // For any other value both fields take oldPwd, so only the passed password matches in
            // the OK check.
            if (oldPwd != "666")
            {
                _passwordCmp1 = oldPwd;
                _passwordCmp2 = oldPwd;
            }
        }

        /// <summary>
        /// 原密码输入文本框的值改变事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void textBox_OldPwd_TextChanged(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(textBox_OldPwd.Text))
            {
                // Runs on every edit, so deleting the last character raises this warning at once.
                ShowMessageBox("OldPwdEmapy", "请输入原始密码!");
            }
        }

        /// <summary>
        /// 确定按钮点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void crystalButton_ok_Click(object sender, EventArgs e)
        {
            // The file name is appended to ConstValue.CONFIG_FOLDER with no separator inserted.
            string filepath = string.Format(ConstValue.CONFIG_FOLDER + "{0}", "PassWord.xml");
            // The typed old password passes if it equals any of the three strings: for oldPwd
            // "666", "666", "admin" and "123456" all pass; for oldPwd "abc" only "abc" does.
            if ((!textBox_OldPwd.Text.Equals(_OldPwd)) && (!textBox_OldPwd.Text.Equals(_passwordCmp1)) && (!textBox_OldPwd.Text.Equals(_passwordCmp2)))
            {
                ShowMessageBox("OldPwdError", "原始密码输入错误!");
                textBox_OldPwd.Focus();
            }
            else if (string.IsNullOrEmpty(textBox_NewPwd.Text) || string.IsNullOrEmpty(textBox_NewPwdDouble.Text))
            {
                // Either empty field triggers this, and focus goes to the first new-password box.
                ShowMessageBox("NewPwdNoNull", "新密码不允许为空!");
                textBox_NewPwd.Focus();
            }
            else if (!textBox_NewPwd.Text.Equals(textBox_NewPwdDouble.Text))
            {
                // Focus is left where it is after a mismatch.
                ShowMessageBox("DoublePwdDiff", "两次输入的新密码不相等,请重新输入!");
            }
            else if (textBox_NewPwd.Text.Equals("666") || textBox_NewPwd.Text.Equals("123456"))
            {
                string strMsg = string.Empty;

                // The translated prefix is fetched here because the typed password is appended to
                // it rather than shown as a fixed message.
                if (!CustomTransform.GetLanguageString("NewPwdNotValue", _hsLangTable, out strMsg))
                {
                    strMsg = "新密码不允许为：";
                }

                // An empty key is passed with the composed text as default, so that text is shown
                // unless the empty key has a translation.
                ShowMessageBox("", strMsg + textBox_NewPwd.Text);
            }
            else if (textBox_NewPwd.Text.Equals(textBox_OldPwd.Text))
            {

                // This compares with the typed old password, not _OldPwd; with oldPwd "666",
                // typing "admin" as both old and new is rejected here.
                ShowMessageBox("NewOldPwdSame", "新密码不允许与原始密码相同，请重试!");

            }
            else
            {
                if (!File.Exists(filepath))
                {
                    // A missing file is first created with the new password, then the save below
                    // still runs on it.
                    PasswordLogFile.CreateDefaultPasswordFile(filepath, PasswordLogType.Normal.ToString(), textBox_NewPwd.Text);
                }
                // Only the Normal password entry is written, and the returned bool decides
                // success.
                if (PasswordLogFile.SavePasswordToXMLFile(filepath, PasswordLogType.Normal.ToString(), textBox_NewPwd.Text))  // 对于密码修改操作，只修改常规密码
                {
                    // Password is set only after a successful save; on failure it keeps its
                    // earlier value.
                    this.Password = textBox_NewPwd.Text;

                    // DialogResult is set before the message box, so the success message appears
                    // on top of this form, which closes once the handler returns.
                    DialogResult = DialogResult.OK;

                    ShowMessageBox("UpdatePwdSuccess", "修改密码成功!", MessageBoxIconType.OK);
                }
                else
                {
                    // On failure DialogResult is left unchanged and the user can retry.
                    ShowMessageBox("UpdatePwdFaild", "修改密码失败!");
                }
            }


        }

        /// <summary>
        /// 输入新密码
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void textBox_NewPwd_TextChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// 再次输入新密码
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void textBox_NewPwdDouble_TextChanged(object sender, EventArgs e)
        {
        }

        #region 功能函数

        /// <summary>
        /// 取消按钮点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void crystalButton_cancel_Click(object sender, EventArgs e)
        {
            // The designer also gives this button DialogResult.Cancel, so the result is Cancel
            // either way.
            DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// 系统提示
        /// </summary>
        /// <param name="id">多语言key</param>
        /// <param name="defaultmsg">默认的提示内容</param>
        void ShowMessageBox(string id, string defaultmsg)
        {
            // Plain validation messages use the warning icon.
            ShowMessageBox(id, defaultmsg, MessageBoxIconType.Warning);
        }

        /// <summary>
        /// 系统提示
        /// </summary>
        /// <param name="id">多语言key</param>
        /// <param name="defaultmsg">默认的提示内容</param>
        void ShowMessageBox(string id, string defaultmsg, MessageBoxIconType boxIconType)
        {
            string str = string.Empty;
            // When the key has no translation, the default Chinese text is shown instead.
            if (!CustomTransform.GetLanguageString(id, _hsLangTable, out str))
            {
                str = defaultmsg;
            }

            // The box has an empty caption and only an OK button, and is owned by this form.
            CustomMessageBox.ShowCustomMessageBox(this, str, "", MessageBoxButtons.OK, boxIconType);
        }

        #endregion

        #region 多语言 及 自适配

        /// <summary>
        /// 更新当前窗体控件语言
        /// </summary>
        /// <param name="langFileName">主语言文件名</param>
        /// <param name="proxyLangName">代理语言文件名</param>
        /// <returns>true成功，失败</returns>
        public bool UpdateLanguage(string langFileName, string proxyLangName)
        {
            //更新界面
            MultiLanguageUtils.UpdateLanguage(langFileName, this);

            //取出各项的翻译内容，用于后台相关参数辨别
            MultiLanguageUtils.ReadLanguageResource(langFileName, "Frm_UserPwdUpdate_string", out _hsLangTable);

            //通讯协议
            MultiLanguageUtils.ReadLanguageResource(proxyLangName, "ProtocolEnum_Interface", out _hsProtocalTable);

            // True is returned without checking either resource read.
            return true;
        }

        /// <summary>
        /// 更新字体
        /// </summary>
        /// <param name="font">指定字体</param>
        /// <returns>true表示更新成功</returns>
        public bool UpdateFont(System.Drawing.Font font)
        {
            // The given font is ignored; the designer font stays in use.
            return true;
        }

        #endregion
    }
}
