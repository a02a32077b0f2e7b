/*
 * Declares the Help entry of the add-in's menu. The constructor sets its icon, and the overrides
 * register it as Help, captioned Help, on MENU_ID using the end-placement branch of
 * AddCommandWithIndex.
 */
using SelsaRen.UnitTest.UI;
using EnvDTE;
using EnvDTE80;

namespace SelsaRen.UnitTest.Ssms.MenuItems
{
    public class HelpMenu : AddInMenuItemBase
    {
        public const string COMMAND = "Help";

        #region Overrides of AddInMenuItemBase

        public override string ShortName => COMMAND;

        public override string ButtonText => COMMAND;

        public override string ToolTip => "Help Tooltip TODO!";

        public override int Bitmap => 0;

        public override object[] Bindings => null;

        public override void Exec()
        {
        }

        /// <summary>
        /// The item argument is not read, so the entry is offered for any selection.
        /// </summary>
        public override bool DisplayCommand(UIHierarchyItem item)
        {
            return true;
        }

        public override string MenuName => MENU_ID;

        public override bool ShouldPositionAtEnd => true;

        #endregion Overrides of AddInMenuItemBase

        public HelpMenu(DTE2 appObject, AddIn addinInstance):base(appObject,addinInstance)
        {
            CustomIcon = ResourceHelper.Help;
        }
    }
}
