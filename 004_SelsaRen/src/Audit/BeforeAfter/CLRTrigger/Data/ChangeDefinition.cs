using System;
using System.Collections.Generic;

namespace SelsaRen.Audit.BeforeAfter.CLRTrigger.Data
{
    /// <summary>
    /// One audited change event: session and location details plus one column change entry per
    /// recorded column.
    /// </summary>
    public class ChangeDefinition
    {
        private List<ColumnChange> m_changes = new List<ColumnChange>();

        public string ApplicationName
        {
            get;
            set;
        }

        /// <summary>
        /// The list exists from construction and has no setter, so callers add to it in place and
        /// it is never null.
        /// </summary>
        public List<ColumnChange> Changes
        {
            get
            {
                return m_changes;
            }
        }

        public DateTime ChangeTimestamp
        {
            get;
            set;
        }

        public TableChangeType ChangeType
        {
            get;
            set;
        }

        /// <summary>
        /// Only code in this assembly can set the client host and schema.
        /// </summary>
        public string ClientHostname
        {
            get;
            internal set;
        }

        public string DatabaseName
        {
            get;
            set;
        }

        public string SchemaName
        {
            get;
            internal set;
        }

        public string ServerName
        {
            get;
            set;
        }

        public string TableName
        {
            get;
            set;
        }

        public long TransactionId
        {
            get;
            set;
        }

        public string User
        {
            get;
            set;
        }
    }
}
