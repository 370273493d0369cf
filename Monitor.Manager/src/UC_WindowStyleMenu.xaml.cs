/*
 * Code-behind for a window menu control that moves and resizes its host window with the mouse. A
 * left-button press drags the window, while a separate left-button handler tells single clicks
 * from double clicks: the first click parks a one-shot 500 ms timer in the clicked element's Tag,
 * and a later click that finds it there cancels it and toggles the window between maximized and
 * normal. Buttons get their tooltip from a dynamic resource named by their ButtonOption.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Monitor.Manager
{
    /// <summary>
    /// UC_WindowStyleMenu.xaml 的交互逻辑
    /// </summary>
    public partial class UC_WindowStyleMenu : UserControl
    {
        public UC_WindowStyleMenu()
        {
            InitializeComponent();
        }

        private void Border_MouseDown(object sender, MouseButtonEventArgs e)
        {
            
            // DragMove throws unless the left button is down, so presses with other buttons are
            // ignored here.
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                Window.GetWindow(this).DragMove();
            }
        }

        private void Border_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            var element = (FrameworkElement)sender;
            if (e.ClickCount == 1)
            {
                // AutoReset false makes the timer fire once; if no second click cancels it within
                // 500 ms, it fires and the single-click handler runs.
                var timer = new System.Timers.Timer(500) { AutoReset = false };
                timer.Elapsed += (o, ex) =>
                {
                    // Elapsed runs on a thread-pool thread, so the work is marshalled to the
                    // element's UI thread before Tag is read or the click handler runs.
                    element.Dispatcher.Invoke(() =>
                    {
                        // The timer is read back from Tag, which holds the latest one stored on
                        // this element.
                        var t = (System.Timers.Timer)element.Tag;
                        t.Stop();
                        t.Dispose();
                        UIElement_Click(element, e);
                    });
                };
                timer.Start();
                // Stored so that the second click of a double click can find and cancel it.
                element.Tag = timer;
            }
            if (e.ClickCount > 1)
            {
                var timer = element.Tag as System.Timers.Timer;
                // If Tag holds no timer (nothing, or another type, which the as-cast turns into
                // null), a multi-click does nothing.
                if (timer != null)
                {
                    // Stopping first keeps the pending single-click handler from running after the
                    // toggle.
                    timer.Stop();
                    timer.Dispose();
                    UIElement_DoubleClick(sender, e);
                }
            }
        }

        /// <summary>
        /// The tooltip is the language text of the button's resource key, and follows a language switch.
        /// </summary>
        private void Button_Loaded(object sender, RoutedEventArgs e)
        {
            var button = (Button)sender;
            // The DataContext must be a ButtonOption, otherwise the cast throws.
            button.SetResourceReference(ToolTipProperty, ((ButtonOption)button.DataContext).ResourceKey);
        }

        private void UIElement_Click(object sender, MouseButtonEventArgs e)
        {
        }

        private void UIElement_DoubleClick(object sender, MouseButtonEventArgs e)
        {
            //这儿写了双击事件
            var window = Window.GetWindow(this);

            // Minimized and Normal both lead to Maximized; only Maximized goes back to Normal.
            if (window.WindowState == WindowState.Maximized)
            {
                window.WindowState = WindowState.Normal;
            }
            else
            {
                window.WindowState = WindowState.Maximized;
            }
        }
    }
}
