/*
 * Server-level DDL events in an internal enum; values are implicit, 0 through 12 in declaration
 * order, so inserting a member renumbers every later event.
 */
namespace SelsaRen.Enforce.SqlServer
{
    internal enum ServerDdlTriggerEventValues
    {
        CREATE_ENDPOINT,
        ALTER_ENDPOINT,
        DROP_ENDPOINT,
        CREATE_LOGIN,
        ALTER_LOGIN,
        DROP_LOGIN,
        GRANT_SERVER,
        DENY_SERVER,
        REVOKE_SERVER,
        CREATE_CERTIFICATE,
        ALTER_CERTIFICATE,
        DROP_CERTIFICATE,
        ALTER_AUTHORIZATION_SERVER
    }
}
