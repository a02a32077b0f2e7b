/*
 * Declares a Resources entry on the add-in's menu. It has no icon, so AddNamedCommand2 gets
 * text-only style, and it uses front placement at index 1 below a separator.
 */
using EnvDTE;

namespace SelsaRen.UnitTest.Ssms.MenuItems
{
    internal class ResourcesMenu : AddInMenuItemBase
    {
        internal const string SHORT_NAME = "Resources";

        internal ResourcesMenu(SsmsCommandTarget ssmsCommandTarget):base(ssmsCommandTarget.DteObject,ssmsCommandTarget.GetAddInObject)
        {
            SeparatorMenu = true;
        }

        #region Overrides of AddInMenuItemBase

        public override string ShortName => SHORT_NAME;

        public override string ButtonText => SHORT_NAME;

        public override string ToolTip => string.Empty;

        public override int Bitmap => 0;

        public override object[] Bindings => null;

        public override string MenuName => MENU_ID;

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
