using EnvDTE;
using EnvDTE80;
using SelsaRen.Refactor.Properties;

namespace SelsaRen.Refactor.Ssms.MenuItems
{
    /// <summary>
    /// Menu item for the product page
    /// </summary>
    /// <summary>
    /// Not among this part's menus: taken from the SSMS search add-in's copy (197) for this add-in's Resources menu.
    /// </summary>
    internal class ProductPageMenu : AddInMenuItemBase
    {
        /// <summary>
        /// Short name of the command; the visible caption and tooltip are set apart below.
        /// </summary>
        internal const string COMMAND = "ProductPage";

        /// <summary>
        /// ProductPageMenu constructor
        /// </summary>
        /// <param name="appObject">Reference to DTE2 object</param>
        /// <param name="addinInstance">Add-in instance</param>
        internal ProductPageMenu(DTE2 appObject, AddIn addinInstance)
            :base(appObject, addinInstance)
        {

            // Set the icon
            CustomIcon = Graphics.product_page_16x16;
        }

        public override string ShortName => COMMAND;
        public override string ButtonText => "Product page";
        public override string ToolTip => "Product page";
        public override int Bitmap => 0;
        public override object[] Bindings => null;
        public override string MenuName => "SelsaRen Refactor";

        /// <summary>
        /// Placed at the end of the menu rather than in default order, like the other resource
        /// entries.
        /// </summary>
        public override bool ShouldPositionAtEnd => true;

        public override void Exec()
        {
        }

        /// <summary>
        /// Always shown, whatever item is selected.
        /// </summary>
        public override bool DisplayCommand(UIHierarchyItem item)
        {
            return true;
        }
    }
}
