using System;
using System.Collections.Generic;
using Microsoft.Data.SqlClient;
using Microsoft.SqlServer.Management.Common;
using SelsaRen.Enforce.SqlMetaData;
using SelsaRen.Enforce.SqlScript;

namespace SelsaRen.Enforce.SqlServer
{
    /// <summary>
    /// The SQL Server instance rules are run against, reached through SMO over one connection
    /// string. Databases, logins, roles and the other server-level collections are read from SMO
    /// on first use. SqlScripts holds the SQL scripts checked together with the server.
    /// </summary>
    public sealed class Server : RuledObjectBase
    {
        private Configuration configuration;
        private CredentialCollection credentials;
        private DatabaseCollection databases;
        private EndpointCollection endpoints;
        private Information information;
        private LoginCollection logins;
        private ServerRoleCollection roles;
        private Settings settings;
        private ServerDdlTriggerCollection triggers;

        private Server(string connectionString) : base(null)
        {
            ConnectionString = connectionString;
            Connection = new SqlConnection(connectionString);
            SmoServer = new Microsoft.SqlServer.Management.Smo.Server(new ServerConnection(new SqlConnection(connectionString)));
        }

        /// <summary>
        /// Connects to the server the connection string names; throws when it cannot be reached.
        /// </summary>
        public static Server GetServer(string connectionString)
        {
            Server server = new Server(connectionString);
            server.Connection.Open();
            server.SmoServer.ConnectionContext.Connect();
            return server;
        }

        public Configuration Configuration => configuration ?? (configuration = new Configuration(this));

        public SqlConnection Connection { get; }

        public string ConnectionString { get; }

        public CredentialCollection Credentials => credentials ?? (credentials = new CredentialCollection(this));

        public DatabaseCollection Databases => databases ?? (databases = new DatabaseCollection(this, true));

        public EndpointCollection Endpoints => endpoints ?? (endpoints = new EndpointCollection(this));

        public Information Information => information ?? (information = new Information(this));

        public bool IsSql2005OrGreater => SmoServer.Information.Version.Major >= 9;

        public bool IsSql2008OrGreater => SmoServer.Information.Version.Major >= 10;

        public LoginCollection Logins => logins ?? (logins = new LoginCollection(this));

        public string Name => SmoServer.Name;

        protected override RuledObjectBase ParentSqlObject => null;

        public ServerRoleCollection Roles => roles ?? (roles = new ServerRoleCollection(this));

        public Settings Settings => settings ?? (settings = new Settings(this));

        public Microsoft.SqlServer.Management.Smo.Server SmoServer { get; }

        public List<SQLScript> SqlScripts { get; } = new List<SQLScript>();

        public override SqlObjectTypeScope SqlObjectType => SqlObjectTypeScope.Server;

        /// <summary>
        /// The login the connection runs as.
        /// </summary>
        public string TrueLogin => SmoServer.ConnectionContext.TrueLogin;

        public ServerDdlTriggerCollection Triggers => triggers ?? (triggers = new ServerDdlTriggerCollection(this));

        public override string ToString()
        {
            return Name;
        }
    }

    /// <summary>
    /// A fixed or user-defined server role.
    /// </summary>
    public sealed class ServerRole : SqlServerSubObject, IScriptable
    {
        internal ServerRole(Microsoft.SqlServer.Management.Smo.ServerRole smoRole, Server server)
            : base(server, smoRole)
        {
            SmoServerRole = smoRole;
        }

        public Server Parent => Server;

        protected override RuledObjectBase ParentSqlObject => Server;

        internal Microsoft.SqlServer.Management.Smo.ServerRole SmoServerRole { get; }

        public override SqlObjectTypeScope SqlObjectType => SqlObjectTypeScope.ServerRole;

        public string[] EnumMemberNames()
        {
            List<string> names = new List<string>();
            foreach (string name in SmoServerRole.EnumMemberNames())
            {
                names.Add(name);
            }
            return names.ToArray();
        }

        public string Script()
        {
            return GetSqlScript(SmoServerRole);
        }
    }

    public sealed class ServerRoleCollection : SqlObjectsBase<ServerRole>
    {
        internal ServerRoleCollection(Server server)
        {
            Parent = server;
            foreach (Microsoft.SqlServer.Management.Smo.ServerRole role in server.SmoServer.Roles)
            {
                Add(new ServerRole(role, server));
            }
        }

        public Server Parent { get; }
    }

    /// <summary>
    /// A DDL trigger defined at server level.
    /// </summary>
    public sealed class ServerDdlTrigger : SqlServerSubObject, IScriptable
    {
        internal ServerDdlTrigger(Microsoft.SqlServer.Management.Smo.ServerDdlTrigger smoTrigger, Server server)
            : base(server, smoTrigger)
        {
            SmoServerDdlTrigger = smoTrigger;
        }

        public bool IsEnabled => SmoServerDdlTrigger.IsEnabled;

        public Server Parent => Server;

        protected override RuledObjectBase ParentSqlObject => Server;

        internal Microsoft.SqlServer.Management.Smo.ServerDdlTrigger SmoServerDdlTrigger { get; }

        public override SqlObjectTypeScope SqlObjectType => SqlObjectTypeScope.ServerDdlTrigger;

        public string TextBody => SmoServerDdlTrigger.TextBody;

        public string Script()
        {
            return GetSqlScript(SmoServerDdlTrigger);
        }
    }

    public sealed class ServerDdlTriggerCollection : SqlObjectsBase<ServerDdlTrigger>
    {
        internal ServerDdlTriggerCollection(Server server)
        {
            Parent = server;
            // Server-level DDL triggers exist from SQL Server 2005 on.
            if (!server.IsSql2005OrGreater)
            {
                return;
            }
            foreach (Microsoft.SqlServer.Management.Smo.ServerDdlTrigger trigger in server.SmoServer.Triggers)
            {
                Add(new ServerDdlTrigger(trigger, server));
            }
        }

        public Server Parent { get; }
    }
}
