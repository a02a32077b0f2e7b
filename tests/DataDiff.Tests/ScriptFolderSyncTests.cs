using System.IO;
using SelsaRen.DataDiff.Common;
using SelsaRen.DataDiff.Engine.ScriptFolder;
using Xunit;

namespace DataDiff.Tests
{
    /// <summary>
    /// The compared data written into the target script folder, as the static-data handler does it
    /// (BuildScriptFolderAction, then ScriptFolderHelper.SynchronizeFolder).
    /// </summary>
    [Collection("DataScripts")]
    public class ScriptFolderSyncTests
    {
        private static string SyncFolder(DataDiffProject project)
        {
            Assert.True(project.Data.FillCatalog());
            Assert.True(project.Compare());
            project.DestinationDatabase.DatabaseInfo.ProjectPath = project.DestinationDatabase.DatabaseInfo.LocalScriptPath;
            new ScriptFolderHelper(project.BuildScriptFolderAction(project.DestinationDatabase.DatabaseInfo, new DbTypeToFileNameMap()), true, project)
                .SynchronizeFolder(project.SynchronizeCompatibilityLevel);
            return File.ReadAllText(Path.Combine(project.DestinationDatabase.DatabaseInfo.LocalScriptPath, "Tables", "StaticData", "dbo.T [Data].sql"));
        }

        [Fact]
        public void AnExistingDataFileIsRewrittenWithTheMasterRows()
        {
            DataDiffProject project = DataScriptSource.NewProject(
                "INSERT INTO [dbo].[T] ([Id], [Name]) VALUES (1, N'one')\r\nINSERT INTO [dbo].[T] ([Id], [Name]) VALUES (2, N'two')\r\n",
                "INSERT INTO [dbo].[T] ([Id], [Name]) VALUES (1, N'one')\r\nINSERT INTO [dbo].[T] ([Id], [Name]) VALUES (3, N'three')\r\n");

            string file = SyncFolder(project);

            Assert.Matches(@"\(\[Id\], \[Name\]\) VALUES \(1, N?'one'\)", file);
            Assert.Matches(@"\(\[Id\], \[Name\]\) VALUES \(2, N?'two'\)", file);
            Assert.DoesNotContain("three", file);
        }

        [Fact]
        public void UnicodeTextIsWrittenAsUnicodeLiteralsAsInTheSyncScript()
        {
            DataDiffProject project = DataScriptSource.NewProject(
                "INSERT INTO [dbo].[T] ([Id], [Name]) VALUES (1, N'Ωμέγα')\r\n",
                "");

            string file = SyncFolder(project);

            Assert.Contains("([Id], [Name]) VALUES (1, N'Ωμέγα')", file);
        }
    }
}
