namespace SelsaRen.Refactor.Ssms.MenuItems
{
    public abstract partial class AddInMenuItemBase
    {
        /// <summary>
        /// The command target whose commands this add-in's menu items name.
        /// </summary>
        private const string CommandTargetName = "SelsaRen.Refactor.Ssms.SsmsCommandTarget";
    }
}
