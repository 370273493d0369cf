/*
 * After a day checkbox is clicked, this code-behind compares the number of checked items with the
 * view model's MaxCount. If the limit is exceeded, it unchecks the clicked item and shows a
 * localized message that includes the limit.
 */
using Monitor.View.Dialog;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Monitor.View.TimeControl.Item
{
    /// <summary>
    /// UC_Month.xaml 的交互逻辑
    /// </summary>
    public partial class UC_Month : UserControl
    {
        public UC_Month()
        {
            InitializeComponent();
        }

        private void Checkbox_Click(object sender, RoutedEventArgs e)
        {
            var item = (CheckBox)sender;
           
            var viewModel = (UC_MonthViewModel)this.DataContext;
            // With the default MaxCount of 10, the check that would make eleven is undone.
            if (viewModel.Items.Where(i => i.IsChecked).Count() > viewModel.MaxCount)
            {
                // DataContext is typed object, so == compares references and finds the exact
                // ListItem behind the clicked box. First() throws if none matches.
                viewModel.Items.Where(i => i == item.DataContext).First().IsChecked = false;
                NovaMessageBox.Show(string.Format(Application.Current.Resources["ChooseUpTo"].ToString(), viewModel.MaxCount), DialogTypeEnum.OK);
            }
            
            
        }
    }
}
