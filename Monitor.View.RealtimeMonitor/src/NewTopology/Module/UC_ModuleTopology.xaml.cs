/*
 * Code-behind for the module topology user control; its constructor only loads the XAML-defined
 * layout through InitializeComponent.
 */
using Monitor.BLL.Common;
using Monitor.View.Core;
using Monitor.View.Models;
using System.Windows;
using System.Windows.Controls;
namespace Monitor.View.RealtimeMonitor.NewTopology.Module
{
    /// <summary>
    /// UC_ModuleTopology.xaml 的交互逻辑
    /// </summary>
    public partial class UC_ModuleTopology : UserControl
    {
        public UC_ModuleTopology()
        {
            InitializeComponent();
        }
    }
}
