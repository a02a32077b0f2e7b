using System;
using System.Collections.Generic;
using System.Reflection;
using SelsaRen.Comply.Shared.Security;

namespace SelsaRen.Comply.Shared.Types.Entities
{
    /// <summary>
    /// Representation database name entity
    /// </summary>
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    [Serializable]
    public class DatabaseNameEntity : BaseEntity<int>, ILookupEntityGeneric<string>, ILookupEntity
    {
        /// <summary>
        /// Name of table
        /// </summary>
        public const string TABLE_NAME = "SelsaRen.DatabaseName";

        /// <summary>
        /// Keyed by int rather than Guid. The name is the only stored value and is also reached
        /// through LookupValue and Value.
        /// </summary>
        private string m_databaseName;

        /// <summary>
        /// Gets or sets database name
        /// </summary>
        public string DatabaseName
        {
            get { return m_databaseName; }

            set
            {
                if (m_databaseName != value)
                {
                    IsDirty = true;
                }

                m_databaseName = value;
            }
        }

        /// <summary>
        /// Gets or sets lookup value
        /// </summary>
        public string LookupValue
        {
            get { return DatabaseName; }
            // Routes through DatabaseName, so a lookup write sets IsDirty in the same way as a
            // direct one.
            set { DatabaseName = value; }
        }

        /// <summary>
        /// Gets table name
        /// </summary>
        public override string TableName
        {
            get { return TABLE_NAME; }
        }

        /// <summary>
        /// Gets properties in database format
        /// </summary>
        /// <returns>Properties values</returns>
        public override List<ComplyValue> GetProperties()
        {
            // Only the name and RowTime are saved. Id is not in the list.
            List<ComplyValue> result = new List<ComplyValue>
            {
                new ComplyValue("DatabaseName", DatabaseName),
                new ComplyValue("RowTime", RowTime)
            };

            return result;
        }

        /// <summary>
        /// Gets definition for short list views
        /// </summary>
        /// <returns>List of short list properties</returns>
        public override List<ComplyValue> GetShortListProperties()
        {
            return new List<ComplyValue>
            { new ComplyValue("DatabaseName", DatabaseName) };
        }

        /// <summary>
        /// Gets lookup value
        /// </summary>
        public string Value
        {
            // Read-only alias of LookupValue, which in turn returns DatabaseName.
            get { return LookupValue; }
        }
    }
}
