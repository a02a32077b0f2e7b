/*
 * Abstract base for usage definitions. Columns and TableName are abstract so each subclass
 * declares them itself. Receivers, filters and the entry type are shared auto-properties that are
 * set from outside.
 */
using SelsaRen.Common.SharePointLoader.Data.Metadata.Diagnostics;
using System;
using System.Collections.Generic;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.UsageService
{
    public abstract class UsageDefinitionBase : PersistedBaseItem
    {
        public UsageDefinitionBase(object spObject)
            : base(spObject)
        {
        }

        public abstract List<ColumnDefinition> Columns { get; internal set; }

        public List<UsageReceiverDefinition> Receivers { get; internal set; }

        /// <summary>
        /// Status codes are kept as integers, unlike the other filters, which are lists of strings.
        /// </summary>
        public List<int> StatusCodeFilter { get; internal set; }

        public abstract string TableName { get; internal set; }

        /// <summary>
        /// Holds a System.Type object, not a type name string.
        /// </summary>
        public Type UsageEntryType { get; internal set; }

        public List<string> UrlTypeFilter { get; internal set; }

        public List<string> UserAgentFilter { get; internal set; }

        public List<string> UserFilter { get; internal set; }
    }
}
