/*
 * Holds the fixed bookmark names the documenter uses in generated documentation, one internal
 * const string for each topic such as tables, jobs or the server overview. Because they are const,
 * the values can appear in switch case labels and attribute arguments. The bookmark text differs
 * in form from the display captions in CaptionConstants, such as 'AsymmetricKeys' here against
 * 'Asymmetric keys' there, so the two sets cannot stand in for each other.
 */
namespace SelsaRen.Common.Documenter.Internal.Constants
{
    /// <summary>
    ///  Constant values of the bookmarks used in documentations
    /// </summary>
    internal static class BookmarkConstants
    {
        internal const string ABOUT = "About";
        internal const string ALERTS = "Alerts";
        internal const string ASSEMBLIES = "Assemblies";
        internal const string ASYMMETRIC_KEYS = "AsymmetricKeys";
        /// <summary>
        /// This value contains a space, as do LINKED_SERVERS, SERVER_ROLES, EXTENT_STATISTICS and
        /// the other statistics names, so code that builds or looks up these bookmarks must keep
        /// the space.
        /// </summary>
        internal const string BACKUP_DEVICES = "Backup Devices";
        internal const string CERTIFICATES = "Certificates";
        internal const string CONTRACTS = "Contracts";
        internal const string CREDENTIALS = "Credentials";
        internal const string DATABASE_OVERVIEW = "DatabaseOverview";
        internal const string DATATYPES = "Datatypes";
        internal const string DB_SNAPSHOTS = "DbSnapshots";
        internal const string DDL_TRIGGERS = "DDLTriggers";
        internal const string DEFAULTS = "Defaults";
        internal const string EVENT_NOTIFICATIONS = "EventNotifications";
        internal const string EXTENT_STATISTICS = "Extent Statistics";
        /// <summary>
        /// FULL_TEXT_CATALOGS ('FullTextCatalogs') and FULLTEXT_CATALOGS ('FulltextCatalogs')
        /// differ only in the case of one letter, and an ordinal string comparison treats them as
        /// two distinct names.
        /// </summary>
        internal const string FULL_TEXT_CATALOGS = "FullTextCatalogs";
        internal const string FULL_TEXT_STOP_LISTS = "FullTextStopLists";
        internal const string FULLTEXT_CATALOGS = "FulltextCatalogs";
        internal const string FUNCTIONS = "Functions";
        internal const string JOBS = "Jobs";
        internal const string LINKED_SERVERS = "Linked Servers";
        internal const string LOGINS = "Logins";
        internal const string MESSAGE_TYPES = "MessageTypes";
        internal const string OPERATORS = "Operators";
        internal const string PAGE_STATISTICS = "Page Statistics";
        internal const string PARTITION_FUNCTIONS = "PartitionFunctions";
        internal const string PARTITION_SCHEMES = "PartitionSchemes";
        internal const string PROCEDURES = "Procedures";
        internal const string QUEUES = "Queues";
        internal const string REMOTE_SERVICE_BINDINGS = "RemoteServiceBindings";
        internal const string ROLES = "Roles";
        internal const string ROUTES = "Routes";
        internal const string ROW_STATISTICS = "Row Statistics";
        internal const string RULES = "Rules";
        internal const string SCHEMAS = "Schemas";
        internal const string SEARCH_PROPERTY_LISTS = "SearchPropertyLists";
        internal const string SEQUENCES = "Sequences";
        internal const string SERVER_OBJECT_INDEX = "ServerObjectIndex";
        internal const string SERVER_OVERVIEW = "ServerOverview";
        internal const string SERVER_ROLES = "Server Roles";
        internal const string SERVICES = "Services";
        internal const string SOURCE = "Source";
        /// <summary>
        /// Acronyms stay upper case in these values, as in 'DDLTriggers' and
        /// 'XMLSchemaCollections', so a lookup must use the exact casing.
        /// </summary>
        internal const string SQL_SERVERS = "SQLServers";
        internal const string SYMMETRIC_KEYS = "SymmetricKeys";
        internal const string SYNONYMS = "Synonyms";
        internal const string TABLE_STATISTICS_SUMMARY = "Table Statistics Summary";
        internal const string TABLES = "Tables";
        internal const string TRIGGERS = "Triggers";
        internal const string USERS = "Users";
        internal const string VIEWS = "Views";
        internal const string XML_SCHEMA_COLLECTIONS = "XMLSchemaCollections";
    }
}
