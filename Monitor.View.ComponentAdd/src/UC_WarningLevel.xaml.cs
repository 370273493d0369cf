/*
 * Code-behind for a user control whose constructor only loads the XAML layout, nothing else.
 */
using System.Windows.Controls;

namespace Monitor.View.ComponentAdd
{
    /// <summary>
    /// UC_WarningLevel.xaml 的交互逻辑
    /// </summary>
    public partial class UC_WarningLevel : UserControl
    {
        public UC_WarningLevel()
        {
            InitializeComponent();
        }
    }
}
