/*
 * Builds one checkable item for each day of the month, 1 to 31. Days found in an optional
 * previously selected collection start out checked, and MaxCount sets the cap that the UC_Month
 * control enforces on clicks.
 */
using Monitor.View.Core;
using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace Monitor.View.TimeControl.Item
{
    public class UC_MonthViewModel : ViewModelBase
    {
        public UC_MonthViewModel() : this(null)
        {
        }
        public int MaxCount { get; set; } = 10;

        public UC_MonthViewModel(ObservableCollection<ListItem> selected)
        {
            items = new ObservableCollection<ListItem>();
            for (var i = 1; i <= 31; i++)
            {
                // A day is pre-checked only when exactly one entry in selected has its Value. If
                // selected holds day 5 twice, day 5 stays unchecked.
                items.Add(new ListItem { Title = i.ToString(), Value = i, IsChecked = selected != null && selected.Where(s => s.Value == i).Count() == 1 ? true : false });
            }
        }

        private ObservableCollection<ListItem> items;
        public ObservableCollection<ListItem> Items
        {
            get
            {
                return items;
            }
            set
            {
                SetProperty(ref items, value);
            }
        }
    }
}
