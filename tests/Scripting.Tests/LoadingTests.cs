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
            var source = new TableMetadataSource(serverVersion);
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
    }
}
