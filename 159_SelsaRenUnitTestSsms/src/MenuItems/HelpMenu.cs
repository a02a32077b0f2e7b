/*
 * Defines the Help entry of the add-in menu, using the command name Help as both the registered
 * short name and the caption, with an icon and no key bindings. The base class decides placement
 * at the end of MENU_ID from ShouldPositionAtEnd and MenuName.
 */
using EnvDTE80;
using EnvDTE;
using SelsaRen.UnitTest.UI;

namespace SelsaRen.UnitTest.Ssms.MenuItems
{
    public class HelpMenu : AddInMenuItemBase
    {
        #region Constants

        public const string COMMAND = "Help";

        #endregion

        public HelpMenu(DTE2 appObject, AddIn addinInstance)
            : base(appObject, addinInstance)
        {
            // The icon is set here so that registration sees it; with an icon, the button gets the
            // icon-and-caption style.
            CustomIcon = ResourceHelper.Help;
        }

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
                return "Help Tooltip TODO!";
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

        /// <summary>
        /// Returns true for every hierarchy item.
        /// </summary>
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
