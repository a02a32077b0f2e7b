using SelsaRen.UnitTest.UI;
using EnvDTE;
using EnvDTE80;

namespace SelsaRen.UnitTest.Ssms.MenuItems
{
    /// <summary>
    /// About item on the add-in's resources menu; the command target shows the about dialog for it.
    /// </summary>
    public class AboutMenu : AddInMenuItemBase
    {
        public const string COMMAND = "UnitTestAbout";

        public AboutMenu(DTE2 appObject, AddIn addinInstance):base(appObject,addinInstance)
        {
            CustomIcon = ResourceHelper.About;
        }

        #region Overrides of AddInMenuItemBase

        public override string ShortName => COMMAND;

        public override string ButtonText => "About";

        public override string ToolTip => string.Empty;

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
