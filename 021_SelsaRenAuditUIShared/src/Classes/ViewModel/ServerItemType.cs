/*
 * Tells apart server-tree nodes: real servers and databases, their add-new entries, and the
 * all-servers entry.
 */
namespace SelsaRen.Audit.UI.Shared.Classes.ViewModel
{
    public enum ServerItemType
    {
        Server = 0,
        ServerAdd,
        AllServers,
        Database,
        DatabaseAdd
    }
}
