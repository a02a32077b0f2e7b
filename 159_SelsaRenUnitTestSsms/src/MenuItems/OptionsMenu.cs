/*
 * Defines the Options entry of the add-in menu, with Options as both command name and caption, a
 * descriptive tooltip and an icon. It does not override ShouldPositionAtEnd, so the base class
 * places its button at index 1 of MENU_ID instead of after the existing items.
 */
using SelsaRen.UnitTest.UI;
using EnvDTE;
using EnvDTE80;

namespace SelsaRen.UnitTest.Ssms.MenuItems
{
    public class OptionsMenu : AddInMenuItemBase
    {
        #region Constants

        public const string COMMAND = "Options";

        #endregion

        #region Constructor

        public OptionsMenu(DTE2 appObject, AddIn addinInstance)
            : base(appObject, addinInstance)
        {
            CustomIcon = ResourceHelper.Options;
            // Makes the button begin a new group on the main menu, which separates it from
            // neighbouring items.
            SeparatorMenu = true;
        }

        #endregion

        public override string ShortName
        {
            get
            {
                return COMMAND;
            }
        }

        public override string ButtonText
        {
            get
            {
                return COMMAND;
            }
        }

        public override string ToolTip
        {
            get
            {
                return "Show options for SelsaRen Unit Test";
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

        public override void Exec()
        {
        }

        public override bool DisplayCommand(UIHierarchyItem item)
        {
            return true;
        }

        public override string MenuName
        {
            get
            {
                return MENU_ID;
            }
        }
    }
}
