/*
 * Server-level permission names, kept internal to this assembly.
 */
namespace SelsaRen.Enforce.SqlServer
{
    /// <summary>
    /// Values are implicit, 0 through 24 in declaration order, with AdministerBulkOperations as
    /// zero; inserting or reordering members shifts every later number wherever these are handled
    /// as integers.
    /// </summary>
    internal enum ServerPermissionSetValue
    {
        AdministerBulkOperations,
        AlterAnyCredential,
        AlterAnyConnection,
        AlterAnyDatabase,
        AlterAnyEventNotification,
        AlterAnyEndpoint,
        AlterAnyLogin,
        AlterAnyLinkedServer,
        AlterResources,
        AlterServerState,
        AlterSettings,
        AlterTrace,
        AuthenticateServer,
        ControlServer,
        ConnectSql,
        CreateAnyDatabase,
        CreateDdlEventNotification,
        CreateEndpoint,
        CreateTraceEventNotification,
        Shutdown,
        ViewAnyDefinition,
        ViewAnyDatabase,
        ViewServerState,
        ExternalAccessAssembly,
        UnsafeAssembly
    }
}
