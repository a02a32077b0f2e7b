using System.Collections.Generic;
using System.Linq;
using SelsaRen.Comply.Processor.Distributed;
using SelsaRen.Comply.Processor.Distributed.Trace;
using SelsaRen.Comply.Shared;
using SelsaRen.Comply.Shared.Alerts;
using SelsaRen.Comply.Shared.Event;
using Xunit;

namespace Comply.Processor.Distributed.Tests
{
    public class TraceEventFilteringTests
    {
        private static List<TraceEvent> Transaction(long id, string login, string sql, int commitSubClass)
        {
            return new List<TraceEvent>
            {
                new TraceEvent { EventClass = TraceEventId.ObjectAccessed, EventSubClass = 1, TransactionId = id, LoginName = login, DatabaseName = "[Sales]", ParentName = "dbo", ObjectName = "[Orders]", TextData = sql, ServerName = "SRV1" },
                new TraceEvent { EventClass = TraceEventId.SqlStmtCompleted, TransactionId = id, LoginName = login },
                new TraceEvent { EventClass = TraceEventId.SqlTransaction, EventSubClass = commitSubClass, TransactionId = id, LoginName = login },
            };
        }

        [Fact]
        public void TraceRows_BecomeAuditEvents_ThatPassTheAuditingFilter()
        {
            var rows = Transaction(5, "sa", "UPDATE dbo.Orders SET Qty = 2", 1)
                .Concat(Transaction(6, "app", "DELETE FROM dbo.Orders", 1))
                .ToList();
            var onlySa = new List<Condition>
            {
                new Condition { PropertyName = "LoginName", MatchingOperation = MatchingOperation.Equals, Values = new List<object> { "sa" } }
            };

            var events = DistributedCore.FilterEvents(rows, new CachedFilter(onlySa)).ToList();

            var audited = Assert.Single(events);
            Assert.Equal(OperationType.Update, audited.Operation);
            Assert.Equal("sa", audited.LoginName);
            Assert.Equal("Sales", audited.DatabaseName);
            Assert.Equal("Orders", audited.ObjectName);
            Assert.Equal(5, audited.TransactionId);
            Assert.True(audited.Success);
        }

        // Over five values the filter looks them up in a set: "greater than" still means greater
        // than any of the values, "less than" less than any of them.
        [Fact]
        public void GreaterAndLessThanOverMoreThanFiveValues_MatchWhenAnyValueDoes()
        {
            var values = new List<object> { "b", "c", "e", "f", "g", "h" };
            var greater = new CachedFilter(new List<Condition> { new Condition { PropertyName = "LoginName", MatchingOperation = MatchingOperation.GreaterThan, Values = values } });
            var less = new CachedFilter(new List<Condition> { new Condition { PropertyName = "LoginName", MatchingOperation = MatchingOperation.LessThan, Values = values } });

            Assert.True(greater.PassesFilter(new SelsaRen.Comply.Shared.Packages.AuditEvent { LoginName = "d" }));
            Assert.False(greater.PassesFilter(new SelsaRen.Comply.Shared.Packages.AuditEvent { LoginName = "a" }));
            Assert.True(less.PassesFilter(new SelsaRen.Comply.Shared.Packages.AuditEvent { LoginName = "d" }));
            Assert.False(less.PassesFilter(new SelsaRen.Comply.Shared.Packages.AuditEvent { LoginName = "z" }));
        }

        [Fact]
        public void RolledBackStatement_IsAuditedAsFailed()
        {
            var rows = Transaction(7, "sa", "DELETE FROM dbo.Orders WHERE Id = 1", 2);

            var events = DistributedCore.FilterEvents(rows, new CachedFilter(new List<Condition>(), false)).ToList();

            var audited = Assert.Single(events);
            Assert.Equal(OperationType.Delete, audited.Operation);
            Assert.False(audited.Success);
        }

        [Fact]
        public void ObjectCreatedRow_IsStoredAsTheOperationOfItsObjectType()
        {
            var rows = new List<TraceEvent>
            {
                new TraceEvent { EventClass = TraceEventId.ObjectCreated, EventSubClass = 1, ObjectType = Mappings.GetObjectType(8277), TransactionId = 8, LoginName = "sa", ObjectName = "Orders" },
                new TraceEvent { EventClass = TraceEventId.ObjectCreated, EventSubClass = 1, ObjectType = Mappings.GetObjectType(8278), TransactionId = 9, LoginName = "sa", ObjectName = "OrderView" },
                new TraceEvent { EventClass = TraceEventId.ObjectDeleted, EventSubClass = 1, ObjectType = Mappings.GetObjectType(19539), TransactionId = 10, LoginName = "sa", ObjectName = "app" },
            };

            var events = DistributedCore.FilterEvents(rows, new CachedFilter(new List<Condition>(), false)).ToList();

            Assert.Equal(new[] { OperationType.CreateTable, OperationType.CreateView, OperationType.DropLogin }, events.Select(e => e.Operation).ToArray());
            Assert.Equal(SqlObjectType.Table, events[0].ObjectType);
        }

        [Fact]
        public void UnmappedRow_IsDropped()
        {
            var rows = new List<TraceEvent>
            {
                new TraceEvent { EventClass = TraceEventId.ObjectCreated, EventSubClass = 0, ObjectType = Mappings.GetObjectType(8277), TransactionId = 11, LoginName = "sa", ObjectName = "Orders" },
            };

            Assert.Empty(DistributedCore.FilterEvents(rows, new CachedFilter(new List<Condition>(), false)));
        }

        [Fact]
        public void TraceOfTheDefaultConfiguration_CollectsTheEventsOfEveryOperation()
        {
            var operations = DistributedCore.GetOperations(new List<Condition>()).ToList();

            var eventIds = TraceProperties.GetTraceEvents(operations).ToList();

            Assert.Contains(OperationType.CreateTable, operations);
            Assert.Contains(TraceEventId.ObjectCreated, eventIds);
            Assert.Contains(TraceEventId.ObjectAccessed, eventIds);
            Assert.Contains(TraceEventId.SqlTransaction, eventIds);
            Assert.Contains(TraceEventId.AuditLogin, eventIds);
        }

        // Over five values each condition's set gets its own key, also when a child condition
        // names the same property as its parent; an event whose text is missing matches no
        // "contains" value, as with five values or fewer.
        [Fact]
        public void SetsOverFiveValues_OnAParentAndItsChild_AndAMissingTextAgainstContains()
        {
            var logins = new List<object> { "sa", "app", "web", "batch", "report", "etl" };
            var parent = new Condition { PropertyName = "LoginName", MatchingOperation = MatchingOperation.Equals, Values = logins };
            parent.NextConditions.Add(new Condition { PropertyName = "LoginName", MatchingOperation = MatchingOperation.NotEquals, Values = new List<object> { "u1", "u2", "u3", "u4", "u5", "u6" } });
            var nested = new CachedFilter(new List<Condition> { parent });

            Assert.True(nested.PassesFilter(new SelsaRen.Comply.Shared.Packages.AuditEvent { LoginName = "sa" }));
            Assert.False(nested.PassesFilter(new SelsaRen.Comply.Shared.Packages.AuditEvent { LoginName = "u1" }));

            var applications = new List<object> { "SSMS", "sqlcmd", "Excel", "Agent", "Report", "Backup" };
            var contains = new CachedFilter(new List<Condition> { new Condition { PropertyName = "ApplicationName", MatchingOperation = MatchingOperation.Contains, Values = applications } });
            var notContains = new CachedFilter(new List<Condition> { new Condition { PropertyName = "ApplicationName", MatchingOperation = MatchingOperation.NotContains, Values = applications } });

            Assert.False(contains.PassesFilter(new SelsaRen.Comply.Shared.Packages.AuditEvent { ApplicationName = null }));
            Assert.True(notContains.PassesFilter(new SelsaRen.Comply.Shared.Packages.AuditEvent { ApplicationName = null }));
            Assert.True(contains.PassesFilter(new SelsaRen.Comply.Shared.Packages.AuditEvent { ApplicationName = "SSMS" }));
        }
    }
}
