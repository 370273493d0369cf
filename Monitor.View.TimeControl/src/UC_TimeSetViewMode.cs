/*
 * Manages a list of scheduled refresh times, each a weekly or monthly period with an hour, a
 * minute and chosen weekdays or month days. Add and edit share one rule: they refuse while any
 * entry is being edited, so at most one entry is open at a time. Save validates the open entry,
 * closes it, recomputes its summary text and remembers its period as the default for the next add.
 * Two static helpers map the period enum to localized titles and option lists, and convert entries
 * to and from the business-layer CycleConfig.
 */
using Monitor.View.Core;
using Monitor.View.Dialog;
using Monitor.View.TimeControl.Item;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace Monitor.View.TimeControl
{
    public class UC_TimeSetViewMode : ViewModelBase
    {
        /// <summary>
        /// Built on first read and then cached, so bindings keep seeing the same instances. The
        /// first read also seeds defaultPeriodOption with the first option.
        /// </summary>
        public List<ListItem> PeriodOptions
        {
            get
            {
                if (periodOptions == null)
                {
                    periodOptions = PeriodEnumExtensions.PeriodOptions;
                    defaultPeriodOption = periodOptions.First();
                }
                return periodOptions;
            }
        }

        public List<ListItem> HourOptions
        {
            get
            {
                if (hourOptions == null)
                {
                    hourOptions = new List<ListItem>();
                    // 24 items for 0 to 23, titled with two digits, so 7 shows as "07".
                    for (int i = 0; i < 24; i++)
                    {
                        hourOptions.Add(new ListItem { Title = i.ToString("D2"), Value = i });
                    }
                }

                return hourOptions;
            }
        }

        public List<ListItem> MinuteOptions
        {
            get
            {
                if (minuteOptions == null)
                {
                    minuteOptions = new List<ListItem>();
                    // 60 items for 0 to 59, titled the same way as the hours.
                    for (int i = 0; i < 60; i++)
                    {
                        minuteOptions.Add(new ListItem { Title = i.ToString("D2"), Value = i });
                    }
                }

                return minuteOptions;
            }
        }

        private ObservableCollection<RefreshOnDemandItem> refreshOnDemandItems = new ObservableCollection<RefreshOnDemandItem>();
        public ObservableCollection<RefreshOnDemandItem> RefreshOnDemandItems
        {
            get
            {
                return refreshOnDemandItems;
            }
            set
            {
                SetProperty(ref refreshOnDemandItems, value);
            }
        }

        private ListItem defaultPeriodOption;
        private List<ListItem> periodOptions;
        private List<ListItem> hourOptions;
        private List<ListItem> minuteOptions;

        public UC_TimeSetViewMode()
        {
        }

        /// <summary>
        /// Each read builds a new command that can always execute. The same holds for the other
        /// four commands.
        /// </summary>
        public ICommand AddClick
        {
            get
            {
                return new RelayCommand<object>(OnAddClick, arg => { return true; });
            }
        }

        public ICommand DelClick
        {
            get
            {
                return new RelayCommand<object>(OnDelClick, arg => { return true; });
            }
        }

        public ICommand EditClick
        {
            get
            {
                return new RelayCommand<object>(OnEditlick, arg => { return true; });
            }
        }

        public ICommand SaveClick
        {
            get
            {
                return new RelayCommand<object>(OnSaveClick, arg => { return true; });
            }
        }

        public ICommand ClearClick
        {
            get
            {
                return new RelayCommand<object>(OnClearClick, arg => { return true; });
            }
        }

        /// <summary>
        /// A new entry opens in edit mode at 00:00. Its period is the last saved period, or the
        /// first option if nothing has been saved yet. Reading PeriodOptions in that fallback also
        /// sets defaultPeriodOption.
        /// </summary>
        public void OnAddClick(object obj)
        {
            if (RefreshOnDemandItems.Count(r => r.IsEdit) > 0)
            {
                NovaMessageBox.Show(Application.Current.Resources["ItemIsEdit"].ToString(), DialogTypeEnum.OK);
                return;
            }
            RefreshOnDemandItems.Add(new RefreshOnDemandItem()
            {
                IsEdit = true,
                Period = defaultPeriodOption ?? PeriodOptions.First(),
                Hour = HourOptions.First(),
                Minute = MinuteOptions.First(),
            });
        }

        public void OnDelClick(object obj)
        {
            // The cast throws if the argument is not an entry. Removing an entry that is not in
            // the list changes nothing.
            RefreshOnDemandItems.Remove((RefreshOnDemandItem)obj);
        }

        /// <summary>
        /// Applies the same single-entry editing rule as OnAddClick before opening the given entry.
        /// </summary>
        public void OnEditlick(object obj)
        {
            if (RefreshOnDemandItems.Count(r => r.IsEdit) > 0)
            {
                NovaMessageBox.Show(Application.Current.Resources["ItemIsEdit"].ToString(), DialogTypeEnum.OK);
                return;
            }
            ((RefreshOnDemandItem)obj).IsEdit = true;
        }

        public void OnSaveClick(object obj)
        {
            var item = (RefreshOnDemandItem)obj;
            // && binds tighter than ||, so this reads as "weekly with no weekday checked, or
            // monthly with no day checked".
            if (item.Period.Value == 1 && item.Week.Items.Count(i => i.IsChecked) == 0
                || item.Period.Value == 2 && item.Month.Items.Count(i => i.IsChecked) == 0)
            {
                NovaMessageBox.Show(Application.Current.Resources["SelectOneAtLeast"].ToString(), DialogTypeEnum.OK);
                return;
            }
            // Duplicates are judged on hour and minute alone, by Value, whatever the period. A
            // weekly Monday 08:00 therefore clashes with a monthly day 1 08:00.
            if (RefreshOnDemandItems.Count(r => r != item && r.Hour.Equals(item.Hour) && r.Minute.Equals(item.Minute)) > 0)
            {
                NovaMessageBox.Show(Application.Current.Resources["DupItem"].ToString(), DialogTypeEnum.OK);
                return;
            }
            item.IsEdit = false;
            item.ToBll().ToView();
            // PeriodDisplay is cached, so it is recomputed explicitly to pick up the new period
            // and checked days.
            item.RefreshPeriodDisplay();
            // The next entry added starts with this period.
            defaultPeriodOption = item.Period;
        }

        public void OnClearClick(object obj)
        {
            // Deletes every entry, but only after the user confirms.
            if (NovaMessageBox.Confirm(GetResource("DeleteConfirm")))
            {
                RefreshOnDemandItems.Clear();
            }
        }

        /// <summary>
        /// Returns true when no entry is open for editing, or when the list is null, and false
        /// while one is open.
        /// </summary>
        public bool IsEdit()
        {
            if (RefreshOnDemandItems != null)
            {
                if (RefreshOnDemandItems.Count(r => r.IsEdit) > 0)
                {
                    return false;
                }
            }
            return true;
        }
    }

    /// <summary>
    /// One schedule entry. Week and month selections both exist from construction, so switching
    /// periods never finds them null.
    /// </summary>
    public class RefreshOnDemandItem : ViewModelBase
    {
        public RefreshOnDemandItem()
        {
            IsEdit = false;
            // Both selectors start with nothing checked.
            Week = new UC_WeekViewModel();
            Month = new UC_MonthViewModel();
        }

        private ListItem hour;
        public ListItem Hour
        {
            get
            {
                return hour;
            }
            set
            {
                SetProperty(ref hour, value);
            }
        }

        private ListItem minute;
        public ListItem Minute
        {
            get
            {
                return minute;
            }
            set
            {
                SetProperty(ref minute, value);
            }
        }

        private bool isEdit;
        private bool isNotEdit;

        private bool isShowWeek;

        private bool isShowMonth;

        private ListItem period;

        private UC_WeekViewModel week;

        private UC_MonthViewModel month;

        public ListItem Period
        {
            get
            {
                return period;
            }

            set
            {
                SetProperty(ref period, value);
                // Value 1 shows the weekday picker and 2 shows the month-day picker. A null period
                // hides both.
                IsShowWeek = period?.Value == 1;
                IsShowMonth = period?.Value == 2;
            }
        }

        public bool IsShowWeek
        {
            get
            {
                return isShowWeek;
            }

            set
            {
                SetProperty(ref isShowWeek, value);
            }
        }

        public bool IsShowMonth
        {
            get
            {
                return isShowMonth;
            }

            set
            {
                SetProperty(ref isShowMonth, value);
            }
        }

        public bool IsEdit
        {
            get
            {
                return isEdit;
            }
            set
            {
                SetProperty(ref isEdit, value);
                // IsNotEdit is kept as the exact inverse of IsEdit, so bindings can use either
                // one.
                IsNotEdit = !value;
            }
        }

        public bool IsNotEdit
        {
            get
            {
                return isNotEdit;
            }
            set
            {
                SetProperty(ref isNotEdit, value);
            }
        }

        public UC_WeekViewModel Week
        {
            get
            {
                return week;
            }

            set
            {
                SetProperty(ref week, value);
            }
        }

        public UC_MonthViewModel Month
        {
            get
            {
                return month;
            }

            set
            {
                SetProperty(ref month, value);
            }
        }

        private string periodDisplay;
        public string PeriodDisplay
        {
            get
            {
                // Computed only on the first read. Later changes to Week or Month do not show
                // until RefreshPeriodDisplay is called.
                if (periodDisplay == null)
                {
                    periodDisplay = GetPeriodDisplay();
                }
                return periodDisplay;
            }

            set
            {
                SetProperty(ref periodDisplay, value);
            }
        }

        public void RefreshPeriodDisplay()
        {
            PeriodDisplay = GetPeriodDisplay();
        }

        private string GetPeriodDisplay()
        {
            var periodStr = ((PeriodEnum)Period.Value).ToTitle();
            // A weekly period with all seven weekdays checked collapses to the localized "Daily"
            // text.
            if (Period?.Value == 1 && Week?.Items.Count(item => item.IsChecked) == 7)
            {
                periodStr = Application.Current.Resources["Daily"].ToString();
            }
            else if (Period?.Value == 1 && Week != null)
            {
                periodStr = periodStr + string.Join(",", Week?.Items.Where(item => item.IsChecked).Select(item => item.Title).ToArray());
            }
            else if (Period?.Value == 2 && Month != null)
            {
                // For example, a monthly entry with days 1 and 15 checked gives the monthly title
                // followed by "1,15".
                periodStr = periodStr + string.Join(",", Month?.Items.Where(item => item.IsChecked).Select(item => item.Title).ToArray());
            }
            return periodStr;
        }
    }

    /// <summary>
    /// Maps period enum values to localized titles and builds selectable options from them.
    /// </summary>
    public static class PeriodEnumExtensions
    {
        public static string ToTitle(this PeriodEnum period)
        {
            // The dictionary only has Weekly and Monthly entries, so any other enum value throws
            // KeyNotFoundException.
            return PeriodEnumTitleDic[period];
        }

        public static List<ListItem> PeriodOptions
        {
            get
            {
                // Each read builds a fresh list of new items.
                return getOptions();
            }
        }

        private static List<ListItem> getOptions()
        {
            var list = new List<ListItem>();
            // Enum.GetValues returns the values sorted by numeric value, so the options appear in
            // that order.
            foreach (PeriodEnum value in Enum.GetValues(typeof(PeriodEnum)))
            {
                list.Add(new ListItem { Title = value.ToTitle(), Value = (int)value });
            }
            return list;
        }

        private static Dictionary<PeriodEnum, string> PeriodEnumTitleDic
        {
            get
            {
                // Rebuilt on every lookup, so it reads the current application resources each
                // time.
                return new Dictionary<PeriodEnum, string>()
                {
                    { PeriodEnum.Weekly, Application.Current.Resources["Weekly"].ToString() },
                    { PeriodEnum.Monthly, Application.Current.Resources["Monthly"].ToString() },
                };
            }
        }
    }

    public static class RefreshOnDemandItemExtensions
    {
        /// <summary>
        /// Converts an entry to a CycleConfig, storing checked weekdays or month days as Sign and
        /// null for other periods. For example, monthly days 1 and 15 at 08:30 gives Cycle
        /// (PeriodType)2, Hour 8, Minute 30, Sign [1, 15].
        /// </summary>
        public static BLL.Common.CycleConfig ToBll(this RefreshOnDemandItem view)
        {
            return new BLL.Common.CycleConfig
            {
                Cycle = (BLL.Common.PeriodType)view.Period.Value,
                Hour = view.Hour.Value,
                Minute = view.Minute.Value,
                Sign = view.Period.Value == 1 ? view.Week.Items.Where(i => i.IsChecked).Select(i => i.Value).ToList() :
                view.Period.Value == 2 ? view.Month.Items.Where(i => i.IsChecked).Select(i => i.Value).ToList() : null,
            };
        }

        /// <summary>
        /// Builds a new, closed entry from a CycleConfig. The period is matched by value, or left
        /// null if no option matches, and hour and minute become fresh two-digit items.
        /// </summary>
        public static RefreshOnDemandItem ToView(this BLL.Common.CycleConfig bll)
        {
            var viewModel = new RefreshOnDemandItem();
            viewModel.Period = PeriodEnumExtensions.PeriodOptions.FirstOrDefault(i => i.Value == (int)bll.Cycle);
            viewModel.Hour = new ListItem { Title = bll.Hour.ToString("D2"), Value = bll.Hour };
            viewModel.Minute = new ListItem { Title = bll.Minute.ToString("D2"), Value = bll.Minute };
            if (viewModel.Period?.Value == 1 && bll.Sign != null)
            {
                // Sign values are passed in as checked items, and the picker view model checks its
                // own entries whose Value matches.
                var week = new ObservableCollection<ListItem>(bll.Sign.Select(i => new ListItem { Title = i.ToString(), Value = i, IsChecked = true }).ToList());
                viewModel.Week = new UC_WeekViewModel(week);
            }
            if (viewModel.Period?.Value == 2 && bll.Sign != null)
            {
                var month = new ObservableCollection<ListItem>(bll.Sign.Select(i => new ListItem { Title = i.ToString(), Value = i, IsChecked = true }).ToList());
                // Days outside 1 to 31 match no day and are dropped, and a day listed twice in
                // Sign stays unchecked.
                viewModel.Month = new UC_MonthViewModel(month);
            }
            return viewModel;
        }
    }
}
