using System.Linq;
using SelsaRen.Common.ScriptMetadata;
using SelsaRen.Common.ScriptMetadata.Helpers;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.Scripting.Metadata;
using SelsaRen.Common.ScriptMetadata.Internal;
using SelsaRen.Common.ScriptMetadata.Internal.Enums;
using SelsaRen.Common.ScriptMetadata.Internal.Objects;
using Xunit;

namespace Parser.Tests
{
    /// <summary>
    /// The grammar tables are missing, so no script is parsed here (MetadataSource.TryConnect builds its
    /// store only after loading the grammar): the objects that the loaders would add from CREATE
    /// statements are added to a data-object store directly.
    /// </summary>
    public class ScriptMetadataTests
    {
        [Fact]
        public void ObjectsReader_ResolvedTable_GivesItsRowWithTheSchemaId()
        {
            var store = new DataObjectsStore(new MetadataSource(""));
            var schema = new Schema(store) { Id = 5, Name = "sales" };
            store.AddDataObject(schema);
            var table = new Table(store) { Id = 101, Name = "Orders", SchemaName = "sales" };
            store.AddDataObject(table);

            store.ResolvedLink();

            // MetadataSource.Objects reads the store it built from the scripts in this way.
            var reader = new DataObjectReader(new Objects2008().Columns, store.Objects, SaveDataEnum.objects);
            object[] row = null;
            while (reader.Read())
            {
                if ((int)reader[0] == 101)
                {
                    row = new object[reader.FieldCount];
                    for (int i = 0; i < row.Length; i++)
                        row[i] = reader[i];
                }
            }
            Assert.NotNull(row);
            Assert.Equal("Orders", row[1]);
            Assert.Equal(5, row[2]);
            Assert.Equal("sales", row[3]);
            Assert.Equal("U", row[4]);
        }

        [Fact]
        public void FindObject_FindsTheAddedTableByTypeSchemaAndName_AndNotUnderAnotherSchema()
        {
            var store = new DataObjectsStore(new MetadataSource(""));
            var table = new Table(store) { Id = 101, Name = "Orders", SchemaName = "sales" };
            store.AddDataObject(table);

            Assert.Same(table, store.FindObject(SqlTypes.Table, "sales", "Orders"));
            Assert.Null(store.FindObject(SqlTypes.Table, "hr", "Orders"));
            Assert.Null(store.FindObject(SqlTypes.View, "sales", "Orders"));
        }

        [Fact]
        public void DependentObjects_TableWhoseSchemaIsMissing_NamesTheSchema_AndResolvingDropsTheTable()
        {
            var store = new DataObjectsStore(new MetadataSource(""));
            var table = new Table(store) { Id = 101, Name = "Orders", SchemaName = "archive" };
            store.AddDataObject(table);

            DependentObject missing = table.GetDependentObjects().Single();
            Assert.Equal(SqlObjClass.Schema, missing.ObjClass);
            Assert.Equal("archive", missing.Name);

            store.ResolvedLink();
            Assert.Null(store.FindObject(SqlTypes.Table, "archive", "Orders"));
        }

        [Fact]
        public void DependentObjects_AuthorizationOnMissingEntity_NamesASchemedOneWithItsSchemaAndASchemaWithout()
        {
            var store = new DataObjectsStore(new MetadataSource(""));
            var onTable = new Authorization(store) { EntityName = new SelsaRen.Common.ScriptMetadata.Internal.ObjectName("sales.Orders"), PrincipalName = new SelsaRen.Common.ScriptMetadata.Internal.ObjectName("clerk") };
            onTable.SetEntityType(SqlTypes.Table);
            var onSchema = new Authorization(store) { EntityName = new SelsaRen.Common.ScriptMetadata.Internal.ObjectName("archive"), PrincipalName = new SelsaRen.Common.ScriptMetadata.Internal.ObjectName("clerk") };
            onSchema.SetEntityType(SqlTypes.Schema);

            DependentObject table = onTable.GetDependentObjects().Single();
            Assert.Equal(new[] { "sales", "Orders" }, new[] { table.Schema, table.Name });
            DependentObject schema = onSchema.GetDependentObjects().Single();
            Assert.Equal(new[] { "", "archive" }, new[] { schema.Schema, schema.Name });
        }

        [Fact]
        public void RemoveDataObject_RemovedTableAndPermission_AreNoLongerFound()
        {
            var store = new DataObjectsStore(new MetadataSource(""));
            var table = new Table(store) { Id = 101, Name = "Orders", SchemaName = "dbo" };
            store.AddDataObject(table);
            var permission = new Permission(store)
            {
                PermissionName = "SELECT",
                GranteeName = "clerk",
                ObjectName = new SelsaRen.Common.ScriptMetadata.Internal.ObjectName("dbo.Orders"),
                State = Permission.StateType.Grant
            };
            store.AddDataObject(permission);

            // What a DROP TABLE and a REVOKE (a new record for the same grant) do to the store.
            store.RemoveDataObject(table);
            store.RemoveDataObject(new Permission(store)
            {
                PermissionName = "SELECT",
                GranteeName = "clerk",
                ObjectName = new SelsaRen.Common.ScriptMetadata.Internal.ObjectName("dbo.Orders"),
                State = Permission.StateType.Revoke
            });

            Assert.Null(store.FindTableOrViewById(101));
            Assert.Empty(store.Permissions.Single());
        }

        [Fact]
        public void TypeTransform_FindsAComputedKindEqualToAListedOne()
        {
            SqlObjClass objClass;
            Assert.True(GeneralHelper.TypeTransform.TryGetValue((SqlTypes.Table | SqlTypes.View) & SqlTypes.Table, out objClass));
            Assert.Equal(SqlObjClass.Table, objClass);
        }
    }
}
