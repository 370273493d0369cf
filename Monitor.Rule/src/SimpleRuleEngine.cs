/*
 * Checks one or more objects against a list of Rule entries. VerifyRules sorts the rules into
 * three groups. ALL rules and Any rules become RuleEngine.Rule objects, which the RuleEngine
 * library turns into predicates and its validator checks. CustomVerify rules instead call a
 * method, found by name, on the data object itself. The groups run in that order, and a later
 * group runs only if the earlier ones passed. VerifyRule is a one-item wrapper over VerifyRules.
 */
using RuleEngine;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Monitor.Rule
{
    /// <summary>
    /// 规则类
    /// </summary>
    public class Rule : ICloneable
    {
        /// <summary>
        /// 属性名 如 Number
        /// </summary>
        public string PropertyName { get; set; }
        /// <summary>
        /// 比较符 如 >   
        /// </summary>
        public Operator Operator { get; set; }
        /// <summary>
        /// 比较值 如 5
        /// </summary>
        public object Value { get; set; }
        /// <summary>
        /// 自定义验证方法名
        /// </summary>
        public string CustomVerifyName { get; set; }
        /// <summary>
        /// 规则集合关系 （规则集合 与 规则集合） 如果有自定义验证会 优增强与 规则集合验证  默认: And 
        /// </summary>
        public RulesOperator RulesOperator { get; set; }
        /// <summary>
        /// Every constructor except the five-argument one sets RulesOperator to ALL. Constructors
        /// that take no operator leave Operator at its zero value, Equal.
        /// </summary>
        public Rule(string propertyName)
        {
            PropertyName = propertyName;
            RulesOperator = RulesOperator.ALL;
        }
        public Rule()
        {
            RulesOperator = RulesOperator.ALL;
        }
        public Rule(string propertyName, Operator op, object value)
        {
            PropertyName = propertyName;
            Operator = op;
            Value = value;
            RulesOperator = RulesOperator.ALL;
        }
        /// <summary>
        /// Only this constructor sets CustomVerifyName, so a CustomVerify rule must be built here
        /// or have the property set afterwards.
        /// </summary>
        public Rule(string propertyName, Operator op, object value, string customname, RulesOperator rulesOperator)
        {
            PropertyName = propertyName;
            Operator = op;
            Value = value;
            CustomVerifyName = customname;
            RulesOperator = rulesOperator;
        }
        public Rule(string propertyName, Operator op)
        {
            PropertyName = propertyName;
            Operator = op;
            RulesOperator = RulesOperator.ALL;
        }

        /// <summary>
        /// Clone always produces a plain Rule, so a Rule&lt;T&gt;'s Values list is not carried into
        /// the copy, though the copy's Value still refers to the same object.
        /// </summary>
        public object Clone()
        {
            return new Rule(this.PropertyName, this.Operator, this.Value, this.CustomVerifyName, this.RulesOperator);
        }
    }
    /// <summary>
    /// 泛型 规则 
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class Rule<T> : Rule
    {
        /// <summary>
        /// 值集合
        /// </summary>
        public List<T> Values { get; set; }
        /// <summary>
        /// The Values list is also stored in Value, which VerifyRules reads for the
        /// comparison.
        /// </summary>
        public Rule(string propertyName, Operator op, List<T> values) : base(propertyName, op)
        {
            Values = values;
            Value = values;
        }

    }
    /// <summary>
    /// 用 C# 实现的规则引擎
    /// </summary>
    public class SimpleRuleEngine
    {
        /// <summary>
        /// 通过规则 验证
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="data"></param>
        /// <param name="rules"></param>
        /// <returns></returns>
        public bool VerifyRule<T>(T data, List<Rule> rules)
        {
            // Wraps the single item in a one-element array, so the empty-input and grouping
            // behaviour of VerifyRules applies unchanged.
            return VerifyRules<T>(new[] { data }, rules);
        }
        /// <summary>
        /// 通过规则 验证
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="datas"></param>
        /// <param name="rules"></param>
        /// <returns></returns>
        public bool VerifyRules<T>(T[] datas, List<Rule> rules)
        {
            // Missing or empty data or rules give false rather than true, so an empty rule list
            // never passes.
            if (datas == null || datas.Length == 0 || rules == null || rules.Count == 0)
            {
                return false;
            }
            List<RuleEngine.Rule> any_rules = new List<RuleEngine.Rule>();
            List<RuleEngine.Rule> all_rules = new List<RuleEngine.Rule>();
            List<Rule> custom_rules = new List<Rule>();
            // Example: the rules {Age > 18 with ALL, Name Like "a" with Any, a CustomVerify rule
            // naming IsOk} put one rule in each list. A CustomVerify rule goes to custom_rules
            // whatever its RulesOperator is.
            foreach (var item in rules)
            {
                if (item.Operator != Operator.CustomVerify)
                {
                    if (item.RulesOperator == RulesOperator.ALL)
                    {
                        all_rules.Add(new RuleEngine.Rule(item.PropertyName, GetOperatorType(item.Operator), item.Value));
                    }
                    else
                    {
                        any_rules.Add(new RuleEngine.Rule(item.PropertyName, GetOperatorType(item.Operator), item.Value));
                    }
                }
                else
                {
                    custom_rules.Add(item);
                }
            }
            // Starting at true means only groups that contain rules can fail the check. The
            // isVerify guards below skip later groups once an earlier one has failed.
            bool isVerify = true;
            //验证的 数据 必须同时满足 所有 rules
            if (all_rules.Count > 0)
            {
                isVerify &= VerifyRuleALLRule(datas, all_rules);
            }
            //验证的 数据 只要 满足 any_rules 中 一条 验证成功
            if (isVerify && any_rules.Count > 0)
            {
                isVerify &= VerifyRuleAnyRule(datas, any_rules);
            }
            //验证的 数据 根据 检验方法名 验证 符合 再通过 
            if (isVerify && custom_rules.Count > 0)
            {
                // Every custom rule runs on every item with no early exit. One false result keeps
                // the result false because of the &=, while a null return from the method is
                // ignored.
                foreach (var data in datas)
                {
                    foreach (var rule in custom_rules)
                    {
                        // The property is looked up on the declared type T, but the method is
                        // looked up on the item's runtime type. The method receives the property
                        // value as its single argument, and a non-null result is cast to bool.
                        object v1 = GetPropertyObject(data, rule.PropertyName);
                        object v2 = data.GetType().GetMethod(rule.CustomVerifyName).Invoke(data, new[] { v1 });
                        if (v2 != null)
                        {
                            isVerify &= (bool)v2;
                        }
                    }
                }
            }
            return isVerify;
        }
        /// <summary>
        /// 验证项 只满足其中任意一条 
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="data">要验证的实体</param>
        /// <param name="rules">规则集合</param>
        /// <returns></returns>
        private bool VerifyRuleAnyRule<T>(T[] data, List<RuleEngine.Rule> rules)
        {
            // Both private helpers create a new engine and validator on each call. They differ
            // only in which validator method checks the data array against the predicates built
            // from the rules.
            var engine = new RuleEngine.RuleEngine();
            var validator = new RuleEngine.RuleValidator();
            Func<T, bool>[] promoteRules = engine.CombineRules<T>(rules.ToArray());
            var isSatisfied = validator.ValidateRulesAny(data, promoteRules);
            return isSatisfied;
        }
        /// <summary>
        /// 验证项 满足 所有的 
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="data">要验证的实体</param>
        /// <param name="rules">规则集合</param>
        /// <returns></returns>
        private bool VerifyRuleALLRule<T>(T[] data, List<RuleEngine.Rule> rules)
        {
            var engine = new RuleEngine.RuleEngine();
            var validator = new RuleEngine.RuleValidator();
            Func<T, bool>[] promoteRules = engine.CombineRules<T>(rules.ToArray());
            var isSatisfied = validator.ValidateRulesAll(data, promoteRules); //满足全部的规则!
            return isSatisfied;
        }
        /// <summary>
        /// 获取属性值
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="data"></param>
        /// <param name="propertyname"></param>
        /// <returns></returns>
        private object GetPropertyObject<T>(T data, string propertyname)
        {
            // If T has no public property with this name, GetProperty returns null and the
            // GetValue call throws.
            return typeof(T).GetProperty(propertyname).GetValue(data);
        }
        /// <summary>
        /// 获取验证符
        /// </summary>
        /// <param name="op"></param>
        /// <returns></returns>
        private RuleEngine.Operator GetOperatorType(Operator op)
        {
            // Aliases such as MoreThan or GreaterEq share values with the main members, so they
            // reach the same case labels. CustomVerify has no case and would fall back to Equal,
            // but VerifyRules filters it out before calling here.
            switch (op)
            {
                case Operator.Equal:
                    return RuleEngine.Operator.Equal;
                case Operator.FoundIn:
                    return RuleEngine.Operator.FoundIn;
                case Operator.GreaterThan:
                    return RuleEngine.Operator.GreaterThan;
                case Operator.GreaterThanOrEqual:
                    return RuleEngine.Operator.GreaterThanOrEqual;
                case Operator.LessThan:
                    return RuleEngine.Operator.LessThan;
                case Operator.LessThanOrEqual:
                    return RuleEngine.Operator.LessThanOrEqual;
                case Operator.Like:
                    return RuleEngine.Operator.Like;
                case Operator.NotEqual:
                    return RuleEngine.Operator.NotEqual;
                case Operator.NotFoundIn:
                    return RuleEngine.Operator.NotFoundIn;
                default:
                    return RuleEngine.Operator.Equal;
            }
        }
    }
}
