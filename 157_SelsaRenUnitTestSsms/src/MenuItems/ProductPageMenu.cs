/*
 * Declares the product page entry of the add-in's menu. It is built from an SsmsCommandTarget for
 * its DTE and add-in objects, and registers as ProductPage with the caption "Product page", no
 * tooltip and no separator, appended through the end-placement branch.
 */
using SelsaRen.UnitTest.UI;
using EnvDTE;

namespace SelsaRen.UnitTest.Ssms.MenuItems
{
    public class ProductPageMenu : AddInMenuItemBase
    {
        public const string COMMAND = "ProductPage";

        internal ProductPageMenu(SsmsCommandTarget ssmsCommandTarget):base(ssmsCommandTarget.DteObject,ssmsCommandTarget.GetAddInObject)
        {
            SeparatorMenu = false;
            CustomIcon = ResourceHelper.ProductPage;
        }

        #region Overrides of AddInMenuItemBase

        public override string ShortName => COMMAND;

        public override string ButtonText => "Product page";

        public override string ToolTip => string.Empty;

        public override int Bitmap => 0;

        public override object[] Bindings => null;

        public override string MenuName => MENU_ID;

        public override bool ShouldPositionAtEnd => true;

        public override void Exec()
        {
        }

        public override bool DisplayCommand(UIHierarchyItem item)
        {
            return true;
        }

        #endregion Overrides of AddInMenuItemBase
    }
}
