using System.Collections.Generic;
using System.Xml;
using SelsaRen.Comply.Shared;
using SelsaRen.Comply.Shared.Event;
using SelsaRen.Comply.Shared.Packages;
using Xunit;

namespace Comply.Tests
{
    public class TraceEventTests
    {
        [Fact]
        public void EventSubClass_OfATraceRow_IsNamedFromTheTable()
        {
            // Audit Login (trace event 14): sub class 2 is a pooled connection.
            Assert.Equal("Pooled", Friendly.GetFriendlyEventSubClass((TraceEventId)14, 2));
            // Audit Backup/Restore Event (115): sub class 3 is a log backup.
            Assert.Equal("BackupLog", Friendly.GetFriendlyEventSubClass(TraceEventId.AuditBackupRestoreEvent, 3));
        }

        [Fact]
        public void EventSubClass_UnknownOrMissing_FallsBackToTheNumber()
        {
            Assert.Equal("7", Friendly.GetFriendlyEventSubClass(TraceEventId.AuditLogin, 7));
            Assert.Equal("4", Friendly.GetFriendlyEventSubClass(TraceEventId.SqlBatchCompleted, 4));
            Assert.Equal(string.Empty, Friendly.GetFriendlyEventSubClass(TraceEventId.AuditLogin, null));
        }

        [Fact]
        public void EventNames_AreReadFromTheResources()
        {
            Assert.Equal("Actor is started.", new SelsaRen.Comply.Shared.Types.Entities.EventView { EventTypeId = (int)AuditEventType.ActorStarted }.EventTypeText);
            Assert.Equal("Data Manipulation", Friendly.GetFriendlySqlOperationCategory("Dml"));
            // the designer of the event class names holds no texts: a class shows as its own name
            Assert.Equal("AuditLogin", Friendly.GetFriendlyEventClass("AuditLogin"));
        }

        [Fact]
        public void BeforeAfterValue_EncodedThenDecoded_IsTheSameText()
        {
            const string value = "O'Brien, 42 – ü";
            var encoded = EncoderDecoder.Encode(value);

            Assert.NotEqual(value, encoded);
            Assert.Equal(value, EncoderDecoder.Decode(encoded));
        }

        // The access list XML names each object's schema in a Schema element, where the central's
        // package loading reads it.
        [Fact]
        public void AccessListXml_NamesTheSchemaInASchemaElement()
        {
            var auditEvent = new AuditEvent { AccessListTyped = new List<SqlObjectName> { new SqlObjectName("sales", "Orders") } };

            var xml = new XmlDocument();
            xml.LoadXml(auditEvent.GetAccessListAsXml());

            var accessed = xml.SelectSingleNode("/Objects/Object");
            Assert.Equal("sales", accessed.SelectSingleNode("Schema").InnerText);
            Assert.Equal("Orders", accessed.SelectSingleNode("Name").InnerText);
        }
    }
}
