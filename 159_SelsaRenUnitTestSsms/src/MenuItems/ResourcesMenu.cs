/*
 * Defines the Resources entry of the add-in menu, registered under its short name with the same
 * text as caption, no icon and no key bindings. Without an icon, the base class leaves the button
 * style alone. Without ShouldPositionAtEnd, the button is placed at index 1 of MENU_ID.
 */
using EnvDTE;
using EnvDTE80;

namespace SelsaRen.UnitTest.Ssms.MenuItems
{
    internal class ResourcesMenu : AddInMenuItemBase
    {
        #region Constants

        internal const string SHORT_NAME = "Resources";

        #endregion

        #region Constructor

        internal ResourcesMenu(SsmsCommandTarget ssmsCommandTarget) :
            base(ssmsCommandTarget.DteObject, ssmsCommandTarget.GetAddInObject)
        {
            // Starts a new group, so the button is set apart from the item above it.
            SeparatorMenu = true;
        }

        #endregion

        public override string ShortName
        {
            get
            {
                return SHORT_NAME;
            }
        }

        public override string ButtonText
        {
            get
            {
                return SHORT_NAME;
            }
        }

        public override string ToolTip
        {
            get
            {
                return string.Empty;
            }
        }

        public override int Bitmap
        {
            get
            {
                return 0;
            }
        }

        public override object[] Bindings
        {
            get
            {
                return null;
            }
        }

        public override string MenuName
        {
            get
            {
                return MENU_ID;
            }
        }

        public override void Exec()
        {
        }

        public override bool DisplayCommand(UIHierarchyItem item)
        {
            return true;
        }
    }
}
