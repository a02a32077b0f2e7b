using SelsaRen.Complete.Properties;

namespace SelsaRen.Complete.Msvs.MenuItems
{
    /// <summary>
    /// The "AutoReplacements" command of the add-in's menu.
    /// </summary>
    public sealed class ReplacementsMenu : AddInMenuItemBase
    {
        public ReplacementsMenu(MsvsCommandTarget commandTarget, bool shortcutEnabled, string shortcutText)
            : base(commandTarget, shortcutEnabled, shortcutText)
        {
        }

        public override string ShortName
        {
            get { return "AutoReplacements"; }
        }

        public override string ButtonText
        {
            get { return GuiStrings.MIT_MANAGE_AUTOREPLACEMENTS; }
        }
    }
}
