namespace SelsaRen.Audit.Shared.Types.Entities
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Lookup row that holds one client host name, keyed by an integer id and exposed through
    /// LookupValue so generic lookup code can treat all name tables alike.
    /// </summary>
    [Serializable]
    public class ClientHostNameEntity : BaseEntity<int>, ILookupEntityGeneric<string>
    {
        public const string TABLE_NAME = @"SelsaRen.ClientHostName";
        private string m_clientHostName;

        public string ClientHostName
        {
            get
            {
                return m_clientHostName;
            }
            set
            {
                // IsDirty is raised only when the value really changes, so setting the same name
                // again does not mark the row for saving; string comparison here is ordinal and
                // case sensitive.
                if (m_clientHostName != value)
                {
                    IsDirty = true;
                }
                m_clientHostName = value;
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
                return ClientHostName;
            }

            set
            {
                // Writes through ClientHostName so the dirty check still applies when the value
                // comes in through the lookup interface.
                ClientHostName = value;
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
            // The full list adds RowTime; keep the field names matching the property names, since
            // they label the values reported.
            return new List<Security.ComplyValue>
            {
                new Security.ComplyValue("ClientHostName", ClientHostName),
                new Security.ComplyValue("RowTime", RowTime)
            };
        }

        /// <summary>
        /// Short list omits RowTime and is what TamperedEntity keeps as its snapshot.
        /// </summary>
        public override List<Security.ComplyValue> GetShortListProperties()
        {
            return new List<Security.ComplyValue>
            {
                new Security.ComplyValue("ClientHostName", ClientHostName)
            };
        }
    }
}
