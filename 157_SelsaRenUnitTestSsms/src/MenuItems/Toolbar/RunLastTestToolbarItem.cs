/*
 * Defines the toolbar command that runs the previously executed test, giving its command name,
 * caption, tooltip and icon. The shortcut binding, toolbar placement and visibility come from
 * AddInToolbarItemBase.
 */
using SelsaRen.UnitTest.Interfaces.Settings;
using SelsaRen.UnitTest.Ssms.MenuItems.Toolbar;
using SelsaRen.UnitTest.UI;
using EnvDTE80;

namespace SelsaRen.UnitTest.Ssms.MenuItems.Toolbar
{
    public class RunLastTestToolbarItem : AddInToolbarItemBase
    {
        public const string COMMAND = "RunLastTestToolbarItem";
        internal const string CAPTION = "Run last";
        internal const string TOOLTIP = "Run previously executed test";

        public override string ShortName => COMMAND;

        public override string ButtonText => CAPTION;

        public override string ToolTip => TOOLTIP;

        internal RunLastTestToolbarItem(DTE2 appObject, object addinInstance, string bindingLocalized, IOptionsProvider provider) : base(appObject, addinInstance, bindingLocalized, provider)
        {
            CustomIcon = ResourceHelper.RunLast;
        }
    }
}
