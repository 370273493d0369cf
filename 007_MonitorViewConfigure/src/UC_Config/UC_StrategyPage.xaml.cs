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
        /// Empty page; any strategy UI is built elsewhere.
        /// </summary>
        public UC_StrategyPage()
        {
            InitializeComponent();
        }

    }
}
