using SelsaRen.Complete.Properties;

namespace SelsaRen.Complete.Msvs.MenuItems
{
    /// <summary>
    /// The "StartStopSyntaxCheck" command of the add-in's menu.
    /// </summary>
    public sealed class StartStopCheckSyntax : AddInMenuItemBase
    {
        public StartStopCheckSyntax(MsvsCommandTarget commandTarget, bool shortcutEnabled, string shortcutText)
            : base(commandTarget, shortcutEnabled, shortcutText)
        {
        }

        public override string ShortName
        {
            get { return "StartStopSyntaxCheck"; }
        }

        public override string ButtonText
        {
            get { return GuiStrings.SYNTAX_CHECK_ENABLED_MENU; }
        }
    }
}
