namespace SelsaRen.Enforce.SqlServer
{
    /// <summary>
    /// One server-level permission; the static properties give each one, and Value is its index in a
    /// ServerPermissionSet.
    /// </summary>
    public sealed class ServerPermission
    {
        private ServerPermission(ServerPermissionSetValue value)
        {
            Value = value;
        }

        internal ServerPermissionSetValue Value { get; }

        public static ServerPermission AdministerBulkOperations => new ServerPermission(ServerPermissionSetValue.AdministerBulkOperations);
        public static ServerPermission AlterAnyCredential => new ServerPermission(ServerPermissionSetValue.AlterAnyCredential);
        public static ServerPermission AlterAnyConnection => new ServerPermission(ServerPermissionSetValue.AlterAnyConnection);
        public static ServerPermission AlterAnyDatabase => new ServerPermission(ServerPermissionSetValue.AlterAnyDatabase);
        public static ServerPermission AlterAnyEventNotification => new ServerPermission(ServerPermissionSetValue.AlterAnyEventNotification);
        public static ServerPermission AlterAnyEndpoint => new ServerPermission(ServerPermissionSetValue.AlterAnyEndpoint);
        public static ServerPermission AlterAnyLogin => new ServerPermission(ServerPermissionSetValue.AlterAnyLogin);
        public static ServerPermission AlterAnyLinkedServer => new ServerPermission(ServerPermissionSetValue.AlterAnyLinkedServer);
        public static ServerPermission AlterResources => new ServerPermission(ServerPermissionSetValue.AlterResources);
        public static ServerPermission AlterServerState => new ServerPermission(ServerPermissionSetValue.AlterServerState);
        public static ServerPermission AlterSettings => new ServerPermission(ServerPermissionSetValue.AlterSettings);
        public static ServerPermission AlterTrace => new ServerPermission(ServerPermissionSetValue.AlterTrace);
        public static ServerPermission AuthenticateServer => new ServerPermission(ServerPermissionSetValue.AuthenticateServer);
        public static ServerPermission ControlServer => new ServerPermission(ServerPermissionSetValue.ControlServer);
        public static ServerPermission ConnectSql => new ServerPermission(ServerPermissionSetValue.ConnectSql);
        public static ServerPermission CreateAnyDatabase => new ServerPermission(ServerPermissionSetValue.CreateAnyDatabase);
        public static ServerPermission CreateDdlEventNotification => new ServerPermission(ServerPermissionSetValue.CreateDdlEventNotification);
        public static ServerPermission CreateEndpoint => new ServerPermission(ServerPermissionSetValue.CreateEndpoint);
        public static ServerPermission CreateTraceEventNotification => new ServerPermission(ServerPermissionSetValue.CreateTraceEventNotification);
        public static ServerPermission Shutdown => new ServerPermission(ServerPermissionSetValue.Shutdown);
        public static ServerPermission ViewAnyDefinition => new ServerPermission(ServerPermissionSetValue.ViewAnyDefinition);
        public static ServerPermission ViewAnyDatabase => new ServerPermission(ServerPermissionSetValue.ViewAnyDatabase);
        public static ServerPermission ViewServerState => new ServerPermission(ServerPermissionSetValue.ViewServerState);
        public static ServerPermission ExternalAccessAssembly => new ServerPermission(ServerPermissionSetValue.ExternalAccessAssembly);
        public static ServerPermission UnsafeAssembly => new ServerPermission(ServerPermissionSetValue.UnsafeAssembly);

        public override string ToString()
        {
            return Value.ToString();
        }
    }
}
