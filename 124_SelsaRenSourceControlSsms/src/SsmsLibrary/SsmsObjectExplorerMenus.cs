namespace SelsaRen.SourceControl.Ssms.SsmsLibrary
{
    /// <summary>
    /// A set of commands that administrate the Object Explorer menus
    /// </summary>
    internal enum SsmsObjectExplorerMenus
    {
        /// <summary>
        /// The object explorer tool query, used for object explorer context menu
        /// </summary>
        ObjectExplorerToolQuery = 1,
        NewConnection = 2,
        DialogToolBar = 3,
        TreeContextMenu = 4,
        /// <summary>
        /// Hexadecimal 0x10 is 16, not the next value in sequence.
        /// </summary>
        RegisteredServersToolBar = 0x10,
    }
}
