/*
 * Keeps the outcome of the latest smart-brightness check and decides both whether a new check is
 * due and whether that outcome should raise an alarm. Update or UpdateFaild stores a log and
 * stamps the time of day. IsNeedInspection compares the current time with that stamp against a
 * 300-second interval, and IsAlarm judges the stored log.
 */
using System;

namespace Monitor.BLL.BaseService.SmartBright
{
    internal class SmartBrighExaminer
    {
        public struct ExaminerLog
        {
            public bool IsActualBrightValid;
            public HWAccesser.Common.SmartBright.SmartBrightAdjustType Type;
            public byte ConfigBrightValue;
            public byte ActualBrightValue;

            public ExaminerLog(bool isActualBrightValid, HWAccesser.Common.SmartBright.SmartBrightAdjustType type,
                byte configBrightValue, byte actualBrightValue)
            {
                IsActualBrightValid = isActualBrightValid;
                Type = type;
                ConfigBrightValue = configBrightValue;
                ActualBrightValue = actualBrightValue;
            }
        }

        private double _lastUpdateTime;
        private int _interval = 300;
        /// <summary>
        /// Until the first Update this is the default struct, whose IsActualBrightValid is false,
        /// so IsAlarm returns true.
        /// </summary>
        private ExaminerLog _examinerLog;

        private double TimeOfDayTotalSeconds
        {
            get { return DateTime.Now.TimeOfDay.TotalSeconds; }
        }

        internal bool IsNeedInspection()
        {
            // Uses seconds since midnight, so crossing midnight also triggers a check: last 86300,
            // now 100 gives 86200, which exceeds 300.
            if (Math.Abs(TimeOfDayTotalSeconds - _lastUpdateTime) > _interval)
            {
                return true;
            }
            return false;
        }

        private void Update(ExaminerLog examinerLog)
        {
            _examinerLog = examinerLog;
            _lastUpdateTime = TimeOfDayTotalSeconds;
        }

        internal bool IsAlarm()
        {
            Func<ExaminerLog, bool> isAlarmStatus = (log) =>
            {
                if (!log.IsActualBrightValid)
                {
                    return true;
                }
                // Only the Schedule type compares configured and actual values; other types raise
                // an alarm only on an invalid reading.
                if (log.Type == HWAccesser.Common.SmartBright.SmartBrightAdjustType.Schedule &&
                    log.ConfigBrightValue != log.ActualBrightValue)
                {
                    return true;
                }
                return false;
            };
            return isAlarmStatus(_examinerLog);
        }

        internal void Update(HWAccesser.Common.SmartBright.SmartBrightAdjustType scheduleType, float brightPercent, byte globalValue)
        {
            ExaminerLog x = new ExaminerLog(true, scheduleType, BrightValueHelper.BrightPercentToValue(brightPercent), globalValue);
            Update(x);
        }

        internal void UpdateFaild(HWAccesser.Common.SmartBright.SmartBrightAdjustType scheduleType, float brightPercent)
        {
            // The reading failed, so the actual value is 0 and the false flag alone makes IsAlarm
            // true.
            ExaminerLog x = new ExaminerLog(false, scheduleType, BrightValueHelper.BrightPercentToValue(brightPercent), 0);
            Update(x);
        }
    }
}
