namespace SelsaRen.Comply.Reports.Common
{
    using System;
    using System.Collections.Generic;
    using SelsaRen.Comply.Reports.Shared.Columns;
    using SelsaRen.Comply.Shared.Reports;

    /// <summary>
    /// The console's lookups (006): the central sends them as LookupsData.
    /// </summary>
    public partial class ParameterValue
    {
        public static LookupsData Lookups { get; set; }

        /// <summary>
        /// Null until the central's lookups are set; only the seven lookup columns have one.
        /// </summary>
        public static List<string> GetLookup(ColumnType columnType)
        {
            if (Lookups == null)
            {
                return null;
            }

            switch (columnType)
            {
                case ColumnType.ServerName: return Lookups.ServerName;
                case ColumnType.DatabaseName: return Lookups.DatabaseName;
                case ColumnType.SchemaName: return Lookups.SchemaName;
                case ColumnType.ObjectName: return Lookups.ObjectName;
                case ColumnType.ApplicationName: return Lookups.ApplicationName;
                case ColumnType.LoginName: return Lookups.LoginName;
                case ColumnType.ClientHostName: return Lookups.ClientHostName;
                default:
                    throw new ApplicationException("Lookup data source isn't defined for ColumnType {0} ".FormatWith(columnType));
            }
        }
    }
}
