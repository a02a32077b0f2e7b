using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using SelsaRen.Common.ServerLoader;
using Xunit;

namespace ServerLoader.Tests
{
    public class SnapshotTests : IDisposable
    {
        private readonly string m_dir = Path.Combine(Path.GetTempPath(), "slt_" + Guid.NewGuid().ToString("N"));

        public SnapshotTests()
        {
            Directory.CreateDirectory(m_dir);
        }

        public void Dispose()
        {
            try { Directory.Delete(m_dir, true); } catch { }
        }

        private static string B(string s)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(s));
        }

        private static string ScriptValue(params string[] lines)
        {
            var collection = new System.Collections.Specialized.StringCollection();
            collection.AddRange(lines);
            var ms = new MemoryStream();
            new System.Xml.Serialization.XmlSerializer(typeof(System.Collections.Specialized.StringCollection)).Serialize(ms, collection);
            return B(Encoding.UTF8.GetString(ms.ToArray()));
        }

        // A snapshot as Loader.SaveToXml writes it: one element a line, values in Base64, children linked to their owner by ParentId.
        private string WriteSnapshot(params string[] elements)
        {
            var file = Path.Combine(m_dir, Guid.NewGuid().ToString("N") + ".snap");
            var lines = new List<string> { "<?xml version=\"1.0\" encoding=\"utf-8\"?>", "<SnapRoot>" };
            lines.AddRange(elements.Select(e => "  " + e));
            lines.Add("</SnapRoot>");
            File.WriteAllLines(file, lines);
            return file;
        }

        private string WriteServerSnapshot()
        {
            return WriteSnapshot(
                "<Loader UniqId=\"1\" ParentId=\"-1\" Name=\"" + B("SRV1") + "\" ConnectionString=\"" + B("Data Source=SRV1") + "\" Language=\"" + B("us_english") + "\" State=\"" + B("Existing") + "\" />",
                "<DatabaseCollection UniqId=\"2\" ParentId=\"1\" State=\"" + B("Existing") + "\" />",
                "<Database UniqId=\"3\" ParentId=\"2\" Name=\"" + B("Sales") + "\" Collation=\"" + B("Latin1_General_CI_AS") + "\" CreateDate=\"" + B("03/15/2021 10:20:30.0000") + "\" RecoveryModel=\"" + B("Full") + "\" State=\"" + B("Existing") + "\" />",
                "<TableCollection UniqId=\"5\" ParentId=\"3\" />",
                "<Table UniqId=\"6\" ParentId=\"5\" Name=\"" + B("Orders") + "\" Schema=\"" + B("dbo") + "\" />",
                "<ColumnCollection UniqId=\"7\" ParentId=\"6\" />",
                "<Column UniqId=\"8\" ParentId=\"7\" Name=\"" + B("OrderId") + "\" Nullable=\"" + B("False") + "\" Identity=\"" + B("True") + "\" />",
                "<Column UniqId=\"9\" ParentId=\"7\" Name=\"" + B("Note") + "\" Nullable=\"" + B("True") + "\" />",
                "<Database UniqId=\"4\" ParentId=\"2\" Name=\"" + B("HR") + "\" Collation=\"" + B("SQL_Latin1_General_CP1_CI_AS") + "\" RecoveryModel=\"" + B("Simple") + "\" State=\"" + B("Existing") + "\" />");
        }

        [Fact]
        public void ServerModelIsReadFromSnapshotFile()
        {
            var loader = new Loader(WriteServerSnapshot(), SnapOptions.OptionsTemplateLazyLoad);

            Assert.Equal("SRV1", loader.Name);
            Assert.Equal("Data Source=SRV1", loader.ConnectionString);
            Assert.Equal("us_english", loader.Language);
            Assert.Equal(SQLState.Existing, loader.State);
            Assert.Equal(2, loader.Databases.Count);
            Assert.Equal(new[] { "Sales", "HR" }, loader.Databases.Select(d => d.Name).ToArray());
            Assert.True(loader.Databases.Contains("HR"));
            Assert.False(loader.Databases.Contains("Payroll"));
            Assert.Equal("HR", loader.Databases[1].Name);

            var sales = loader.Databases["Sales"];
            Assert.Equal("Latin1_General_CI_AS", sales.Collation);
            Assert.Equal(new DateTime(2021, 3, 15, 10, 20, 30), sales.CreateDate);
            Assert.Equal(Microsoft.SqlServer.Management.Smo.RecoveryModel.Full, sales.RecoveryModel);
            Assert.Equal(Microsoft.SqlServer.Management.Smo.RecoveryModel.Simple, loader.Databases["HR"].RecoveryModel);
            var orders = sales.Tables["Orders"];
            Assert.Equal("dbo", orders.Schema);
            Assert.Equal(new[] { "OrderId", "Note" }, orders.Columns.Select(c => c.Name).ToArray());
            Assert.True(orders.Columns["OrderId"].Identity);
            Assert.False(orders.Columns["OrderId"].Nullable);
            Assert.True(orders.Columns["Note"].Nullable);
            Assert.Null(loader.Databases["HR"].Tables);
            // a section the snapshot does not hold is absent, not read from a server
            Assert.Null(loader.Logins);
        }

        [Fact]
        public void TablesAreFoundByNameAndSchemaInSnapshot()
        {
            var tables = new Loader(WriteServerSnapshot(), SnapOptions.OptionsTemplateLazyLoad).Databases["Sales"].Tables;

            Assert.Equal("Orders", tables["Orders", "dbo"].Name);
            Assert.True(tables.Contains("Orders", "dbo"));
            Assert.False(tables.Contains("Orders", "sales"));
        }

        [Fact]
        public void SnapshotIsReadWhileAnotherReaderHoldsTheFile()
        {
            var file = WriteServerSnapshot();
            using (File.OpenRead(file))
            {
                var loader = new Loader(file, SnapOptions.OptionsTemplateLazyLoad);
                Assert.Equal(new[] { "Sales", "HR" }, loader.Databases.Select(d => d.Name).ToArray());
            }
        }

        [Fact]
        public void PartitionRangeValuesAreReadBack()
        {
            var file = WriteSnapshot(
                "<Loader UniqId=\"1\" ParentId=\"-1\" Name=\"" + B("SRV1") + "\" />",
                "<DatabaseCollection UniqId=\"2\" ParentId=\"1\" />",
                "<Database UniqId=\"3\" ParentId=\"2\" Name=\"" + B("Sales") + "\" />",
                "<PartitionFunctionCollection UniqId=\"4\" ParentId=\"3\" />",
                "<PartitionFunction UniqId=\"5\" ParentId=\"4\" Name=\"" + B("pfYear") + "\" />",
                "<ObjectCollection UniqId=\"6\" ParentId=\"5\" Name=\"RangeValues\" />",
                "<ObjItem UniqId=\"7\" ParentId=\"6\" Value=\"" + B("2020") + "\" />",
                "<ObjItem UniqId=\"8\" ParentId=\"6\" Value=\"" + B("2021") + "\" />",
                "<PartitionFunction UniqId=\"9\" ParentId=\"4\" Name=\"" + B("pfId") + "\" />",
                "<ObjectCollection UniqId=\"10\" ParentId=\"9\" Name=\"RangeValues\" />",
                "<ObjItem UniqId=\"11\" ParentId=\"10\" Value=\"" + B("100") + "\" />");

            var functions = new Loader(file, SnapOptions.OptionsTemplateLazyLoad).Databases["Sales"].PartitionFunctions.ToList();

            Assert.Equal(new object[] { "2020", "2021" }, functions[0].RangeValues);
            Assert.Equal(new object[] { "100" }, functions[1].RangeValues);
        }

        [Fact]
        public void ServerObjectsAreGivenByNameWhateverTheCase()
        {
            var loader = new Loader(WriteServerSnapshot(), SnapOptions.OptionsTemplateLazyLoad);

            Assert.Same(loader.Databases, loader.Get("databases"));
            Assert.Same(loader.Databases, loader.Get(ServerObjects.Databases));
            Assert.Throws<InvalidOperationException>(() => loader.Get("Tables"));
        }

        [Fact]
        public void ScriptsKeptInSnapshotAreReadBack()
        {
            var file = WriteSnapshot(
                "<Loader UniqId=\"1\" ParentId=\"-1\" Name=\"" + B("SRV1") + "\" />",
                "<DatabaseCollection UniqId=\"2\" ParentId=\"1\" />",
                "<Database UniqId=\"3\" ParentId=\"2\" Name=\"" + B("Sales") + "\" />",
                "<StringCollectionAxScript UniqId=\"5\" ParentId=\"3\" Name=\"AxScript\" Value=\"" + ScriptValue("CREATE DATABASE [Sales]", "ALTER DATABASE [Sales] SET RECOVERY FULL") + "\" />",
                "<Database UniqId=\"4\" ParentId=\"2\" Name=\"" + B("HR") + "\" />",
                "<StringCollectionAxScript UniqId=\"6\" ParentId=\"4\" Name=\"AxScript\" Value=\"" + ScriptValue("CREATE DATABASE [HR]") + "\" />");

            var loader = new Loader(file, SnapOptions.OptionsTemplateLazyLoad);

            Assert.Equal(new[] { "CREATE DATABASE [Sales]", "ALTER DATABASE [Sales] SET RECOVERY FULL" }, loader.Databases["Sales"].Script().Cast<string>().ToArray());
            Assert.Equal(new[] { "CREATE DATABASE [HR]" }, loader.Databases["HR"].Script().Cast<string>().ToArray());
        }

        [Fact]
        public void ExtendedProceduresAreFoundByNameAndSchemaInSnapshot()
        {
            var file = WriteSnapshot(
                "<Loader UniqId=\"1\" ParentId=\"-1\" Name=\"" + B("SRV1") + "\" />",
                "<DatabaseCollection UniqId=\"2\" ParentId=\"1\" />",
                "<Database UniqId=\"3\" ParentId=\"2\" Name=\"" + B("master") + "\" />",
                "<ExtendedStoredProcedureCollection UniqId=\"4\" ParentId=\"3\" />",
                "<ExtendedStoredProcedure UniqId=\"5\" ParentId=\"4\" Name=\"" + B("xp_audit") + "\" Schema=\"" + B("dbo") + "\" />");

            var procedures = new Loader(file, SnapOptions.OptionsTemplateLazyLoad).Databases["master"].ExtendedStoredProcedures;

            Assert.True(procedures.Contains("xp_audit", "dbo"));
            Assert.False(procedures.Contains("xp_audit", "sys"));
            Assert.Equal("xp_audit", procedures["xp_audit", "dbo"].Name);
        }
    }
}
