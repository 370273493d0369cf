/*
 * Code-behind for the UC_ScreenSummary control; its constructor only loads the XAML-defined
 * layout.
 */
namespace Monitor.View.Configure.UC_Config
{
    /// <summary>
    /// UC_ScreenSummary.xaml 的交互逻辑
    /// </summary>
    public partial class UC_ScreenSummary
    {
        public UC_ScreenSummary()
        {
            InitializeComponent();
        }
    }
}
