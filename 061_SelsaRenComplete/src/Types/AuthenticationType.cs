/*
 * Chooses between Windows authentication and a SQL login, numbered 0 and 1.
 */
namespace SelsaRen.Complete.Types
{
    public enum AuthenticationType : int
    {
        Windows = 0,
        SqlLogin = 1
    }
}
