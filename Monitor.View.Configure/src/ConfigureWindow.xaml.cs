/*
 * The configuration window's code-behind manages its chrome. Clicking any of the six navigation
 * buttons restyles all of them so that only the clicked one looks selected. The close button
 * closes the window, and a left-button press on the border drags it. A test button opens a
 * separate NovaCare window. Two extension classes build RectangleItemViewModel objects: one from a
 * SystemScreenTopology record, taking a monitor count from a matching existing item, and one that
 * copies a RectangleItemModel field by field.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Monitor.View.Configure.UC_Config;
using Monitor.View.Configure.UC_Config.Models;
using Monitor.View.Converter;
using Monitor.View.Core;
using Monitor.View.Dialog;
using Monitor.BLL.Common;
using Monitor.View.Configure.UC_Config;
using Monitor.View.Models.Configure;
using Monitor.BLL.Service.MonitorDB;
using Monitor.View.Configure.UC_Config.Models;
using MonitorICare;
using Monitor.Manager;

namespace Monitor.View.Configure
{
    /// <summary>
    /// ConfigureWindow.xaml 的交互逻辑
    /// </summary>
    public partial class ConfigureWindow : Window
    {
        public ConfigureWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Buttons are matched by Name rather than by reference. SetResourceReference looks the
        /// style up dynamically, so if the resource dictionary changes later, the buttons pick up
        /// the new style.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            var current = (Button)sender;
            new List<Button> { Refresh, hardwareConfig, alarmThreshold, Strategy, pointDetect, ICareSetting }.ForEach(bt =>
            {
            if (bt.Name == current.Name)
                bt.SetResourceReference(Control.StyleProperty, "ContextButton_Selected");
            else
                bt.SetResourceReference(Control.StyleProperty, "ContextButton");
            });
        }

        private void Close_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void Border_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove throws InvalidOperationException unless the left mouse button is down, so
            // it is only called for a left press.
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                this.DragMove();
            }
        }

        private void icareSettingTest_Click(object sender, RoutedEventArgs e)
        {
            // Each click creates and shows a new modeless NovaCare window. Show returns at once,
            // so several can be open together.
            NovaCare novaofficeCare = new NovaCare();
            novaofficeCare.Show();
        }
    }

    public static class SystemScreenTopologyExtensions
    {
        public static RectangleItemViewModel ToRectangleItem(this SystemScreenTopology topology, ICommand SelectAllCommand, List<RectangleItemViewModel> items)
        {
            var item = new RectangleItemViewModel();
            // Size and position are copied twice. The raw values go to Height/Width/X/Y. The drawn
            // rectangle uses RecHeight/RecWidth and a top-left margin; for example X=100 and Y=50
            // give Thickness(100, 50, 0, 0).
            item.Height = topology.Height;
            item.Width = topology.Width;
            item.X = topology.X;
            item.Y = topology.Y;

            item.RecHeight = topology.Height;
            item.RecWidth = topology.Width;
            item.GridThickness = new Thickness(topology.X, topology.Y, 0, 0);
            item.RectangleColor = Brushes.AliceBlue;
            item.SelectAllCommand = SelectAllCommand;
            item.SenderIndex = topology.SenderIndex;
            item.PortIndex = topology.PortIndex;
            item.ConnectIndex = topology.ConnectIndex;

            // The key is the triple of sender, port and connect index. Only the first match
            // supplies MointorCount; with no match the count keeps its default. items must not be
            // null, or Find throws.
            var t = items.Find(c => c.SenderIndex == item.SenderIndex && c.PortIndex == item.PortIndex && c.ConnectIndex == item.ConnectIndex);
            if (t != null)
                item.MointorCount = t.MointorCount;
            return item;
        }
    }

    public static class RectangleItemModelExtensions
    {
        public static RectangleItemViewModel ToViewModel(this RectangleItemModel model)
        {
            // MointorCount is stored as a string in the view model, so the model's value is
            // converted with ToString.
            return new RectangleItemViewModel
            {
                RecHeight = model.RecHeight,
                RecWidth = model.RecWidth,
                ComName = model.ComName,
                SenderIndex = model.SenderIndex,
                PortIndex = model.PortIndex,
                ConnectIndex = model.ConnectIndex,
                Height = model.Height,
                Width = model.Width,
                X = model.X,
                Y = model.Y,
                MointorCount = model.MointorCount.ToString(),
                RectangleColor = model.RectangleColor,
                GridThickness = model.GridThickness
            };
        }
    }
}
