/*
 * Opens a modal add dialog owned by the main window, then turns the screen address chosen there
 * into a monitor-type card for AddCardEvent subscribers; nothing is raised if no address was set
 * or nobody subscribes.
 */
using Monitor.View.ComponentAdd;
using Monitor.View.Models;
using System.Windows;
using System.Windows.Controls;

namespace Monitor.View.TotalStateControls
{
    /// <summary>
    /// UC_CardAdd.xaml 的交互逻辑
    /// </summary>
    public partial class UC_CardAdd : UserControl
    {
        public event AddCardHandle AddCardEvent;
        public delegate void AddCardHandle(ScreenCardInfo monitorInfo);

        public UC_CardAdd()
        {
            InitializeComponent();
        }
        private void Button_AddClick(object sender, RoutedEventArgs e)
        {
            AddWindow addWindow = new AddWindow
            {
                Owner = Application.Current.MainWindow
            };
            addWindow.ShowDialog();
            // ShowDialog blocks, so the address is read only after the dialog closes; a
            // DataContext that is not an AddWindowViewMode would throw here.
            var screenAddress = (addWindow.DataContext as AddWindowViewMode).ScreenAddr;
            if (screenAddress != null)
            {
                if (AddCardEvent != null)
                {
                    ScreenCardInfo monitor = new ScreenCardInfo();
                    monitor.Screen = screenAddress;
                    monitor.CardType = MainCardType.Monitor;
                    AddCardEvent(monitor);
                }
            }
        }
    }
}
