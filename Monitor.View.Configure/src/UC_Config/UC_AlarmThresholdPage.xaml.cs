/*
 * Code-behind for the alarm threshold page; its constructor only loads the XAML layout through
 * InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;

namespace Monitor.View.Configure.UC_Config
{
    /// <summary>
    /// UC_AlarmThresholdPage.xaml 的交互逻辑
    /// </summary>
    public partial class UC_AlarmThresholdPage : UserControl
    {
        public UC_AlarmThresholdPage()
        {
            InitializeComponent();
        }
    }
}
