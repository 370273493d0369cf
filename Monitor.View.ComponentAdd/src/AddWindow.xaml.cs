/*
 * Code-behind for a draggable dialog window. After InitializeComponent builds the XAML, the
 * constructor gives the view model already set as DataContext an action that closes this window,
 * so the view model can close it without a reference to the view. Clicking one of four tab buttons
 * gives it the selected style and resets the others. The close and cancel buttons close the window
 * directly.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Monitor.View.ComponentAdd
{
    /// <summary>
    /// AddWindow.xaml 的交互逻辑
    /// </summary>
    public partial class AddWindow : Window
    {
        public AddWindow()
        {
            InitializeComponent();
            (this.DataContext as AddWindowViewMode).CloseAction = new Action(()=> {this.Close(); });
        }

        private void Btn_Click(object sender, RoutedEventArgs e)
        {
            Button btn = (Button)sender;
            List<Button> btns = new List<Button>()
            {
                _RealMonitor,
                _HistoricalTrendAnalysis,
                _MonitorLog,
                _BrightnessHistory
            };

            // Buttons are matched by Name. A sender that is not one of the four buttons leaves all
            // four in the unselected style.
            btns.ForEach(bt =>
            {
                if (bt.Name == btn.Name)
                {
                    bt.SetResourceReference(StyleProperty, "ContextButton_Selected");
                }
                else
                {
                    bt.SetResourceReference(StyleProperty, "ContextButton");
                }
            });
        }

        private void Close_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void Border_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove only works while the left button is down, so other buttons are ignored
            // here.
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                this.DragMove();
            }
        }

        private void ButtonCancle_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
