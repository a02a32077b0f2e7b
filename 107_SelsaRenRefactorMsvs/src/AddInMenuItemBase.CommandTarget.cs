global using AddInMenuItemBase = SelsaRen.Refactor.Ssms.MenuItems.AddInMenuItemBase;
global using LogHelper = SelsaRen.Refactor.Msvs.LogHelper;
global using ImageConverter = SelsaRen.Refactor.Msvs.ImageConverter;

namespace SelsaRen.Refactor.Ssms.MenuItems
{
    /// <summary>
    /// This add-in's menus stand on 109's AddInMenuItemBase (compiled in): the command target they name is this one's.
    /// </summary>
    public abstract partial class AddInMenuItemBase
    {
        private const string CommandTargetName = "SelsaRen.Refactor.Msvs.MsvsCommandTarget";
    }
}
