/*
 * Shows a modal waiting window over an owner element while a callback runs on a background thread.
 * Show centers the box and blocks in ShowDialog; Loaded starts the callback, and its completion
 * closes the window, after which Show rethrows any error the callback raised.
 */
using System;
using System.Windows;

namespace Monitor.View.RealtimeMonitor.Control
{
    /// <summary>
    /// Interaction logic for WaitingBox.xaml
    /// </summary>
    public partial class WaitingBox : Window
    {
        private Action _Callback;
        private Exception _Error;
        public WaitingBox(Action callback)
        {
            InitializeComponent();
            _Callback = callback;
            this.Loaded += WaitingBox_Loaded;
        }
        void WaitingBox_Loaded(object sender, RoutedEventArgs e)
        {
            // The delegate runs asynchronously once the window is loaded, and OnComplate is called
            // when it finishes.
            _Callback.BeginInvoke(OnComplate, null);
        }

        void OnComplate(IAsyncResult ar)
        {
            try
            {
                // EndInvoke rethrows the callback's exception, which is kept so Show can raise it
                // after the dialog closes.
                _Callback.EndInvoke(ar);
            }
            catch (Exception ex)
            {
                _Error = ex;
            }
            // The completion runs off the UI thread, so Close is marshaled through the Dispatcher.
            this.Dispatcher.Invoke(() =>
            {
                this.Close();
            });
        }

        public string Text
        {
            get { return txtMessage.Text; }
            set { txtMessage.Text = value; }
        }

        public static void Show(FrameworkElement owner, Action callback, String mes = "拓扑内容正在加载...")
        {
            WaitingBox box = new WaitingBox(callback);
            var win = Window.GetWindow(owner);
            box.Owner = win;
            box.Text = mes;
            var p = owner.PointToScreen(new Point());
            // Centers over the owner, e.g. p.X 100, owner width 800, box width 300 gives Left 350.
            box.Left = p.X + (owner.ActualWidth - box.Width) / 2;
            box.Top = p.Y + (owner.ActualHeight - box.Height) / 2;
            box.ShowDialog();
            // Capture and Throw keep the callback's original stack trace.
            if (box._Error != null)
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(box._Error).Throw();
        }

    }
}
