/*
 * Turns an AdjustBrightness strategy action into an alarm brightness range for the action's screen
 * address. The constructor takes the brightness operator from the Ioc container. ActionExecute
 * folds the action's parameters into a high and a low bound, passes them to SetAlarmBrightRange
 * and then returns the base result.
 */
using Monitor.BLL.Common;
using Monitor.BLL.Service.Bright;
using Monitor.Ioc;
using Monitor.Rule;

namespace Monitor.BLL.Service.Strategy
{
    /// <summary>
    /// 亮度调节动作执行
    /// </summary>
    class AdjustBrightnessAction : StrategyActionExecute
    {
        IScreenBrightOperate _brightOperate;
        public AdjustBrightnessAction(StrategyActionConfig config) : base(StrategyActionType.AdjustBrightness, config)
        {
            _brightOperate = Monitor.Ioc.Ioc.Get<IScreenBrightOperate>();
        }
        /// <summary>
        /// 亮度调节动作
        /// </summary>
        /// <returns></returns>
        public override bool ActionExecute()
        {
            var paras = Config.DoAction.Parameters;
            // The defaults of 100 and 0 leave a bound open when no parameter sets it. Parameters
            // apply in order and later ones overwrite earlier ones: Greater 80 then LessEq 20
            // gives hv 80 and lv 20, and a later Equal 50 would set both to 50.
            float hv = 100f;
            float lv = 0f;
            foreach (var item in paras)
            {
                AdjustBrightnessParameter pa = item as AdjustBrightnessParameter;
                if (pa.Op == Operator.Greater || pa.Op == Operator.GreaterEq)
                {
                    hv = pa.BrightneeValue;
                }
                else if (pa.Op == Operator.Less || pa.Op == Operator.LessEq)
                {
                    lv = pa.BrightneeValue;
                }
                else if (pa.Op == Operator.Equal)
                {
                    lv = pa.BrightneeValue;
                    hv = pa.BrightneeValue;
                }
            }
            _brightOperate.SetAlarmBrightRange(Config.Address, hv, lv);
            return base.ActionExecute();
        }
    }
}
