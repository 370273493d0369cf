/*
 * Window whose code-behind only loads its XAML content.
 */
using MonitorICare;
using System.Windows;
using System.Windows.Controls;

namespace Monitor.Manager
{
    /// <summary>
    /// novacare.xaml 的交互逻辑
    /// </summary>
    public partial class NovaCare : Window
    {
        public NovaCare()
        {
            InitializeComponent();
        }
    }
}
