using SelsaRen.Complete.Properties;

namespace SelsaRen.Complete.Msvs.MenuItems
{
    /// <summary>
    /// The "AutocompleteHelp" command of the add-in's menu.
    /// </summary>
    public sealed class HelpMenu : AddInMenuItemBase
    {
        public HelpMenu(MsvsCommandTarget commandTarget)
            : base(commandTarget)
        {
        }

        public override string ShortName
        {
            get { return "AutocompleteHelp"; }
        }

        public override string ButtonText
        {
            get { return GuiStrings.MIT_HELP; }
        }
    }
}
