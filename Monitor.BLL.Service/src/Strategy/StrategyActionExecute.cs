/*
 * Base for strategy actions: it holds the config and the action type, and a factory picks the
 * concrete class for a config. DoAction wraps the virtual ActionExecute and turns any exception
 * into a DoException call and a false result. Derived classes override ActionExecute and may
 * override DoException, which does nothing here.
 */
using Monitor.BLL.Common;
using Newtonsoft.Json;
using System;

namespace Monitor.BLL.Service.Strategy
{
    /// <summary>
    ///策略动作执行基类
    /// </summary>
    class StrategyActionExecute
    {
        StrategyActionConfig _config;
        public StrategyActionConfig Config { get { return _config; } }
        /// <summary>
        /// 动作类型
        /// </summary>
        public StrategyActionType ActionType { get; private set; }
        /// <summary>
        /// 策略动作执行体
        /// </summary>
        /// <param name="actionType"></param>
        /// <param name="config"></param>
        public StrategyActionExecute(StrategyActionType actionType, StrategyActionConfig config)
        {
            this._config = config;
            ActionType = actionType;
        }
        /// <summary>
        /// 执行动作
        /// </summary>
        public bool DoAction()
        {
            try
            {
                return ActionExecute();
            }
            catch (Exception ex)
            {
                DoException(ex);
                return false;
            }
        }
        /// <summary>
        /// 动作执行（派生类的实现）
        /// </summary>
        /// <returns></returns>
        public virtual bool ActionExecute()
        {
            // The base implementation does nothing and reports false; both derived actions return
            // this value after their own work.
            return false;
        }
        /// <summary>
        /// 执行过程出现的异常（派生类的实现）
        /// </summary>
        /// <param name="ex"></param>
        public virtual void DoException(Exception ex)
        {

        }
        /// <summary>
        /// 工厂模式，创建策略执行对象
        /// </summary>
        /// <returns></returns>
        public static StrategyActionExecute CreateActionExecute(StrategyActionConfig config)
        {
            // The choice follows config.DoAction.ActionType, not the ActionType property. Any
            // other type yields null, so callers must check for null before calling DoAction.
            if (config.DoAction.ActionType == StrategyActionType.AdjustBrightness)
            {
                return new AdjustBrightnessAction(config);
            }
            if (config.DoAction.ActionType == StrategyActionType.PowerManage)
            {
                return new PowerManagementAction(config);
            }
            return null;
        }
    }
}
