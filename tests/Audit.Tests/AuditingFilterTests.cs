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
    }
}
