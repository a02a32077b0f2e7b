/*
 * Immutable lookup key built from an object class, an optional qualifier and a name, with
 * case-insensitive comparison of the strings. MappedObjects uses it to find entries in its
 * metadata lookup.
 */
namespace SelsaRen.SourceControlTool
{
    using System;

    using Common.Scripting;

    public struct QualifiedKey : IEquatable<QualifiedKey>
    {
        private readonly SqlObjClass m_objClass;
        private readonly string m_qualifier;
        private readonly string m_name;

        public QualifiedKey(SqlObjClass type, string s, string n)
        {
            m_objClass = type;
            // A null qualifier is stored as empty, so null and "" keys compare and hash alike.
            m_qualifier = s ?? string.Empty;
            m_name = n;
        }

        public string Qualifier
        {
            get { return m_qualifier; }
        }

        public string Name
        {
            get { return m_name; }
        }

        public SqlObjClass ObjClass
        {
            get { return m_objClass; }
        }

        public bool Equals(QualifiedKey other)
        {
            // The class must match exactly, while qualifier and name are compared ignoring case.
            return ObjClass == other.m_objClass && string.Compare(Qualifier, other.Qualifier, true) == 0 && string.Compare(Name, other.Name, true) == 0;
        }

        public override int GetHashCode()
        {
            // Both strings are lowercased so that keys equal under Equals get the same hash. The
            // class is left out of the hash, so keys that differ only by class can share a hash
            // and are still told apart by Equals.
            string hashString = string.Empty;
            if (Qualifier != null)
            {
                hashString += Qualifier.ToLowerInvariant();
            }

            hashString += "|??! a __ a ss ?D?DA aa;'[|";

            if (Name != null)
            {
                hashString += Name.ToLowerInvariant();
            }

            return hashString.GetHashCode();
        }

        public override string ToString()
        {
            // For example, qualifier "dbo" and name "Orders" give the class, a colon and
            // "dbo.Orders". With an empty qualifier, only the name is returned.
            if (!string.IsNullOrEmpty(m_qualifier))
            {
                return $"{m_objClass}: {m_qualifier}.{m_name}";
            }

            return m_name;
        }
    }
}
