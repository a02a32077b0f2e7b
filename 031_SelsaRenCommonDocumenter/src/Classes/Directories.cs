/*
 * Gathers the fixed name strings used by the documenter into one static class. There is one
 * constant for each category of server, database, agent, Service Broker, security, analysis,
 * reporting, integration and Tableau object, plus entries for images, templates and the glossary.
 * The Intermediary property is the only value that can change at run time.
 */
using System.Windows.Forms;

namespace SelsaRen.Common.Documenter.Classes
{
    public static class Directories
    {
        #region Fields

        /// <summary>
        /// These are const fields, so C# copies each value into every assembly that uses it at
        /// compile time. A changed value reaches other assemblies only after they are rebuilt.
        /// </summary>
        public const string ALERTS = "Alerts";
        public const string ASSEMBLIES = "Assemblies";
        public const string ASYMMETRIC_KEYS = "AsymmetricKeys";
        public const string AUDITS = "Audits";
        public const string AVAILABILILITY_GROUPS = "AvailablilityGroups";
        public const string BACKUP_DEVICES = "BackupDevices";
        public const string CERTIFICATES = "Certificates";
        public const string COLLATIONS = "Collations";
        public const string CONTRACTS = "Contracts";
        public const string CREDENTIALS = "Credentials";
        public const string CRYPTOGRAPHIC_PROVIDERS = "CryptographicProviders";
        public const string CUBES = "Cubes";
        public const string DATA_SOURCE_VIEWS = "DataSourceViews";
        public const string DATA_SOURCES = "DataSources";
        public const string DATA_TYPES = "Datatypes";
        public const string DATABASE_MAIL = "DatabaseMail";
        public const string DATABASES = "Databases";
        public const string DB_ENGINE = "DbEngine";
        /// <summary>
        /// The value is a short token and not the spelled-out name. Anything that looks for it must
        /// use this exact string.
        /// </summary>
        public const string DB_SNAPSHOTS = "axsnp";
        public const string DDL_TRIGGERS = "DDLTriggers";
        public const string DEFAULTS = "Defaults";
        public const string DIMENSIONS = "Dimensions";
        public const string END_POINTS = "EndPoints";
        public const string EVENT_NOTIFICATIONS = "EventNotofications";
        public const string FULL_TEXT_SERVICE = "FullTextService";
        public const string FULLTEXT_CATALOGS = "FulltextCatalogs";
        public const string FULLTEXT_STOPLISTS = "FulltextStoplists";
        public const string FUNCTIONS = "Functions";
        public const string GLOSSARY = "Glossary";
        public const string IMAGES = "Images";
        /// <summary>
        /// The four image entries name separate combinations of size and style, and each has its
        /// own distinct string.
        /// </summary>
        public const string IMAGES_32X32 = "Images32x32";
        public const string IMAGES_32X32_METRO = "Images32x32Metro";
        public const string IMAGES_METRO = "ImagesMetro";
        public const string JOBS = "Jobs";
        public const string LANGUAGES = "Languages";
        /// <summary>
        /// The value is singular, as is the value of SQLSERVER_LINKED_SERVERS. Code that matches
        /// names gets this exact text.
        /// </summary>
        public const string LINKED_SERVERS = "LinkedServer";
        public const string LOGINS = "Logins";
        public const string MESSAGE_TYPES = "MessageTypes";
        public const string MINING_STRUCTURES = "MiningStructures";
        public const string OPERATORS = "Operators";
        public const string PACKAGE_FILES = "PackageFiles";
        public const string PARTITION_FUNCTIONS = "PartitionFunctions";
        public const string PARTITION_SCHEMES = "PartitionSchemes";
        public const string PERMISSIONS = "Permissions";
        public const string PROCEDURES = "Procedures";
        public const string QUEUES = "Queues";
        public const string REMOTE_SERVICE_BINDINGS = "RemoteServiceBindings";
        /// <summary>
        /// RESULTS holds the text "Intermediary". That matches the name of the property below but
        /// not its default value, "Temp". The two are independent values.
        /// </summary>
        public const string RESULTS = "Intermediary";
        public const string ROLES = "Roles";
        public const string ROUTES = "Routes";
        public const string RULES = "Rules";
        public const string SCHEMAS = "Schemas";
        public const string SEARCH_PROPERTY_LIST = "SearchPropertyList";
        public const string SEQUENCES = "Sequences";
        public const string SERVER_AUDIT_SPECIFICATIONS = "ServerAuditSpecifications";
        public const string SERVER_ENGINE = "ServerEngine";
        public const string SERVER_ROLES = "ServerRoles";
        public const string SERVER_TRIGGERS = "ServerTriggers";
        public const string SERVICE_MASTER_KEY = "ServiceMasterKey";
        public const string SERVICES = "Services";
        public const string SQL_AGENT = "SqlAgent";
        public const string SQLS_TORAGE = "SQLStorage";
        /// <summary>
        /// The entries with a SQLSERVER prefix hold values that differ from their plain
        /// counterparts; for example, "SqlServerLogins" differs from "Logins". Both can therefore
        /// be used side by side without clashing.
        /// </summary>
        public const string SQLSERVER = "SQLServer";
        public const string SQLSERVER_BACKUP_DEVICES = "SqlServerBackupDevices";
        public const string SQLSERVER_CREDENTIALS = "SqlServerCredentials";
        public const string SQLSERVER_LINKED_SERVERS = "SqlServerLinkedServer";
        public const string SQLSERVER_LOGINS = "SqlServerLogins";
        public const string SQLSERVER_SERVER_ROLES = "SqlServerServerRoles";
        public const string SSAS = "SSAS";
        public const string SSIS = "SSIS";
        public const string SSIS_PROJECTS = "SSISProjects";
        public const string SSISDB_CATALOG = "SSISDBCatalog";
        public const string SSRS = "SSRS";
        /// <summary>
        /// The SUB_ prefix appears only in the constant names. The values are the plain words
        /// "Indexes" and "Relationships".
        /// </summary>
        public const string SUB_INDEXES = "Indexes";
        public const string SUB_RELATIONSHIPS = "Relationships";
        public const string SYMMETRIC_KEYS = "SymmetricKeys";
        public const string SYNONYMS = "Synonyms";
        public const string SYSTEM_DATA_TYPES = "SystemDataTypes";
        public const string SYSTEM_MESSAGES = "SystemMessages";
        /// <summary>
        /// This value is all capitals, like SSAS, SSIS and SSRS, while the Tableau sub-entries that
        /// follow use mixed case. String == comparisons are case-sensitive, so the exact case
        /// matters.
        /// </summary>
        public const string TABLEAU = "TABLEAU";
        public const string TABLEAU_GROUP = "TableauGroups";
        public const string TABLEAU_PROJECT = "TableauProjects";
        public const string TABLEAU_SCHEDULE = "TableauSchedules";
        public const string TABLEAU_USER = "TableauUsers";
        public const string TABLES = "Tables";
        public const string TEMPLATES = "Templates";
        public const string TRIGGERS = "Triggers";
        public const string USER_DEFINED_MESSAGES = "UserDefinedMessages";
        public const string USERS = "Users";
        public const string VIEWS = "Views";
        public const string XML_SCHEMA_COLLECTIONS = "XMLSchemaCollections";

        #endregion

        #region Properties

        /// <summary>
        /// This is the only settable member. Because it is static, one value is shared by the whole
        /// process. Any change has to be made before code reads it, or that code sees the default
        /// "Temp".
        /// </summary>
        public static string Intermediary { get; set; } = "Temp";

        #endregion
    }
}
