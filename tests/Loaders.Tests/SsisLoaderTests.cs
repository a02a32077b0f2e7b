using System;
using System.IO;
using System.IO.Compression;
using System.Threading;
using SelsaRen.Common.SsisLoader.Connections;
using SelsaRen.Common.SsisLoader.Helpers;
using SelsaRen.Common.SsisLoader.Loaders;
using Xunit;

namespace Loaders.Tests
{
    public class SsisLoaderTests
    {
        private const string Project =
            "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n" +
            "<Project xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\">\n" +
            "  <DeploymentModel>Project</DeploymentModel>\n" +
            "  <ProductVersion>15.0.2000.94</ProductVersion>\n" +
            "  <DeploymentModelSpecificContent>\n" +
            "    <Manifest>\n" +
            "      <SSIS:Project SSIS:ProtectionLevel=\"DontSaveSensitive\" xmlns:SSIS=\"www.microsoft.com/SqlServer/SSIS\">\n" +
            "        <SSIS:Packages>\n" +
            "          <SSIS:Package SSIS:Name=\"LoadSales.dtsx\" SSIS:EntryPoint=\"1\" />\n" +
            "          <SSIS:Package SSIS:Name=\"LoadStock.dtsx\" SSIS:EntryPoint=\"0\" />\n" +
            "        </SSIS:Packages>\n" +
            "      </SSIS:Project>\n" +
            "    </Manifest>\n" +
            "  </DeploymentModelSpecificContent>\n" +
            "  <Configurations>\n" +
            "    <Configuration><Name>Development</Name></Configuration>\n" +
            "  </Configurations>\n" +
            "</Project>\n";

        [Fact]
        public void ProjectFilesOfAFolderAreReadWithTheirPackagesAndConfigurations()
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            try
            {
                File.WriteAllText(Path.Combine(dir, "Sales.dtproj"), Project);
                File.WriteAllText(Path.Combine(dir, "LoadSales.dtsx"), "<not a project/>");

                var loader = new SsisProjectMetadataLoader();
                loader.ConnectToFileSystem(new SsisProjectFileSystemConnection(new[] { dir }));
                loader.ReloadProjectMetadata(false);

                var project = Assert.Single(loader.ProjectMetadataList);
                Assert.Equal("Sales.dtproj", project.Name);
                Assert.Equal("15.0.2000.94", project.ProductVersion);
                var manifest = project.DeploymentModelSpecificContent.Manifest.Project;
                Assert.Equal("DontSaveSensitive", manifest.ProtectionLevel);
                Assert.Equal(new[] { "LoadSales.dtsx", "LoadStock.dtsx" }, manifest.Packages.ConvertAll(p => p.Name));
                Assert.Equal(1, manifest.Packages[0].EntryPoint);
                Assert.Equal("Development", Assert.Single(project.Configurations).Name);
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void AReloadListsEachProjectOnceAndAFailedReloadStillCompletes()
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            try
            {
                File.WriteAllText(Path.Combine(dir, "Sales.dtproj"), Project);
                var connection = new SsisProjectFileSystemConnection(new[] { dir });
                var loader = new SsisProjectMetadataLoader();
                loader.ConnectToFileSystem(connection);
                loader.ReloadProjectMetadata(false);
                loader.ReloadProjectMetadata(false);
                Assert.Equal("Sales.dtproj", Assert.Single(loader.ProjectMetadataList).Name);

                connection.FileNames.Add(Path.Combine(dir, "Missing.dtproj"));
                using (var completed = new ManualResetEventSlim())
                {
                    loader.LoadingCompleted += (sender, e) => completed.Set();
                    loader.ReloadProjectMetadata(true);
                    Assert.True(completed.Wait(TimeSpan.FromSeconds(30)));
                    Assert.False(loader.IsLoadingInProgress);
                }
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void AnArchiveWithFoldersIsExtractedIntoThem()
        {
            string zip = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".ispac");
            using (var archive = ZipFile.Open(zip, ZipArchiveMode.Create))
            {
                archive.CreateEntry("Project/");
                using (var writer = new StreamWriter(archive.CreateEntry("Project/Sales.dtproj").Open()))
                    writer.Write(Project);
            }
            string folder = null;
            try
            {
                folder = FileSystemHelper.UzipFiles(zip);
                Assert.Equal(Project, File.ReadAllText(Path.Combine(folder, "Project", "Sales.dtproj")));
            }
            finally
            {
                File.Delete(zip);
                if (folder != null)
                    Directory.Delete(folder, true);
            }
        }
    }
}
