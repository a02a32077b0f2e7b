using System;
using System.Text.RegularExpressions;

namespace SelsaRen.Audit.Shared
{
    [Serializable]
    public class SqlObjectName
    {
        private string m_name;
        private SqlObjectType m_objectType;
        private string m_schema;


        public SqlObjectName()
        {
            // Empty rather than null so Equals and GetHashCode work before any part is set.
            FullName = string.Empty;
            FullExtendedName = string.Empty;
        }

        public SqlObjectName(string schema, string name, SqlObjectType objectType = SqlObjectType.None):this()
        {
            this.m_schema = schema;
            this.m_name = name;
            this.m_objectType = objectType;
            this.SetKey();
        }

        /// <summary>
        /// Accepts "Type.Schema.Name", "Schema.Name" or a bare name, which gets schema dbo. Parts
        /// after the third are dropped.
        /// </summary>
        public SqlObjectName(string fullName):this()
        {
            var parts = fullName.Split(new[] { '.' });
            if (parts.Length > 2)
            {
                SqlObjectType type;
                // Unrecognised type text leaves the enum default rather than failing, and the
                // match is case-sensitive.
                Enum.TryParse(parts[0], out type);
                m_objectType = type;
                m_schema = parts[1];
                m_name = parts[2];
            }
            else if (parts.Length > 1)
            {
                m_schema = parts[0];
                m_name = parts[1];
            }
            else
            {
                m_name = fullName;
                m_schema = "dbo";
            }
            this.SetKey();
        }

        public string DatabaseName
        {
            get;
            set;
        }

        public string FullExtendedName
        {
            get;
            set;
        }

        public string FullName
        {
            get;
            set;
        }

        public string Name
        {
            get
            {
                return this.m_name;
            }
            set
            {
                this.m_name = value;
                this.SetKey();
            }
        }

        public virtual SqlObjectType ObjectType
        {
            get
            {
                return m_objectType;
            }
            set
            {
                this.m_objectType = value;
                this.SetKey();
            }
        }

        public string ObjectTypeText
        {
            get
            {
                string spacedTypeName = Regex.Replace(ObjectType.ToString(), "([a-z](?=[A-Z])|[A-Z](?=[A-Z][a-z]))", "$1 ").ToLower();
                return spacedTypeName.Length == 0 ? spacedTypeName : char.ToUpper(spacedTypeName[0]) + spacedTypeName.Substring(1);
            }
        }

        public string Schema
        {
            get
            {
                return this.m_schema;
            }
            set
            {
                this.m_schema = value;
                this.SetKey();
            }
        }

        public static bool operator !=(SqlObjectName a, SqlObjectName b)
        {
            return !(a == b);
        }

        public static bool operator ==(SqlObjectName a, SqlObjectName b)
        {
            // Two nulls count as equal and one null as unequal, without calling Equals.
            if (ReferenceEquals(a, b))
            {
                return true;
            }
            if (((object)a == null) || ((object)b == null))
            {
                return false;
            }
            return a.Equals(b);
        }

        public override bool Equals(object obj)
        {
            SqlObjectName sqlObjectName = obj as SqlObjectName;
            if (sqlObjectName == (SqlObjectName)null)
            {
                return false;
            }

            // Identity is type, schema and name compared case-sensitively. DatabaseName and
            // FullName play no part.
            return this.FullExtendedName.Equals(sqlObjectName.FullExtendedName);
        }

        public override int GetHashCode()
        {
            return this.FullExtendedName.GetHashCode();
        }

        /// <summary>
        /// Rebuilt on every change to type, schema or name so both keys and the hash stay in step.
        /// For example, Table, dbo and Orders give "Table.dbo.Orders" and "dbo.Orders".
        /// </summary>
        private void SetKey()
        {
            this.FullExtendedName = string.Format("{0}.{1}.{2}", this.m_objectType, this.m_schema ?? string.Empty, this.m_name ?? string.Empty);
            this.FullName = string.Format("{0}.{1}", this.Schema ?? string.Empty, this.Name ?? string.Empty);
        }
    }
}
