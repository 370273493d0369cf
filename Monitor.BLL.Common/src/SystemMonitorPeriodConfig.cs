/*
 * Stored system-wide polling configuration, always saved under the single DefineMonitorConfigToken
 * key that its constructor sets.
 */
using System;
using System.Collections.Generic;

namespace Monitor.BLL.Common
{
    public class SystemMonitorPeriodConfig : ConfigBase
    {
        public MonitorPeriodType PeriodType { get; set; }

        /// <summary>
        /// CommonConfig.MinRefreshPeriod-1小时，周期性读取的周期
        /// </summary>
        public Int32 RefreshPeriod { get; set; }

        /// <summary>
        /// 循环周期配置队列
        /// </summary>
        public List<CycleConfig> CycleConfigs { get; set; }

        /// <summary>
        /// 0-5，默认为3,连续3次读取失败则判断为通讯中断
        /// </summary>
        public Int32 ErrorReadCount { get; set; }

        public SystemMonitorPeriodConfig()
        {
            Key = SystemConfigToken.DefineMonitorConfigToken;
            Time = DateTime.Now;
        }

        #region Compare

        /// <summary>
        /// Gives no ordering: it returns 0 when Equals holds and -1 otherwise, including for null
        /// or another type.
        /// </summary>
        public override int CompareTo(object obj)
        {
            if (Equals(obj))
            {
                return 0;
            }
            return -1;
        }

        public override bool Equals(object obj)
        {
            if (obj != null && obj is SystemMonitorPeriodConfig)
            {
                var config = obj as SystemMonitorPeriodConfig;
                // CycleConfigs is compared with ==, that is by reference. Two configs with
                // separate but identical cycle lists are therefore not equal. The inherited Key
                // and Time are not compared.
                if (PeriodType == config.PeriodType
                    && RefreshPeriod == config.RefreshPeriod
                    && ErrorReadCount == config.ErrorReadCount
                    && CycleConfigs == config.CycleConfigs)
                {
                    return true;
                }

            }
            return false;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
        #endregion
    }

}
