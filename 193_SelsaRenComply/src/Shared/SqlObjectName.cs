/*
 * Represents a SQL object as type, schema and name. It caches two dotted keys, Schema.Name and
 * Type.Schema.Name, and rebuilds both whenever one of the three parts is set. Equality and hashing
 * use only the extended key, so DatabaseName never affects them.
 */
using System;

namespace SelsaRen.Comply.Shared
{
    /// <summary>
    /// Contains object prefix consisting from database name, object type, schema name and object name
    /// </summary>
    [Serializable]
    public class SqlObjectName
    {
        private string m_name;
        private string m_schema;
        private SqlObjectType m_objectType;
        /// <summary>
        /// Both keys start empty, so a default-constructed instance can still be compared and
        /// hashed without a null error.
        /// </summary>
        private string m_fullNameExtended = string.Empty;
        private string m_fullName = string.Empty;

        /// <summary>
        /// Constructor
        /// </summary>
        public SqlObjectName()
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="schema">schema name</param>
        /// <param name="name">object name</param>
        /// <param name="objectType">object type</param>
        public SqlObjectName(string schema, string name, SqlObjectType objectType = SqlObjectType.None)
        {
            Schema = schema;
            Name = name;
            ObjectType = objectType;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="fullName">full object name</param>
        public SqlObjectName(string fullName)
        {
            // Example: "x.sales.Orders" takes the type from x, schema sales and name Orders, while
            // "sales.Orders" sets only schema and name. Segments after the third are ignored, and
            // a null fullName throws on Split.
            var parts = fullName.Split('.');
            if (parts.Length > 2)
            {
                SqlObjectType type;
                // If the first segment is not a valid SqlObjectType, TryParse leaves type at its
                // default value instead of throwing.
                Enum.TryParse(parts[0], out type);

                ObjectType = type;
                Schema = parts[1];
                Name = parts[2];
            }
            else if (parts.Length > 1)
            {
                Schema = parts[0];
                Name = parts[1];
            }
            else
            {
                Name = fullName;
                // A bare name is placed in schema dbo.
                Schema = "dbo";
            }
        }

        /// <summary>
        /// Name
        /// </summary>
        public string Name
        {
            get { return m_name; }
            set
            {
                m_name = value;
                // Each setter rebuilds both keys at once, so FullName and FullExtendedName stay
                // current after any single assignment, including those made in the constructors.
                SetKey();
            }
        }

        /// <summary>
        /// Schema
        /// </summary>
        public string Schema
        {
            get { return m_schema; }
            set
            {
                m_schema = value;
                SetKey();
            }
        }

        /// <summary>
        /// Database name
        /// </summary>
        public string DatabaseName { get; set; }

        /// <summary>
        /// Object type
        /// </summary>
        public virtual SqlObjectType ObjectType
        {
            get { return m_objectType; }
            set
            {
                m_objectType = value;
                SetKey();
            }
        }

        /// <summary>
        /// Object type in text
        /// </summary>
        public string ObjectTypeText
        {
            get
            {
                return MiscFormatting.ToSentenceCase(MiscFormatting.AddSpaceBetweenWords(ObjectType.ToString()));
            }
        }

        /// <summary>
        /// Full name
        /// </summary>
        public string FullName
        {
            get
            {
                return m_fullName;
            }
        }

        /// <summary>
        /// Full extended name
        /// </summary>
        public string FullExtendedName
        {
            get
            {
                return m_fullNameExtended;
            }
        }

        /// <summary>
        /// Updates full name and full extended name
        /// </summary>
        private void SetKey()
        {
            // Null parts become empty text. For example, schema dbo, name Users and type None give
            // None.dbo.Users, and FullName gives dbo.Users.
            m_fullNameExtended = string.Format("{0}.{1}.{2}", m_objectType, (m_schema ?? string.Empty), (m_name ?? string.Empty));
            m_fullName = string.Format("{0}.{1}", (Schema ?? string.Empty), (Name ?? string.Empty));
        }

        static public bool operator !=(SqlObjectName a, SqlObjectName b)
        {
            return !(a == b);
        }

        static public bool operator ==(SqlObjectName a, SqlObjectName b)
        {
            // The reference check covers two nulls and the same instance. The object casts below
            // avoid calling this operator recursively.
            if (object.ReferenceEquals(a, b))
            {
                return true;
            }
            if ((object)a == null || (object)b == null)
            {
                return false;
            }

            return a.Equals(b);
        }

        public override bool Equals(object obj)
        {
            var s = (obj as SqlObjectName);
            if (s == null)
            {
                return false;
            }

            // Ordinal, case-sensitive comparison, so dbo.Users and DBO.users differ.
            return m_fullNameExtended.Equals(s.m_fullNameExtended);
        }

        public override int GetHashCode()
        {
            // Hashes the same key that Equals compares. Because the setters change that key, an
            // instance should not be changed while it is stored as a hash set item or dictionary
            // key.
            return m_fullNameExtended.GetHashCode();
        }
    }
}
