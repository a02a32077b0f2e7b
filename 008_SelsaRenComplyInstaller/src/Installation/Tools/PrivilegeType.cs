/*
 * Lists Windows account privilege and logon-right names as enum members, implicitly numbered 0
 * through 4.
 */
namespace SelsaRen.Comply.Installer.Installation.Tools
{
    public enum PrivilegeType
    {
        SeServiceLogonRight,
        SeTcbName,
        SeSystemtimePrivilege,
        SeDebugName,
        SeBatchLogonRight
    }
}
