namespace SelsaRen.Audit.Shared.Types.Entities
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Lookup row for one column name, keyed by an integer id and shared with generic lookup code
    /// through LookupValue.
    /// </summary>
    [Serializable]
    public class ColumnNameEntity : BaseEntity<int>, ILookupEntityGeneric<string>
    {
        public const string TABLE_NAME = @"SelsaRen.ColumnName";
        private string m_columnName;

        public string ColumnName
        {
            get
            {
                return m_columnName;
            }

            set
            {
                // Marks the row dirty only on a real change, so assigning an equal name leaves
                // IsDirty untouched; the comparison is case sensitive.
                if (m_columnName != value)
                {
                    IsDirty = true;
                }
                m_columnName = value;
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
                return ColumnName;
            }

            set
            {
                // Goes through ColumnName so the dirty check is not bypassed.
                ColumnName = value;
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
            // Field names in these lists must match the property names they label.
            return new List<Security.ComplyValue>
            {
                new Security.ComplyValue("ColumnName", ColumnName),
                new Security.ComplyValue("RowTime", RowTime)
            };
        }

        /// <summary>
        /// Short list leaves out RowTime and is what TamperedEntity stores.
        /// </summary>
        public override List<Security.ComplyValue> GetShortListProperties()
        {
            return new List<Security.ComplyValue>
            {
                new Security.ComplyValue("ColumnName", ColumnName)
            };
        }
    }
}
