/*
 * Supplies the fixed captions, custom icon and menu name for one item of the SelsaRen Refactor
 * menu, shown for every hierarchy item and placed at the menu's end.
 */
using EnvDTE;
using EnvDTE80;
using SelsaRen.Refactor.Properties;

namespace SelsaRen.Refactor.Ssms.MenuItems
{
    public class CheckForUpdatesMenu : AddInMenuItemBase
    {
        public CheckForUpdatesMenu(DTE2 appObject, AddIn addInInstance)
            : base(appObject, addInInstance)
        {
            CustomIcon = Graphics.CHECK_UPDATES;
        }

        public override string ShortName
        {
            get { return "CheckForUpdates"; }
        }

        public override string ButtonText
        {
            get { return "Get updates"; }
        }

        public override string ToolTip
        {
            get { return "CheckForUpdates Tooltip TODO!"; }
        }

        public override int Bitmap
        {
            get { return 0; }
        }

        public override object[] Bindings
        {
            // Null means no keyboard shortcut is requested, the same value the shortcut-aware
            // items return when none is set.
            get { return null; }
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
