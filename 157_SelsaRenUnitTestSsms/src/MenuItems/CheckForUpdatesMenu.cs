/*
 * Declares the update-check entry of the add-in's menu. It registers as CheckForUpdates with the
 * caption "Get updates ..." and sits on MENU_ID using end placement. It is offered for every
 * hierarchy item.
 */
using SelsaRen.UnitTest.UI;
using EnvDTE;
using EnvDTE80;

namespace SelsaRen.UnitTest.Ssms.MenuItems
{
    public class CheckForUpdatesMenu : AddInMenuItemBase
    {
        public const string COMMAND = "CheckForUpdates";

        public CheckForUpdatesMenu(DTE2 appObject, AddIn addInInstance):base(appObject,addInInstance)
        {
            // Starts a new group, so AddCommandWithIndex sets BeginGroup and a separator appears
            // above this entry.
            SeparatorMenu = true;
            CustomIcon = ResourceHelper.Check_Updated;
        }

        #region Overrides of AddInMenuItemBase

        public override string ShortName => COMMAND;

        public override string ButtonText => "Get updates ...";

        public override string ToolTip => "CheckForUpdates Tooltip TODO!";

        public override int Bitmap => 0;

        public override object[] Bindings => null;

        public override void Exec()
        {
        }

        public override bool DisplayCommand(UIHierarchyItem item)
        {
            return true;
        }

        public override string MenuName => MENU_ID;

        public override bool ShouldPositionAtEnd => true;

        #endregion Overrides of AddInMenuItemBase
    }
}
