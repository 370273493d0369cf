/*
 * Code-behind for the receiving-card topology view. It only loads the XAML-defined layout through
 * InitializeComponent, leaving data and behaviour to bindings.
 */
using System.Windows;
using System.Windows.Controls;
using Monitor.View.Core;
using Monitor.View.Models;
using Monitor.View.RealtimeMonitor.NewTopology.Module;
using Monitor.BLL.Common;
using Monitor.BLL.Service;
using Monitor.BLL.Communicate;
using Monitor.View.Core.Modal;


namespace Monitor.View.RealtimeMonitor.NewTopology.ReceivingCard
{
    /// <summary>
    /// 接收卡拓补图
    /// </summary>
    public partial class UC_RcvCardTopology : UserControl
    {
        public UC_RcvCardTopology()
        {
            InitializeComponent();
        }
    }
}
