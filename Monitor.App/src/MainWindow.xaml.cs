/*
 * Links the two tab views of the main window. A jump from the overview loads the chosen screen's
 * detail view and swaps visibility, the back event swaps it again, and saving settings from the
 * window menu refreshes the overview.
 */
using Monitor.Manager;
using Monitor.Manager.BasicsControls;
using System.Windows;

namespace Monitor.App
{
    /// <summary>
    /// MainWindow.xaml 的交互逻辑：在屏状态卡与单屏实时拓扑之间切换，设置窗口关闭后刷新状态卡
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
            // These casts expect the XAML to set exactly these view-model types as DataContext;
            // any other type throws here.
            var mainTabViewModel = (UC_MainTabViewMode)mainTab.DataContext;
            var screenTabViewModel = (UC_ScreenTabViewMode)screenTab.DataContext;

            mainTabViewModel.JumpScreenDetailEvent += screenAddr =>
            {
                screenTabViewModel.InitilizeControl(screenAddr);
                mainTab.Visibility = Visibility.Collapsed;
                screenTab.Visibility = Visibility.Visible;
            };
            screenTabViewModel.JumpBackEvent += () =>
            {
                screenTab.Visibility = Visibility.Collapsed;
                mainTab.Visibility = Visibility.Visible;
            };
            ((UC_WindowStyleMenuViewModel)windowMenu.DataContext).SetCofigEvent += () => mainTabViewModel.RefreshData();
        }
    }
}
