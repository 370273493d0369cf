/*
 * Turns one CycleConfig into a Quartz cron schedule builder for daily, monthly, weekly or
 * every-N-seconds cycles, and returns null when the cycle type matches none of these or its day
 * list yields nothing usable. Monthly cycles build their cron text through SpecificDayOfAMonth,
 * which range-checks the days and the time.
 */
using Monitor.BLL.Common;
using Quartz;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Monitor.BLL.Service.CycleEngine
{
    class CronScheduleBuilderHelper
    {
        internal static CronScheduleBuilder GetIScheduleBuilder(CycleConfig oneCycleConfig)
        {

            CronScheduleBuilder shceduleBuilder = null;
            if (oneCycleConfig.Cycle == PeriodType.每天)
            {
                return CronScheduleBuilder.DailyAtHourAndMinute(oneCycleConfig.Hour, oneCycleConfig.Minute);
            }
            else if (oneCycleConfig.Cycle == PeriodType.每月)
            {
                // A null or empty Sign, or one that fails the checks in SpecificDayOfAMonth, falls
                // through to the null return.
                if (oneCycleConfig.Sign != null && oneCycleConfig.Sign.Count > 0)
                {
                    var cron = SpecificDayOfAMonth(oneCycleConfig.Sign, oneCycleConfig.Hour, oneCycleConfig.Minute);
                    if (cron != null)
                    {
                        return CronScheduleBuilder.CronSchedule(cron);
                    }
                }
            }
            else if (oneCycleConfig.Cycle == PeriodType.每周)
            {
                if (oneCycleConfig.Sign != null && oneCycleConfig.Sign.Count > 0)
                {
                    List<DayOfWeek> dayIndexs = new List<DayOfWeek>();
                    foreach (var item in oneCycleConfig.Sign)
                    {
                        // Values use DayOfWeek numbering, 0 for Sunday to 6 for Saturday; others
                        // are dropped and repeats kept once, so {1, 1, 7} yields Monday only.
                        if (0 <= item && item <= 6)
                        {
                            if (!dayIndexs.Contains((DayOfWeek)item))
                            {
                                dayIndexs.Add((DayOfWeek)item);
                            }
                        }
                    }

                    // If no entry survived the filter, null is returned.
                    if (dayIndexs.Count > 0)
                    {
                        return CronScheduleBuilder.AtHourAndMinuteOnGivenDaysOfWeek(oneCycleConfig.Hour, oneCycleConfig.Minute, dayIndexs.ToArray());
                    }

                }
            }
            else if (oneCycleConfig.Cycle == PeriodType.每S)
            {
                // RepeatSecond is the step of the seconds field: 15 gives "0/15 * * * * ? *",
                // firing at seconds 0, 15, 30 and 45; 40 fires at 0 and 40, so gaps alternate
                // between 40 and 20 seconds.
                return CronScheduleBuilder.CronSchedule(new CronExpression(string.Format("0/{0} * * * * ? *", oneCycleConfig.RepeatSecond)));
            }
            // Never assigned, so reaching here yields null.
            return shceduleBuilder;
        }

        /// <summary>
        /// Day values must lie in 1 to 31 and are joined into the day-of-month field, e.g. {1,15}
        /// at 08:30 gives "0 30 8 1,15 * ?".
        /// </summary>
        internal static CronExpression SpecificDayOfAMonth(List<int> day, int startHour, int startMinute, int startsecond = 0)
        {
            if (day.Count <= 0 || day.Any(d => d < 1 || d > 31) || startHour < 0 || startHour > 23 || startMinute < 0 || startMinute > 59)
            {
                return null;
            }
            return new CronExpression(string.Format("{0} {1} {2} {3} * ?", startsecond, startMinute, startHour, string.Join(",", day)));
        }
    }
}
