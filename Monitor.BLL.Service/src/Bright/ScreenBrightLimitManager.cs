/*
 * Keeps a per-screen brightness window, as minimum and maximum percentages, and clamps requested
 * byte brightness values into it. A screen gets an entry only after SetAlarmBrightRange is called
 * for it; until then GetLimitedBright returns values unchanged. Strategy start and end events,
 * forwarded by ScreenBrightOperateService, move the entry's state. If a strategy run ends with no
 * new range set since it started, the window goes back to the full 0–100 range.
 */
using Monitor.BLL.BaseService;
using Monitor.BLL.Common;
using Monitor.BLL.Service.Strategy;
using System.Collections.Generic;

namespace Monitor.BLL.Service.Bright
{
    class ScreenBrightLimitManager
    {
        /// <summary>
        /// Percent limits and strategy state for one screen; the percentages are turned into byte
        /// values each time GetLimitedBright runs.
        /// </summary>
        public class BrightLimit
        {
            /// <summary>
            /// Full-range defaults that InitMaxAndMin restores when a strategy run ends without a
            /// new range.
            /// </summary>
            public readonly static float Default_MaxBrightPercent = 100.0f;
            public readonly static float Default_MinBrightPercent = 0.0f;

            #region 移植
            public enum BrightLimitState
            {
                OnStartDoStrategy,

                OnAdjusting,

                OnOverDoStrategy
            }
            #endregion

            public float MaxBrightPercent { get; set; }

            public float MinBrightPercent { get; set; }

            public BrightLimitState State { get; set; }

            /// <summary>
            /// 重置 最高亮度和最低亮度
            /// </summary>
            public void InitMaxAndMin()
            {
                MaxBrightPercent = Default_MaxBrightPercent;
                MinBrightPercent = Default_MinBrightPercent;
            }


        }
        /// <summary>
        /// One entry per screen, created by SetAlarmBrightRange and never removed here; the
        /// strategy handlers only change entries that already exist.
        /// </summary>
        private Dictionary<ScreenAddress, BrightLimit> _brightLimitDic = new Dictionary<ScreenAddress, BrightLimit>();

        public ScreenBrightLimitManager()
        {

        }

        public void StrategyEngine_OnStartDoStrategy(object sender, ScreenAddress address)
        {
            if (address != null && _brightLimitDic.ContainsKey(address))
            {
                _brightLimitDic[address].State = BrightLimit.BrightLimitState.OnStartDoStrategy;
            }

        }

        public void StrategyEngine_OnOverDoStrategy(object sender, ScreenAddress address)
        {
            if (address != null)
            {
                if (_brightLimitDic.ContainsKey(address))
                {
                    BrightLimit limt = _brightLimitDic[address];

                    // SetAlarmBrightRange sets OnAdjusting, so the state is still
                    // OnStartDoStrategy only when no range was set since the start event; in that
                    // case the window reverts to the defaults.
                    if (limt.State == BrightLimit.BrightLimitState.OnStartDoStrategy)
                    {
                        limt.InitMaxAndMin();
                    }

                    _brightLimitDic[address].State = BrightLimit.BrightLimitState.OnStartDoStrategy;

                }

            }
        }
        /// <summary>
        /// Creates or overwrites the screen's window and marks it OnAdjusting, which keeps the next
        /// strategy end from resetting it. The address must not be null, because the dictionary
        /// lookup throws on a null key.
        /// </summary>
        internal void SetAlarmBrightRange(ScreenAddress screenAddress, float maxBrightPercent, float minBrightPercent)
        {
            if (_brightLimitDic.ContainsKey(screenAddress))
            {
                BrightLimit bl = _brightLimitDic[screenAddress];
                bl.MaxBrightPercent = maxBrightPercent;
                bl.MinBrightPercent = minBrightPercent;
                bl.State = BrightLimit.BrightLimitState.OnAdjusting;
            }
            else
            {
                BrightLimit bl = new BrightLimit();
                bl.MaxBrightPercent = maxBrightPercent;
                bl.MinBrightPercent = minBrightPercent;
                bl.State = BrightLimit.BrightLimitState.OnAdjusting;
                _brightLimitDic.Add(screenAddress, bl);
            }
        }

        /// <summary>
        /// Clamps against the screen's window. For example, with converted bounds of 51 and 204, a
        /// value of 30 becomes 51, 250 becomes 204 and 100 stays 100. A screen with no window gets
        /// its value back unchanged.
        /// </summary>
        internal byte GetLimitedBright(ScreenAddress screenAddress, byte brightValue)
        {
            if (_brightLimitDic.ContainsKey(screenAddress))
            {
                BrightLimit bl = _brightLimitDic[screenAddress];
                byte minValue = BrightValueHelper.BrightPercentToValue(bl.MinBrightPercent);
                byte maxValue = BrightValueHelper.BrightPercentToValue(bl.MaxBrightPercent);

                // The minimum is checked first, so a value below it returns the minimum even if
                // the minimum converts above the maximum.
                if (brightValue < minValue)
                {
                    return minValue;
                }
                if (brightValue > maxValue)
                {
                    return maxValue;
                }
            }
            return brightValue;
        }


    }
}
