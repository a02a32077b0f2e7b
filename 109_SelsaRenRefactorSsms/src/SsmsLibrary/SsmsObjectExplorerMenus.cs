using EnvDTE;
using EnvDTE80;

namespace SelsaRen.Refactor.Ssms.SsmsLibrary
{
    /// <summary>
    /// Menu identifiers within the explorer menu group; values are fixed by the host.
    /// </summary>
    public enum SsmsObjectExplorerMenus
    {
        /// <summary>
        /// DTE on main nemu located at:
        /// SQL Server Object Explorer/Database menu
        /// </summary>
        ObjectExplorerToolQuery = 1,

        NewConnection = 2,

        DialogToolBar = 3,

        /// <summary>
        /// Contextual menu for database menu items
        /// </summary>
        TreeContextMenu = 4,

        /// <summary>
        /// Value jumps to 16 rather than continuing from 4.
        /// </summary>
        RegisteredServersToolBar = 16
    }
}
