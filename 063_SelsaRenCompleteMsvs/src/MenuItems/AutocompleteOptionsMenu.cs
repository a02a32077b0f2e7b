using SelsaRen.Complete.Properties;

namespace SelsaRen.Complete.Msvs.MenuItems
{
    /// <summary>
    /// The "AutocompleteOptions" command of the add-in's menu.
    /// </summary>
    public sealed class AutocompleteOptionsMenu : AddInMenuItemBase
    {
        public AutocompleteOptionsMenu(MsvsCommandTarget commandTarget)
            : base(commandTarget)
        {
        }

        public override string ShortName
        {
            get { return "AutocompleteOptions"; }
        }

        public override string ButtonText
        {
            get { return GuiStrings.MIT_OPTIONS; }
        }
    }
}
