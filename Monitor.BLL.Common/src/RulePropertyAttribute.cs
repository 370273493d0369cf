using System;
using Monitor.Rule;

namespace Monitor.BLL.Common
{
    /// <summary>
    /// AllowMultiple lets one property carry a rule for each severity level, which GetDefineRules
    /// collects.
    /// </summary>
    [AttributeUsage(
        AttributeTargets.Property,
        AllowMultiple = true)]//多重规则支持
    public class RulePropertyAttribute : Attribute
    {
        /// <summary>
        /// Level defaults to AlarmLevel.Default and IsUsedDedineRule to false, so an attribute with
        /// no named arguments adds no default rule.
        /// </summary>
        public RulePropertyAttribute()
        {
        }
        /// <summary>
        /// 是否使用参与构建规则的规则表
        /// </summary>
        public bool IsUsedDedineRule { get; set; }

        /// <summary>
        /// 自定义规则对比的值
        /// </summary>
        public object DefineValue { get; set; }

        /// <summary>
        /// 自定义规则的运算符
        /// </summary>
        public Operator OP { get; set; }

        /// <summary>
        /// 自定义规则的多重规则计算枚举
        /// </summary>
        public RulesOperator RulesOperator { get; set; }

        /// <summary>
        /// 规则严重等级
        /// </summary>
        public AlarmConfig.AlarmLevel Level { get; set; }

        /// <summary>
        /// 自定义规则的显示名字
        /// </summary>
        public string CustomVerifyName { get; set; }
    }
}
