using SelsaRen.Complete.Properties;

namespace SelsaRen.Complete.Msvs.MenuItems
{
    /// <summary>
    /// The "CheckForUpdates" command of the add-in's menu.
    /// </summary>
    public sealed class CheckForUpdatesMenu : AddInMenuItemBase
    {
        public CheckForUpdatesMenu(MsvsCommandTarget commandTarget, bool separatorMenu)
            : base(commandTarget)
        {
            SeparatorMenu = separatorMenu;
        }

        public override string ShortName
        {
            get { return "CheckForUpdates"; }
        }

        public override string ButtonText
        {
            get { return GuiStrings.MIT_CHECK_FOR_UPDATES; }
        }
    }
}
