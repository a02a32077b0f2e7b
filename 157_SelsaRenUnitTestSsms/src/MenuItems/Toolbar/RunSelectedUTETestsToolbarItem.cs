/*
 * Defines the toolbar command that runs the item selected in the Unit Test explorer, giving its
 * command name, caption, tooltip and icon. The shortcut binding, which is looked up by this
 * class's full name, and the toolbar placement come from AddInToolbarItemBase.
 */
using SelsaRen.UnitTest.Interfaces;
using SelsaRen.UnitTest.Interfaces.Settings;
using SelsaRen.UnitTest.Ssms.MenuItems.Toolbar;
using SelsaRen.UnitTest.UI;
using EnvDTE80;

namespace SelsaRen.UnitTest.Ssms.MenuItems.Toolbar
{
    public class RunSelectedUTETestsToolbarItem : AddInToolbarItemBase
    {
        public const string COMMAND = "RunSelectedUTETestsToolbarItem";
        internal const string CAPTION = "Run selected";
        internal const string TOOLTIP = "Run selected item in Unit Test explorer";

        public override string ShortName => COMMAND;

        public override string ButtonText => CAPTION;

        public override string ToolTip => TOOLTIP;
        
        internal RunSelectedUTETestsToolbarItem(DTE2 appObject, object addinInstance, string bindingLocalized, IOptionsProvider provider) : base(appObject, addinInstance, bindingLocalized, provider)
        {
            CustomIcon = ResourceHelper.RunSelectedUte;
        }
    }
}
