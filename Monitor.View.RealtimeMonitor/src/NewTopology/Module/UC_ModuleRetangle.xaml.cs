/*
 * Code-behind for a card rectangle control. On a left click whose DataContext is a
 * UC_ModuleRetangleViewModel, it builds a RectengInfo from that card's indices and size and raises
 * the bubbling RectengClick routed event. If the element under the mouse carries a
 * UC_ModuleRectViewModel, the click is reported as a module click with that module's numbers;
 * otherwise it is reported as a card click.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Monitor.View.RealtimeMonitor.NewTopology.Module
{
    /// <summary>
    /// UC_ModuleRetangle.xaml 的交互逻辑
    /// </summary>
    public partial class UC_ModuleRetangle : UserControl
    {

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            // The base handler runs first, before the routed event is raised.
            base.OnMouseLeftButtonDown(e);
            // With any other DataContext, including null, the click raises nothing.
            if (this.DataContext is UC_ModuleRetangleViewModel)
            {
                var senderModel = this.DataContext as UC_ModuleRetangleViewModel;
                RectengClickRoutedEventArgs clickArg = new RectengClickRoutedEventArgs(UC_ModuleRetangle.RectengClickRoutedEvent, this);
                // Looks at the innermost element hit rather than this control, because a module
                // item's inherited DataContext is what tells a module click from a card click.
                var moduleRect = GetModuleRect(e);
                RectengInfo info = new RectengInfo()
                {
                    SenderIndex = senderModel.SenderIndex,
                    PortIndex = senderModel.PortIndex,
                    ConnectIndex = senderModel.ConnectIndex,
                    ScanBDInfo = new ScanBDClickInfo()
                    {
                        ScanBDHeight = senderModel.Height,
                        ScanBDWidth = senderModel.Width,
                    }
                };

                if (moduleRect != null)
                {
                    ModelRectengInfo modelArg = new ModelRectengInfo()
                    {
                        FlashSerialNumOnThisBus = moduleRect.FlashSerialNumOnThisBus,
                        SerialNumOfThisBus = moduleRect.SerialNumOfThisBus,
                        ModelHeight = (int)moduleRect.InitHeight,
                        ModelWidth = (int)moduleRect.InitWidth,
                    };
                    info.ClickType = RectengClickType.SmartModelClick;
                    info.ModelRectengInfo = modelArg;
                }
                else
                {
                    info.ClickType = RectengClickType.ScanBDClick;
                }

               
                clickArg.RectengInfo = info;
                this.RaiseEvent(clickArg);
            }

        }

        private UC_ModuleRectViewModel GetModuleRect(MouseButtonEventArgs e)
        {
            var clickSource = e.OriginalSource as FrameworkElement;
            // Returns null when OriginalSource is not a FrameworkElement or its DataContext is
            // another type. The caller then reports the click as a card click.
            return clickSource?.DataContext as UC_ModuleRectViewModel;
        }

        public UC_ModuleRetangle()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Registered once for the type with Bubble routing, so ancestors of the control can handle
        /// the click. Handlers must match EventHandler&lt;RectengClickRoutedEventArgs&gt;.
        /// </summary>
        public static readonly RoutedEvent RectengClickRoutedEvent = EventManager.RegisterRoutedEvent(
       "RectengClick", RoutingStrategy.Bubble, typeof(EventHandler<RectengClickRoutedEventArgs>), typeof(UC_ModuleRetangle));
    }
}
