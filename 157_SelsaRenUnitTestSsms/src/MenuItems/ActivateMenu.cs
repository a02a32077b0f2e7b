/*
 * Defines the Activate entry of the add-in's own menu. The constructor passes the DTE and add-in
 * objects to AddInMenuItemBase and sets the icon. The overrides make AddCommandWithIndex register
 * the entry as Activate on MENU_ID and use the end-placement branch.
 */
using SelsaRen.UnitTest.UI;
using EnvDTE;
using EnvDTE80;

namespace SelsaRen.UnitTest.Ssms.MenuItems
{
    public class ActivateMenu : AddInMenuItemBase
    {
        public const string COMMAND = "Activate";

        public ActivateMenu(DTE2 appObject, AddIn addinInstance):base(appObject,addinInstance)
        {
            CustomIcon = ResourceHelper.Activate;
        }

        #region Overrides of AddInMenuItemBase

        public override string ShortName => COMMAND;

        public override string ButtonText => COMMAND;

        public override string ToolTip => "Activate Tooltip TODO!";

        public override int Bitmap => 0;

        public override object[] Bindings => null;

        public override void Exec()
        {
        }

        /// <summary>
        /// Returns true for any hierarchy item, so the entry is offered whatever node is selected.
        /// </summary>
        public override bool DisplayCommand(UIHierarchyItem item)
        {
            return true;
        }

        public override string MenuName => MENU_ID;

        public override bool ShouldPositionAtEnd => true;

        #endregion Overrides of AddInMenuItemBase
    }
}
