/*
 * Declares the Options entry of the add-in's menu, with its own icon, the caption Options and a
 * descriptive tooltip. It keeps the default front placement, so AddCommandWithIndex puts it at
 * index 1.
 */
using SelsaRen.UnitTest.UI;
using EnvDTE;
using EnvDTE80;

namespace SelsaRen.UnitTest.Ssms.MenuItems
{
    public class OptionsMenu : AddInMenuItemBase
    {
        public const string COMMAND = "Options";

        public OptionsMenu(DTE2 appObject, AddIn addinInstance) : base(appObject,addinInstance)
        {
            CustomIcon = ResourceHelper.Options;
            // Draws a separator above this entry.
            SeparatorMenu = true;
        }

        #region Overrides of AddInMenuItemBase

        public override string ShortName => COMMAND;

        public override string ButtonText => COMMAND;

        public override string ToolTip => "Show options for SelsaRen Unit Test";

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

        #endregion Overrides of AddInMenuItemBase
    }
}
