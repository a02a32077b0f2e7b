/*
 * Assembly permission set, Safe one through Unrestricted three; no member equals zero.
 */
namespace SelsaRen.Enforce.SqlServer
{
    public enum AssemblySecurityLevel
    {
        Safe = 1,
        External = 2,
        Unrestricted = 3
    }
}
