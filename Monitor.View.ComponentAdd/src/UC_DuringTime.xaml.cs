/*
 * Code-behind for a user control that only loads its XAML layout, without logic.
 */
using System.Windows.Controls;

namespace Monitor.View.ComponentAdd
{
    /// <summary>
    /// UC_DuringTime.xaml 的交互逻辑
    /// </summary>
    public partial class UC_DuringTime : UserControl
    {
        public UC_DuringTime()
        {
            InitializeComponent();
        }
    }
}
