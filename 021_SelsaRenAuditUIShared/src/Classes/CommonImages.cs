/*
 * Enumerates the image identifiers used for database, login, object, operation, server and window
 * icons, numbered from zero.
 */
namespace SelsaRen.Audit.UI.Shared.Classes
{
    public enum CommonImages
    {
        Database = 0,
        DatabaseSystem,
        Login,
        Logins,
        Objects,
        Operation,
        Operations,
        Server,
        Window,
        Windows
    }
}
