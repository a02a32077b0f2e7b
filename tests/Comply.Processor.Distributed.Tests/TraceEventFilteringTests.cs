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
        static TraceEventFilteringTests()
        {
            // The operation map is data the processor loads before it reads traces; here a statement
            // start is mapped to Update and Delete, and the SQL text tells which one it was.
            Mappings.OperationMapList = new List<OperationMap>
            {
                new OperationMap(OperationType.Update, new OperationCategory[0], default(OperationSubCategory), false,
                    new[] { new TraceEventGroup { TraceEventClass = TraceEventId.SqlStmtStarting, TraceEventSubclass = 0, TraceObjects = new List<SqlObjectType> { SqlObjectType.None } } }, true),
                new OperationMap(OperationType.Delete, new OperationCategory[0], default(OperationSubCategory), false,
                    new[] { new TraceEventGroup { TraceEventClass = TraceEventId.SqlStmtStarting, TraceEventSubclass = 0, TraceObjects = new List<SqlObjectType> { SqlObjectType.None } } }, true),
            };
        }

        private static List<TraceEvent> Transaction(long id, string login, string sql, int commitSubClass)
        {
            return new List<TraceEvent>
            {
                new TraceEvent { EventClass = TraceEventId.SqlStmtStarting, TransactionId = id, LoginName = login, DatabaseName = "[Sales]", ParentName = "dbo", ObjectName = "[Orders]", TextData = sql, ServerName = "SRV1" },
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

        [Fact]
        public void RolledBackStatement_IsAuditedAsFailed()
        {
            var rows = Transaction(7, "sa", "DELETE FROM dbo.Orders WHERE Id = 1", 2);

            var events = DistributedCore.FilterEvents(rows, new CachedFilter(new List<Condition>(), false)).ToList();

            var audited = Assert.Single(events);
            Assert.Equal(OperationType.Delete, audited.Operation);
            Assert.False(audited.Success);
        }
    }
}
