/*
 * Defines the "Get updates ..." entry of the add-in menu. It registers the command name
 * CheckForUpdates with a caption that differs from that name, adds an icon, and asks to be placed
 * at the end of MENU_ID. The base class reads these overrides when it registers the command and
 * builds the button.
 */
using SelsaRen.UnitTest.UI;
using EnvDTE;
using EnvDTE80;

namespace SelsaRen.UnitTest.Ssms.MenuItems
{
    public class CheckForUpdatesMenu : AddInMenuItemBase
    {
        #region Constants

        public const string COMMAND = "CheckForUpdates";

        #endregion

        #region Constructor

        public CheckForUpdatesMenu(DTE2 appObject, AddIn addInInstance)
            : base(appObject, addInInstance)
        {
            // On the main menu this makes the button begin a new group, which separates it from
            // the items above.
            SeparatorMenu = true;
            CustomIcon = ResourceHelper.Check_Updated;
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
                // The caption can differ from ShortName because only ShortName goes into the
                // command's registered name.
                return "Get updates ...";
            }
        }

        public override string ToolTip
        {
            get
            {
                return "CheckForUpdates Tooltip TODO!";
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

        public override bool ShouldPositionAtEnd
        {
            get
            {
                return true;
            }
        }
    }
}
