/*
 * Code-behind for a user control whose constructor only loads the XAML layout, nothing else.
 */
using System.Windows.Controls;

namespace Monitor.View.Configure.UC_Config.Strategy
{
    /// <summary>
    /// UC_CycleRefresh.xaml 的交互逻辑
    /// </summary>
    public partial class UC_CycleRefresh : UserControl
    {
        public UC_CycleRefresh()
        {
            InitializeComponent();
        }
    }
}
