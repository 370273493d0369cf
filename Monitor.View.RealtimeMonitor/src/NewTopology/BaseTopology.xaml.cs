/*
 * Forwards clicks on module rectangles inside this control to its view model. The constructor
 * registers a routed-event handler, which passes the clicked rectangle's info to
 * BaseTopologyViewModel.RectengClick. Dispose removes that handler and disposes the view model.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Monitor.View.RealtimeMonitor.NewTopology.Module;

namespace Monitor.View.RealtimeMonitor.NewTopology
{
    public partial class BaseTopology : UserControl, IDisposable
    {
        private RoutedEventHandler handler;

        public BaseTopology()
        {
            // The delegate is kept in a field so Dispose can remove the exact instance that was
            // added.
            handler = new RoutedEventHandler(RectengClickRouted);

            InitializeComponent();

            this.AddHandler(UC_ModuleRetangle.RectengClickRoutedEvent, handler);
        }

        public void Dispose()
        {
            this.RemoveHandler(UC_ModuleRetangle.RectengClickRoutedEvent,handler);
            (this.DataContext as BaseTopologyViewModel)?.Dispose();
        }

        /// <summary>
        /// 物理矩形框点击
        /// </summary>
        private void RectengClickRouted(object sender, RoutedEventArgs e)
        {
            if (sender==null)
            {
                return;
            }

            // Other event-args types, or a DataContext that is not a BaseTopologyViewModel, are
            // ignored without effect.
            if (e is RectengClickRoutedEventArgs)
            {
                RectengClickRoutedEventArgs routedEventArgs = e as RectengClickRoutedEventArgs;

                if (this.DataContext is BaseTopologyViewModel)
                {
                    (this.DataContext as BaseTopologyViewModel).RectengClick(routedEventArgs.RectengInfo);
                    return;
                }
            }
        }
    }
}
