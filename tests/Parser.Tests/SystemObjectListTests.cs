using System.Collections.Generic;
using SelsaRen.Common.Dependency;
using SelsaRen.Common.Dependency.Internal;
using SelsaRen.Common.ScriptMetadata;
using SelsaRen.Common.ScriptMetadata.Helpers;
using SelsaRen.Common.ScriptMetadata.Internal;
using SelsaRen.Common.ScriptMetadata.Internal.Objects;
using Xunit;

namespace Parser.Tests
{
    /// <summary>
    /// The system object lists that 156's dependency finder and 050's store read from their embedded
    /// resources.
    /// </summary>
    public class SystemObjectListTests
    {
        static Dependency Dep(string name, ItemClass type)
        {
            var objRef = new ObjectRef();
            objRef.InitializeWithString(name);
            return new Dependency(objRef, DependencyType.createStatement, type);
        }

        static bool IsSystem(Dependency dep, ref ItemClass type)
        {
            return BuildInFunctionsList.IsSystemObject(dep, new IdComparer(true), new string[0], ref type);
        }

        [Fact]
        public void IsSystemObject_NamesFromEachVersionList_AreSystemAndUserTablesAreNot()
        {
            var type = ItemClass.None;
            Assert.True(IsSystem(Dep("sysobjects", ItemClass.Table), ref type));
            Assert.True(IsSystem(Dep("sys.objects", ItemClass.View), ref type));
            Assert.True(IsSystem(Dep("sys.sql_expression_dependencies", ItemClass.View), ref type));
            Assert.True(IsSystem(Dep("sys.sp_describe_first_result_set", ItemClass.StoredProc), ref type));
            Assert.Equal(ItemClass.StoredProc, type);
            // a table of database diagrams: in the user list, read when no scripter object is attached
            Assert.True(IsSystem(Dep("dbo.sysdiagrams", ItemClass.Table), ref type));

            Assert.False(IsSystem(Dep("dbo.Orders", ItemClass.Table), ref type));
            // the name is known, the type is not
            Assert.False(IsSystem(Dep("sys.objects", ItemClass.StoredProc), ref type));
            // a catalog view under another schema is the user's own
            Assert.False(IsSystem(Dep("sales.objects", ItemClass.View), ref type));
        }

        [Fact]
        public void IsSystemObject_UnqualifiedServiceBrokerName_IsFoundUnderSys()
        {
            var dep = Dep("[http://schemas.microsoft.com/SQL/Notifications/EventNotificationService]", ItemClass.Service);
            var type = dep.ObjectType;

            Assert.True(IsSystem(dep, ref type));
            Assert.Equal("sys", dep.InternalSchemaName);
        }

        [Fact]
        public void TriggerEventGroups_PerVersion_ExpandToTheirEventTypes()
        {
            var tables = TriggerEvent.GetEventGroup("DDL_TABLE_VIEW_EVENTS", 100);
            Assert.Contains("CREATE_TABLE", tables.EventTypes);
            Assert.Contains("DROP_INDEX", tables.EventTypes);
            Assert.Null(TriggerEvent.GetEventGroup("DDL_SEQUENCE_EVENTS", 100));

            var sequences = TriggerEvent.GetEventGroup("DDL_SEQUENCE_EVENTS", 110);
            Assert.Equal(new[] { "CREATE_SEQUENCE", "ALTER_SEQUENCE", "DROP_SEQUENCE" }, sequences.EventTypes);
            Assert.Contains("CREATE_SECURITY_POLICY", TriggerEvent.GetEventGroup("DDL_DATABASE_LEVEL_EVENTS", 130).EventTypes);
        }

        [Fact]
        public void EventTypes_TriggerAndNotificationEvents_AreKnownByName()
        {
            var store = new DataObjectsStore(new MetadataSource(""));

            var triggerEvent = new TriggerEvent(store);
            Assert.True(triggerEvent.SetEventDescription("ALTER_TABLE"));
            Assert.False(triggerEvent.SetEventDescription("ALTER_NOTHING"));

            var notificationEvent = new EventTypesForNotification(store) { EventDescription = "DEADLOCK_GRAPH" };
            Assert.Equal("DEADLOCK_GRAPH", notificationEvent.Name);
        }

        [Fact]
        public void Languages_ByIdAliasAndFulltextName_AreLoaded()
        {
            Assert.Equal("us_english", LanguagesHelper.LanguagesById[0]);
            Assert.Equal("Deutsch", LanguagesHelper.LanguagesByAlias["german"]);

            var fulltext = new Dictionary<string, int>();
            DataObjectsStore.InitializeLanguages(fulltext);
            Assert.Equal(1033, fulltext["English"]);
        }
    }
}
