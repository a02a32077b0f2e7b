/*
 * Defines the "Product page" entry of the "SelsaRen Search" menu as a subclass of
 * AddInMenuItemBase whose overrides all return constants. The constructor forwards the host
 * objects to the base and assigns the product-page icon. Unlike ContactUsMenu, it does not set
 * SeparatorMenu. ShouldPositionAtEnd returns true, as it does in ContactUsMenu, SendLogsMenu and
 * SupportCenterMenu.
 */
using System;
using SelsaRen.Search.Msvs.Properties;

namespace SelsaRen.Search.Msvs.MenuItems
{
    /// <summary>
    /// Menu entry that stands for the product page, appended to the "SelsaRen Search" menu.
    /// </summary>
    internal class ProductPageMenu : AddInMenuItemBase
    {
        /// <summary>
        /// ShortName returns this constant, while ButtonText and ToolTip return a separate display
        /// string with a space, "Product page".
        /// </summary>
        internal const string COMMAND = "ProductPage";

        internal ProductPageMenu(EnvDTE80.DTE2 appObject, EnvDTE.AddIn addinInstance)
            : base(appObject, addinInstance)
        {
            CustomIcon = ResourcesHelper.ProductPageIcon;
        }

        public override string ShortName
        {
            get { return COMMAND; }
        }

        public override string ButtonText
        {
            get { return "Product page"; }
        }

        public override string ToolTip
        {
            get { return "Product page"; }
        }

        public override int Bitmap
        {
            get { return 0; }
        }

        public override Object[] Bindings
        {
            get { return null; }
        }

        public override string MenuName
        {
            get { return "SelsaRen Search"; }
        }

        public override bool ShouldPositionAtEnd
        {
            get { return true; }
        }

        public override void Exec()
        {
        }

        /// <summary>
        /// Ignores item and always returns true, so no hierarchy item is excluded.
        /// </summary>
        public override bool DisplayCommand(EnvDTE.UIHierarchyItem item)
        {
            return true;
        }
    }
}
