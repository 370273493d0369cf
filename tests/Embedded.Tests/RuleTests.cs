/*
 * Checks SimpleRuleEngine, which tests an object's members against a list of Rule values. Each
 * Rule names a member, an Operator and a target, optionally a method name, and a RulesOperator.
 * The RulesOperator puts the rule in the ALL group, where every rule must hold, or the Any group,
 * where one must. Reading is the checked object and Verify wraps the single-object call.
 */
using System.Collections.Generic;
using Monitor.Rule;
using Xunit;

namespace Embedded.Tests
{
    public class RuleTests
    {
        /// <summary>
        /// The object under test; the rules reach its members by names given as strings, so
        /// renaming a property breaks every rule that names it.
        /// </summary>
        public class Reading
        {
            public float Temperature { get; set; }
            public int Count { get; set; }
            public string Name { get; set; }
            /// <summary>
            /// Used by the CustomVerify rule: it receives the Temperature value as object and casts
            /// it to float, so it only works for a float member.
            /// </summary>
            public bool VerifyHot(object temperature) { return (float)temperature > 50; }
        }

        static bool Verify(Reading r, params Rule[] rules)
        {
            // Copies the rules into a List because VerifyRule takes a list; rules made without a
            // RulesOperator act as ALL rules, as the first two checks show.
            return new SimpleRuleEngine().VerifyRule(r, new List<Rule>(rules));
        }

        [Fact]
        public void AllRulesMustHoldAndAnyNeedsOne()
        {
            var r = new Reading { Temperature = 60f, Count = 3, Name = "Sender1" };
            Assert.True(Verify(r, new Rule("Temperature", Operator.GreaterThan, 40f), new Rule("Count", Operator.LessThan, 5)));
            Assert.False(Verify(r, new Rule("Temperature", Operator.GreaterThan, 40f), new Rule("Count", Operator.GreaterThan, 5)));
            // Only the second Any rule holds (Count is 3), and one is enough.
            Assert.True(Verify(r,
                new Rule("Temperature", Operator.LessThan, 0f, null, RulesOperator.Any),
                new Rule("Count", Operator.Equal, 3, null, RulesOperator.Any)));
            Assert.False(Verify(r,
                new Rule("Temperature", Operator.LessThan, 0f, null, RulesOperator.Any),
                new Rule("Count", Operator.Equal, 4, null, RulesOperator.Any)));
            // a failing ALL group fails the whole check even when an Any rule holds
            Assert.False(Verify(r, new Rule("Count", Operator.Equal, 4),
                new Rule("Count", Operator.Equal, 3, null, RulesOperator.Any)));
        }

        [Fact]
        public void EachOperatorComparesTheMember()
        {
            var r = new Reading { Temperature = 25.5f, Count = 7, Name = "ScanBoard" };
            Assert.True(Verify(r, new Rule("Count", Operator.Equal, 7)));
            Assert.True(Verify(r, new Rule("Count", Operator.NotEqual, 8)));
            Assert.False(Verify(r, new Rule("Count", Operator.NotEqual, 7)));
            Assert.True(Verify(r, new Rule("Count", Operator.GreaterThanOrEqual, 7)));
            Assert.False(Verify(r, new Rule("Count", Operator.GreaterThan, 7)));
            Assert.True(Verify(r, new Rule("Count", Operator.LessThanOrEqual, 7)));
            Assert.False(Verify(r, new Rule("Count", Operator.LessThan, 7)));
            // an int target against a float member is converted to the member's type
            Assert.True(Verify(r, new Rule("Temperature", Operator.GreaterThan, 25)));
            Assert.True(Verify(r, new Rule("Count", Operator.FoundIn, new List<int> { 1, 7 })));
            Assert.False(Verify(r, new Rule("Count", Operator.NotFoundIn, new List<int> { 1, 7 })));
            // Like holds when the member's text contains the target: "ScanBoard" contains "Board"
            // but not "Sender".
            Assert.True(Verify(r, new Rule("Name", Operator.Like, "Board")));
            Assert.False(Verify(r, new Rule("Name", Operator.Like, "Sender")));
        }

        [Fact]
        public void CustomVerifyCallsTheNamedMethodWithThePropertyValue()
        {
            // The target is null; the engine calls the named method on the checked object with the
            // Temperature value and uses its result, so 70 gives true and 20 gives false.
            var rule = new Rule("Temperature", Operator.CustomVerify, null, "VerifyHot", RulesOperator.ALL);
            Assert.True(Verify(new Reading { Temperature = 70f }, rule));
            Assert.False(Verify(new Reading { Temperature = 20f }, rule));
        }

        [Fact]
        public void NoRulesOrNoDataIsAFailure()
        {
            var engine = new SimpleRuleEngine();
            // An empty rule list gives false rather than a vacuous true. VerifyRules with an empty
            // object array also gives false, even though the rule would hold for a default Reading
            // whose Count is 0.
            Assert.False(engine.VerifyRule(new Reading(), new List<Rule>()));
            Assert.False(engine.VerifyRules(new Reading[0], new List<Rule> { new Rule("Count", Operator.Equal, 0) }));
        }
    }
}
