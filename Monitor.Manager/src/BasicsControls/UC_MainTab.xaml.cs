/*
 * Code-behind for a tab strip whose buttons sit in a horizontally scrolling viewer. When the
 * button row is wider than the middle grid column, both side columns widen to 20 pixels and show
 * arrow buttons that scroll by one fixed button width. Size changes drive this check, and the row
 * scrolls so its last button stays visible. Closing a tab removes the TabItem and its name from
 * the list of open keys.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;


namespace Monitor.Manager.BasicsControls
{
    /// <summary>
    /// UC_MainTab.xaml 的交互逻辑
    /// </summary>
    public partial class UC_MainTab : UserControl
    {
        /// <summary>
        /// Scroll step for the arrow buttons and the unit ScrollTo multiplies by.
        /// </summary>
        private readonly int ButtonWidth = 150;

        private List<Button> btnList = new List<Button>();

        /// <summary>
        /// Names of open tabs; the close handler removes an entry by the TabItem's Name.
        /// </summary>
        private List<string> keys = new List<string>();

        public UC_MainTab()
        {
            InitializeComponent();
        }

        public void OpenChildContent(string key, string title, UserControl uc)
        {
        }

        // 关闭TAB
        private void MouseEnter_Close(object sender, MouseButtonEventArgs e)
        {
            // The close TextBlock lives inside the TabItem's template, so TemplatedParent is the
            // TabItem that gets closed.
            System.Windows.Controls.TabItem item = ((TextBlock)sender).TemplatedParent as System.Windows.Controls.TabItem;
            ((TabControl)item.Parent).Items.Remove(item);
            string key = item.Name;
            keys.Remove(key);
            item = null;
        }

        /// <summary>
        /// 根据按钮控件的宽度以及总宽度，判断是否显示前进，后退按钮
        /// </summary>
        private void UpdateScrollButtonVisibility()
        {
            // MaxWidth is kept equal to the middle grid column by MenuGrid_SizeChanged, so this
            // compares the buttons with the space available to them.
            double scrollViewerWidth = ScrollView1.MaxWidth;
            double controlWidth = ButtonControl.ActualWidth;
            if (controlWidth > scrollViewerWidth)
            {

                MenuGrid.ColumnDefinitions[0].Width = new GridLength(20);
                MenuGrid.ColumnDefinitions[3].Width = new GridLength(20);
                ForeBtn.Visibility = Visibility.Visible;
                backBtn.Visibility = Visibility.Visible;
            }
            else
            {
                // One pixel instead of zero still leaves both side columns in the layout while the
                // arrows are hidden.
                MenuGrid.ColumnDefinitions[0].Width = new GridLength(1);
                MenuGrid.ColumnDefinitions[3].Width = new GridLength(1);
                ForeBtn.Visibility = Visibility.Hidden;
                backBtn.Visibility = Visibility.Hidden;
            }
        }

        private void Fore_Click(object sender, RoutedEventArgs e)
        {
            ScrollView1.ScrollToHorizontalOffset(ScrollView1.HorizontalOffset - ButtonWidth);
        }

        private void Back_Click(object sender, RoutedEventArgs e)
        {

            ScrollView1.ScrollToHorizontalOffset(ScrollView1.HorizontalOffset + ButtonWidth);
        }
        /// <summary>
        /// 根据按钮的个数，定位ScrollView的浏览区域（即：去哪里显示）
        /// </summary>
        private void ScrollTo(int index)
        {
            // For example, index 3 gives offset 450.
            ScrollView1.ScrollToHorizontalOffset(ButtonWidth * index);
        }



        private void MenuGrid_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Set before the visibility check, which reads MaxWidth.
            ScrollView1.MaxWidth = MenuGrid.ColumnDefinitions[1].ActualWidth;
            UpdateScrollButtonVisibility();
        }

        private void ButtonControl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            UpdateScrollButtonVisibility();
            // Passes Count - 1 so the newest button scrolls into view; an empty row gives -150,
            // which the ScrollViewer clamps to 0.
            ScrollTo(ButtonControl.Items.Count - 1);
        }

        private void TextBox_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            TextBox textBox = (TextBox)sender;
            // Reads the Visibility property, not IsVisible, so focus is taken only when this box
            // itself is set to Visible.
            if (textBox.Visibility == Visibility.Visible)
            {
                textBox.Focus();
            }
        }

        private void TextBox_KeyUp(object sender, KeyEventArgs e)
        {
            TextBox textBox = (TextBox)sender;
            if (e.Key == Key.Return)
            {
                // Enter moves keyboard focus to the next element in tab order.
                textBox.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
            }
        }
    }
}
