/*
 * Code-behind for a user control that only loads its XAML layout, without logic.
 */
using System.Windows.Controls;

namespace Monitor.View.ComponentAdd
{
    /// <summary>
    /// UC_ScreenList.xaml 的交互逻辑
    /// </summary>
    public partial class UC_ScreenList : UserControl
    {
        public UC_ScreenList()
        {
            InitializeComponent();
        }
    }
}
