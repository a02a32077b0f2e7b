using System.Linq;
using SelsaRen.Common.Scripting;
using Xunit;

namespace Scripting.Tests
{
    /// <summary>
    /// Scripting loads the object list of a metadata source into the object model of the
    /// server's version.
    /// </summary>
    public class LoadingTests
    {
        private static SelsaRen.Common.Scripting.Scripting Load(int serverVersion)
        {
            return Load(new TableMetadataSource(serverVersion));
        }

        private static SelsaRen.Common.Scripting.Scripting Load(TableMetadataSource source)
        {
            var objects = source.AddRowset("Objects", "id:int", "name:string", "schema_id:int", "schema_name:string", "type:string", "is_ms_shipped:int");
            objects.Rows.Add(11, "Orders", 1, "dbo", "U ", 0);
            objects.Rows.Add(12, "GetOrders", 1, "dbo", "P", 0);
            objects.Rows.Add(13, "sysdiagrams", 1, "dbo", "U", 1);

            var scripting = new SelsaRen.Common.Scripting.Scripting();
            Assert.True(scripting.Init(source));
            Assert.True(scripting.ReloadObjectsList());
            return scripting;
        }

        [Fact]
        public void ObjectListIsLoadedIntoTheModelOfTheServerVersion()
        {
            var scripting = Load(130);

            var table = scripting.GetObject(SqlObjClass.Table, "dbo", "Orders");
            Assert.IsType<Sql2016Table>(table);
            Assert.Equal(11, table.Id);
            Assert.IsType<Sql2016Procedure>(scripting.GetObject(SqlObjClass.Procedure, "dbo", "GetOrders"));
            Assert.Null(scripting.GetObject(SqlObjClass.Table, "dbo", "sysdiagrams"));
            Assert.True(scripting.IsSystemObject("dbo", "sysdiagrams"));

            Assert.IsType<Sql2012Table>(Load(110).GetObject(SqlObjClass.Table, "dbo", "Orders"));
        }

        [Fact]
        public void FreeEmptiesTheModelAndAReloadFillsItAgainFromTheSameSource()
        {
            // 120's action center and 181's live database call Init, then Free, then Reload
            var scripting = Load(130);
            scripting.Free();
            Assert.Null(scripting.GetObject(SqlObjClass.Table, "dbo", "Orders"));

            scripting.Reload();
            Assert.NotNull(scripting.GetObject(SqlObjClass.Table, "dbo", "Orders"));
        }

        [Fact]
        public void MetadataOfAnEmptyCatalogLoadsForEachVersion()
        {
            foreach (int version in new[] { 90, 100, 110, 120, 130 })
                Assert.True(Load(version).ReloadObjectsMetadata(), "version " + version);
        }
    

        [Fact]
        public void LoadedTableColumnsAreScripted()
        {
            var source = new TableMetadataSource(100);
            // The column rowset of SQL Server 2008: 40 columns, typed as the loader reads them.
            var columns = source.AddRowset("TablesColumns", "object_id:int", "column_id:int", "name:string", "user_type_id:int", "type_name:string",
                "system_type_id:byte", "native_type:string", "collation:string", "precision:byte", "scale:byte", "is_nullable:bool", "c11:string",
                "is_identity:int", "not_for_replication:int", "seed:string", "increment:string", "default_id:int", "default_name:string",
                "default_owner:string", "rule_id:int", "rule_name:string", "rule_owner:string", "max_length:short", "is_rowguidcol:bool",
                "is_filestream:bool", "is_replicated:bool", "is_non_sql_subscribed:bool", "is_merge_published:bool", "is_dts_replicated:bool",
                "is_xml_document:bool", "xml_collection_id:int", "computed:string", "uses_database_collation:bool", "is_persisted:bool",
                "c34:int", "is_sparse:bool", "is_column_set:bool", "type_schema:string", "c38:string", "c39:string");
            columns.Rows.Add(11, 1, "Qty", 56, "int", (byte)56, "int", "", (byte)10, (byte)0, true, null, 0, 0, null, null, 0, null, null, 0, null, null,
                (short)4, false, false, false, false, false, false, false, 0, null, false, false, 0, false, false, "sys", null, null);
            columns.Rows.Add(11, 2, "Note", 231, "nvarchar", (byte)231, "nvarchar", "Latin1_General_CI_AS", (byte)0, (byte)0, false, null, 0, 0, null, null, 0, null, null, 0, null, null,
                (short)80, false, false, false, false, false, false, false, 0, null, true, false, 0, false, false, "sys", null, null);

            var scripting = Load(source);
            Assert.True(scripting.ReloadObjectsMetadata());

            string script;
            Assert.True(scripting.Script(SqlObjClass.Table, "dbo", "Orders", out script));
            Assert.Contains("CREATE TABLE [dbo].[Orders]", script);
            Assert.Contains("[int] NULL", script);
            Assert.Contains("[nvarchar](40)", script);
            Assert.Contains("NOT NULL", script);
        }
    }
}
