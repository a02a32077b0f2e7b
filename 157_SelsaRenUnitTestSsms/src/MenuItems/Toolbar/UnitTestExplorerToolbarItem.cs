/*
 * Defines the toolbar command that shows the Unit Test explorer, giving its command name, caption,
 * tooltip and icon. The shortcut binding, which is looked up by full class name, and the placement
 * come from AddInToolbarItemBase.
 */
using SelsaRen.UnitTest.Interfaces.Settings;
using SelsaRen.UnitTest.Ssms.MenuItems.Toolbar;
using SelsaRen.UnitTest.UI;
using EnvDTE80;

namespace SelsaRen.UnitTest.Ssms.MenuItems.Toolbar
{
    public class UnitTestExplorerToolbarItem : AddInToolbarItemBase
    {
        public const string COMMAND = "UnitTestExplorerToolbarItem";
        internal const string CAPTION = "Unit Test explorer";

        public override string ShortName => COMMAND;

        public override string ButtonText => CAPTION;

        public override string ToolTip => "Show Unit Test explorer";

        internal UnitTestExplorerToolbarItem(DTE2 appObject, object addinInstance, string bindingLocalized, IOptionsProvider provider) : base(appObject, addinInstance, bindingLocalized, provider)
        {
            CustomIcon = ResourceHelper.Ute;
        }
    }
}
