/*
 * Code-behind for the hardware configuration page; its constructor only loads the layout defined
 * in the XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace Monitor.View.Configure.UC_Config
{
    /// <summary>
    /// UC_HardwarePage.xaml 的交互逻辑
    /// </summary>
    public partial class UC_HardwarePage : UserControl
    {
        public UC_HardwarePage()
        {
            InitializeComponent();
        }
    }
}
