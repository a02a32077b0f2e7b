/*
 * Principal kind across server and database levels, Login zero through ApplicationRole four.
 */
namespace SelsaRen.Enforce.SqlServer
{
    public enum PrincipalType
    {
        ApplicationRole = 4,
        DatabaseRole = 3,
        Login = 0,
        ServerRole = 1,
        User = 2
    }
}
