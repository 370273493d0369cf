/*
 * Decides when scheduled smart-brightness adjustments are due. Init turns the enabled time configs
 * into ConfigNodes, each covering a daily time window in seconds since midnight, and clamps the
 * auto-adjust interval. IsNeedAdjust is polled with the current time of day. It either keeps the
 * current node and applies that node's Moment or Auto rule, or switches to the first node whose
 * window holds the current time. ConfigNode tracks whether a Moment adjustment has been made and
 * when the last adjustment happened, via AdjustInfo. Init must run before IsNeedAdjust, because
 * the latter iterates the node list built by Init.
 */
using Monitor.BLL.Common;
using Monitor.HWAccesser;
using Monitor.HWAccesser.Common;
using Monitor.HWAccesser.Common.SmartBright;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Monitor.BLL.BaseService.SmartBright
{
    /// <summary>
    /// 管理时间亮度配置
    /// BLL.BaseService.Process.Project.SmartBright
    /// </summary>
    class SmartBrightConfigManager
    {
        private List<ConfigNode> _oneSmartBrightConfigs;        //绝对时间配置
        private ConfigNode _nowConfigNode;                      //当前有效时间配置
        private double TimeOfDayTotalSeconds
        {
            get
            {
                return DateTime.Now.TimeOfDay.TotalSeconds;
            }
        }

        /// <summary>
        /// In seconds. It keeps 300 until Init replaces it, and Init always clamps it into
        /// [DEFAULT_AUTO_BRIHT_INTERVAL_MIN, DEFAULT_AUTO_BRIHT_INTERVAL_MAX].
        /// </summary>
        private int _autoAdjustmentInterval = 300; //自动亮度调节时间间隔(单位:秒)

        public SmartBrightConfigManager()
        {
        }

        public bool IsNeedAdjust()
        {
            var timeOfDayTotalSeconds = TimeOfDayTotalSeconds;

            // While the current node's window still holds the current time, the node's schedule
            // type decides the result.
            if (_nowConfigNode != null && _nowConfigNode.IsCurrenNode(timeOfDayTotalSeconds))           //是否还处于上次节点生效内
            {
                if (_nowConfigNode.SmartBrightConfig.ScheduleType == SmartBrightAdjustType.Moment)
                {
                    // A Moment node reports true until AdjustInfo marks it adjusted, and false
                    // after that.
                    if (!_nowConfigNode.IsHasAdjust())
                    {
                        return true;
                    }

                    return false;
                }

                if (_nowConfigNode.SmartBrightConfig.ScheduleType == SmartBrightAdjustType.Auto)
                {
                    // For an Auto node, Math.Abs keeps the check working across midnight. Example:
                    // last adjust at 86300 s and now 100 s gives a difference of 86200, which
                    // exceeds the interval, so the result is true.
                    if (Math.Abs(timeOfDayTotalSeconds - _nowConfigNode.LastAdjustTime) > _autoAdjustmentInterval)
                    {
                        return true;
                    }

                    return false;
                }

                return false;
            }
            else                                                                        //重新定位配置节点
            {
                // Nodes are checked in start-time order and the first match wins. If none matches,
                // the method returns false and _nowConfigNode keeps its old value.
                for (var i = 0; i < _oneSmartBrightConfigs.Count; i++)
                {
                    if (_oneSmartBrightConfigs[i].IsCurrenNode(timeOfDayTotalSeconds))
                    {
                        if (_nowConfigNode != null)
                        {
                            // The node being left has its adjusted flag cleared, so a Moment node
                            // fires again the next time its window comes round.
                            _nowConfigNode.InitAdjustInfo();
                        }

                        _nowConfigNode = _oneSmartBrightConfigs[i];

                        // Entering a new node always asks for an adjustment, whatever its schedule
                        // type.
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// 是否需要更新光感数据
        /// </summary>
        /// <returns></returns>
        internal bool IsNeedUpdatelightSensor()
        {
            // Only an Auto node needs light-sensor readings; with no current node, this returns
            // false.
            if (_nowConfigNode != null && _nowConfigNode.SmartBrightConfig != null && _nowConfigNode.SmartBrightConfig.ScheduleType == SmartBrightAdjustType.Auto)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 获取当前配置节点
        /// </summary>
        /// <returns></returns>
        internal ConfigNode GetOneSmartBrightConfig()
        {
            return _nowConfigNode;
        }

        public bool Init(List<OneSmartBrightConfig> oneSmartBrightConfigs, SmartBrightFeatures smartBrightFeatures)
        {
            if (smartBrightFeatures != null)
            {
                // Example: AutoAdjustPeriod 30 and AutoBrightReadLuxCnt 5 give 150, which stays as
                // is; 10 × 3 gives 30, which is raised to 90. With null features, the previous
                // value is clamped again.
                _autoAdjustmentInterval = smartBrightFeatures.AutoAdjustPeriod * smartBrightFeatures.AutoBrightReadLuxCnt;
            }
            if (_autoAdjustmentInterval < SmartBrightSetting.DEFAULT_AUTO_BRIHT_INTERVAL_MIN)
            {
                _autoAdjustmentInterval = SmartBrightSetting.DEFAULT_AUTO_BRIHT_INTERVAL_MIN;
            }
            else if (_autoAdjustmentInterval > SmartBrightSetting.DEFAULT_AUTO_BRIHT_INTERVAL_MAX)
            {
                _autoAdjustmentInterval = SmartBrightSetting.DEFAULT_AUTO_BRIHT_INTERVAL_MAX;
            }

            _oneSmartBrightConfigs = GetConfigNode(oneSmartBrightConfigs);
            // Clearing the current node makes the next IsNeedAdjust relocate a node and return
            // true when one matches.
            _nowConfigNode = null;

            return true;
        }

        private List<ConfigNode> GetConfigNode(List<OneSmartBrightConfig> oneSmartBrightConfigs)
        {
            var exPro = new List<ConfigNode>();

            // Disabled configs are dropped and the rest are sorted by StartTime. Only the time of
            // day of StartTime matters, inside ConfigNode.
            var okPro = oneSmartBrightConfigs.Where(w1 => w1.IsConfigEnable).OrderBy(w => w.StartTime).ToList();

            if (okPro.Count() == 1)
            {
                // A single config gets start equal to end, which IsCurrenNode treats as covering
                // the whole day.
                exPro.Add(new ConfigNode(okPro[0].StartTime, okPro[0].StartTime, okPro[0]));
            }
            else
            {
                var oi = okPro.Count();
                for (int i = 0; i < oi; i++)
                {
                    var start = okPro[i].StartTime;
                    // Each window ends where the next config starts, and the last one wraps to the
                    // first. Example: starts at 06:00 and 18:00 give [06:00, 18:00) and [18:00,
                    // 06:00). With no enabled configs, the list is empty.
                    var end = i + 1 >= oi ? okPro[0].StartTime : okPro[i + 1].StartTime;

                    var ctx = new ConfigNode(start, end, okPro[i]);

                    exPro.Add(ctx);
                }
            }

            return exPro;
        }

        public class ConfigNode
        {
            public double LastAdjustTime
            {
                get;
                private set;
            }

            public double StartTime;    //起始时间(总秒数)
            public double EndTime;      //结束时间(总秒数)

            public OneSmartBrightConfig SmartBrightConfig;

            private bool _isHasAdjust;

            public ConfigNode(DateTime startTime,DateTime endTime, OneSmartBrightConfig smartBrightConfig)
            {
                StartTime = startTime.TimeOfDay.TotalSeconds;
                EndTime = endTime.TimeOfDay.TotalSeconds;

                SmartBrightConfig = smartBrightConfig;

                // Construction time counts as the first adjustment time, so an Auto node's
                // interval timer starts when Init builds it.
                LastAdjustTime = DateTime.Now.TimeOfDay.TotalSeconds;
            }

            public bool IsCurrenNode(double TimeOfDayTotalSeconds)
            {
                if (this == null)
                {
                    return false;
                }

                // Equal bounds mean the node matches at every time of day.
                if (StartTime == EndTime)
                {
                    return true;
                }
                else
                {
                    if (StartTime < EndTime)
                    {
                        if (StartTime <= TimeOfDayTotalSeconds && TimeOfDayTotalSeconds < EndTime)
                        {
                            return true;
                        }

                        return false;
                    }
                    else
                    {
                        // When start is after end, the window crosses midnight. Example: start
                        // 79200 (22:00) and end 21600 (06:00). A time of 3600 is outside the gap
                        // (21600, 79200), so it returns true, while 43200 is inside the gap, so it
                        // returns false.
                        if (EndTime < TimeOfDayTotalSeconds && TimeOfDayTotalSeconds < StartTime)
                        {
                            return false;
                        }

                        return true;
                    }
                }
            }

            public void InitAdjustInfo()
            {
                _isHasAdjust = false;
            }

            public bool IsHasAdjust()
            {
                return _isHasAdjust;
            }

            internal void AdjustInfo()
            {
                // Records that an adjustment happened. This stops a Moment node from firing again
                // and restarts an Auto node's interval.
                _isHasAdjust = true;

                LastAdjustTime = DateTime.Now.TimeOfDay.TotalSeconds;
            }
        }
    }

    /// <summary>
    /// 智能亮度
    /// </summary>
    public static class SmartBrightSetting
    {
        public static readonly int TIMER_TINTERVAL = 20;

        public static readonly int DEFAULT_AUTO_BRIHT_INTERVAL_MIN = 90;
        public static readonly int DEFAULT_AUTO_BRIHT_INTERVAL_MAX = 300;
    }
}
