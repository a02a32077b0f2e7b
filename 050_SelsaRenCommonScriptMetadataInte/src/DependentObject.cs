/*
 * Represents a database object by class flags, schema and name, and compares such objects in two
 * ways. Equals needs names and schemas to match under the shared comparer and the class flags to
 * overlap. StrongEquals needs identical class flags as well. DependentObjectEqualityComparer picks
 * one of the two rules at construction so hashed collections can use either. Both rules share one
 * hash that ignores the class, so it stays consistent with loose and strong equality alike.
 */
using SelsaRen.Common.Scripting;
using SelsaRen.Common.ScriptMetadata.Helpers;
using SelsaRen.Common.ScriptMetadata.Internal.Enums;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace SelsaRen.Common.ScriptMetadata.Internal
{
    internal class DependentObject
    {
        private readonly SqlObjClass m_objClass;
        private readonly string m_schema;
        private readonly string m_name;
        private int? m_hashCode;
        /// <summary>
        /// Defaults to invariant, case-sensitive comparison; it drives both equality and hashing,
        /// so objects compared together need comparers that agree.
        /// </summary>
        private StringComparer m_comparer = StringComparer.InvariantCulture;

        internal DependentObject(SqlObjClass objClass, string schema, string name)
        {
            m_objClass = objClass;
            m_schema = schema;
            m_name = name;
        }

        internal DependentObject(SqlTypes types, string schema, string name)
        {
            m_objClass = SqlObjClass.Unknown;
            // Each TypeTransform entry whose key shares a bit with types adds its value, so a
            // types value touching two mapped keys yields a class with both mapped flags.
            foreach (var pair in GeneralHelper.TypeTransform)
            {
                if ((types & pair.Key) > 0)
                {
                    m_objClass |= pair.Value;
                }
            }
            m_schema = schema;
            m_name = name;
        }

        public SqlObjClass ObjClass { get { return m_objClass; } }
        public string Schema { get { return m_schema; } }
        public string Name { get { return m_name; } }
        public StringComparer Comparer { get { return m_comparer; } set { m_comparer = value; } }

        public override int GetHashCode()
        {
            // Computed once and cached, so a Comparer assigned after the first call does not
            // change the hash.
            if (m_hashCode == null)
            {
                m_hashCode = Comparer.GetHashCode(Name) ^ Comparer.GetHashCode(Schema);
            }
            return m_hashCode.Value;
        }

        public override bool Equals(object obj)
        {
            DependentObject another = obj as DependentObject;
            if ((object)another == null)
            {
                return false;
            }
            // Loose match: the class flags only need to overlap, so an object whose class combines
            // two flags equals one carrying either flag alone, provided name and schema match.
            if ((m_objClass & another.m_objClass) == SqlObjClass.Unknown)
            {
                return false;
            }
            return Comparer.Equals(m_name, another.m_name) &&
                   Comparer.Equals(m_schema, another.m_schema);
        }

        public bool StrongEquals(object obj)
        {
            DependentObject another = obj as DependentObject;
            if ((object)another == null)
            {
                return false;
            }
            if (m_objClass != another.m_objClass)
            {
                return false;
            }
            return Comparer.Equals(m_name, another.m_name) &&
                   Comparer.Equals(m_schema, another.m_schema);
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "{0}: {1}.{2}", m_objClass, m_schema, m_name);
        }
    }

    internal class DependentObjectEqualityComparer
        : IEqualityComparer<DependentObject>
    {
        private readonly bool m_useStrongEquals;

        internal DependentObjectEqualityComparer()
        {
        }

        internal DependentObjectEqualityComparer(bool strongEquals)
        {
            m_useStrongEquals = strongEquals;
        }

        #region IEqualityComparer<DependentObject> Members

        public bool Equals(DependentObject x, DependentObject y)
        {
            // Only x is checked here; a null y is handed to Equals or StrongEquals, whose 'as'
            // cast turns it into a false result.
            if (x == null)
            {
                throw new ArgumentNullException("x");
            }
            if (!m_useStrongEquals)
            {
                return x.Equals(y);
            }
            return x.StrongEquals(y);
        }

        public int GetHashCode(DependentObject obj)
        {
            if (obj == null)
            {
                throw new ArgumentNullException("obj");
            }
            return obj.GetHashCode();
        }

        #endregion IEqualityComparer<DependentObject> Members
    }
}
