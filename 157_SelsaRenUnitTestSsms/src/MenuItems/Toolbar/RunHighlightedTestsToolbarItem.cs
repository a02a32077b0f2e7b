/*
 * Defines the toolbar command that runs the tests highlighted in the query window, giving its
 * command name, caption, tooltip and icon. The shortcut, which is looked up by full class name,
 * and its placement come from AddInToolbarItemBase.
 */
using SelsaRen.UnitTest.Interfaces.Settings;
using SelsaRen.UnitTest.Ssms.MenuItems.Toolbar;
using SelsaRen.UnitTest.UI;
using EnvDTE80;

namespace SelsaRen.UnitTest.Ssms.MenuItems.Toolbar
{
    public class RunHighlightedTestsToolbarItem : AddInToolbarItemBase
    {
        public const string COMMAND = "RunHighlightedTestsToolbarItem";
        internal const string CAPTION = "Run highlighted";
        internal const string TOOLTIP = "Select stored procedure name in Query window";

        public override string ShortName => COMMAND;

        public override string ButtonText => CAPTION;

        public override string ToolTip => TOOLTIP;


        internal RunHighlightedTestsToolbarItem(DTE2 appObject, object addinInstance, string bindingLocalized, IOptionsProvider provider) : base(appObject, addinInstance, bindingLocalized, provider)
        {
            CustomIcon = ResourceHelper.RunHighlighted;
        }
    }
}
