/*
 * Holds the display captions the documenter prints, each an internal const string named after its
 * topic and listed roughly alphabetically. Most values use sentence case ('Asymmetric keys'),
 * while a few use title case or end in a separator. Because they are const, they can serve in
 * switch case labels and attribute arguments. These texts are meant for readers and differ from
 * the BookmarkConstants values for the same topic, so one set cannot stand in for the other.
 */
namespace SelsaRen.Common.Documenter.Internal.Constants
{
    /// <summary>
    /// Captions used through the documenter
    /// </summary>
    internal static class CaptionConstants
    {
        internal const string ACCOUNTS = "Accounts";
        internal const string ACTIONS = "Actions";
        internal const string ALERTS = "Alerts";
        internal const string ANNOTATIONS = "Annotations";
        internal const string ASSEMBLIES = "Assemblies";
        internal const string ASYMMETRIC_KEYS = "Asymmetric keys";
        internal const string ATTRIBUTES = "Attributes";
        internal const string AUDITS = "Audits";
        internal const string AVAILABILITY_GROUPS = "Availability groups";
        /// <summary>
        /// Captions such as BACKFRAME, BACKGROUND_IMAGE and BORDER are single phrases with no
        /// separator, unlike the few prefix captions that end in ': '.
        /// </summary>
        internal const string BACKFRAME = "Backframe";
        internal const string BACKGROUND_IMAGE = "Background image";
        internal const string BACKUP_DEVICES = "Backup devices";
        internal const string BODY_CONTENTS = "Body contents";
        internal const string BORDER = "Border";
        internal const string BOUND_COLUMNS = "Bound columns";
        internal const string CALCULATIONS = "Calculations";
        internal const string CERTIFICATES = "Certificates";
        internal const string CHART_BORDER_SKIN = "Chart border skin";
        internal const string CHART_TITLES = "Chart titles";
        internal const string COLLATIONS = "Collations";
        internal const string COLUMN_MAPPINGS = "Column mappings";
        internal const string COLUMN_PROPERTIES = "Column properties";
        internal const string COLUMNS = "Columns";
        internal const string COLUMNS_DEFINED_ON = "Columns defined on";
        internal const string CONFIGURATION_VALUES = "Configuration values";
        internal const string CONNECTION_PROPERTIES = "Connection properties";
        internal const string CONNECTIONS = "Connections";
        internal const string CONSTRAINT = "Constraint";
        internal const string CONTRACTS = "Contracts";
        /// <summary>
        /// COUNTER_COLUMNS and COUNTER_TABLES are lower-case units with an optional plural, so they
        /// read correctly after a number, as in '12 column(s)' or '1 table(s)'.
        /// </summary>
        internal const string COUNTER_COLUMNS = "column(s)";
        /// <summary>
        /// Unlike the other COUNTER_ values, this is a complete sentence rather than a unit that
        /// follows a count.
        /// </summary>
        internal const string COUNTER_ROLE_NON = "No roles exist";
        internal const string COUNTER_TABLES = "table(s)";
        internal const string CREDENTIALS = "Credentials";
        internal const string CRYPTOGRAPHIC_PROVIDERS = "Cryptographic providers";
        /// <summary>
        /// CUBES, DIMENSIONS, MEASURES and similar plain plural nouns sit among the database and
        /// server captions, grouped only by alphabetical order.
        /// </summary>
        internal const string CUBES = "Cubes";
        internal const string DATA_SOURCE_PERMISSIONS = "Data source permisions";
        internal const string DATA_SOURCE_VIEWS = "Data source views";
        internal const string DATA_SOURCES = "Data sources";
        /// <summary>
        /// DATABASE_INDEX, DATABASE_OBJECT_INDEX, OBJECT_INDEX and SERVER_OBJECT_INDEX are four
        /// separate captions with different text, so the one chosen decides the printed heading.
        /// </summary>
        internal const string DATABASE_INDEX = "Database index";
        internal const string DATABASE_MAIL = "Database mail";
        internal const string DATABASE_OBJECT_INDEX = "Database object index";
        internal const string DATABASE_OVERVIEW = "Database overview";
        internal const string DATABASES = "Databases";
        internal const string DATASETS = "Datasets";
        internal const string DATATYPES = "Datatypes";
        internal const string DDL_TRIGGERS = "DDL triggers";
        /// <summary>
        /// The '(s)' suffix lets one caption cover either a single default value or several.
        /// </summary>
        internal const string DEFAULT_VALUES = "Default value(s)";
        internal const string DEFAULTS = "Defaults";
        internal const string DIMENSIONS = "Dimensions";
        internal const string EMBEDDED_IMAGES = "Embedded images";
        internal const string ENDPOINTS = "Endpoints";
        internal const string EVENT_NOTIFICATIONS = "Event notifications";
        internal const string EXTENT_STATISTICS = "Extent statistics";
        internal const string FIELDS = "Fields";
        internal const string FOOTER_CONTENTS = "Footer contents";
        /// <summary>
        /// This caption writes 'Full text' as two words, while FULLTEXT_CATALOGS and
        /// FULLTEXT_STOP_LISTS use 'Fulltext'; each value is printed exactly as stored.
        /// </summary>
        internal const string FULL_TEXT_SERVICE = "Full text service";
        internal const string FULLTEXT_CATALOGS = "Fulltext catalogs";
        internal const string FULLTEXT_STOP_LISTS = "Fulltext stoplists";
        /// <summary>
        /// The constant name includes FULLTEXT_, but the text shown is only 'Stopwords'.
        /// </summary>
        internal const string FULLTEXT_STOPWORDS = "Stopwords";
        internal const string FUNCTIONS = "Functions";
        internal const string GROUPS = "Groups";
        internal const string HEADER_CONTENTS = "Header contents";
        internal const string HIERARCHIES = "Hierarchies";
        internal const string HIERARCHY_PROPERTIES = "Hierarchy properties";
        /// <summary>
        /// This value ends with a space, which stays in any heading that shows it unchanged and in
        /// any string built by appending to it: 'Basic information ' + 'X' gives 'Basic information
        /// X'.
        /// </summary>
        internal const string INFORMATION_INDEX = "Basic information ";
        internal const string JOB_CATEGORIES = "Job categories";
        /// <summary>
        /// JOB_SRV is a short name, and its text is spelled out as 'Job server'.
        /// </summary>
        internal const string JOB_SRV = "Job server";
        internal const string JOBS = "Jobs";
        internal const string KPIS = "KPIs";
        internal const string LANGUAGES = "Languages";
        internal const string LEVELS = "Levels";
        internal const string LINKED_SERVERS = "Linked servers";
        internal const string LOGINS = "Logins";
        internal const string MEASURE_GROUPS = "Measure groups";
        internal const string MEASURE_PROPERTIES = "Measure properties";
        internal const string MEASURES = "Measures";
        internal const string MEMBERS = "Members";
        internal const string MESSAGE_TYPES = "Message types";
        internal const string MINING_STRUCTURES = "Mining structures";
        internal const string NAMED_QUERY = "Named query";
        internal const string NO_COLUMNS_EXIST = "No columns exist";
        internal const string NO_CONTRACTS_DEFINED = "No contracts defined";
        internal const string NO_RELATIONSHIPS_EXIST = "No relationships exist";
        internal const string OBJECT_INDEX = "Object index";
        internal const string OLEDBSETTINGS = "Ole db settings";
        internal const string OPERATORS = "Operators";
        internal const string OUTPUT_COLUMN_MAPPINGS = "Output column mappings";
        /// <summary>
        /// Because it ends with a colon and a space, this works as a prefix: appending a name N
        /// gives 'Package element: N'.
        /// </summary>
        internal const string PACKAGE_ELEMENT = "Package element: ";
        internal const string PACKAGE_SOURCE = "Package source";
        internal const string PAGE_BODY = "Page body";
        internal const string PAGE_FOOTER = "Page footer";
        internal const string PAGE_HEADER = "Page header";
        internal const string PAGE_INFORMATION = "Page information";
        internal const string PAGE_STATISTICS = "Page statistics";
        internal const string PARAMETER_MAPPING = "Parameter mapping";
        internal const string PARAMETERS = "Parameters";
        /// <summary>
        /// PARTITION_FUNCTIONS and PARTITION_SCHEMES use title case, unlike PARTITIONS and
        /// PARTITION_PROPERTIES nearby, which use sentence case; REMOTE_SERVICE_BINDINGS and
        /// SERVICE_PROPERTIES also use title case.
        /// </summary>
        internal const string PARTITION_FUNCTIONS = "Partition Functions";
        internal const string PARTITION_PROPERTIES = "Partition properties";
        internal const string PARTITION_SCHEMES = "Partition Schemes";
        internal const string PARTITIONS = "Partitions";
        internal const string PERSPECTIVES = "Perspectives";
        internal const string PRECEDENCE_CONSTRAINT = "Precedence constraints";
        internal const string PROCEDURES = "Procedures";
        internal const string PROFILES = "Profiles";
        internal const string PROJECT_PERMISSIONS = "Project permisions";
        internal const string PROJECTS = "Projects";
        internal const string PROPERTIES = "Properties";
        internal const string PROXY_ACCOUNTS = "Proxy accounts";
        internal const string QUERY = "Query";
        internal const string QUEUE_PROPERTIES = "Queue properties";
        internal const string QUEUES = "Queues";
        internal const string RELATIONSHIPS = "Relationships";
        internal const string REMOTE_SERVICE_BINDINGS = "Remote Service Bindings";
        internal const string REPORTS = "Reports";
        internal const string ROLE_PROPERTIES = "Role properties";
        internal const string ROLES = "Roles";
        internal const string ROUTES = "Routes";
        internal const string ROW_FILTERS = "Row filters";
        internal const string ROW_STATISTICS = "Row statistics";
        internal const string RULES = "Rules";
        internal const string SCHEDULES = "Schedules";
        internal const string SCHEMAS = "Schemas";
        internal const string SEARCH_PROPERTIES = "Search properties";
        internal const string SEARCH_PROPERTY_LISTS = "Search property lists";
        internal const string SEQUENCES = "Sequences";
        /// <summary>
        /// The SERVER_ captions from here through SERVER_VERSION_FULL are distinct texts; the BASIC
        /// and ADVANCED variants put the qualifier first, as in 'Basic server properties'.
        /// </summary>
        internal const string SERVER_CONFIGURATION = "Server configuration";
        internal const string SERVER_INFO = "Server info";
        internal const string SERVER_OBJECT_INDEX = "Server object index";
        internal const string SERVER_OBJECTS = "Server objects";
        internal const string SERVER_OVERVIEW = "Server overview";
        internal const string SERVER_PROPERTIES = "Server properties";
        internal const string SERVER_PROPERTIES_ADVANCED = "Advanced server properties";
        internal const string SERVER_PROPERTIES_BASIC = "Basic server properties";
        /// <summary>
        /// SERVER_ROLES and SRV_ROLES hold the same text, 'Server roles', so either one gives
        /// identical output.
        /// </summary>
        internal const string SERVER_ROLES = "Server roles";
        internal const string SERVER_VERSION_FULL = "Server version";
        internal const string SERVICE_MASTER_KEY = "Service master key";
        internal const string SERVICE_PROPERTIES = "Service Properties";
        internal const string SERVICES = "Services";
        /// <summary>
        /// SETTINGS reads 'Server settings' even though its name has no SERVER_ prefix.
        /// </summary>
        internal const string SETTINGS = "Server settings";
        internal const string SHARED_DATA_SOURCES = "Shared data sources";
        internal const string SHARED_DATASETS = "Shared datasets";
        internal const string SHARED_SCHEDULES = "Shared schedules";
        internal const string SITES = "Sites";
        /// <summary>
        /// SQL is the bare acronym, while SQL_AGENT is written 'Sql agent' and SQL_SERVER 'SQL
        /// Server'; the casing shown here is the casing that is printed.
        /// </summary>
        internal const string SQL = "SQL";
        internal const string SQL_AGENT = "Sql agent";
        internal const string SQL_SERVER = "SQL Server";
        internal const string SRV_AUDIT_SPECS = "Server audit specifications";
        /// <summary>
        /// SRV_LOGINS ('Server logins') and LOGINS ('Logins') are different captions, so choosing
        /// between them changes the heading text.
        /// </summary>
        internal const string SRV_LOGINS = "Server logins";
        internal const string SRV_ROLES = "Server roles";
        internal const string SRV_TRIGGERS = "Server triggers";
        internal const string STATUS_INDICATOR = "Status indicator";
        internal const string STYLE = "Style";
        internal const string SUBSCRIPTIONS = "Subscriptions";
        internal const string SYMMETRIC_KEYS = "Symmetric keys";
        internal const string SYNONYMS = "Synonyms";
        /// <summary>
        /// SYS_LANG and SYS_SEM_LANG are abbreviated names whose texts are 'System languages' and
        /// 'System semantic languages'.
        /// </summary>
        internal const string SYS_LANG = "System languages";
        internal const string SYS_SEM_LANG = "System semantic languages";
        internal const string SYSTEM_DATA_TYPES = "System data types";
        internal const string TABLE_PROPERTIES = "Table properties";
        /// <summary>
        /// Like PACKAGE_ELEMENT, this ends with ': ', so appending a server name S gives 'Tableau
        /// server: S'.
        /// </summary>
        internal const string TABLEAU_SERVER = "Tableau server: ";
        internal const string TABLES = "Tables";
        internal const string TARGET_SERVERS = "Target servers";
        internal const string TREND_INDICATOR = "Trend indicator";
        internal const string TRIGGERS = "Triggers";
        /// <summary>
        /// USER_DEF_MESS is abbreviated; the printed text is 'User defined messages'.
        /// </summary>
        internal const string USER_DEF_MESS = "User defined messages";
        internal const string USER_OPTIONS = "User options";
        internal const string USERS = "Users";
        internal const string VARIABLES = "Variables";
        internal const string VIEWS = "Views";
        internal const string WORKBOOK_PERMISSIONS = "Workbook permisions";
        internal const string WORKBOOKS = "Workbooks";
        /// <summary>
        /// This is the last constant; XML stays upper case in its caption, 'XML schema
        /// collections'.
        /// </summary>
        internal const string XML_SCHEMA_COLLECTIONS = "XML schema collections";
    }
}
