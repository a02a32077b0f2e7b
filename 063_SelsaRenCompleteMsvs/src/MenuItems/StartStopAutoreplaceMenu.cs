using SelsaRen.Complete.Properties;

namespace SelsaRen.Complete.Msvs.MenuItems
{
    /// <summary>
    /// The "StartStopAutoreplace" command of the add-in's menu.
    /// </summary>
    public sealed class StartStopAutoreplaceMenu : AddInMenuItemBase
    {
        public StartStopAutoreplaceMenu(MsvsCommandTarget commandTarget, bool shortcutEnabled, string shortcutText)
            : base(commandTarget, shortcutEnabled, shortcutText)
        {
        }

        public override string ShortName
        {
            get { return "StartStopAutoreplace"; }
        }

        public override string ButtonText
        {
            get { return GuiStrings.MIT_ENABLE_AUTOREPLACE; }
        }
    }
}
