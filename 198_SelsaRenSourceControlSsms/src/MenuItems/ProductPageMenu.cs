/*
 * Source control menu entry with the product page icon, appended after the existing items without
 * a separator.
 */
using EnvDTE;
using System;

namespace SelsaRen.SourceControl.Ssms.MenuItems
{
    internal class ProductPageMenu : AddInMenuItemBase
    {
        internal const string COMMAND = "ProductPage";

        internal ProductPageMenu(SsmsCommandTarget ssmsCommandTarget) : base (ssmsCommandTarget.DteObject, ssmsCommandTarget.GetAddInObject)
        {
            // A custom icon selects the icon style in AddNamedCommand2 and the icon-and-caption
            // button style.
            CustomIcon = SelsaRen.SourceControlTool.ResourceHelper.ProductPage;
        }

        public override string ShortName { get { return COMMAND; } }

        public override string ButtonText { get { return "Product page"; } }

        public override string ToolTip { get { return string.Empty; } }

        public override Int32 Bitmap { get { return 0; } }

        public override object[] Bindings { get { return null; } }

        /// <summary>
        /// Matching the source control menu name, AddCommand adds the button to the popup at
        /// Count+1, or at position 1 if the popup is empty.
        /// </summary>
        public override string MenuName { get { return "SelsaRen Source Control"; } }

        public override bool ShouldPositionAtEnd { get { return true; } }

        public override void Exec() {}
        public override bool DisplayCommand(UIHierarchyItem item)
        {
            return true;
        }
    }
}
