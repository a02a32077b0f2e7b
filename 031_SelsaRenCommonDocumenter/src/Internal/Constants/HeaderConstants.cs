/*
 * Collects the caption texts for report sections: overview headings for server and database,
 * property and statistics headings, and a "List of ..." caption for each kind of database object.
 * The class is static and holds nothing but public const strings; because the class is internal,
 * they are reachable only inside this assembly and are compiled into each place that reads them.
 * Each caption appears in output exactly as written, capitals included, so editing a value changes
 * the visible heading everywhere it is used.
 */
namespace SelsaRen.Common.Documenter.Internal.Constants
{
    internal static class HeaderConstants
    {
        public const string CREATION_OPTIONS = "Creation options";
        public const string DATABASE_OVERVIEW = "Database overview";
        public const string DESCRIPTION = "Description";
        public const string EXTENT_STATISTICS = "Extent statistics";
        /// <summary>
        /// Unlike the other captions, it ends with a colon and a space, so a name can be appended
        /// directly: INDEX + "IX_Orders" gives "Index: IX_Orders".
        /// </summary>
        public const string INDEX = "Index: ";
        public const string INDEX_COLUMNS = "Index columns";
        public const string INDEX_PROPERTIES = "Index properties";
        public const string LIST_CERTIFICATES = "List of certificates";
        public const string LIST_COLUMNS = "List of columns";
        public const string LIST_CONNECTIONS = "List of connections";
        public const string LIST_CONTRACTS = "List of contracts";
        public const string LIST_DATATYPES = "List of datatypes";
        public const string LIST_DDL_TRIGGERS = "List of DDL triggers";
        public const string LIST_DEFAULTS = "List of defaults";
        public const string LIST_EVENT_NOTIFICATIONS = "List of event notifications";
        public const string LIST_FULLTEXT_CATALOGS = "List of fulltext catalogs";
        public const string LIST_FULLTEXT_STOP_LISTS = "List of fulltext stoplists";
        public const string LIST_FUNCTIONS = "List of functions";
        public const string LIST_HIERARCHIES = "List of hierarchies";
        public const string LIST_MEASURES = "List of measures";
        public const string LIST_MESSAGE_TYPES = "List of message Types";
        public const string LIST_PARTITION_FUNCTION = "List of Partition functions";
        public const string LIST_PARTITION_SCHEMES = "List of partition schemes";
        public const string LIST_PARTITIONS = "List of partitions";
        public const string LIST_PERSPECTIVES = "List of perspectives";
        public const string LIST_PROCEDURES = "List of procedures";
        public const string LIST_QUEUES = "List of queues";
        public const string LIST_REMOTE_SERVICE_BINDINGS = "List of remote service bindings";
        /// <summary>
        /// This caption and the two for shared data sources and shared datasets say "List of all",
        /// where the other list captions say "List of".
        /// </summary>
        public const string LIST_REPORTS = "List of all reports";
        public const string LIST_ROLES = "List of roles";
        public const string LIST_ROUTES = "List of routes";
        public const string LIST_RULES = "List of rules";
        public const string LIST_SCHEMAS = "List of schemas";
        public const string LIST_SEARCH_PROPERTY_LISTS = "List of search property lists";
        public const string LIST_SEQUENCES = "List of sequences";
        public const string LIST_SERVICES = "List of services";
        public const string LIST_SHARED_DATA_SOURCES = "List of all shared data sources";
        public const string LIST_SHARED_DATASETS = "List of all shared datasets";
        public const string LIST_SYMMETRIC_KEYS = "List of symmetric keys";
        public const string LIST_SYNONYMS = "List of synonyms";
        public const string LIST_TABLES = "List of tables";
        public const string LIST_TRIGGERS = "List of triggers";
        public const string LIST_USERS = "List of users";
        public const string LIST_VIEWS = "List of views";
        public const string PACKAGE_INDEX = "Package index";
        /// <summary>
        /// PAGE_STATISTICS and STATISTICS_PAGES use the same two words in swapped order but are
        /// separate values, so choosing the wrong one changes the heading text.
        /// </summary>
        public const string PAGE_STATISTICS = "Page statistics";
        public const string ROW_STATISTICS = "Row statistics";
        public const string SERVER_INFO = "Server info";
        public const string SERVER_OVERVIEW = "Server overview";
        public const string STATISTICS_PAGES = "Statistics pages";
        public const string TABLE_STATISTICS = "Table statistics";
        /// <summary>
        /// Extends TABLE_STATISTICS with a trailing word; the two are separate strings, so editing
        /// one does not change the other.
        /// </summary>
        public const string TABLE_STATISTICS_SUMMARY = "Table statistics summary";
    }
}
