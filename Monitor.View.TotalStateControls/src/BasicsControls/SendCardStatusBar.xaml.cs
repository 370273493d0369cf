/*
 * Hosts the send-card status view; its view model is SendCardStatusBarViewMode.
 */
using System.Windows.Controls;

namespace Monitor.View.TotalStateControls.BasicsControls
{
    /// <summary>
    /// 发送卡状态视图
    /// </summary>
    public partial class SendCardStatusBar : UserControl
    {
        public SendCardStatusBar()
        {
            InitializeComponent();
        }
    }
}
