using SelsaRen.Common.Db;
using SelsaRen.Common.Documenter.Classes.Options;
using System;


namespace SelsaRen.Common.Documenter.Classes.Objects
{
    /// <summary>
    /// Represents SQL Server object, such as SQL Server Database, SQL Server Login and etc.
    /// </summary>
    /// <typeparam name="TServer">SQL instance type.</typeparam>
    public abstract class SqlServerObject<TServer> : SqlObject where TServer : BaseInstance
    {
        /// <summary>
        /// Server-level objects have no owner, so Owner is fixed to an empty string and Key becomes
        /// Type..Name.
        /// </summary>
        protected SqlServerObject(TServer server, string name, ObjectType type)
        {
            Name = name;
            Owner = String.Empty;
            Type = type;
            m_server = server;
        }

        public override bool Analyzable
        {
            // Selection state is read from the server's object selection, not from a database's.
            get { return GetAnalyzable(m_server.Objects, this); }
        }

        public override bool Checked
        {
            get { return GetChecked(m_server.Objects, this); }
            set { SetChecked(m_server.Objects, this, value); }
        }

        /// <summary>
        /// Do not use for SQL Server objects, will always return string.Empty.
        /// </summary>
        public override string Database
        {
            get { return String.Empty; }
        }

        public override bool IsSystem
        {
            // Server-level objects are never treated as system objects here.
            get { return false; }
        }

        public override string Name { get; }

        public override string Owner { get; }

        public override string Server
        {
            get { return m_server.ServerInfo.ServerName; }
        }

        public override ObjectType Type { get; }

        protected TServer m_server;
    }
}
