using SelsaRen.Audit.UI.Shared.Classes.ViewModel;
using SelsaRen.Audit.Shared;

namespace SelsaRen.Audit.UI.Shared.Controls.Configure
{
    /// <summary>
    ///     Filter import export wrapper, which serves for binding from configuration to export control
    /// </summary>
    public class FilterImportExportWrapper
    {
        /// <summary>
        ///     Filter types enum
        /// </summary>
        public enum FilterType
        {
            /// <summary>
            ///     Simple server filter
            /// </summary>
            SimpleServer,

            /// <summary>
            ///     Simple database filter
            /// </summary>
            SimpleDatabase,

            /// <summary>
            ///     Advanced filter
            /// </summary>
            Advanced
        }

        /// <summary>
        ///     Current filter type
        /// </summary>
        public FilterType CurrentFilterType { get; set; }

        /// <summary>
        ///     Current filter information
        /// </summary>
        public AuditingConfiguration FilterConfiguration { get; set; }

        /// <summary>
        ///     Filter name
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        ///     Helper method, which converts audit type to filter type
        /// </summary>
        /// <param name="serverTreeItemType">Server tree item type</param>
        /// <param name="auditType">Audit type</param>
        /// <returns></returns>
        public static FilterType AuditTypeToFilterType(ServerItemType serverTreeItemType, AuditType auditType)
        {
            // Internal audits always map to Advanced, whatever the tree item type, so this check
            // must come before the database/server split.
            if (auditType == AuditType.Advanced)
            {
                return FilterType.Advanced;
            }
            // Any item type other than Database, not only a server node, yields SimpleServer.
            return serverTreeItemType == ServerItemType.Database ? FilterType.SimpleDatabase : FilterType.SimpleServer;
        }

        /// <summary>
        ///     Helper method, which converts filter type to audit type
        /// </summary>
        /// <param name="filterType">Filter type</param>
        /// <returns></returns>
        public static AuditType FilterTypeToAuditType(FilterType filterType)
        {
            // Both simple kinds collapse to Filter, so a round trip through AuditTypeToFilterType
            // recovers the database or server distinction only from the tree item type.
            if (filterType == FilterType.SimpleDatabase || filterType == FilterType.SimpleServer)
            {
                return AuditType.Simple;
            }
            // Advanced, and any value outside the declared members, maps to Internal.
            return AuditType.Advanced;
        }

        /// <summary>
        ///     Helper method, which returns friendly name of filter type
        /// </summary>
        /// <param name="filterType">Filter type</param>
        public static string GetFilterTypeFriendlyName(FilterType filterType)
        {
            // Display text for each filter kind; changing these strings changes what the
            // configuration screens show.
            switch (filterType)
            {
                case FilterType.Advanced:
                    return "Advanced";
                case FilterType.SimpleDatabase:
                    return "Simple database";
                case FilterType.SimpleServer:
                    return "Simple server";
                default:
                    // Undefined enum values give an empty string rather than throwing.
                    return "";
            }
        }
    }
}
