/*
 * Code-behind only loads the XAML through InitializeComponent and adds no logic of its own.
 */
using System.Windows.Controls;

namespace Monitor.Manager.BasicsControls
{
    /// <summary>
    /// UC_AlarmToolBar.xaml 的交互逻辑，DataContext 为 UC_AlarmToolBarViewModel
    /// </summary>
    public partial class UC_AlarmToolBar : UserControl
    {
        public UC_AlarmToolBar()
        {
            InitializeComponent();
        }
    }
}
