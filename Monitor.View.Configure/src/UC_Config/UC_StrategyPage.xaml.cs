using Monitor.View.Core;
using Monitor.View.Dialog;
using Monitor.View.Models.Configure;
using System.Windows;
using System.Windows.Controls;

namespace Monitor.View.Configure.UC_Config
{
    /// <summary>
    /// UC_StrategyPage.xaml 的交互逻辑
    /// </summary>
    public partial class UC_StrategyPage : UserControl
    {
        /// <summary>
        /// The strategy list and its edit rows are laid out in the XAML.
        /// </summary>
        public UC_StrategyPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 用户改选条件种类时按新种类重置条件值；绑定初次选中（没有原来的项）时不重置
        /// </summary>
        private void StrategyType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.RemovedItems.Count > 0)
            {
                ((UC_Config.Models.StrategyViewModel)((ComboBox)sender).DataContext).SelectedChangedCommand.Execute(null);
            }
        }
    }
}
