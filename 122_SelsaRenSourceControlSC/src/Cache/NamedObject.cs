/*
 * Identifies a cached object by server and database and, for objects inside a database, by type,
 * schema, name and optional object id; CacheIO uses it as the key of its Hashtable. Equals and
 * GetHashCode treat server, database, schema and name without regard to letter case, so keys that
 * differ only in case find the same entry. A key built from only server and database has an empty
 * name, so it counts as a database-level object, and CacheIO uses such a key to drop every entry
 * of that database at once. NamedObjectExt pairs a database-level key with connection information.
 */
using System;

using SelsaRen.Common.Scripting;

namespace SelsaRen.SourceControl.SC.Cache
{
    /// <summary>
    /// Named objects definition is based upon:
    /// 1) server
    /// 2) database (initial catalog or equivalent)
    /// 3) db dependant (optional; DBObject RefactorToken)
    /// </summary>
    public struct NamedObject
    {
        #region Members - see properties

        private readonly string m_schema;
        private readonly string m_name;
        private readonly string m_server;
        private readonly string m_database;
        private readonly SqlObjClass m_type;
        private readonly int? m_objId;

        /// <summary>
        /// The settable fields below carry extra data with the key but are not part of Equals or
        /// GetHashCode, so changing them never moves an entry to another hash bucket.
        /// </summary>
        private string m_parentObjName;

        private bool m_markedForDeletion;
        private string m_parentObjType;
        private string m_oldObjName;

        #endregion Members - see properties

        #region Constructors

        /// <summary>
        /// ctor
        /// </summary>
        /// <param name="server"></param>
        /// <param name="database"></param>
        public NamedObject(string server, string database)
        {
            // Name and schema start as empty strings, not null, so a database-level key reports
            // IsDatabaseObject and hashes the same way as one built explicitly with empty name and
            // schema.
            m_server = server;
            m_database = database;
            m_name = string.Empty;
            m_schema = String.Empty;
            // Zero is the default SqlObjClass value; a database-level key carries no object class.
            m_type = 0;
            m_objId = null;
            m_parentObjName = null;
            m_markedForDeletion = false;
            m_parentObjType = null;
            m_oldObjName = null;
        }

        /// <summary>
        /// ctor
        /// </summary>
        public NamedObject(string server,
            string database,
            SqlObjClass type,
            string objectOwner,
            string objectName) : this(server, database)
        {
            // The owner argument is stored as the schema. An empty or null objectName still yields
            // a database-level object.
            m_name = objectName;
            m_schema = objectOwner;
            m_type = type;
        }

        /// <summary>
        /// ctor
        /// </summary>
        public NamedObject(string server,
            string database,
            SqlObjClass type,
            string objectOwner,
            string objectName,
            int? objId)
            : this(server, database, type, objectOwner, objectName)
        {
            // A null id and a set id never compare equal, so the same name with and without an id
            // gives two distinct keys.
            m_objId = objId;
        }

        #endregion Constructors

        #region Properties

        public string Schema { get { return m_schema; } }

        public string Name { get { return m_name; } }

        public string Server { get { return m_server; } }

        public string Database { get { return m_database; } }

        /// <summary>
        /// NOTE -  this is distinguished in refactoring by DB object name being empty
        /// </summary>
        public bool IsDatabaseObject { get { return string.IsNullOrEmpty(m_name); } }

        public SqlObjClass Type { get { return m_type; } }

        /// <summary>
        /// Applies to more than just procedures
        /// </summary>
        public int? ObjectId
        {
            get { return m_objId; }
        }

        /// <summary>
        /// Because NamedObject is a struct, setting this or the other mutable properties on a copy,
        /// such as a key read from a Hashtable, leaves the stored key unchanged.
        /// </summary>
        public bool MarkedForDeletaion
        {
            get { return m_markedForDeletion; }
            set { m_markedForDeletion = value; }
        }

        public string ParentObjName
        {
            get { return m_parentObjName; }
            set { m_parentObjName = value;}
        }

        public string ParentObjType
        {
            get { return m_parentObjType; }
            set { m_parentObjType = value; }
        }

        public string OldObjName
        {
            get { return m_oldObjName; }
            set { m_oldObjName = value;  }
        }

        #endregion Properties
         
        #region Interface Overrides

        /// <summary>
        /// Comparison order is id, server, database, type, schema, name; the first mismatch returns
        /// false.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            if (this.GetType() != obj.GetType())
                return false;

            try
            {
                NamedObject b = (NamedObject)obj;

                // Nullable equality: both null counts as equal, and one null against one value
                // does not.
                if (!m_objId.Equals(b.ObjectId))
                    return false;

                // Ordinal case-insensitive comparison, so "SRV1" and "srv1" match; a null on
                // either side matches only another null.
                if (String.Compare(m_server, b.Server, StringComparison.OrdinalIgnoreCase) != 0)
                    return false;

                if (String.Compare(m_database, b.Database, StringComparison.OrdinalIgnoreCase) != 0)
                    return false;

                if (Type != b.Type)
                    return false;

                if (String.Compare(Schema, b.Schema, StringComparison.OrdinalIgnoreCase) != 0)
                    return false;

                if (String.Compare(Name, b.Name, StringComparison.OrdinalIgnoreCase) != 0)
                    return false;

                return true;
            }
            catch
            {
                return false;
            }
        }


        /// <summary>
        /// Lower-cases each string so that keys equal under Equals' case-insensitive rules also
        /// hash alike. The object id is left out, which stays consistent because keys with
        /// different ids may still share a bucket. A null string hashes as the empty string.
        /// </summary>
        public override int GetHashCode()
        {
            return
                m_type.GetHashCode() ^
                (m_server?.ToLowerInvariant().GetHashCode() ?? string.Empty.GetHashCode()) ^
                (m_database?.ToLowerInvariant().GetHashCode() ?? string.Empty.GetHashCode()) ^
                (m_schema?.ToLowerInvariant().GetHashCode() ?? string.Empty.GetHashCode()) ^
                (m_name?.ToLowerInvariant().GetHashCode() ?? string.Empty.GetHashCode());
        }

        #endregion Interface Overrides
    }

    /// <summary>
    /// Builds its key with the two-argument constructor, so the contained NamedObject is always
    /// database-level when created here.
    /// </summary>
    public struct NamedObjectExt
    {
        public NamedObject NamedObject;
        public ScConnectionInfoEx SCInfo;

        public NamedObjectExt(string server, string database, ScConnectionInfoEx scInfo)
        {
            NamedObject = new NamedObject(server, database);
            SCInfo = scInfo;
        }
    }
}
