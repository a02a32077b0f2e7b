using System;
using System.IO;
using System.Linq;
using SelsaRen.Common.SC;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.SourceControl;
using SelsaRen.Common.SourceControl.Interfaces.Types;
using Xunit;

namespace SourceControl.Tests
{
    public class RegistryTests
    {
        [Fact]
        public void RegistryHoldsTheSixDriversInTheirOrder()
        {
            ProductInfoInternal.ProductName = ProductInfoInternal.ProductName ?? "SelsaRen Source Control";

            var types = SourceControlDriverCollection.GetDrivers().Select(d => d.Descriptor.SourceControlType).ToArray();

            Assert.Equal(new[] { SCNativeType.SVN, SCNativeType.GIT, SCNativeType.TFS, SCNativeType.Mercurial, SCNativeType.Perforce, SCNativeType.WorkingFolder }, types);
            Assert.True(SourceControlDriverCollection.Instance.TryGetValue(SourceControlDriverCollection.GetWorkingFolderDriver().Descriptor.UniqueName, out var workingFolder));
        }

        [Fact]
        public void AMapExportedToAFileIsImportedBack()
        {
            var file = Path.GetTempFileName();
            try
            {
                var map = new DbTypeToFileNameMap();
                map[SqlObjClass.Table].Folder = "Tabellen";
                map.ExportToFile(file);

                var imported = new DbTypeToFileNameMap();
                imported.ImportFromFile(file);

                Assert.Equal("Tabellen", imported[SqlObjClass.Table].Folder);
                Assert.Equal(map[SqlObjClass.View].Folder, imported[SqlObjClass.View].Folder);
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void OnlySchemaScopedObjectsAreFiledUnderTheirSchema()
        {
            Assert.True(DbTypeToFileNameMap.IsSchemaScoped(SqlObjClass.Procedure));
            Assert.True(DbTypeToFileNameMap.IsSchemaScoped(SqlObjClass.Table));
            Assert.False(DbTypeToFileNameMap.IsSchemaScoped(SqlObjClass.Role));
            Assert.False(DbTypeToFileNameMap.IsSchemaScoped(SqlObjClass.All));
        }
    }
}
