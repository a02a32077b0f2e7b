/*
 * Defines the Activate entry of the add-in's own menu: one fixed command name serves as both short
 * name and caption, an icon is set in the constructor, and the overrides place the item at the end
 * of MENU_ID. The base class reads these properties when AddCommandWithIndex registers the command
 * and builds its button.
 */
using System.Drawing;
using SelsaRen.UnitTest.UI;
using EnvDTE;
using EnvDTE80;
using Microsoft.VisualStudio.CommandBars;

namespace SelsaRen.UnitTest.Ssms.MenuItems
{
    public class ActivateMenu : AddInMenuItemBase
    {
        #region Constants

        public const string COMMAND = "Activate";

        #endregion

        public ActivateMenu(DTE2 appObject, AddIn addinInstance)
            : base(appObject, addinInstance)
        {
            // The icon is stored before any AddCommand call because registration reads CustomIcon
            // to pick the command style and to set the button picture.
            CustomIcon = ResourceHelper.Activate;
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
                return "Activate Tooltip TODO!";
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
