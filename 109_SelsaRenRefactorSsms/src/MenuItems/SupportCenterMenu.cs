/*
 * Defines a support center item of the SelsaRen Refactor menu with a custom icon, no key binding
 * and placement at the menu's end.
 */
using EnvDTE;
using EnvDTE80;
using SelsaRen.Refactor.Ssms.MenuItems;
using SelsaRen.Refactor.Properties;

namespace SelsaRen.Refactor.Ssms.MenuItems
{
    /// <summary>
    /// Support center menu item
    /// </summary>
    internal class SupportCenterMenu : AddInMenuItemBase
    {
        /// <summary>
        /// ShortName returns this constant, so other code in the assembly can name the command with
        /// the same string instead of repeating a literal.
        /// </summary>
        internal const string COMMAND = "SupportCenter";

        internal SupportCenterMenu(DTE2 appObject, AddIn addinInstance)
            : base(appObject, addinInstance)
        {
            CustomIcon = Graphics.support_center_16x16;
        }

        public override string ShortName
        {
            get { return COMMAND; }
        }

        public override string ButtonText
        {
            get { return "Support center"; }
        }

        public override string ToolTip
        {
            get { return "Support center"; }
        }
        
        public override int Bitmap
        {
            get { return 0; }
        }

        public override object[] Bindings
        {
            get { return null; }
        }

        public override string MenuName
        {
            get { return "SelsaRen Refactor"; }
        }

        /// <summary>
        /// Like the help and update items, this item asks for a place at the end of the menu.
        /// </summary>
        public override bool ShouldPositionAtEnd
        {
            get
            {
                return true;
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
