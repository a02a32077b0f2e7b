/*
 * Models one row of the SelsaRen.SchemaName lookup table: one schema-name string, reachable as
 * SchemaName, LookupValue or the read-only Value. Both writable names share the SchemaName setter,
 * which flags the entity dirty when the text changes. GetProperties returns the name and RowTime
 * as field/value pairs, and GetShortListProperties drops RowTime.
 */
namespace SelsaRen.Audit.Shared.Types.Entities
{
    using System;
    using System.Collections.Generic;

    [Serializable]
    public class SchemaNameEntity : BaseEntity<int>, ILookupEntityGeneric<string>
    {
        public const string TABLE_NAME = @"SelsaRen.SchemaName";
        private string m_schemaName;

        public string LookupValue
        {
            get
            {
                return SchemaName;
            }

            // Setting LookupValue routes through SchemaName so a lookup-style write marks the
            // entity dirty exactly as a direct one would.
            set
            {
                SchemaName = value;
            }
        }

        public string SchemaName
        {
            get
            {
                return m_schemaName;
            }
            set
            {
                // Comparison is by string content: assigning null over null or "dbo" over "dbo"
                // keeps IsDirty unchanged, and nothing here sets it back to false.
                if (m_schemaName != value)
                {
                    IsDirty = true;
                }
                m_schemaName = value;
            }
        }

        /// <summary>
        /// Gets the name of the table.
        /// </summary>
        /// <value>The name of the table.</value>
        public override string TableName
        {
            get
            {
                return TABLE_NAME;
            }
        }

        /// <summary>
        /// Gets the value to use in user friendly lists.
        /// </summary>
        /// <value>The value.</value>
        public string Value
        {
            get
            {
                return LookupValue;
            }
        }

        /// <summary>
        /// Gets the properties.
        /// </summary>
        /// <returns></returns>
        public override List<Security.ComplyValue> GetProperties()
        {
            return new List<Security.ComplyValue>
            {
                new Security.ComplyValue("SchemaName", SchemaName),
                new Security.ComplyValue("RowTime", RowTime)
            };
        }

        public override List<Security.ComplyValue> GetShortListProperties()
        {
            return new List<Security.ComplyValue>
            {
                new Security.ComplyValue("SchemaName", SchemaName)
            };
        }
    }
}
