/*
 * Four record-period flags kept mutually exclusive. Setting one to true clears the other three
 * through their setters before its own value is stored and reported. A false value only clears
 * that flag, so no period may be chosen, which is the initial state.
 */
using Monitor.View.Core;

namespace Monitor.View.ComponentAdd
{
    public class UC_RecordTimeViewModel:ViewModelBase
    {

        bool _curDayChecked;
        public bool CurDayChecked
        {
            get { return _curDayChecked; }
            set
            {
                // The others are set to false, which does not enter this branch, so there is no
                // recursion. Example: with AMonthChecked on, setting ThreeMonthChecked to true
                // turns AMonthChecked off and then stores the new choice.
                if (value)
                {
                    AWeekChecked = false;
                    AMonthChecked = false;
                    ThreeMonthChecked = false;
                }
                SetProperty(ref _curDayChecked, value);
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
                    AMonthChecked = false;
                    ThreeMonthChecked = false;
                }
                SetProperty(ref _aWeekChecked, value);
            }
        }
        bool _aMonthChecked;
        public bool AMonthChecked
        {
            get { return _aMonthChecked; }
            set
            {
                if (value)
                {
                    CurDayChecked = false;
                    AWeekChecked = false;
                    ThreeMonthChecked = false;
                }
                SetProperty(ref _aMonthChecked, value);
            }
        }

        bool _threeMonthChecked;
        public bool ThreeMonthChecked
        {
            get { return _threeMonthChecked; }
            set
            {
                if (value)
                {
                    CurDayChecked = false;
                    AWeekChecked = false;
                    AMonthChecked = false;
                }
                SetProperty(ref _threeMonthChecked, value);
            }
        }
    }
}
