/*
 * Data model for the action taken when a strategy rule fires: an action type plus parameter
 * objects, with brightness and power-switch parameters as subclasses. Every class implements
 * ICloneable and copies nested objects deeply, so a cloned action can be edited without touching
 * the original. The one exception is ExParames, whose list is new but whose elements are shared.
 */
using Monitor.HWAccesser.Common;
using Monitor.Rule;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Monitor.BLL.Common
{
    //动作指用户针对策略规则做的具体处理，动作有可能也需要参数
    public class StrategyAction : ICloneable
    {
        public StrategyActionType ActionType { get; set; }

        /// <summary>
        /// 参数列表
        /// 支持调亮度/电源开关参数
        /// </summary>
        public List<StrategyActionParameter> Parameters { get; set; }

        #region clone

        /// <summary>
        /// The clone always gets a non-null Parameters list, which is empty when the source list is
        /// null or empty. Each parameter goes through its virtual Clone, so an
        /// AdjustBrightnessParameter stays that subclass in the copy.
        /// </summary>
        public object Clone()
        {
            var action = new StrategyAction();
            action.ActionType = ActionType;
            action.Parameters = new List<StrategyActionParameter>();
            if (Parameters != null && Parameters.Count > 0)
            {
                foreach (var item in Parameters)
                {
                    action.Parameters.Add(item.Clone() as StrategyActionParameter);
                }
            }
            return action;
        }

        #endregion
    }

    public class StrategyActionParameter : ICloneable
    {
        /// <summary>
        /// 扩展的属性，每种动作对应的参数类型不一样，不同的参数放在以下属性中
        /// 子表使用
        /// 在避免父表增加字段和减少子类使用数据库操作上做的折中
        /// </summary>
        public List<object> ExParames { get; set; }

        #region clone

        public virtual object Clone()
        {
            var item = new StrategyActionParameter();
            // ToList makes a new list that holds the same element objects; a null ExParames stays
            // null.
            item.ExParames = ExParames?.ToList();
            return item;
        }

        #endregion
    }
    /// <summary>
    /// 亮度调整参数
    /// </summary>
    public class AdjustBrightnessParameter : StrategyActionParameter
    {
        public int BrightneeValue { get; set; }

        public Operator Op { get; set; }

        #region clone

        /// <summary>
        /// The override copies ExParames itself instead of calling base.Clone, because base.Clone
        /// would create a plain StrategyActionParameter.
        /// </summary>
        public override object Clone()
        {
            var item = new AdjustBrightnessParameter();
            item.ExParames = ExParames?.ToList();
            item.BrightneeValue = BrightneeValue;
            item.Op = Op;
            return item;
        }

        #endregion
    }

    /// <summary>
    /// 电源管理参数
    /// </summary>
    public class PowerManagerParameter : StrategyActionParameter
    {
        public List<PowerManagerItem> PowerItems { get; set; }

        #region clone

        public override object Clone()
        {
            var item = new PowerManagerParameter();
            item.ExParames = ExParames?.ToList();
            // As in StrategyAction.Clone, the copy's list is never null, even when PowerItems is.
            item.PowerItems = new List<PowerManagerItem>();
            if (PowerItems != null && PowerItems.Count > 0)
            {
                foreach (var pitem in PowerItems)
                {
                    item.PowerItems.Add(pitem.Clone() as PowerManagerItem);
                }
            }
            return item;
        }

        #endregion
    }

    public class PowerManagerItem : ICloneable
    {
        public FunctionCardLoction Loction { get; set; }

        /// <summary>
        /// 0-15,支持16路电源开关控制
        /// </summary>
        public int PowerIndex { get; set; }

        public PowerManagerOperatorType OperatorType { get; set; }

        #region clone

        public object Clone()
        {
            // Loction is copied through its own Clone; a null Loction stays null.
            return new PowerManagerItem { Loction = Loction?.Clone()as FunctionCardLoction, PowerIndex = PowerIndex, OperatorType = OperatorType };
        }

        #endregion
    }
}
