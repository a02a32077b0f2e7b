using SelsaRen.Common.ExtendedPropertyEditor;
using SelsaRen.Common.Scripting;
using Xunit;

namespace SmallParts.Tests
{
    public class ExtendedPropertyEditorTests
    {
        [Fact]
        public void ObjectKindsMapBetweenLabelsAndScriptingClasses()
        {
            // a grid label parses back to its kind, and the kind maps to 049's scripting class and back
            foreach (var type in new[] { ObjectType.Table, ObjectType.View, ObjectType.PartitionFunction, ObjectType.XMLSchemaCollection, ObjectType.EventNotification })
            {
                Assert.Equal(type, SqlObjectUtil.GetObjectTypeByName(SqlObjectUtil.GetObjectTypeString(type)));
                Assert.Equal(type, SqlObjectUtil.GetObjectTypeByScriptingClass(SqlObjectUtil.GetScriptingClassByObjectType(type)));
            }
            Assert.Equal(SqlObjClass.View, SqlObjectUtil.GetScriptingClassByObjectType(ObjectType.View));
            Assert.Equal(ObjectType.Role, SqlObjectUtil.GetObjectTypeByScriptingClass(SqlObjClass.AppRole));
            Assert.Throws<System.Exception>(() => SqlObjectUtil.GetObjectTypeByName("no such kind"));
        }

        [Fact]
        public void ChildItemsSitOneLevelBelowTheirObjects()
        {
            var column = new DbItem(null, null, "Id", "Column", "dbo", "key", "Tables", "");
            var table = new DbItem(null, null, "T", "Table", "dbo", "", "Tables", "");
            var unknown = new DbItem(null, null, "X", "nonsense", "dbo", "", "Other", "");
            Assert.Equal(2, column.ObjectLevel);
            Assert.Equal(1, table.ObjectLevel);
            Assert.Equal(0, unknown.ObjectLevel);
            Assert.Equal(1, table.SortValue);
            Assert.Equal(5, unknown.SortValue);
        }
    }
}
