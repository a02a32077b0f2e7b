/*
 * Root node of the tree. It has no parent, stores the connection string that descendants read
 * through the Parent chain, and keeps a list of DatabaseObject children. Servers are equal by name
 * alone.
 */
using SelsaRen.UnitTest.Data.Common;
using SelsaRen.UnitTest.Interfaces;
using System.Collections.Generic;
using System.Linq;

namespace SelsaRen.UnitTest.Objects
{
    public class ServerObject : BaseObject
    {
        private readonly string m_connectionString;

        /// <summary>
        /// Builds a fresh instance on each read, with an empty name and connection string; the
        /// empty name is allowed because NameCanBeEmpty returns true.
        /// </summary>
        public static ServerObject EMPTY
        {
            get
            {
                return new ServerObject(string.Empty, string.Empty);
            }
        }

        public override bool NameCanBeEmpty
        {
            get { return true; }
        }

        public override ObjectType ObjectType
        {
            get { return ObjectType.Server; }
        }

        public override string ConnectionString
        {
            get
            {
                return m_connectionString;
            }
        }

        private readonly List<DatabaseObject> m_databases = new List<DatabaseObject>();
        /// <summary>
        /// Returns a copy, so changing the result does not change the server.
        /// </summary>
        public IEnumerable<DatabaseObject> Databases
        {
            get
            {
                return m_databases.ToArray();
            }
        }

        public ServerObject(string serverName, string connectionString)
            : base(null, serverName)
        {
            m_connectionString = connectionString;
        }

        /// <summary>
        /// Duplicates are found with Equals, which compares name and server. The database is
        /// reparented to this server before it is added.
        /// </summary>
        public void AddDatabase(DatabaseObject db)
        {
            if (m_databases.Contains(db))
            {
                return;
            }

            db.Server = this;
            m_databases.Add(db);
            AddChild(db);
        }

        /// <summary>
        /// Rebuilds the base child list from the remaining databases instead of removing a single
        /// child.
        /// </summary>
        public bool RemoveDatabase(DatabaseObject db)
        {
            if (!m_databases.Contains(db))
            {
                return false;
            }

            m_databases.Remove(db);
            var childs = m_databases.ToArray();
            Childs = childs;

            return true;
        }

        public override bool Equals(object obj)
        {
            var server = obj as ServerObject;
            // Case-sensitive name match; the connection string is not compared.
            return (server != null) ? Name.Equals(server.Name) : base.Equals(obj);
        }

        public override int GetHashCode()
        {
            // Hash uses the name alone, matching Equals.
            return (Name != null) ? Name.GetHashCode() : 0;
        }

        protected override BaseObject CreateInstance(string newName)
        {
            return new ServerObject(newName,ConnectionString);
        }
    }
}
