using SelsaRen.Complete.Properties;

namespace SelsaRen.Complete.Msvs.MenuItems
{
    /// <summary>
    /// The "StartStopAutocomplete" command of the add-in's menu.
    /// </summary>
    public sealed class StartStopAutocompleteMenu : AddInMenuItemBase
    {
        public StartStopAutocompleteMenu(MsvsCommandTarget commandTarget, bool shortcutEnabled, string shortcutText)
            : base(commandTarget, shortcutEnabled, shortcutText)
        {
        }

        public override string ShortName
        {
            get { return "StartStopAutocomplete"; }
        }

        public override string ButtonText
        {
            get { return GuiStrings.MIT_ENABLE_AUTOCOMPLETE; }
        }
    }
}
