using SelsaRen.Complete.Properties;

namespace SelsaRen.Complete.Msvs.MenuItems
{
    /// <summary>
    /// The "SyntaxHighlighterChangeConnection" command of the add-in's menu.
    /// </summary>
    public sealed class ChangeConnectionMenu : AddInMenuItemBase
    {
        public ChangeConnectionMenu(MsvsCommandTarget commandTarget)
            : base(commandTarget)
        {
        }

        public override string ShortName
        {
            get { return "SyntaxHighlighterChangeConnection"; }
        }

        public override string ButtonText
        {
            get { return GuiStrings.CONNECT_TO_SERVER_MENU; }
        }
    }
}
