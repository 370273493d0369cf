/*
 * Dialog window for power operations. Its confirm button sets DialogResult to true, which closes a
 * window opened with ShowDialog and returns true to the caller.
 */
using System.Windows;

namespace Monitor.View.Configure.UC_Config.Power
{
    /// <summary>
    /// PowerManage.xaml 的交互逻辑
    /// </summary>
    public partial class PowerManage : Window
    {
        public PowerManage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 确定：策略页面按对话框结果取回各路电源的操作
        /// </summary>
        private void Confirm_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }
    }
}
