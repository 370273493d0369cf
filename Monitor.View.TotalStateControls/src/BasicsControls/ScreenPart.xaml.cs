/*
 * Displays one screen tile and raises two events for its owner: OnRemoved when the close button is
 * clicked, and ScreenDetailEvent with the screen's address when the tile is clicked. The detail
 * event fires only while the bound ScreenPartViewMode reports a screen present.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Monitor.BLL.Common;
using Monitor.BLL.Service.MonitorDB;
using Monitor.View.Converter;
using Monitor.View.Models;
using Monitor.View.Core;

namespace Monitor.View.TotalStateControls.BasicsControls
{
    /// <summary>
    /// ScreenPart.xaml 的交互逻辑
    /// </summary>
    public partial class ScreenPart : UserControl
    {
        public ScreenPart()
        {
            InitializeComponent();
        }

        public event EventHandler OnRemoved;
        public event ScreenDetailHandle ScreenDetailEvent;
        public delegate void ScreenDetailHandle(ScreenAddress screenAddr);

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The tile passes itself as sender. Any exception thrown by a handler is caught
                // here and discarded.
                OnRemoved?.Invoke(this, e);
            }
            catch (Exception)
            {
            }
        }

        private void UserControl_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // The DataContext must be a ScreenPartViewMode; any other type makes this cast throw.
            ScreenPartViewMode viewMode = (ScreenPartViewMode)this.DataContext;
            // A tile with no screen (HaveScreen Hidden or Collapsed) ignores clicks.
            if (viewMode.HaveScreen != Visibility.Visible)
                return;
            ScreenDetailEvent?.Invoke(viewMode.ScreenAddress);
        }
    }
}
