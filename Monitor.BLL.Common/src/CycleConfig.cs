/*
 * Describes a recurring job time: a period type, a list of period marks, an hour and minute, and a
 * repeat interval in seconds. Setting Hour or Minute rebuilds JobMark from the current pair. Any
 * JobMark assigned earlier is therefore overwritten by a later Hour or Minute assignment, while
 * RepeatSecond does not touch it.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Monitor.BLL.Common
{
    /// <summary>
    /// 周期类
    /// </summary>
    public class CycleConfig
    {
        /// <summary>
        /// 作业标识
        /// </summary>
        public string JobMark { get; set; }

        /// <summary>
        /// 周期类型
        /// </summary>
        public PeriodType Cycle { get; set; }

        /// <summary>
        /// 周期标识
        /// </summary>
        public List<int> Sign { get; set; }

        private int _hour;
        /// <summary>
        /// 小时
        /// </summary>
        public int Hour
        {
            get { return _hour;}
            set
            {
                _hour = value;
                CreateJobMark();
            }
        }

        private int _minute;
        /// <summary>
        /// 分钟
        /// </summary>
        public int Minute
        {
            get { return _minute; }
            set
            {
                _minute = value;
                CreateJobMark();
            }
        }

        /// <summary>
        /// 重复时间（秒）
        /// </summary>
        private int _repeatSecond;
        public int RepeatSecond
        {
            get { return _repeatSecond; }
            set
            {
                _repeatSecond = value;
            }
        }

        /// <summary>
        /// 创建作业标记
        /// </summary>
        private void CreateJobMark()
        {
            // No padding is applied, so Hour 8 and Minute 5 give "8-5". Cycle and Sign are not
            // part of the mark, so schedules at the same hour and minute share it.
            JobMark = $"{Hour}-{Minute}";
        }
    }
}
