/*
 * Code-behind for the UC_ICareSetting control; its constructor only loads the XAML-defined layout.
 */
namespace Monitor.View.Configure.UC_Config
{
    /// <summary>
    /// UC_ICareSetting.xaml 的交互逻辑
    /// </summary>
    public partial class UC_ICareSetting
    {
        public UC_ICareSetting()
        {
            InitializeComponent();
        }
    }
}
