/*
 * Declares the period kinds, weekly as 1 and monthly as 2, and a user control whose constructor
 * only loads its XAML.
 */
using System.Windows.Controls;

namespace Monitor.View.TimeControl
{
    public enum PeriodEnum { 
        Weekly=1,
        Monthly=2,
    }

    /// <summary>
    /// TimeControl.xaml 的交互逻辑，DataContext 为 UC_TimeSetViewMode
    /// </summary>
    public partial class TimeControl : UserControl
    {
        public TimeControl()
        {
            InitializeComponent();
        }
    }
}
