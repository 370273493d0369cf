using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Nova.LCT.GigabitSystem.Common;
using Nova.LCT.Message.Client;
using Nova.Resource.Language;

namespace Nova.LCT.GigabitSystem.UI
{
    /// <summary>
    /// 硬件信息窗体: hosts the version page (UC_HWVersionInfo) of the selected port, which reads
    /// the program versions of its cards through the server proxy when its refresh button is
    /// clicked.
    /// </summary>
    public class Frm_HWInfo : Form
    {
        private UC_HWVersionInfo uC_HWVersionInfo;

        /// <summary>
        /// 版本信息页的语言文件
        /// </summary>
        public string HWInfoLangFile { get; set; }

        public Dictionary<string, List<SenderModulationInfo>> SenderModulationInfoDic { get; set; }

        /// <summary>
        /// 是否演示模式（演示模式下不回读）
        /// </summary>
        public bool IsDemoMode
        {
            get { return uC_HWVersionInfo.IsDemoMode; }
            set { uC_HWVersionInfo.IsDemoMode = value; }
        }

        /// <summary>
        /// 当前是否未找到硬件
        /// </summary>
        public bool IsNoHardware
        {
            get { return uC_HWVersionInfo.IsNoHardware; }
            set { uC_HWVersionInfo.IsNoHardware = value; }
        }

        public Frm_HWInfo(ILCTServerBaseProxy proxy, string portName, UserLoginInfo userLoginInfo)
        {
            uC_HWVersionInfo = new UC_HWVersionInfo(portName, new ReadVisionInfo(), proxy);
            uC_HWVersionInfo.HWVersionInfo = new HWVersionInfoRead(proxy);
            uC_HWVersionInfo.Dock = DockStyle.Fill;
            Name = "Frm_HWInfo";
            Text = "硬件信息";
            ClientSize = uC_HWVersionInfo.Size;
            Controls.Add(uC_HWVersionInfo);
        }

        /// <summary>
        /// 更新窗体语言，版本信息页使用 HWInfoLangFile
        /// </summary>
        public bool UpdateLanguage(string langFileName, string proxyLangName)
        {
            MultiLanguageUtils.UpdateLanguage(langFileName, this);
            return uC_HWVersionInfo.UpdateLanguage(HWInfoLangFile, proxyLangName);
        }

        public bool UpdateFont(Font font)
        {
            return uC_HWVersionInfo.UpdateFont(font);
        }

        protected override void OnLoad(System.EventArgs e)
        {
            // 按端口设备类型调整版本信息页
            uC_HWVersionInfo.UpdateVerAndRemarkDisplay();
            base.OnLoad(e);
        }
    }
}
