using SelsaRen.Audit.Shared;
using SelsaRen.Audit.Shared.Event;
using SelsaRen.Audit.UI.Shared.Classes;
using Xunit;

namespace AuditUI.Tests
{
    public class OperationTablesTests
    {
        [Fact]
        public void AuditOperationTables_SortOperationsByCategoryScopeAndSubCategory()
        {
            Assert.Contains(OperationType.CreateTable, Mappings.OperationTypePerCategory[OperationCategory.Ddl]);
            Assert.Contains(OperationType.Insert, Mappings.OperationTypePerCategory[OperationCategory.Dml]);
            Assert.DoesNotContain(OperationType.Insert, Mappings.OperationTypePerCategory[OperationCategory.Ddl]);
            Assert.Equal(OperationSubCategory.Drop, Mappings.SubCategoryPerOperationType[OperationType.DropTable]);
            Assert.Contains(OperationType.CreateLogin, Mappings.ServerOperationTypes);
            Assert.DoesNotContain(OperationType.CreateLogin, Mappings.DatabaseOperationTypes);
            Assert.Contains(OperationType.Update, Mappings.DatabaseOperationTypesBA);
            Assert.Equal("Create Table", Mappings.OperationTypeFriendlyName[OperationType.CreateTable]);
        }

        [Fact]
        public void ObjectImages_AreSharedByKindOfObject()
        {
            Assert.Equal(SqlImages.GetSqlIndex(SqlObjectType.ScalarFunction), SqlImages.GetSqlIndex(SqlObjectType.CLRScalarFunction));
            Assert.Equal(SqlImages.GetSqlIndex(SqlObjectType.Table), SqlImages.GetSqlIndex(SqlObjectType.SystemTable));
            Assert.NotEqual(SqlImages.GetSqlIndex(SqlObjectType.Table), SqlImages.GetSqlIndex(SqlObjectType.View));
        }
    }
}
