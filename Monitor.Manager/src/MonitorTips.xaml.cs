/*
 * Defines a user control whose constructor only loads the content declared in its XAML.
 */
using Monitor.BLL.Common;
using Monitor.View.Core;
using System.Windows;
using System.Windows.Controls;

namespace Monitor.Manager
{
    /// <summary>
    /// MonitorTips.xaml 的交互逻辑
    /// </summary>
    public partial class MonitorTips : UserControl
    {
        public MonitorTips()
        {
            // Builds the XAML-declared elements; without this call the control renders empty.
            InitializeComponent();
        }
    }
}
