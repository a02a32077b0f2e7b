using System;

namespace SelsaRen.Enforce.SqlServer;

/// <summary>
///     Used for working with sets of server level permissions, and specifying server level permission sets
/// </summary>
public sealed class ServerPermissionSet : PermissionSetBase
{
    /// <summary>
    ///     Creates a new empty server level permission set
    /// </summary>
    public ServerPermissionSet()
        : base(Enum.GetValues(typeof(ServerPermissionSetValue)).Length)
    {
    }

    /// <summary>
    ///     Creates a new server level permission set containing the <see cref="SqlServer.ServerPermission" /> specified
    /// </summary>
    /// <param name="permission">Server level permission</param>
    public ServerPermissionSet(ServerPermission permission) : this() =>
        Storage[(int)permission.Value] = true;

    /// <summary>
    ///     Creates a new server level permission set containing the <see cref="SqlServer.ServerPermission" />'s
    ///     included in the
    ///     <paramref name="permissionSet" />
    /// </summary>
    /// <param name="permissionSet">Server level permission set</param>        
    public ServerPermissionSet(ServerPermissionSet permissionSet) : base(permissionSet)
    {
    }

    /// <summary>
    ///     Creates a new server level permission set containing the <see cref="SqlServer.ServerPermission" />'s specified
    /// </summary>
    /// <param name="permissions">A variable number of server level permissions</param>
    public ServerPermissionSet(params ServerPermission[] permissions) : this()
    {
#pragma warning disable CA1062
        // A null array passed explicitly for permissions throws NullReferenceException here, since
        // the CA1062 null check is suppressed. An empty array leaves the set empty, and repeated
        // permissions just set the same flag again.
        foreach (ServerPermission p in permissions)
#pragma warning restore CA1062
            Storage[(int)p.Value] = true;
    }

    /// <summary>
    ///     Administer bulk operations
    /// </summary>
    /// <returns>True, if the server level permission is set</returns>
    public bool AdministerBulkOperations
    {
        // Each property reads and writes the flag at the index given by its enum value. Storage is
        // sized to the number of enum members, so this only works while the enum values run from
        // zero without gaps. A new member also needs a property here and matching lines in
        // ConvertToSmo, CreateFromSmo and PermissionEnumToString.
        get => Storage[((int)ServerPermissionSetValue.AdministerBulkOperations)];
        set => Storage[((int)ServerPermissionSetValue.AdministerBulkOperations)] = value;
    }

    /// <summary>
    ///     Alter any connection
    /// </summary>
    /// <returns>True, if the server level permission is set</returns>
    public bool AlterAnyConnection
    {
        get => Storage[((int)ServerPermissionSetValue.AlterAnyConnection)];
        set => Storage[((int)ServerPermissionSetValue.AlterAnyConnection)] = value;
    }

    /// <summary>
    ///     Alter any credential
    /// </summary>
    /// <returns>True, if the server level permission is set</returns>
    public bool AlterAnyCredential
    {
        get => Storage[((int)ServerPermissionSetValue.AlterAnyCredential)];
        set => Storage[((int)ServerPermissionSetValue.AlterAnyCredential)] = value;
    }

    /// <summary>
    ///     Alter any database
    /// </summary>
    /// <returns>True, if the server level permission is set</returns>
    public bool AlterAnyDatabase
    {
        get => Storage[((int)ServerPermissionSetValue.AlterAnyDatabase)];
        set => Storage[((int)ServerPermissionSetValue.AlterAnyDatabase)] = value;
    }

    /// <summary>
    ///     Alter any endpoint
    /// </summary>
    /// <returns>True, if the server level permission is set</returns>
    public bool AlterAnyEndpoint
    {
        get => Storage[((int)ServerPermissionSetValue.AlterAnyEndpoint)];
        set => Storage[((int)ServerPermissionSetValue.AlterAnyEndpoint)] = value;
    }

    /// <summary>
    ///     Alter any event notification
    /// </summary>
    /// <returns>True, if the server level permission is set</returns>
    public bool AlterAnyEventNotification
    {
        get => Storage[((int)ServerPermissionSetValue.AlterAnyEventNotification)];
        set => Storage[((int)ServerPermissionSetValue.AlterAnyEventNotification)] = value;
    }

    /// <summary>
    ///     Alter any linked server
    /// </summary>
    /// <returns>True, if the server level permission is set</returns>
    public bool AlterAnyLinkedServer
    {
        get => Storage[((int)ServerPermissionSetValue.AlterAnyLinkedServer)];
        set => Storage[((int)ServerPermissionSetValue.AlterAnyLinkedServer)] = value;
    }

    /// <summary>
    ///     Alter any login
    /// </summary>
    /// <returns>True, if the server level permission is set</returns>
    public bool AlterAnyLogin
    {
        get => Storage[((int)ServerPermissionSetValue.AlterAnyLogin)];
        set => Storage[((int)ServerPermissionSetValue.AlterAnyLogin)] = value;
    }

    /// <summary>
    ///     Alter resources - deprecated since SQL Server 2005
    /// </summary>
    /// <returns>True, if the server level permission is set</returns>
    public bool AlterResources
    {
        get => Storage[((int)ServerPermissionSetValue.AlterResources)];
        set => Storage[((int)ServerPermissionSetValue.AlterResources)] = value;
    }

    /// <summary>
    ///     Alter server state
    /// </summary>
    /// <returns>True, if the server level permission is set</returns>
    public bool AlterServerState
    {
        get => Storage[((int)ServerPermissionSetValue.AlterServerState)];
        set => Storage[((int)ServerPermissionSetValue.AlterServerState)] = value;
    }

    /// <summary>
    ///     Alter settings
    /// </summary>
    /// <returns>True, if the server level permission is set</returns>
    public bool AlterSettings
    {
        get => Storage[((int)ServerPermissionSetValue.AlterSettings)];
        set => Storage[((int)ServerPermissionSetValue.AlterSettings)] = value;
    }

    /// <summary>
    ///     Alter trace
    /// </summary>
    /// <returns>True, if the server level permission is set</returns>
    public bool AlterTrace
    {
        get => Storage[((int)ServerPermissionSetValue.AlterTrace)];
        set => Storage[((int)ServerPermissionSetValue.AlterTrace)] = value;
    }

    /// <summary>
    ///     Authenticate server
    /// </summary>
    /// <returns>True, if the server level permission is set</returns>
    public bool AuthenticateServer
    {
        get => Storage[((int)ServerPermissionSetValue.AuthenticateServer)];
        set => Storage[((int)ServerPermissionSetValue.AuthenticateServer)] = value;
    }

    /// <summary>
    ///     Connect to SQL Server
    /// </summary>
    /// <returns>True, if the server level permission is set</returns>
    public bool ConnectSql
    {
        get => Storage[((int)ServerPermissionSetValue.ConnectSql)];
        set => Storage[((int)ServerPermissionSetValue.ConnectSql)] = value;
    }

    /// <summary>
    ///     Control server
    /// </summary>
    /// <returns>True, if the server level permission is set</returns>
    public bool ControlServer
    {
        get => Storage[((int)ServerPermissionSetValue.ControlServer)];
        set => Storage[((int)ServerPermissionSetValue.ControlServer)] = value;
    }

    /// <summary>
    ///     Create any database
    /// </summary>
    /// <returns>True, if the server level permission is set</returns>
    public bool CreateAnyDatabase
    {
        get => Storage[((int)ServerPermissionSetValue.CreateAnyDatabase)];
        set => Storage[((int)ServerPermissionSetValue.CreateAnyDatabase)] = value;
    }

    /// <summary>
    ///     Create DDL event notification
    /// </summary>
    /// <returns>True, if the server level permission is set</returns>
    public bool CreateDdlEventNotification
    {
        get => Storage[((int)ServerPermissionSetValue.CreateDdlEventNotification)];
        set => Storage[((int)ServerPermissionSetValue.CreateDdlEventNotification)] = value;
    }

    /// <summary>
    ///     Create endpoint
    /// </summary>
    /// <returns>True, if the server level permission is set</returns>
    public bool CreateEndpoint
    {
        get => Storage[((int)ServerPermissionSetValue.CreateEndpoint)];
        set => Storage[((int)ServerPermissionSetValue.CreateEndpoint)] = value;
    }

    /// <summary>
    ///     Create trace event notification
    /// </summary>
    /// <returns>True, if the server level permission is set</returns>
    public bool CreateTraceEventNotification
    {
        get => Storage[((int)ServerPermissionSetValue.CreateTraceEventNotification)];
        set => Storage[((int)ServerPermissionSetValue.CreateTraceEventNotification)] = value;
    }

    /// <summary>
    ///     External access assembly
    /// </summary>
    /// <returns>True, if the server level permission is set</returns>
    public bool ExternalAccessAssembly
    {
        get => Storage[((int)ServerPermissionSetValue.ExternalAccessAssembly)];
        set => Storage[((int)ServerPermissionSetValue.ExternalAccessAssembly)] = value;
    }

    /// <summary>
    ///     Shutdown
    /// </summary>
    /// <returns>True, if the server level permission is set</returns>
    public bool Shutdown
    {
        get => Storage[((int)ServerPermissionSetValue.Shutdown)];
        set => Storage[((int)ServerPermissionSetValue.Shutdown)] = value;
    }

    /// <summary>
    ///     Unsafe assembly
    /// </summary>
    /// <returns>True, if the server level permission is set</returns>
    public bool UnsafeAssembly
    {
        get => Storage[((int)ServerPermissionSetValue.UnsafeAssembly)];
        set => Storage[((int)ServerPermissionSetValue.UnsafeAssembly)] = value;
    }

    /// <summary>
    ///     View any database
    /// </summary>
    /// <returns>True, if the server level permission is set</returns>
    public bool ViewAnyDatabase
    {
        get => Storage[((int)ServerPermissionSetValue.ViewAnyDatabase)];
        set => Storage[((int)ServerPermissionSetValue.ViewAnyDatabase)] = value;
    }

    /// <summary>
    ///     View any definition
    /// </summary>
    /// <returns>True, if the server level permission is set</returns>
    public bool ViewAnyDefinition
    {
        get => Storage[((int)ServerPermissionSetValue.ViewAnyDefinition)];
        set => Storage[((int)ServerPermissionSetValue.ViewAnyDefinition)] = value;
    }

    /// <summary>
    ///     View server state
    /// </summary>
    /// <returns>True, if the server level permission is set</returns>
    public bool ViewServerState
    {
        get => Storage[((int)ServerPermissionSetValue.ViewServerState)];
        set => Storage[((int)ServerPermissionSetValue.ViewServerState)] = value;
    }

    /// <summary>
    ///     Add a <see cref="SqlServer.ServerPermission" /> to the current permission set
    /// </summary>
    /// <param name="permission">Server level permission</param>
    /// <returns>Server level permission set</returns>
    public new ServerPermissionSet Add(ServerPermission permission)
    {
        // Changes this set in place rather than returning a copy. Adding a permission that is
        // already present makes no difference. The new modifier hides the base Add, so which
        // method runs depends on the static type of the variable it is called through.
        Storage[(int)permission.Value] = true;

        // Returning this allows chained calls such as set.Add(a).Add(b).
        return this;
    }

    /// <summary>
    ///     If the supplied object equals this object, then return true.
    /// </summary>
    /// <param name="obj">Object to compare</param>
    /// <returns>True, if the objects are equal</returns>
    public override bool Equals(object? obj)
    {
        // Overridden together with GetHashCode because the class defines == and !=. C# warns when
        // those operators are declared without these overrides. Both only delegate to the base
        // class.
        return base.Equals(obj);
    }

    /// <summary>
    ///     Overrides the default implementation of GetHashCode
    /// </summary>
    /// <returns>Hash code</returns>
    public override int GetHashCode()
    {
        // Must stay consistent with Equals, so that sets that compare equal give the same hash
        // code.
        return base.GetHashCode();
    }

    /// <summary>        
    ///     Combines a server level permission set with a server level permission into a new set
    /// </summary>
    /// <param name="permissionSet">Server level permission set</param>
    /// <param name="permission">Server level permission</param>
    /// <returns>New server level permission set</returns>
    public static ServerPermissionSet operator +(ServerPermissionSet permissionSet, ServerPermission permission)
    {
        // Works on a copy, so the left operand is left unchanged. This is unlike Add, which
        // changes the set in place. Adding a permission that is already in the set gives a set
        // equal to the original.
        ServerPermissionSet result = new(permissionSet);
        result.Storage[(int)permission.Value] = true;
        return result;
    }

    /// <summary>        
    ///     Compares two server level permission sets for equality
    /// </summary>
    /// <param name="p1">First server level permission set</param>
    /// <param name="p2">Second server level permission set</param>
    /// <returns>True, if the sets are equal</returns>
    public static bool operator ==(ServerPermissionSet? p1, ServerPermissionSet? p2)
    {
        // Two null operands compare equal, and a null compared with a set compares unequal.
        // Otherwise the result comes from the base Equals. The null check comes first so a null
        // left operand never has Equals called on it.
        return p1 is null ? p2 is null : p1.Equals(p2);
    }

    /// <summary>        
    ///     Compares two server level permission sets for inequality
    /// </summary>
    /// <param name="p1">First server level permission set</param>
    /// <param name="p2">Second server level permission set</param>
    /// <returns>True, if the sets are not equal</returns>
    public static bool operator !=(ServerPermissionSet? p1, ServerPermissionSet? p2)
    {
        // Defined through == so the two operators cannot disagree, including for null operands.
        return !(p1 == p2);
    }

    /// <summary>        
    ///     Removes a server level permission from a server level permission set into a new set
    /// </summary>
    /// <param name="permissionSet">Server level permission set</param>
    /// <param name="permission">Server level permission</param>
    /// <returns>New server level permission set</returns>
    public static ServerPermissionSet operator -(ServerPermissionSet permissionSet, ServerPermission permission)
    {
        // Works on a copy, so the left operand is left unchanged. Removing a permission that is
        // not in the set gives a set equal to the original.
        ServerPermissionSet result = new(permissionSet);
        result.Storage[(int)permission.Value] = false;
        return result;
    }

    /// <summary>
    ///     Remove a <see cref="SqlServer.ServerPermission" /> from the current permission set
    /// </summary>
    /// <param name="permission">Server level permission</param> 
    /// <returns>Server level permission set</returns>
    public new ServerPermissionSet Remove(ServerPermission permission)
    {
        // Changes this set in place. Removing a permission that is not present makes no
        // difference.
        Storage[(int)permission.Value] = false;

        // Returning this allows chained calls, as with Add.
        return this;
    }

    /// <summary>
    /// Only flags that are true get written to the new SMO set. Flags that are false are never
    /// assigned and keep whatever the new SMO object starts with. Each permission must have its own
    /// line here, because nothing checks that this list matches the enum.
    /// </summary>
    internal Microsoft.SqlServer.Management.Smo.ServerPermissionSet ConvertToSmo()
    {
        // Starts from a new, separate SMO object, so later changes to either set do not affect the
        // other.
        Microsoft.SqlServer.Management.Smo.ServerPermissionSet smoSet = new();
        if (AdministerBulkOperations)
            smoSet.AdministerBulkOperations = true;
        if (AlterAnyConnection)
            smoSet.AlterAnyConnection = true;
        if (AlterAnyCredential)
            smoSet.AlterAnyCredential = true;
        if (AlterAnyDatabase)
            smoSet.AlterAnyDatabase = true;
        if (AlterAnyEndpoint)
            smoSet.AlterAnyEndpoint = true;
        if (AlterAnyEventNotification)
            smoSet.AlterAnyEventNotification = true;
        if (AlterAnyLinkedServer)
            smoSet.AlterAnyLinkedServer = true;
        if (AlterAnyLogin)
            smoSet.AlterAnyLogin = true;
        if (AlterResources)
            smoSet.AlterResources = true;
        if (AlterServerState)
            smoSet.AlterServerState = true;
        if (AlterSettings)
            smoSet.AlterSettings = true;
        if (AlterTrace)
            smoSet.AlterTrace = true;
        if (AuthenticateServer)
            smoSet.AuthenticateServer = true;
        if (ConnectSql)
            smoSet.ConnectSql = true;
        if (ControlServer)
            smoSet.ControlServer = true;
        if (CreateAnyDatabase)
            smoSet.CreateAnyDatabase = true;
        if (CreateDdlEventNotification)
            smoSet.CreateDdlEventNotification = true;
        if (CreateEndpoint)
            smoSet.CreateEndpoint = true;
        if (CreateTraceEventNotification)
            smoSet.CreateTraceEventNotification = true;
        if (ExternalAccessAssembly)
            smoSet.ExternalAccessAssembly = true;
        if (Shutdown)
            smoSet.Shutdown = true;
        if (UnsafeAssembly)
            smoSet.UnsafeAssembly = true;
        if (ViewAnyDatabase)
            smoSet.ViewAnyDatabase = true;
        if (ViewAnyDefinition)
            smoSet.ViewAnyDefinition = true;
        if (ViewServerState)
            smoSet.ViewServerState = true;
        return smoSet;
    }

    /// <summary>
    /// Builds a new set from a fresh empty one, so any flag not true in smoSet stays false. A null
    /// smoSet throws NullReferenceException on the first property read.
    /// </summary>
    internal static ServerPermissionSet CreateFromSmo(Microsoft.SqlServer.Management.Smo.ServerPermissionSet smoSet)
    {
        // The parameterless constructor gives an all-false set, which the checks below then fill
        // in.
        ServerPermissionSet permissionSet = new();
        if (smoSet.AdministerBulkOperations)
            permissionSet.AdministerBulkOperations = true;
        if (smoSet.AlterAnyConnection)
            permissionSet.AlterAnyConnection = true;
        if (smoSet.AlterAnyCredential)
            permissionSet.AlterAnyCredential = true;
        if (smoSet.AlterAnyDatabase)
            permissionSet.AlterAnyDatabase = true;
        if (smoSet.AlterAnyEndpoint)
            permissionSet.AlterAnyEndpoint = true;
        if (smoSet.AlterAnyEventNotification)
            permissionSet.AlterAnyEventNotification = true;
        if (smoSet.AlterAnyLinkedServer)
            permissionSet.AlterAnyLinkedServer = true;
        if (smoSet.AlterAnyLogin)
            permissionSet.AlterAnyLogin = true;
        if (smoSet.AlterResources)
            permissionSet.AlterResources = true;
        if (smoSet.AlterServerState)
            permissionSet.AlterServerState = true;
        if (smoSet.AlterSettings)
            permissionSet.AlterSettings = true;
        if (smoSet.AlterTrace)
            permissionSet.AlterTrace = true;
        if (smoSet.AuthenticateServer)
            permissionSet.AuthenticateServer = true;
        if (smoSet.ConnectSql)
            permissionSet.ConnectSql = true;
        if (smoSet.ControlServer)
            permissionSet.ControlServer = true;
        if (smoSet.CreateAnyDatabase)
            permissionSet.CreateAnyDatabase = true;
        if (smoSet.CreateDdlEventNotification)
            permissionSet.CreateDdlEventNotification = true;
        if (smoSet.CreateEndpoint)
            permissionSet.CreateEndpoint = true;
        if (smoSet.CreateTraceEventNotification)
            permissionSet.CreateTraceEventNotification = true;
        if (smoSet.ExternalAccessAssembly)
            permissionSet.ExternalAccessAssembly = true;
        if (smoSet.Shutdown)
            permissionSet.Shutdown = true;
        if (smoSet.UnsafeAssembly)
            permissionSet.UnsafeAssembly = true;
        if (smoSet.ViewAnyDatabase)
            permissionSet.ViewAnyDatabase = true;
        if (smoSet.ViewAnyDefinition)
            permissionSet.ViewAnyDefinition = true;
        if (smoSet.ViewServerState)
            permissionSet.ViewServerState = true;

        return permissionSet;
    }

    /// <summary>
    /// Maps a storage index to its SQL permission keyword text. The case order does not follow the
    /// enum order, but a switch does not depend on order.
    /// </summary>
    internal override string PermissionEnumToString(int permCode)
    {
        // Casting an int to the enum does no range check. A code outside the enum falls through to
        // the default case instead of throwing.
        switch ((ServerPermissionSetValue)permCode)
        {
            case ServerPermissionSetValue.AdministerBulkOperations:
                return "ADMINISTER BULK OPERATIONS";
            case ServerPermissionSetValue.AlterAnyCredential:
                return "ALTER ANY CREDENTIAL";
            case ServerPermissionSetValue.AlterAnyConnection:
                return "ALTER ANY CONNECTION";
            case ServerPermissionSetValue.AlterAnyDatabase:
                return "ALTER ANY DATABASE";
            case ServerPermissionSetValue.AlterAnyEventNotification:
                return "ALTER ANY EVENT NOTIFICATION";
            case ServerPermissionSetValue.AlterAnyEndpoint:
                return "ALTER ANY ENDPOINT";
            case ServerPermissionSetValue.AlterAnyLogin:
                return "ALTER ANY LOGIN";
            case ServerPermissionSetValue.AlterAnyLinkedServer:
                return "ALTER ANY LINKED SERVER";
            case ServerPermissionSetValue.AlterResources:
                return "ALTER RESOURCES";
            case ServerPermissionSetValue.AlterServerState:
                return "ALTER SERVER STATE";
            case ServerPermissionSetValue.AlterSettings:
                return "ALTER SETTINGS";
            case ServerPermissionSetValue.AlterTrace:
                return "ALTER TRACE";
            case ServerPermissionSetValue.AuthenticateServer:
                return "AUTHENTICATE SERVER";
            case ServerPermissionSetValue.ControlServer:
                return "CONTROL SERVER";
            case ServerPermissionSetValue.ConnectSql:
                return "CONNECT SQL";
            case ServerPermissionSetValue.CreateAnyDatabase:
                return "CREATE ANY DATABASE";
            case ServerPermissionSetValue.CreateDdlEventNotification:
                return "CREATE DDL EVENT NOTIFICATION";
            case ServerPermissionSetValue.CreateEndpoint:
                return "CREATE ENDPOINT";
            case ServerPermissionSetValue.CreateTraceEventNotification:
                return "CREATE TRACE EVENT NOTIFICATION";
            case ServerPermissionSetValue.Shutdown:
                return "SHUTDOWN";
            case ServerPermissionSetValue.ViewAnyDefinition:
                return "VIEW ANY DEFINITION";
            case ServerPermissionSetValue.ViewAnyDatabase:
                return "VIEW ANY DATABASE";
            case ServerPermissionSetValue.ViewServerState:
                return "VIEW SERVER STATE";
            case ServerPermissionSetValue.ExternalAccessAssembly:
                return "EXTERNAL ACCESS ASSEMBLY";
            case ServerPermissionSetValue.UnsafeAssembly:
                return "UNSAFE ASSEMBLY";
            // Any code with no case returns an empty string. This includes an enum member added
            // later without a matching case here.
            default:
                return string.Empty;
        }
    }
}
