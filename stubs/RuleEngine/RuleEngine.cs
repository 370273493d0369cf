// Stand-in for the third-party RuleEngine library (not served by any registry): only the members
// Monitor.Rule's SimpleRuleEngine calls. A rule (member, operator, target value) is compiled to a
// predicate with System.Linq.Expressions, so a member type's own operators (==, <, > ...) take
// part.
using System;
using System.Collections;
using System.Linq;
using System.Linq.Expressions;

namespace RuleEngine
{
    public enum Operator
    {
        Equal,
        NotEqual,
        GreaterThan,
        LessThan,
        GreaterThanOrEqual,
        LessThanOrEqual,
        FoundIn,
        NotFoundIn,
        Like
    }

    public class Rule
    {
        public string MemberName { get; set; }
        public Operator Operator { get; set; }
        public object TargetValue { get; set; }

        public Rule(string memberName, Operator op, object targetValue)
        {
            MemberName = memberName;
            Operator = op;
            TargetValue = targetValue;
        }
    }

    public class RuleEngine
    {
        public Func<T, bool>[] CombineRules<T>(Rule[] rules)
        {
            return rules.Select(CompileRule<T>).ToArray();
        }

        public Func<T, bool> CompileRule<T>(Rule rule)
        {
            var param = Expression.Parameter(typeof(T));
            Expression member = Expression.PropertyOrField(param, rule.MemberName);
            Expression body;
            switch (rule.Operator)
            {
                case Operator.FoundIn:
                case Operator.NotFoundIn:
                    var values = ((IEnumerable)rule.TargetValue).Cast<object>().ToArray();
                    Func<object, bool> contains = v => values.Any(x => Equals(x, v));
                    body = Expression.Invoke(Expression.Constant(contains), Expression.Convert(member, typeof(object)));
                    if (rule.Operator == Operator.NotFoundIn)
                        body = Expression.Not(body);
                    break;
                case Operator.Like:
                    body = Expression.Call(Expression.Call(member, "ToString", null), "Contains", null,
                        Expression.Constant(Convert.ToString(rule.TargetValue)));
                    break;
                default:
                    body = Compare(ToExpressionType(rule.Operator), member, rule.TargetValue);
                    break;
            }
            return Expression.Lambda<Func<T, bool>>(body, param).Compile();
        }

        /// <summary>
        /// Uses an operator the member's type declares for the target's type when there is one;
        /// otherwise the target is converted to the member's type.
        /// </summary>
        private static Expression Compare(ExpressionType type, Expression member, object target)
        {
            if (target != null)
            {
                try
                {
                    return Expression.MakeBinary(type, member, Expression.Constant(target));
                }
                catch (InvalidOperationException)
                {
                }
            }
            Type memberType = Nullable.GetUnderlyingType(member.Type) ?? member.Type;
            object value = target == null ? null
                : memberType.IsEnum ? Enum.ToObject(memberType, target)
                : Convert.ChangeType(target, memberType);
            return Expression.MakeBinary(type, member, Expression.Constant(value, member.Type));
        }

        private static ExpressionType ToExpressionType(Operator op)
        {
            switch (op)
            {
                case Operator.NotEqual: return ExpressionType.NotEqual;
                case Operator.GreaterThan: return ExpressionType.GreaterThan;
                case Operator.LessThan: return ExpressionType.LessThan;
                case Operator.GreaterThanOrEqual: return ExpressionType.GreaterThanOrEqual;
                case Operator.LessThanOrEqual: return ExpressionType.LessThanOrEqual;
                default: return ExpressionType.Equal;
            }
        }
    }

    public class RuleValidator
    {
        /// <summary>Every item satisfies every rule.</summary>
        public bool ValidateRulesAll<T>(T[] data, Func<T, bool>[] rules)
        {
            return data.All(d => rules.All(r => r(d)));
        }

        /// <summary>Every item satisfies at least one rule.</summary>
        public bool ValidateRulesAny<T>(T[] data, Func<T, bool>[] rules)
        {
            return data.All(d => rules.Any(r => r(d)));
        }
    }
}
