/*
 * Five time-range flags that behave like a radio group. Setting one flag to true first clears the
 * other four, and only then stores and reports its own value. Setting a flag to false clears only
 * that flag, so all five can be off, which is also the starting state.
 */
using Monitor.View.Core;

namespace Monitor.View.ComponentAdd
{
    public class UC_DuringTimeViewModel : ViewModelBase
    {
        bool _curDayChecked;
        public bool CurDayChecked
        {
            get { return _curDayChecked; }
            set
            {
                // Clearing the others calls their setters with false, which skip this block, so
                // the setters never recurse. Example: with ThreeDaysChecked on, setting
                // AWeekChecked to true sets ThreeDaysChecked to false, raising its notification,
                // and then stores true for the week.
                if (value)
                {
                    ThreeDaysChecked = false;
                    AWeekChecked = false;
                    HalfAMonthChecked = false;
                    OneMonthChecked = false;
                }
                // This is reached for false as well, so unchecking the current choice leaves
                // nothing selected.
                SetProperty(ref _curDayChecked, value);
            }
        }

        bool _threeDaysChecked;
        public bool ThreeDaysChecked
        {
            get { return _threeDaysChecked; }
            set
            {
                if (value)
                {
                    CurDayChecked = false;
                    AWeekChecked = false;
                    HalfAMonthChecked = false;
                    OneMonthChecked = false;
                }
                SetProperty(ref _threeDaysChecked, value);
            }
        }
        bool _aWeekChecked;
        public bool AWeekChecked
        {
            get { return _aWeekChecked; }
            set
            {
                if (value)
                {
                    CurDayChecked = false;
                    ThreeDaysChecked = false;
                    HalfAMonthChecked = false;
                    OneMonthChecked = false;
                }
                SetProperty(ref _aWeekChecked, value);
            }
        }
        bool _halfMonthChecked;
        public bool HalfAMonthChecked
        {
            get { return _halfMonthChecked; }
            set
            {
                if (value)
                {
                    CurDayChecked = false;
                    ThreeDaysChecked = false;
                    AWeekChecked = false;
                    OneMonthChecked = false;
                }
                SetProperty(ref _halfMonthChecked, value);
            }
        }

        bool _oneMonthChecked;
        public bool OneMonthChecked
        {
            get { return _oneMonthChecked; }
            set
            {
                if (value)
                {
                    CurDayChecked = false;
                    ThreeDaysChecked = false;
                    AWeekChecked = false;
                    HalfAMonthChecked = false;
                }
                SetProperty(ref _oneMonthChecked, value);
            }
        }
    }
}
