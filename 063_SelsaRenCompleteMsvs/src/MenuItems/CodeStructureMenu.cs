using SelsaRen.Complete.Properties;

namespace SelsaRen.Complete.Msvs.MenuItems
{
    /// <summary>
    /// The "CodeStructureView" command of the add-in's menu.
    /// </summary>
    public sealed class CodeStructureMenu : AddInMenuItemBase
    {
        public CodeStructureMenu(MsvsCommandTarget commandTarget, bool shortcutEnabled, string shortcutText)
            : base(commandTarget, shortcutEnabled, shortcutText)
        {
        }

        public override string ShortName
        {
            get { return "CodeStructureView"; }
        }

        public override string ButtonText
        {
            get { return GuiStrings.MIT_CODE_STRUCTURE; }
        }
    }
}
