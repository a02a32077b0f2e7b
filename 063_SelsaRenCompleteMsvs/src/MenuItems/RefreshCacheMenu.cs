using SelsaRen.Complete.Properties;

namespace SelsaRen.Complete.Msvs.MenuItems
{
    /// <summary>
    /// The "RefreshCache" command of the add-in's menu.
    /// </summary>
    public sealed class RefreshCacheMenu : AddInMenuItemBase
    {
        public RefreshCacheMenu(MsvsCommandTarget commandTarget, bool shortcutEnabled, string shortcutText)
            : base(commandTarget, shortcutEnabled, shortcutText)
        {
        }

        public override string ShortName
        {
            get { return "RefreshCache"; }
        }

        public override string ButtonText
        {
            get { return GuiStrings.MIT_REFRESH_CACHE; }
        }
    }
}
