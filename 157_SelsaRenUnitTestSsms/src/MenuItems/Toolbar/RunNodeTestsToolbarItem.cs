/*
 * Defines the toolbar command that runs the test selected in Object Explorer, giving its command
 * name, caption, tooltip and icon. The shortcut, which is looked up by full class name, the
 * toolbar placement and visibility come from AddInToolbarItemBase.
 */
using SelsaRen.UnitTest.Interfaces;
using SelsaRen.UnitTest.Interfaces.Settings;
using SelsaRen.UnitTest.Ssms.MenuItems.Toolbar;
using SelsaRen.UnitTest.UI;
using EnvDTE80;

namespace SelsaRen.UnitTest.Ssms.MenuItems.Toolbar
{
    public class RunNodeTestsToolbarItem : AddInToolbarItemBase
    {
        public const string COMMAND = "RunNodeTestsToolbarItem";
        internal const string CAPTION = "Run selected (OE)";
        internal const string TOOLTIP = "Run selected test in Object explorer";

        public override string ShortName => COMMAND;

        public override string ButtonText => CAPTION;

        public override string ToolTip => TOOLTIP;

        internal RunNodeTestsToolbarItem(DTE2 appObject, object addinInstance, string bindingLocalized, IOptionsProvider provider) : base(appObject, addinInstance, bindingLocalized, provider)
        {
            CustomIcon = ResourceHelper.RunSelectedOe;
        }
    }
}
