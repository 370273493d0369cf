/*
 * Per-screen strategy configuration in which each Strategy pairs a type with lists of rules and
 * actions, and the whole config can be cloned deeply. Setting Address recomputes Key from the
 * screen's SN, and each constructor stamps Time with the current time.
 */
namespace Monitor.BLL.Common
{
    using System;
    using System.Collections.Generic;

    public class StrategyConfig : ConfigBase
    {
        ScreenAddress _address;
        public ScreenAddress Address
        {
            get
            {
                return _address;
            }
            set
            {
                _address = value;
                // Reading SN means a null address throws; Key follows SN only.
                this.Key = SystemConfigToken.GetStrategyConfigToken(_address.SN);
            }
        }
        /// <summary>
        /// 策略集合
        /// </summary>
        public List<Strategy> StrategyTables { get; set; }

        public StrategyConfig()
        {
            this.Time = DateTime.Now;
        }

        public StrategyConfig(ScreenAddress address)
        {
            this.Address = address;
            this.Time = DateTime.Now;
        }

        /// <summary>
        /// The copy gets a fresh Time from its constructor rather than the source's, and Address is
        /// cloned through the setter so Key is derived again. A null or empty StrategyTables
        /// becomes an empty list, and each strategy is copied with its own Clone.
        /// </summary>
        public override object Clone()
        {
            var result = new StrategyConfig();
            if (this.Address != null)
            {
                result.Address = (ScreenAddress)this.Address.Clone();
            }
            result.StrategyTables = new List<Strategy>();
            if(StrategyTables!=null&&StrategyTables.Count>0)
            {
                foreach(var item in StrategyTables)
                {
                    result.StrategyTables.Add((Strategy)item.Clone());
                }
            }
            return result;
        }
    }

    /// <summary>
    /// 策略
    /// </summary>
    public class Strategy:ICloneable
    {
        #region 属性
          /// <summary>
        /// 规则类型
        /// </summary>
        public StrategyType StrategyType { get; set; }
        /// <summary>
        /// 规则说明
        /// </summary>
        public List<StrategyRule> Rules { get; set; }

        /// <summary>
        /// 处理方式
        /// </summary>
        public List<StrategyAction> Action { get; set; }
        #endregion
       

        #region 方法
        /// <summary>
        /// 拷贝
        /// </summary>
        /// <returns></returns>
        public object Clone()
        {
            // Copies the type and rebuilds both lists element by element with each element's
            // Clone, so the copy shares no list with the source; null lists become empty ones.
            Strategy item = new Strategy();
            item.StrategyType = this.StrategyType;
            item.Rules = new List<StrategyRule>();
            item.Action = new List<StrategyAction>();
            if (Rules != null && Rules.Count > 0)
            {
                foreach (var temp in Rules)
                {
                    item.Rules.Add((StrategyRule)temp.Clone());
                }
            }
            if (Action != null && Action.Count > 0)
            {
                foreach (var temp in Action)
                {
                    item.Action.Add((StrategyAction)temp.Clone());
                }
            }
            return item;
        }
        #endregion
    }
}
