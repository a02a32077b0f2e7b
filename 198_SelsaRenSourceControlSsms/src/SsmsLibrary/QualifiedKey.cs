/*
 * Immutable key made of an object class, a qualifier and a name, compared without regard to letter
 * case; Equals and GetHashCode let it serve as a hash key. A null qualifier is stored as empty,
 * while the name is kept as given.
 */
using System;
using SelsaRen.Common.Scripting;

namespace SelsaRen.SourceControl.Ssms.SsmsLibrary
{
    internal struct QualifiedKey : IEquatable<QualifiedKey>
    {
        private readonly SqlObjClass m_objClass;
        private readonly string m_qualifier;
        private readonly string m_name;


        public QualifiedKey(SqlObjClass type, string s, string n)
        {
            m_objClass = type;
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
            return (ObjClass == other.m_objClass
                && string.Compare(Qualifier, other.Qualifier, true) == 0
                && string.Compare(Name, other.Name, true) == 0);
        }

        /// <summary>
        /// Hashes the lower-cased qualifier and name joined by a fixed separator string. The object
        /// class is left out, so keys differing only in class share a hash but stay unequal.
        /// </summary>
        public override int GetHashCode()
        {
            string code = string.Empty;

            if (Qualifier != null)
            {
                code += Qualifier.ToLowerInvariant();
            }
            code += "|??! a __ a ss ?D?DA aa;'[|";
            if (Name != null)
            {
                code += Name.ToLowerInvariant();
            }
            return code.GetHashCode();
        }

        /// <summary>
        /// Without a qualifier only the name is returned, for example just Orders.
        /// </summary>
        public override string ToString()
        {
            if (!string.IsNullOrEmpty(m_qualifier))
            {
                return string.Format("{0}: {1}.{2}", m_objClass, m_qualifier, m_name);
            }
            else
            {
                return m_name;
            }
        }
    }
}
