/*
 * Code-behind for a WPF user control whose constructor only builds the XAML-defined tree through
 * InitializeComponent; it holds no logic of its own.
 */
using System.Windows.Controls;

namespace Monitor.View.RealtimeMonitor.NewTopology.Transfer
{
    /// <summary>
    /// UC_TransferTopology.xaml 的交互逻辑，DataContext 为 UC_TransferTopologyViewModel
    /// </summary>
    public partial class UC_TransferTopology : UserControl
    {
        public UC_TransferTopology()
        {
            InitializeComponent();
        }
    }
}
