namespace SelsaRen.Audit.Shared.Types.Entities
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Lookup row for one database name, keyed by an integer id and shared with generic lookup code
    /// through LookupValue.
    /// </summary>
    [Serializable]
    public class DatabaseNameEntity : BaseEntity<int>, ILookupEntityGeneric<string>
    {
        public const string TABLE_NAME = @"SelsaRen.DatabaseName";
        private string m_databaseName;

        public string DatabaseName
        {
            get
            {
                return m_databaseName;
            }
            set
            {
                // IsDirty is set only on a real change; equal names, compared case sensitively,
                // leave it alone.
                if (m_databaseName != value)
                {
                    IsDirty = true;
                }
                m_databaseName = value;
            }
        }

        /// <summary>
        /// Gets or sets the lookup value.
        /// </summary>
        /// <value>The lookup value.</value>
        public string LookupValue
        {
            get
            {
                return DatabaseName;
            }

            set
            {
                // Goes through DatabaseName so the dirty check still applies.
                DatabaseName = value;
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
            // Field names must match the property names they label.
            return new List<Security.ComplyValue>
            {
                new Security.ComplyValue("DatabaseName", DatabaseName),
                new Security.ComplyValue("RowTime", RowTime)
            };
        }

        /// <summary>
        /// Short list drops RowTime and is what TamperedEntity keeps.
        /// </summary>
        public override List<Security.ComplyValue> GetShortListProperties()
        {
            return new List<Security.ComplyValue>
            {
                new Security.ComplyValue("DatabaseName", DatabaseName)
            };
        }
    }
}
