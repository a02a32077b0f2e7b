using System.Collections.Generic;
using SelsaRen.Audit.Shared.Alerts;
using SelsaRen.Audit.Shared.Packages;
using Xunit;

namespace Audit.Tests
{
    public class AlertRuleTests
    {
        // An audit event alert fires for events that meet its conditions (login is not sa, or a failed statement).
        [Fact]
        public void AuditEventAlertMatchesItsConditions()
        {
            var monitor = new AuditEventMonitor(new List<Condition>
            {
                new Condition { PropertyName = "LoginName", MatchingOperation = MatchingOperation.NotEquals, Values = new List<object> { "sa" } },
                new Condition { PropertyName = "Success", MatchingOperation = MatchingOperation.Equals, Values = new List<object> { false }, LogicalOperator = LogicalOperator.Or },
            });

            Assert.True(monitor.ConditionFunc(new AuditEvent { LoginName = "bob", Success = true }));
            Assert.True(monitor.ConditionFunc(new AuditEvent { LoginName = "sa", Success = false }));
            Assert.False(monitor.ConditionFunc(new AuditEvent { LoginName = "sa", Success = true }));
        }
    }
}
