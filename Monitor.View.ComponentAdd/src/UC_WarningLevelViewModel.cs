/*
 * Three alarm-level filter flags that all start on. Each setter stores and reports the new value,
 * then reverts it if that would leave all three off. GetAlarmLevels turns the flags into a list of
 * AlarmConfig.AlarmLevel values for callers.
 */
using Monitor.BLL.Common;
using Monitor.View.Core;
using System.Collections.Generic;

namespace Monitor.View.ComponentAdd
{
    public class UC_WarningLevelViewModel : ViewModelBase
    {
        bool _isBreakdown = true;
        public bool IsBreakDown
        {
            get { return _isBreakdown; }
            set
            {
                // The value is stored and reported first. If that leaves all three off, the field
                // is flipped back and the change is reported again, so the bound checkbox follows.
                SetProperty(ref _isBreakdown, value);
                if(this.IsAllNoChecked())
                {
                    SetProperty(ref _isBreakdown, !_isBreakdown);
                }
            }
        }

        bool _isAlarm = true;
        public bool IsAlarm
        {
            get { return _isAlarm; }
            set
            {
                SetProperty(ref _isAlarm, value);
                // Example: with only IsAlarm on, unchecking it stores false, IsAllNoChecked
                // returns true, and the flag is set back to true with a second notification.
                if (this.IsAllNoChecked())
                {
                    SetProperty(ref _isAlarm, !_isAlarm);
                }
            }
        }

        bool _isNormal = true;
        public bool IsNormal
        {
            get { return _isNormal; }
            set
            {
                SetProperty(ref _isNormal, value);
                if (this.IsAllNoChecked())
                {
                    SetProperty(ref _isNormal, !_isNormal);
                }
            }
        }
        
        /// <summary>
        /// Because the setters refuse the all-off state, the list always has one to three entries,
        /// always in the order Alarm, Fouled, Normal.
        /// </summary>
        public List<AlarmConfig.AlarmLevel> GetAlarmLevels()
        {
            List<AlarmConfig.AlarmLevel> levels = new List<AlarmConfig.AlarmLevel>();
            if (IsAlarm == true)
            {
                levels.Add(AlarmConfig.AlarmLevel.Alarm);
            }
            if (IsBreakDown == true)
            {
                levels.Add(AlarmConfig.AlarmLevel.Fouled);
            }
            if (IsNormal == true)
            {
                levels.Add(AlarmConfig.AlarmLevel.Normal);
            }

            return levels;
        }

        /// <summary>
        /// This reads the public getters, so it sees the value just stored by the setter that calls
        /// it.
        /// </summary>
        private bool IsAllNoChecked()
        {
            if (this.IsBreakDown == false &&
                this.IsAlarm == false &&
                this.IsNormal == false)
            {
                return true;
            }
            return false;
        }
    }
}
