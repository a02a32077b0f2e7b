using SelsaRen.Complete.Properties;

namespace SelsaRen.Complete.Msvs.MenuItems
{
    /// <summary>
    /// The "SyntaxHighlighterErrorList" command of the add-in's menu.
    /// </summary>
    public sealed class ShowErrorListMenu : AddInMenuItemBase
    {
        public ShowErrorListMenu(MsvsCommandTarget commandTarget, bool shortcutEnabled, string shortcutText)
            : base(commandTarget, shortcutEnabled, shortcutText)
        {
        }

        public override string ShortName
        {
            get { return "SyntaxHighlighterErrorList"; }
        }

        public override string ButtonText
        {
            get { return GuiStrings.ERROR_LIST_MENU; }
        }
    }
}
