/*
 * Defines the toolbar command that creates a new test, giving its command name, caption, tooltip
 * and icon. Placement, the shortcut looked up by its full class name, and visibility come from
 * AddInToolbarItemBase.
 */
using SelsaRen.UnitTest.Interfaces.Settings;
using SelsaRen.UnitTest.Ssms.MenuItems.Toolbar;
using SelsaRen.UnitTest.UI;
using EnvDTE80;

namespace SelsaRen.UnitTest.Ssms.MenuItems.Toolbar
{
    public class QuickNewTestToolbarItem : AddInToolbarItemBase
    {
        public const string COMMAND = "QuickNewTestToolbarItem";
        internal const string CAPTION = "New test";

        public override string ShortName => COMMAND;

        public override string ButtonText => CAPTION;

        public override string ToolTip => "Create new test for the selected item";
        
        internal QuickNewTestToolbarItem(DTE2 appObject, object addinInstance, string bindingLocalized, IOptionsProvider provider) : base(appObject, addinInstance, bindingLocalized, provider)
        {
            CustomIcon = ResourceHelper.NewTest;
        }
    }
}
