/*
 * Database node that also carries a version string. It equals another versioned database only when
 * the versions match as well, while EqualDatabase compares name and server alone.
 */
using SelsaRen.UnitTest.Data.Common;
using SelsaRen.UnitTest.Interfaces;
using System;

namespace SelsaRen.UnitTest.Objects
{
    public class DatabaseObjectWithVersion
        : DatabaseObject
    {
        public string Version { get; private set; }
        
        /// <summary>
        /// Version may be empty but not null.
        /// </summary>
        public DatabaseObjectWithVersion(ServerObject server, string name, string version)
            : base(server, name)
        {
            if (version == null)
            {
                throw new ArgumentNullException("version");
            }

            Version = version;
        }

        /// <summary>
        /// Takes the server and name from an existing database; the new node is not added to the
        /// server's database list.
        /// </summary>
        public DatabaseObjectWithVersion(DatabaseObject database, string version)
            : this(database.Server, database.Name, version)
        {
        }

        public override bool Equals(object obj)
        {
            var ver = obj as DatabaseObjectWithVersion;
            if (ver != null)
            {
                // base.Equals here is DatabaseObject's check of type, name and server.
                return Version.Equals(ver.Version)
                          && EqualDatabase(ver);
            }
            return base.Equals(obj);
        }

        /// <summary>
        /// Ignores Version; null gives false.
        /// </summary>
        public bool EqualDatabase(DatabaseObject database)
        {
            if (database == null)
            {
                return false;
            }
            return base.Equals(database);
        }

        public override int GetHashCode()
        {
            // Equal to a plain database of the same name and server, so the hash must match it.
            return base.GetHashCode();
        }

        protected override BaseObject CreateInstance(string newName)
        {
            return new DatabaseObjectWithVersion(Server, newName, Version);
        }
    }
}
