/*
 * Sets screen brightness through one cached base operator per screen, and clamps each requested
 * value through ScreenBrightLimitManager before passing it on. Operators are built on first use
 * and are rebuilt or dropped when ScreenInfoService reports screen or port changes, so later calls
 * use the current sender and scan-board info. Strategy start and end events from StrategyEngine
 * are passed to the limit manager, which decides when an alarm range reverts to the full range.
 */
using Monitor.BLL.BaseService;
using Monitor.BLL.Common;
using Monitor.BLL.Service.Cycle;
using Monitor.BLL.Service.Smart;
using Monitor.BLL.Service.Strategy;
using Monitor.Ioc;
using System.Collections.Generic;
using System.Linq;


namespace Monitor.BLL.Service.Bright
{    
    public class ScreenBrightOperateService : IScreenBrightOperate

    {
        /// <summary>
        /// Step size and interval that SmartBrightEngine passes to GraduallySetScreenBrightValue
        /// when it asks for a gradual change.
        /// </summary>
        public static readonly byte Default_BrightnessValueInterval = 4;
        public static readonly int Default_TimeInterval = 100;
        private IScreenInfoGet _screenService;
        /// <summary>
        /// Limit window per screen; its entries stay when a screen's operator is removed from
        /// _screenBrightOperateDic.
        /// </summary>
        private ScreenBrightLimitManager _brightLimitManager = new ScreenBrightLimitManager();
        /// <summary>
        /// Cache of per-screen operators, filled by PullScreenBrightBaseOperate and refreshed by
        /// the screen-change handlers.
        /// </summary>
        private Dictionary<ScreenAddress, BaseService.Bright.IScreenBrightBaseOperate> _screenBrightOperateDic = new Dictionary<ScreenAddress, BaseService.Bright.IScreenBrightBaseOperate>();

        public ScreenBrightOperateService()
        {
            _screenService = Ioc.Ioc.Get<ScreenInfoService>();
            _screenService.OnRudeChange -= _screenService_OnRudeChange;
            _screenService.OnRudeChange += _screenService_OnRudeChange;
            _screenService.OnScreenChange -= _screenService_OnScreenChange;
            _screenService.OnScreenChange += _screenService_OnScreenChange;
            StrategyEngine strategyEngine = Ioc.Ioc.Get<StrategyEngine>();
            strategyEngine.OnStartDoStrategy += StrategyEngine_OnStartDoStrategy;
            strategyEngine.OnOverDoStrategy += StrategyEngine_OnOverDoStrategy;
        } 
        /// <summary>
        /// When the current level cannot be read, this falls back to an immediate clamped set.
        /// Otherwise it steps from the read level to the clamped target, using the given step size
        /// and interval.
        /// </summary>
        public bool GraduallySetScreenBrightValue(ScreenAddress screenAddress, byte brightnessValue, byte brightnessValueInterval, int timeInterval)
        {
            byte brightValue;
            if (!TryReadScreenBrightValue(out brightValue))
            {
                return SetScreenBrightValue(screenAddress, brightnessValue);
            }
            BaseService.Bright.IScreenBrightBaseOperate bso = PullScreenBrightBaseOperate(screenAddress);
            // Only the target is clamped; the start value is the level read from the screen.
            byte brightValueTarget = _brightLimitManager.GetLimitedBright(screenAddress, brightnessValue);
            return bso.GraduallySetScreenBrightValue(brightValue, brightValueTarget, brightnessValueInterval, timeInterval);
        }

        /// <summary>
        /// Clamps first, so a value outside the screen's alarm range is sent as the nearest bound.
        /// </summary>
        public bool SetScreenBrightValue(ScreenAddress screenAddress, byte brightnessValue)
        {
            BaseService.Bright.IScreenBrightBaseOperate bso = PullScreenBrightBaseOperate(screenAddress);
            byte brightValueTarget = _brightLimitManager.GetLimitedBright(screenAddress, brightnessValue);
            return bso.SetScreenBrightValue( brightValueTarget);
        }
        public bool SetScreenBrightHeartbeat(ScreenAddress screenAddress)
        {     
            return PullScreenBrightBaseOperate(screenAddress).SetScreenBrightHeartbeat() ;
        }

        /// <summary>
        /// Stores the range first, so the check below and any set that follows both use it. If the
        /// current level can be read and is already inside the range, nothing is sent. Otherwise
        /// the screen goes to the midpoint: for example, max 80 and min 20 give 50%, which is
        /// converted to a byte and clamped again by SetScreenBrightValue.
        /// </summary>
        public void SetAlarmBrightRange(ScreenAddress screenAddress, float maxBrightPercent, float minBrightPercent)
        {
            _brightLimitManager.SetAlarmBrightRange(screenAddress, maxBrightPercent, minBrightPercent);
            byte brightValue;
            bool readSuccess = TryReadScreenBrightValue(out brightValue);
            if (readSuccess)
            {
                byte sureBrightValue = _brightLimitManager.GetLimitedBright(screenAddress,brightValue);
                if (sureBrightValue == brightValue)
                {
                    return;
                }
            }
            byte middleBrightValue = BrightValueHelper.BrightPercentToValue((maxBrightPercent + minBrightPercent) / 2);
            SetScreenBrightValue(screenAddress, middleBrightValue);
        }
        /// <summary>
        /// Handles removals first, then additions, then changes. An added or changed screen always
        /// gets a newly built operator, so it picks up new sender and scan-board info.
        /// </summary>
        private void _screenService_OnScreenChange(object sender, ScreenChangeEventArgs e)
        {
            if (e == null)
            {
                return;
            }

            if (e.RemoveAddress != null && e.RemoveAddress.Count > 0)
            {
                for (int i = 0; i < e.RemoveAddress.Count; i++)
                {
                    if (_screenBrightOperateDic.ContainsKey(e.RemoveAddress[i]))
                    {
                        _screenBrightOperateDic.Remove(e.RemoveAddress[i]);
                    }
                }
            }

            if (e.AddAddress != null && e.AddAddress.Count > 0)
            {
                for (int i = 0; i < e.AddAddress.Count; i++)
                {
                    AddOrUpdateBaseOperate(e.AddAddress[i]);
                }
            }

            if (e.ChangeAddress != null && e.ChangeAddress.Count > 0)
            {
                for (int i = 0; i < e.ChangeAddress.Count; i++)
                {
                    AddOrUpdateBaseOperate(e.ChangeAddress[i]);
                }
            }
        }
        /// <summary>
        /// Replaces any existing operator instead of reusing it; the old instance is just dropped
        /// from the cache.
        /// </summary>
        private void AddOrUpdateBaseOperate(ScreenAddress screenAddress)
        {
            BaseService.Bright.IScreenBrightBaseOperate bso = FoundIScreenBrightBaseOperate(screenAddress);
            if (_screenBrightOperateDic.ContainsKey(screenAddress))
            {
                _screenBrightOperateDic[screenAddress] = bso;
            }
            else
            {
                _screenBrightOperateDic.Add(screenAddress, bso);
            }
        }
        /// <summary>
        /// For each changed port, rebuilds the operator of every screen that ScreenInfoService
        /// lists on it; entries with a null screen or address are skipped.
        /// </summary>
        private void _screenService_OnRudeChange(object sender, RudeConfigChangeEventArgs e)
        {
            if (e != null && e.ChangeComs != null && e.ChangeComs.Count > 0)
            {
                for (int i = 0; i < e.ChangeComs.Count; i++)
                {
                    List<SystemScreenInfo> screens = _screenService.GetSystemScreens(e.ChangeComs[i]).ToList();
                    foreach (SystemScreenInfo screen in screens)
                    {
                        if (screen != null && screen.Address != null)
                        {
                            AddOrUpdateBaseOperate(screen.Address);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Forwards only the address; the limit manager ignores addresses it has no window for.
        /// </summary>
        private void StrategyEngine_OnOverDoStrategy(object sender, OnOverDoStrategyEventArgs e)
        {
            if (e != null)
            {
                _brightLimitManager.StrategyEngine_OnOverDoStrategy(this, e.Address);
            }
        }

        private void StrategyEngine_OnStartDoStrategy(object sender, OnStartDoStrategyEventArgs e)
        {
            if (e != null)
            {
                _brightLimitManager.StrategyEngine_OnStartDoStrategy(this, e.Address);
            }
        }


        /// <summary>
        /// Returns the cached operator, or builds, caches and returns a new one, so only the first
        /// call for a screen pays the build cost.
        /// </summary>
        private BaseService.Bright.IScreenBrightBaseOperate PullScreenBrightBaseOperate(ScreenAddress screenAddress)
        {
            if (_screenBrightOperateDic.ContainsKey(screenAddress))
            {
                return _screenBrightOperateDic[screenAddress];
            }
            BaseService.Bright.IScreenBrightBaseOperate bso = FoundIScreenBrightBaseOperate(screenAddress);
            _screenBrightOperateDic.Add(screenAddress, bso);
            return bso;
        }

        /// <summary>
        /// Builds a new operator bound to the screen's current sender and scan-board info without
        /// caching it; the callers decide whether to add it or replace an existing one.
        /// </summary>
        private BaseService.Bright.IScreenBrightBaseOperate FoundIScreenBrightBaseOperate(ScreenAddress screenAddress)
        {
            BaseService.Bright.IScreenBrightBaseOperate bso = new BaseService.Bright.ScreenBrightOperateBaseService();
            SenderAddressCollection senderAddressCollection = _screenService.GetSystemSenderInfo(screenAddress);
            ScanBDReadAddressCollection scanBDReadAddressCollection = _screenService.GetSystemScanBDInfo(screenAddress);
            bso.Init(screenAddress, senderAddressCollection, scanBDReadAddressCollection);
            return bso;
        }

        private bool TryReadScreenBrightValue(out byte brightValue)
        {
            brightValue = 0x00;
            return false;
        }

    }
}
