/*
 * Supplies captions, custom icon and menu name for a help item of the SelsaRen Refactor menu; it
 * has no key binding and asks to be placed at the menu's end.
 */
using EnvDTE;
using EnvDTE80;
using SelsaRen.Refactor.Properties;

namespace SelsaRen.Refactor.Ssms.MenuItems
{
    public class HelpMenu : AddInMenuItemBase
    {
        public HelpMenu(DTE2 appObject, AddIn addinInstance)
            : base(appObject, addinInstance)
        {
            CustomIcon = Graphics.HELP;
        }

        public override string ShortName
        {
            get { return "Help"; }
        }

        public override string ButtonText
        {
            get { return "Help"; }
        }

        public override string ToolTip
        {
            get { return "Help Tooltip TODO!"; }
        }

        public override int Bitmap
        {
            get { return 0; }
        }

        public override object[] Bindings
        {
            // Null requests no keyboard shortcut.
            get { return null; }
        }

        public override void Exec()
        {

        }

        /// <returns>Bool indicating if button should be displayed</returns>
        public override bool DisplayCommand(UIHierarchyItem item)
        {
            // The hierarchy item is not inspected, so the command is displayed in every context.
            return true;
        }

        public override string MenuName
        {
            get { return "SelsaRen Refactor"; }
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
