/*
 * Shows a topmost window whose message text is set to a fixed loading notice once its XAML
 * components are built.
 */
using System.Windows;
using System.Windows.Controls;

namespace Monitor.View.RealtimeMonitor.Control
{
    public partial class LoadingDialog : Window
    {
        public LoadingDialog()
        {
            this.InitializeComponent();
            this.message.Text = "Loading...";
            this.Topmost = true;
        }
    }
}
