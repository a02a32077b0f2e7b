/*
 * Authentication options, numbered from 1 so that the zero value names no member.
 */
namespace SSRSLoader.Enums
{
    public enum AuthMethod
    {
        WindowsNegotiate = 1,
        WindowsNTLM,
        WindowsKerberos,
        WindowsBasic,
        Windows,
        Negotiate,
        LoggedInUser,
        DefaultCredential
    }
}
