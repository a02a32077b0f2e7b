using SelsaRen.Complete.Properties;

namespace SelsaRen.Complete.Msvs.MenuItems
{
    /// <summary>
    /// The "CreateSnippetMenu" command of the SQL editor's context menu.
    /// </summary>
    public sealed class CreateSnippetMenu : AddInMenuItemBase
    {
        public CreateSnippetMenu(MsvsCommandTarget commandTarget, bool shortcutEnabled, string shortcutText)
            : base(commandTarget, shortcutEnabled, shortcutText)
        {
        }

        public override string ShortName
        {
            get { return "CreateSnippetMenu"; }
        }

        public override string ButtonText
        {
            get { return GuiStrings.MIT_NEW_SNIPPET; }
        }
    }
}
