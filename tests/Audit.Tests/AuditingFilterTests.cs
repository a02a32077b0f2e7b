using System.Collections.Generic;
using SelsaRen.Audit.Shared;
using SelsaRen.Audit.Shared.Alerts;
using SelsaRen.Audit.Shared.Packages;
using Xunit;

namespace Audit.Tests
{
    public class AuditingFilterTests
    {
        // The auditing filter of the processors: login is sa AND database contains "Sales".
        [Fact]
        public void EventsPassTheFilterOnlyWhenBothConditionsMatch()
        {
            var conditions = new List<Condition>
            {
                new Condition { PropertyName = "LoginName", MatchingOperation = MatchingOperation.Equals, Values = new List<object> { "sa" } },
                new Condition { PropertyName = "DatabaseName", MatchingOperation = MatchingOperation.Contains, Values = new List<object> { "sales" }, LogicalOperator = LogicalOperator.And },
            };
            var filter = new CachedFilter(conditions);

            Assert.True(filter.PassesFilter(new AuditEvent { LoginName = "SA", DatabaseName = "EuropeSalesDb" }));
            Assert.False(filter.PassesFilter(new AuditEvent { LoginName = "sa", DatabaseName = "Hr" }));
            Assert.False(filter.PassesFilter(new AuditEvent { LoginName = "bob", DatabaseName = "Sales" }));
        }

        // Over five values the filter looks them up in a set: "greater than" still means greater
        // than any of the values, "less than" less than any of them.
        [Fact]
        public void GreaterAndLessThanOverMoreThanFiveValues_MatchWhenAnyValueDoes()
        {
            var values = new List<object> { "b", "c", "e", "f", "g", "h" };
            var greater = new CachedFilter(new List<Condition> { new Condition { PropertyName = "LoginName", MatchingOperation = MatchingOperation.GreaterThan, Values = values } });
            var less = new CachedFilter(new List<Condition> { new Condition { PropertyName = "LoginName", MatchingOperation = MatchingOperation.LessThan, Values = values } });

            Assert.True(greater.PassesFilter(new AuditEvent { LoginName = "d" }));
            Assert.False(greater.PassesFilter(new AuditEvent { LoginName = "a" }));
            Assert.True(less.PassesFilter(new AuditEvent { LoginName = "d" }));
            Assert.False(less.PassesFilter(new AuditEvent { LoginName = "z" }));
        }

        [Fact]
        public void FilterWithoutConditions_IsDescribedAsEmpty()
        {
            Assert.Equal(string.Empty, new CachedFilter(new List<Condition>()).ToString());
        }
    }
}
