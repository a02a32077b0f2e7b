using System.Collections.Generic;
using SelsaRen.Comply.Processor.Distributed.Managers;
using SelsaRen.Comply.Shared;
using SelsaRen.Comply.Shared.Alerts;
using SelsaRen.Comply.Shared.Event;
using Xunit;

namespace Comply.Processor.Distributed.Tests
{
    public class TraceTranslatorTests
    {
        // A configuration as the console writes it: the audited operations, and under them a login filter (a leaf). The
        // translator works on a copy of it, which is how it finds the names the trace's filter takes.
        [Fact]
        public void LoginFilterOfTheConfiguration_BecomesTheTracesIncludedLogins()
        {
            var configuration = new AuditingConfiguration();
            configuration.FilterConditions.Add(new Condition
            {
                PropertyName = "Operation",
                MatchingOperation = MatchingOperation.Equals,
                Values = new List<object> { OperationType.Update, OperationType.Delete },
                NextConditions = new List<Condition>
                {
                    new Condition { PropertyName = "LoginName", MatchingOperation = MatchingOperation.Equals, Values = new List<object> { "sa", "app" } }
                }
            });

            bool? loginsIncluded, databasesIncluded;
            var logins = AuditingConfigurationToTraceTranslator.ExtractNames(configuration, e => e.LoginName, true, out loginsIncluded);
            var databases = AuditingConfigurationToTraceTranslator.ExtractNames(configuration, e => e.DatabaseName, true, out databasesIncluded);

            Assert.True(loginsIncluded);
            Assert.Equal(new[] { "sa", "app" }, logins);
            Assert.Null(databasesIncluded);
            Assert.Empty(databases);
        }
    }
}
