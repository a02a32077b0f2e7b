using System;
using System.Globalization;

namespace SelsaRen.SourceControl.Ssms.WrapperClasses
{
    /// <summary>
    /// Dependency of the modified object.
    /// </summary>
    internal class ModifiedObjWrapper
    {
        private readonly string m_db, m_schema, m_name;
        
        public ModifiedObjWrapper(string db, string schema, string name)
        {
            m_db = db;
            m_schema = schema;
            m_name = name;
        }

        /// <summary>
        /// Database name
        /// </summary>
        internal string Database
        {
            get { return m_db; }
        }

        /// <summary>
        /// Schema name
        /// </summary>
        internal string Schema
        {
            get { return m_schema; }
        }

        /// <summary>
        /// Database/Schema object name.
        /// </summary>
        internal string Name
        {
            get { return m_name; }
        }

        /// <summary>
        /// Creates a integer to identify each modified object.
        /// </summary>
        /// <returns>Model: int</returns>
        public override int GetHashCode()
        {
            // Combines the schema.name hash with the database hash. The comparison in Equals is
            // ordinal, so hash equality follows the same case-sensitive rule.
            return (string.Format(CultureInfo.InvariantCulture, "{0}.{1}", m_schema, m_name).GetHashCode() ^ m_db.GetHashCode()).
                GetHashCode();
        }

        /// <summary>
        /// Checks if the current objects of DB and schema are equal.
        /// </summary>
        /// <param name="obj1"></param>
        /// <returns>Model: bool</returns>
        public override bool Equals(object obj1)
        {
            ModifiedObjWrapper obj2 = obj1 as ModifiedObjWrapper;
            if (obj2 == null)
                return false;
            // All three parts must match exactly, case-sensitively; null parts would throw here.
            if (obj2.Schema.Equals(Schema, StringComparison.Ordinal) &&
                obj2.Name.Equals(Name, StringComparison.Ordinal) &&
                obj2.Database.Equals(Database, StringComparison.Ordinal))
                return true;
            return false;
        }
    }
}
