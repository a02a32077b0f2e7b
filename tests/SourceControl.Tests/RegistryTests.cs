using System;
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

        // building a map pluralizes folder names through System.Data.Entity.Design, which Mono does not ship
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
