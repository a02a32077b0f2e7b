using SelsaRen.DataDiff.Common;
using SelsaRen.DataDiff.Engine.Data.CatalogObjects;
using Xunit;

namespace DataDiff.Tests
{
    [Collection("DataScripts")]
    public class ScriptFolderCompareTests
    {
        [Fact]
        public void ComparesTwoDataScriptsByKeyAndScriptsTheSync()
        {
            DataDiffProject project = DataScriptSource.NewProject(
                "INSERT INTO [dbo].[T] ([Id], [Name]) VALUES (1, N'one')\r\nINSERT INTO [dbo].[T] ([Id], [Name]) VALUES (2, N'two')\r\nINSERT INTO [dbo].[T] ([Id], [Name]) VALUES (3, N'three')\r\n",
                "INSERT INTO [dbo].[T] ([Id], [Name]) VALUES (1, N'one')\r\nINSERT INTO [dbo].[T] ([Id], [Name]) VALUES (2, N'TWO')\r\nINSERT INTO [dbo].[T] ([Id], [Name]) VALUES (4, N'four')\r\n");

            Assert.True(project.Data.FillCatalog());
            Assert.True(project.Compare());
            CatalogDataObject table = (CatalogDataObject)project.Data.Tables[0];
            Assert.Equal(1, table.EqualRowCount);
            Assert.Equal(1, table.DifferentRowCount);
            Assert.Equal(1, table.MasterOnlyRowCount);
            Assert.Equal(1, table.TargetOnlyRowCount);

            string script;
            Assert.True(project.Data.Synchronize(out script));
            Assert.Contains("UPDATE [dbo].[T] SET [Name]=N'two' WHERE [Id]=2", script);
            Assert.Contains("INSERT INTO [dbo].[T] ([Id], [Name]) VALUES (3, N'three')", script);
            Assert.Contains("DELETE FROM [dbo].[T] WHERE [Id]=4", script);
        }

        [Fact]
        public void ADataScriptThatDoesNotParseFailsTheComparisonInsteadOfCountingAsEmpty()
        {
            DataDiffProject project = DataScriptSource.NewProject(
                "INSERT INTO [dbo].[T] ([Id], [Name]) VALUES (1, N'one')\r\n",
                "INSERT INTO [dbo].[T] ([Id], [Name]) VALUES (1, N'one', 3)\r\n");

            Assert.True(project.Data.FillCatalog());
            System.Exception e = Record.Exception(() => project.Compare());

            Assert.NotNull(e);
            Assert.Equal("FileParsingException", e.GetType().Name);
            Assert.Contains("dbo.T [Data].sql", e.Message);
            Assert.Equal(0, ((CatalogDataObject)project.Data.Tables[0]).MasterOnlyRowCount);
        }
    }
}
