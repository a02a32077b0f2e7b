using SelsaRen.DataDiff.Common;
using SelsaRen.DataDiff.Engine.Data.CatalogObjects;
using Xunit;

namespace DataDiff.Tests
{
    /// <summary>
    /// The rules that pair rows by key, tell changed, missing and extra rows apart, treat NULLs and
    /// turn the result into statements for the chosen direction.
    /// </summary>
    [Collection("DataScripts")]
    public class ComparisonRuleTests
    {
        private static string Rows(string columns, params string[] values)
        {
            string script = string.Empty;
            foreach (string v in values)
                script += "INSERT INTO [dbo].[T] (" + columns + ") VALUES (" + v + ")\r\n";
            return script;
        }

        private static CatalogDataObject Compare(DataDiffProject project)
        {
            Assert.True(project.Data.FillCatalog());
            Assert.True(project.Compare());
            return (CatalogDataObject)project.Data.Tables[0];
        }

        private static string Sync(DataDiffProject project)
        {
            string script;
            Assert.True(project.Data.Synchronize(out script));
            return script;
        }

        [Fact]
        public void RowsArePairedByTheWholeCompositeKeyWhateverTheirOrderInTheScript()
        {
            DataDiffProject project = DataScriptSource.NewProject(
                Rows("[A], [B], [Name]", "2, 1, N'c'", "1, 2, N'b'", "1, 1, N'a'"),
                Rows("[A], [B], [Name]", "1, 1, N'a'", "1, 2, N'B'", "2, 2, N'd'"),
                "A int key", "B int key", "Name nvarchar");

            CatalogDataObject table = Compare(project);

            Assert.Equal("PK_T", table.Key.ComparisonKey);
            Assert.Equal(1, table.EqualRowCount);
            Assert.Equal(1, table.DifferentRowCount);
            Assert.Equal(1, table.MasterOnlyRowCount);
            Assert.Equal(1, table.TargetOnlyRowCount);
            string script = Sync(project);
            Assert.Contains("UPDATE [dbo].[T] SET [Name]=N'b' WHERE [A]=1 AND [B]=2", script);
            Assert.Contains("DELETE FROM [dbo].[T] WHERE [A]=2 AND [B]=2", script);
            Assert.Contains("INSERT INTO [dbo].[T] ([A], [B], [Name]) VALUES (2, 1, N'c')", script);
        }

        [Fact]
        public void WithoutAUniqueKeyAllColumnsFormTheKeySoAChangedRowIsMissingAndExtra()
        {
            DataDiffProject project = DataScriptSource.NewProject(
                Rows("[Id], [Name]", "1, N'one'", "2, N'two'"),
                Rows("[Id], [Name]", "1, N'one'", "2, N'TWO'"),
                "Id int", "Name nvarchar");

            CatalogDataObject table = Compare(project);

            Assert.True(table.Key.IsCustom);
            Assert.Equal(1, table.EqualRowCount);
            Assert.Equal(0, table.DifferentRowCount);
            Assert.Equal(1, table.MasterOnlyRowCount);
            Assert.Equal(1, table.TargetOnlyRowCount);
        }

        [Fact]
        public void NullDiffersFromAValueAndEqualsNullAndIsScriptedAsNull()
        {
            DataDiffProject project = DataScriptSource.NewProject(
                Rows("[Id], [Name]", "1, NULL", "2, NULL", "3, N'three'"),
                Rows("[Id], [Name]", "1, NULL", "2, N'two'", "3, NULL"));

            CatalogDataObject table = Compare(project);

            Assert.Equal(1, table.EqualRowCount);
            Assert.Equal(2, table.DifferentRowCount);
            string script = Sync(project);
            Assert.Contains("UPDATE [dbo].[T] SET [Name]=NULL WHERE [Id]=2", script);
            Assert.Contains("UPDATE [dbo].[T] SET [Name]=N'three' WHERE [Id]=3", script);
        }

        [Fact]
        public void EmptyStringsEqualNullsOnlyWhenTheOptionSaysSo()
        {
            string master = Rows("[Id], [Name]", "1, N''");
            string target = Rows("[Id], [Name]", "1, NULL");

            DataDiffProject strict = DataScriptSource.NewProject(master, target);
            Assert.Equal(1, Compare(strict).DifferentRowCount);

            DataDiffProject lenient = DataScriptSource.NewProject(master, target);
            lenient.Options.DataComparison.TreatEmptyStringsAndNullsAsEqual = true;
            CatalogDataObject table = Compare(lenient);
            Assert.Equal(0, table.DifferentRowCount);
            Assert.Equal(1, table.EqualRowCount);
        }

        [Fact]
        public void ChecksSavedInTheProfileKeepAnUncheckedTableOutOfTheComparison()
        {
            string master = Rows("[Id], [Name]", "1, N'one'");
            string target = Rows("[Id], [Name]", "1, N'ONE'");
            DataDiffProject saved = DataScriptSource.NewProject(master, target);
            Assert.True(saved.Data.FillCatalog());
            saved.Data.Tables[0].CheckedForComparison = false;
            string profile = saved.Data.Tables.CheckedAsXml;

            DataDiffProject loaded = DataScriptSource.NewProject(master, target);
            Assert.True(loaded.Data.FillCatalog());
            loaded.Data.ApplyChecks(profile);
            Assert.True(loaded.Compare());

            Assert.False(loaded.Data.Tables[0].CheckedForComparison);
            Assert.False(loaded.Data.Tables[0].Compared);
        }

        [Fact]
        public void ATableWithoutADataScriptHasNoRows()
        {
            DataDiffProject project = DataScriptSource.NewProject(
                Rows("[Id], [Name]", "1, N'one'", "2, N'two'"),
                Rows("[Id], [Name]", "1, N'one'"));
            System.IO.File.Delete(System.IO.Path.Combine(project.Database2.DatabaseInfo.LocalScriptPath, "Tables", "StaticData", "dbo.T [Data].sql"));

            CatalogDataObject table = Compare(project);

            Assert.Equal(2, table.MasterOnlyRowCount);
            Assert.Equal(0, table.EqualRowCount);
            Assert.Equal(0, table.TargetRowCount);
        }

        [Fact]
        public void FromTargetToMasterTheMasterIsMadeEqualToTheTarget()
        {
            DataDiffProject project = DataScriptSource.NewProject(
                Rows("[Id], [Name]", "1, N'one'", "2, N'two'"),
                Rows("[Id], [Name]", "1, N'ONE'", "3, N'three'"));
            project.Master2Target = false;

            Compare(project);
            string script = Sync(project);

            Assert.Contains("UPDATE [dbo].[T] SET [Name]=N'ONE' WHERE [Id]=1", script);
            Assert.Contains("INSERT INTO [dbo].[T] ([Id], [Name]) VALUES (3, N'three')", script);
            Assert.Contains("DELETE FROM [dbo].[T] WHERE [Id]=2", script);
        }

        [Fact]
        public void UncheckedRowsAndSwitchedOffKindsStayOutOfTheScript()
        {
            DataDiffProject project = DataScriptSource.NewProject(
                Rows("[Id], [Name]", "1, N'one'", "2, N'two'", "5, N'five'"),
                Rows("[Id], [Name]", "1, N'ONE'", "2, N'TWO'", "4, N'four'"));
            project.Options.DataSynchronization.SynchronizeTargetOnlyRecords = false;

            CatalogDataObject table = Compare(project);
            table.Store.DifferentRowsStore.ChangeRowCheckState(0, false);
            string script = Sync(project);

            Assert.DoesNotContain("WHERE [Id]=1", script);
            Assert.Contains("UPDATE [dbo].[T] SET [Name]=N'two' WHERE [Id]=2", script);
            Assert.DoesNotContain("DELETE", script);
            Assert.Contains("INSERT INTO [dbo].[T] ([Id], [Name]) VALUES (5, N'five')", script);
        }
    }
}
