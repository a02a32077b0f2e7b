using SelsaRen.Complete.Properties;

namespace SelsaRen.Complete.Msvs.MenuItems
{
    /// <summary>
    /// The "SupportForum" command of the add-in's menu.
    /// </summary>
    public sealed class SupportForumMenu : AddInMenuItemBase
    {
        public SupportForumMenu(MsvsCommandTarget commandTarget)
            : base(commandTarget)
        {
        }

        public override string ShortName
        {
            get { return "SupportForum"; }
        }

        public override string ButtonText
        {
            get { return GuiStrings.MIT_SUPPORT_CENTER; }
        }
    }
}
