/*
 * Defines the toolbar command that runs all tests of the selected database, giving its command
 * name, caption, tooltip and icon. The shortcut binding, toolbar placement and visibility come
 * from AddInToolbarItemBase.
 */
using SelsaRen.UnitTest.Interfaces;
using SelsaRen.UnitTest.Interfaces.Settings;
using SelsaRen.UnitTest.Ssms.MenuItems.Toolbar;
using SelsaRen.UnitTest.UI;
using EnvDTE80;

namespace SelsaRen.UnitTest.Ssms.MenuItems.Toolbar
{
    public class RunAllTestsToolbarItem : AddInToolbarItemBase
    {
        public const string COMMAND = "RunAllTestsToolbarItem";
        internal const string CAPTION = "Run all";
        internal const string TOOLTIP = "Run all tests from selected database";

        public override string ShortName => COMMAND;

        public override string ButtonText => CAPTION;

        public override string ToolTip => TOOLTIP;

        internal RunAllTestsToolbarItem(DTE2 appObject, object addinInstance, string bindingLocalized, IOptionsProvider provider) : base(appObject, addinInstance, bindingLocalized, provider)
        {
            CustomIcon = ResourceHelper.RunAll;
        }
    }
}
