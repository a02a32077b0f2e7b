/*
 * Login kinds, numbered Windows 0, SQLServer 1, Other 2 by default.
 */
namespace SelsaRen.Manage.Shared.Enums
{
    public enum LoginTypeEnum
    {
        Windows,
        SQLServer,
        Other
    }
}
