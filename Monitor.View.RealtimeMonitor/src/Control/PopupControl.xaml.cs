/*
 * Code-behind for a user control that only builds its XAML-defined content at construction and
 * adds no logic of its own.
 */
using System.Windows;
using System.Windows.Controls;
using Monitor.View.Core;

namespace Monitor.View.RealtimeMonitor.Control
{
    /// <summary>
    /// PopupControl.xaml 的交互逻辑
    /// </summary>
    public partial class PopupControl : UserControl
    {
        public PopupControl()
        {
            InitializeComponent();
        }
    }
}
