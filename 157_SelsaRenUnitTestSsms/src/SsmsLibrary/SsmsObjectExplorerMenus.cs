/*
 * Object Explorer menu and toolbar identifiers with fixed numeric values that are not contiguous,
 * so each value must stay as written.
 */
namespace SelsaRen.UnitTest.Ssms.SsmsLibrary
{
    internal enum SsmsObjectExplorerMenus
    {
        ObjectExplorerToolQuery = 1,
        NewConnection = 2,
        DialogToolBar = 3,
        TreeContextMenu = 4,
        RegisteredServersToolBar = 16
    }
}
