using SelsaRen.Complete.Properties;

namespace SelsaRen.Complete.Msvs.MenuItems
{
    /// <summary>
    /// The "InsertSnippetMenu" command of the SQL editor's context menu.
    /// </summary>
    public sealed class InsertSnippetMenu : AddInMenuItemBase
    {
        public InsertSnippetMenu(MsvsCommandTarget commandTarget, bool shortcutEnabled, string shortcutText)
            : base(commandTarget, shortcutEnabled, shortcutText)
        {
        }

        public override string ShortName
        {
            get { return "InsertSnippetMenu"; }
        }

        public override string ButtonText
        {
            get { return GuiStrings.MIT_INSERT_SNIPPET; }
        }
    }
}
