using SelsaRen.Complete.Properties;

namespace SelsaRen.Complete.Msvs.MenuItems
{
    /// <summary>
    /// The "AutocompleteAbout" command of the add-in's menu.
    /// </summary>
    public sealed class AboutMenu : AddInMenuItemBase
    {
        public AboutMenu(MsvsCommandTarget commandTarget)
            : base(commandTarget)
        {
        }

        public override string ShortName
        {
            get { return "AutocompleteAbout"; }
        }

        public override string ButtonText
        {
            get { return GuiStrings.MIT_ABOUT; }
        }
    }
}
