using SelsaRen.Common.Dependency;
using Xunit;

namespace Parser.Tests
{
    public class ObjectRefTests
    {
        [Fact]
        public void CreateObjectRef_SplitsAQuotedFourPartName()
        {
            var db = new DatabaseInfo("srv", "db1", "dbo", false);

            ObjectRef full = db.CreateObjectRef("[My Server].db1.[sales].[Order Lines]");
            Assert.Equal("My Server", full.ServerName);
            Assert.Equal("db1", full.DatabaseName);
            Assert.Equal("sales", full.SchemaName);
            Assert.Equal("Order Lines", full.ObjectName);

            ObjectRef single = db.CreateObjectRefWithDefault("Orders");
            Assert.Equal("Orders", single.ObjectName);
            Assert.Equal("dbo", single.SchemaName);
            Assert.Equal("db1", single.DatabaseName);
        }

        [Fact]
        public void DependencyArray_JoinsTheSameReferenceButKeepsEachCreatedObject()
        {
            var db = new DatabaseInfo("srv", "db1", "dbo", false);
            var deps = new DependencyArray();

            Dependency first = deps.Add(db.CreateDependencyWithSchemaDetect("sales.Orders", DependencyType.createStatement, "dbo"));
            Dependency second = deps.Add(db.CreateDependencyWithSchemaDetect("[sales].[orders]", DependencyType.createStatement, "dbo"));
            Assert.Same(first, second);
            Assert.Equal(1, deps.Count);

            var created = new ParsedObject(db.CreateObjectRefWithDefault("sales.Orders"), ItemClass.Table, null) { ParsedObjectUses = ParsedObjectUseType.create };
            deps.Add(created);
            deps.Add(new ParsedObject(db.CreateObjectRefWithDefault("sales.Orders"), ItemClass.Table, null) { ParsedObjectUses = ParsedObjectUseType.create });
            Assert.Equal(3, deps.Count);
        }

        [Fact]
        public void ParsedObjectCollection_RemovedObjectAddedAgain_IsBackInTheCollection()
        {
            var db = new DatabaseInfo("srv", "db1", "dbo", false);
            var list = new ParsedObjectCollection(new IdComparer(true), false);
            var orders = new ParsedObject(db.CreateObjectRefWithDefault("sales.Orders"), ItemClass.Table, null);

            list.Add(orders);
            list.Remove(orders);
            list.Add(new ParsedObject(db.CreateObjectRefWithDefault("sales.Orders"), ItemClass.Table, null));

            Assert.Equal(1, list.Count);
        }
    }
}
