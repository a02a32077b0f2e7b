using SelsaRen.Common.Formatting.UI;
using SelsaRen.Common.Scripting;
using Xunit;

namespace FormattingUI.Tests
{
    // The go-to-object list (061's SqlStringToIconConverter) draws each row's icon by its class name, 049's SqlObjClass
    // name as SqlObjectWrapper writes it; a name the list does not hold falls back to the product icon.
    public class SqlObjectsImagesTests
    {
        [Fact]
        public void ClassNamesFindTheirOwnSlotAndOthersTheProductIcon()
        {
            int appRole = SqlObjectsImages.GetSqlIndex(SqlObjClass.AppRole.ToString());
            Assert.Equal(SqlObjectsImages.GetSqlImageObjectIndex(SqlObjClass.AppRole), appRole);
            Assert.NotEqual(SqlObjectsImages.SELSAREN_IMAGE_INDEX, appRole);
            Assert.Equal(SqlObjectsImages.GetSqlImageObjectIndex(SqlObjClass.Procedure), SqlObjectsImages.GetSqlIndex("Stored Procedure"));
            Assert.Equal(SqlObjectsImages.GetSqlSubObjectImageIndex(SqlSubObjectClass.Column), SqlObjectsImages.GetSqlIndex("Column"));
            Assert.Equal(SqlObjectsImages.SELSAREN_IMAGE_INDEX, SqlObjectsImages.GetSqlIndex(SqlObjClass.Alert.ToString()));
            Assert.Equal(SqlObjectsImages.DATABASE_IMAGE_INDEX + 1, SqlObjectsImages.SqlObjectsImageList.Images.Count);
        }
    }
}
