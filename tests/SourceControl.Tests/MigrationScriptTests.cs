using System;
using System.IO;
using Newtonsoft.Json;
using SelsaRen.Common.Scripting;
using SelsaRen.SourceControlUI;
using SelsaRen.SourceControlUI.UI.Controls;
using Xunit;

namespace SourceControl.Tests
{
    public sealed class MigrationScriptTests : IDisposable
    {
        private readonly string m_root = Path.Combine(Path.GetTempPath(), "scmig-" + Guid.NewGuid().ToString("N"));

        public MigrationScriptTests()
        {
            Directory.CreateDirectory(m_root);
        }

        public void Dispose()
        {
            Directory.Delete(m_root, true);
        }

        /// <summary>
        /// The migration-script bar's fields go into the script's JSON file as the add-in writes it
        /// (124 ManageMigrationScripts) and come back as its file system reads it (124 FileSystem).
        /// </summary>
        [Fact]
        public void MigrationScriptIsKeptAndReadBack()
        {
            using (var bar = new MigrationScripts(null, null, "AddColumnB", "adds column b", 3, "Orders", "dbo", SqlObjClass.Table, Guid.Empty))
            {
                var content = new MigrationScriptContent("ALTER TABLE dbo.Orders ADD b int", bar);
                content.Description = bar.MigrationScriptDescription;
                content.DeploymentOrder = bar.MigrationScriptDeploymentOrder;
                Guid id = content.UniqueId;
                string path = Path.Combine(m_root, bar.MigrationScriptName + ".sql");
                File.WriteAllText(path, JsonConvert.SerializeObject(content, Formatting.Indented));

                var read = JsonConvert.DeserializeObject<MigrationScriptContent>(File.ReadAllText(path));

                Assert.Equal("ALTER TABLE dbo.Orders ADD b int", read.Script);
                Assert.Equal("AddColumnB", read.Name);
                Assert.Equal("dbo.Orders", read.FullyQualifiedName);
                Assert.Equal("adds column b", read.Description);
                Assert.Equal(3, read.DeploymentOrder);
                Assert.Equal(SqlObjClass.Table, read.SqlObjType);
                Assert.Equal(id, read.UniqueId);
            }
        }
    }
}
