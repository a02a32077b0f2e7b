/*
 * Supplies fixed file names as string constants, so other code in the documenter can write
 * TemplateFiles.SOME_NAME instead of repeating the literal. Most values are .htm names. A few are
 * style sheets, a script, a PNG image, a markdown page, an XSL sheet, and several files with less
 * common extensions. The type holds no state and has no methods, so there is no order of calls to
 * keep. Every member is a const, so its value is copied into each consuming assembly when that
 * assembly compiles. Editing a value therefore only reaches code that is rebuilt afterwards.
 */
using System.Collections.Generic;

namespace SelsaRen.Common.Documenter.Classes
{
/// <summary>
/// The class is abstract but declares no abstract members, so it cannot be created with new but may
/// still be derived from, and a derived class can use the constants without the type prefix.
/// Constants are implicitly static, so no instance is ever needed to read them. Every value is a
/// bare file name with no folder part, so any directory has to be joined on by whoever uses the
/// name.
/// </summary>
public abstract class TemplateFiles
{
    /// <summary>
    /// Entries are kept largely in alphabetical order of constant name, and many come in singular
    /// and plural pairs such as ASSEMBLY and ASSEMBLIES. A constant's name does not always predict
    /// its value, as several entries below show. When looking for where a file is used, search for
    /// the constant name; when looking for which constant names a file, search for the value.
    /// </summary>
    public const string ASSEMBLIES = "assemblies.htm";
    public const string ASSEMBLY = "assembly.htm";
    /// <summary>
    /// Letter case in the values is mixed: some are capitalised words run together, like this one,
    /// while others are lower case with underscores, like ASSEMBLY. Where file lookups are
    /// case-sensitive, a value must match the stored file's casing exactly, so keep the case
    /// unchanged when editing.
    /// </summary>
    public const string ASYMMETRIC_KEY = "AsymmetricKey.htm";
    public const string ASYMMETRIC_KEYS = "AsymmetricKeys.htm";
    public const string CERTIFICATE = "Certificate.htm";
    public const string CERTIFICATES = "Certificates.htm";
    /// <summary>
    /// The three COLLAPSIBLE_SECTION values name three separate files: the plain one, one ending in
    /// _end and one ending in _top.
    /// </summary>
    public const string COLLAPSIBLE_SECTION = "collapsible_section.htm";
    public const string COLLAPSIBLE_SECTION_END = "collapsible_section_end.htm";
    public const string COLLAPSIBLE_SECTION_TOP = "collapsible_section_top.htm";
    public const string CONTRACT = "Contract.htm";
    public const string CONTRACTS = "Contracts.htm";
    public const string COPYRIGHT = "copyright.htm";
    /// <summary>
    /// This is the only value here with a .png extension; every other value names a text-based
    /// file.
    /// </summary>
    public const string CUSTOM_LOGO = "logo.png";
    /// <summary>
    /// The value is much shorter than the constant name, so a text search for "data_models" will
    /// not find the file; GRAPHICAL_DEPENDENCIES and "gr_dep.htm" below work the same way.
    /// </summary>
    public const string DATA_MODELS = "dm.htm";
    public const string DATA_TYPE = "datatype.htm";
    public const string DATA_TYPES = "datatypes.htm";
    public const string DB_ENUM_FG = "db_enum_fg.htm";
    public const string DB_ENUM_OWNER = "db_enum_owner.htm";
    public const string DB_ENUM_PS = "db_enum_ps.htm";
    public const string DB_INDEX = "db_index.htm";
    public const string DB_OBJECT_INDEX = "db_object_index.htm";
    public const string DB_OBJECT_INDEX_BY = "db_object_index_by.htm";
    public const string DB_OVERVIEW = "dboverview.htm";
    public const string DB_SNAPSHOTS_INDEX = "snp_index.htm";
    public const string DDL_TRIGGER = "DDLTrigger.htm";
    public const string DDL_TRIGGERS = "DDLTriggers.htm";
    public const string DEFAULT = "default.htm";
    public const string DEFAULTS = "defaults.htm";
    public const string EVENT_NOTIFICATION = "EventNotification.htm";
    public const string EVENT_NOTIFICATIONS = "EventNotifications.htm";
    /// <summary>
    /// Not every FRAGMENT_ constant maps to a value that starts with "fragment_". Both
    /// COLUMNS_PERMISSIONS values lack that prefix, and FRAGMENT_RECORD_SET maps to
    /// "fragment_recordset.htm" with no underscore inside "recordset".
    /// </summary>
    public const string FRAGMENT_COLUMNS_PERMISSIONS = "columns_permissions.htm";
    /// <summary>
    /// The 2005-suffixed constants name files separate from their unsuffixed counterparts. In every
    /// such value "2005" is attached directly to the preceding word, even where the constant name
    /// puts an underscore before it (FRAGMENT_PERMISSIONS_2005_USER) and where it does not
    /// (FRAGMENT_PERMISSIONS2005).
    /// </summary>
    public const string FRAGMENT_COLUMNS_PERMISSIONS_2005 = "columns_permissions2005.htm";
    public const string FRAGMENT_DEPENDENCIES = "fragment_dependencies.htm";
    public const string FRAGMENT_DESCRIPTION = "fragment_description.htm";
    public const string FRAGMENT_EXTENDED_PROPERTIES = "fragment_extended_properties.htm";
    public const string FRAGMENT_PERMISSIONS = "fragment_permissions.htm";
    public const string FRAGMENT_PERMISSIONS_2005_USER = "fragment_permissions2005_user.htm";
    public const string FRAGMENT_PERMISSIONS_USER = "fragment_permissions_user.htm";
    public const string FRAGMENT_PERMISSIONS2005 = "fragment_permissions2005.htm";
    public const string FRAGMENT_RECORD_SET = "fragment_recordset.htm";
    public const string FULL_TEXT_CATALOG = "FullTextCatalog.htm";
    public const string FULL_TEXT_CATALOGS = "FullTextCatalogs.htm";
    public const string FULL_TEXT_STOP_LIST = "FullTextStoplist.htm";
    public const string FULL_TEXT_STOP_LISTS = "FullTextStoplists.htm";
    public const string FUNCTION = "function.htm";
    public const string FUNCTIONS = "functions.htm";
    public const string GLOSSARY_INDEX = "glossary_index.htm";
    public const string GLOSSARY_NAME = "glossary_name.htm";
    public const string GRAPHICAL_DEPENDENCIES = "gr_dep.htm";
    /// <summary>
    /// From here through IDX, together with INCLUDE_FILES_H2, INDEX_KH2 and the TOC_ entries
    /// further down, the values use extensions other than .htm, some in mixed case such as .HxK and
    /// .HxC. Keep those extensions exactly as written. HELP_2_URL and INDEX_KH2 share the .HxK
    /// extension but have different base names, so they are two files.
    /// </summary>
    public const string HELP_2_URL = "apexdocNamedURL.HxK";
    public const string HHP = "apexdoc.hhp";
    public const string HHP_H2 = "apexdoc.HxC";
    public const string IDX = "apexdoc.hhk";
    public const string INCLUDE_FILES_H2 = "apexdoc.HxF";
    /// <summary>
    /// INDEX maps to "idx.htm". IDX maps to a .hhk name, and TEMPLATE_IDX_HTML maps to "index.htm".
    /// The constant names and values cross over here, so choose among these three by value, not by
    /// name.
    /// </summary>
    public const string INDEX = "idx.htm";
    public const string INDEX_KH2 = "apexdocK.HxK";
    public const string INDEXES = "indexes.htm";
    public const string INDEXES_ON = "indexes_on.htm";
    public const string INDEXES_OVERALL = "indexes_overall.htm";
    public const string JOB_SCHEDULES = "JobSchedules.htm";
    public const string JOB_STEPS = "JobSteps.htm";
    /// <summary>
    /// The only .js value; the class offers no alternative script name.
    /// </summary>
    public const string JS_SCRIPT_FILE = "script.js";
    public const string MESSAGE_TYPE = "MessageType.htm";
    public const string MESSAGE_TYPES = "MessageTypes.htm";
    public const string PACKAGE = "Package.htm";
    public const string PACKAGE_ELEMENT = "PackageElement.htm";
    public const string PACKAGE_INDEX = "package_index.htm";
    public const string PARTITION_FUNCTION = "partitionfunction.htm";
    public const string PARTITION_FUNCTIONS = "partitionfunctions.htm";
    public const string PARTITION_SCHEME = "partitionscheme.htm";
    public const string PARTITION_SCHEMES = "partitionschemes.htm";
    public const string PREVIEW = "preview.htm";
    public const string PREVIEW_CUSTOM_TEXT = "preview_custom_text.htm";
    public const string PROCEDURE = "procedure.htm";
    public const string PROCEDURES = "procedures.htm";
    public const string QUEUE = "Queue.htm";
    public const string QUEUES = "Queues.htm";
    public const string RELATIONSHIP = "relationship.htm";
    /// <summary>
    /// RELATIONSHIP_ON maps to a plural "relationships_on.htm", while RELATIONSHIP maps to the
    /// singular "relationship.htm".
    /// </summary>
    public const string RELATIONSHIP_ON = "relationships_on.htm";
    public const string REMOTE_SERVICE_BINDING = "RemoteServiceBinding.htm";
    public const string REMOTE_SERVICE_BINDINGS = "RemoteServiceBindings.htm";
    public const string ROLE = "role.htm";
    public const string ROLES = "roles.htm";
    public const string ROUTE = "Route.htm";
    public const string ROUTES = "Routes.htm";
    public const string RULE = "rule.htm";
    public const string RULES = "rules.htm";
    public const string SCHEMA = "Schema.htm";
    public const string SCHEMAS = "Schemas.htm";
    public const string SEARCH_PROPERTY_LIST = "SearchPropertyList.htm";
    public const string SEARCH_PROPERTY_LISTS = "SearchPropertyLists.htm";
    public const string SEQUENCE = "Sequence.htm";
    public const string SEQUENCES = "Sequences.htm";
    /// <summary>
    /// SERVER_INDEX ("srv_index.htm"), SQLSERVER_INDEX ("server_index.htm") and
    /// SQLSERVERINSTANCE_INDEX ("sqlserver_index.htm") are three distinct files with similar names.
    /// Values starting with "server_" belong to SQLSERVER_ constants, not to SERVER_ ones.
    /// </summary>
    public const string SERVER_INDEX = "srv_index.htm";
    public const string SERVER_OBJECT_INDEX = "srv_object_index.htm";
    /// <summary>
    /// SERVER_OVERVIEW ("serveroverview.htm") and TEMPLATE_SERVER_OVERVIEW ("ServerOverview.htm")
    /// differ only in letter case. On a case-insensitive file system both names resolve to the same
    /// file; on a case-sensitive one they are two files. SQLSERVER_OVERVIEW is a third, separate
    /// name.
    /// </summary>
    public const string SERVER_OVERVIEW = "serveroverview.htm";
    public const string SERVICE = "Service.htm";
    public const string SERVICES = "Services.htm";
    /// <summary>
    /// The identifier has a double underscore and must be written that way by referencing code,
    /// while its value "server_proxy_accounts.htm" is ordinary. The matching singular,
    /// SQLSERVER_PROXY_ACCOUNT, appears further down in alphabetical position.
    /// </summary>
    public const string SQLSERVER__PROXY_ACCOUNTS = "server_proxy_accounts.htm";
    public const string SQLSERVER_ACCOUNT = "server_account.htm";
    public const string SQLSERVER_ACCOUNTS = "server_accounts.htm";
    public const string SQLSERVER_ALERT = "server_alert.htm";
    public const string SQLSERVER_ALERT_CATEGORIES = "server_alert_categories.htm";
    public const string SQLSERVER_ALERT_CATEGORY = "server_alert_category.htm";
    public const string SQLSERVER_ALERT_SYSTEM = "server_alert_system.htm";
    public const string SQLSERVER_ALERTS = "server_alerts.htm";
    public const string SQLSERVER_AUDIT = "server_audit.htm";
    /// <summary>
    /// Both AUDIT_SPECIFICATION values use "audits" in the file name, even though the singular
    /// constant name says AUDIT.
    /// </summary>
    public const string SQLSERVER_AUDIT_SPECIFICATION = "server_audits_specification.htm";
    public const string SQLSERVER_AUDIT_SPECIFICATIONS = "server_audits_specifications.htm";
    public const string SQLSERVER_AUDITS = "server_audits.htm";
    public const string SQLSERVER_AVAILABILITY_DATABASE = "server_availability_database.htm";
    public const string SQLSERVER_AVAILABILITY_DATABASES = "server_availability_databases.htm";
    public const string SQLSERVER_AVAILABILITY_GROUP = "server_availability_group.htm";
    public const string SQLSERVER_AVAILABILITY_GROUPS = "server_availability_groups.htm";
    public const string SQLSERVER_AVAILABILITY_LISTENER = "server_availability_listener.htm";
    /// <summary>
    /// The ADRESS spelling appears in both the constant names and the values, so searches must use
    /// it as it stands. The LISTENERS_ADRESSES value uses the singular "listener_", which sets it
    /// apart from SQLSERVER_AVAILABILITY_LISTENERS ("server_availability_listeners.htm").
    /// </summary>
    public const string SQLSERVER_AVAILABILITY_LISTENER_ADRESS = "server_availability_listener_adress.htm";
    public const string SQLSERVER_AVAILABILITY_LISTENERS = "server_availability_listeners.htm";
    public const string SQLSERVER_AVAILABILITY_LISTENERS_ADRESSES = "server_availability_listener_adresses.htm";
    public const string SQLSERVER_AVAILABILITY_REPLICA = "server_availability_replica.htm";
    public const string SQLSERVER_AVAILABILITY_REPLICAS = "server_availability_replicas.htm";
    public const string SQLSERVER_BACKUP_DEVICE = "server_backup_device.htm";
    public const string SQLSERVER_BACKUP_DEVICES = "server_backup_devices.htm";
    public const string SQLSERVER_CONFIGURATION = "server_configuration.htm";
    public const string SQLSERVER_CONFIGURATION_VALUE = "server_configuration_value.htm";
    public const string SQLSERVER_CONFIGURATION_VALUES = "server_configuration_values.htm";
    public const string SQLSERVER_CREDENTIAL = "server_credential.htm";
    public const string SQLSERVER_CREDENTIALS = "server_credentials.htm";
    public const string SQLSERVER_CRYPTOGRAPHIC_PROVIDER = "server_cryptographic_provider.htm";
    public const string SQLSERVER_CRYPTOGRAPHIC_PROVIDERS = "server_cryptographic_providers.htm";
    public const string SQLSERVER_DATABASE = "server_database.htm";
    public const string SQLSERVER_DATABASE_MAIL = "server_database_mail.htm";
    public const string SQLSERVER_DATABASE_MAILS = "server_database_mails.htm";
    public const string SQLSERVER_DATABASE_REPLICA_STATE = "server_database_replica_state.htm";
    public const string SQLSERVER_DATABASE_REPLICA_STATES = "server_database_replica_states.htm";
    public const string SQLSERVER_DATABASES = "server_databases.htm";
    public const string SQLSERVER_END_POINT = "server_end_point.htm";
    public const string SQLSERVER_END_POINTS = "server_end_points.htm";
    public const string SQLSERVER_FULLTEXT_SERVICE = "server_fulltext_service.htm";
    public const string SQLSERVER_FULLTEXT_SERVICES = "server_fulltext_services.htm";
    public const string SQLSERVER_INDEX = "server_index.htm";
    /// <summary>
    /// SQLSERVER_INFO and SQLSERVER_INFORMATION are two constants naming two different files.
    /// </summary>
    public const string SQLSERVER_INFO = "server_info.htm";
    public const string SQLSERVER_INFORMATION = "server_information.htm";
    public const string SQLSERVER_JOB = "server_job.htm";
    public const string SQLSERVER_JOB_CATEGORIES = "server_job_categories.htm";
    public const string SQLSERVER_JOB_CATEGORY = "server_job_category.htm";
    public const string SQLSERVER_JOBS = "server_jobs.htm";
    public const string SQLSERVER_LANGUAGE = "server_language.htm";
    public const string SQLSERVER_LANGUAGES = "server_languages.htm";
    public const string SQLSERVER_LINKED_SERVER = "server_linked_server.htm";
    public const string SQLSERVER_LINKED_SERVERS = "server_linked_servers.htm";
    public const string SQLSERVER_LOGIN = "server_login.htm";
    public const string SQLSERVER_LOGINS = "server_logins.htm";
    public const string SQLSERVER_MAIL_PROFILE = "server_mail_profile.htm";
    public const string SQLSERVER_MAIL_PROFILES = "server_mail_profiles.htm";
    public const string SQLSERVER_OBJECTS = "server_objects.htm";
    public const string SQLSERVER_OLEDBPROVIDER = "server_oledbprovider.htm";
    public const string SQLSERVER_OLEDBPROVIDER_SETTINGS = "server_oledbprovider_settings.htm";
    public const string SQLSERVER_OPERATOR = "server_operator.htm";
    public const string SQLSERVER_OPERATOR_CATEGORIES = "server_operator_categories.htm";
    public const string SQLSERVER_OPERATOR_CATEGORY = "server_operator_category.htm";
    public const string SQLSERVER_OPERATORS = "server_operators.htm";
    public const string SQLSERVER_OVERVIEW = "sqlserveroverview.htm";
    public const string SQLSERVER_PROPERTIES = "sqlserver_properties.htm";
    public const string SQLSERVER_PROXY_ACCOUNT = "server_proxy_account.htm";
    public const string SQLSERVER_ROLE = "server_role.htm";
    public const string SQLSERVER_ROLES = "server_roles.htm";
    public const string SQLSERVER_SCHEDULE = "server_schedule.htm";
    public const string SQLSERVER_SCHEDULES = "server_schedules.htm";
    public const string SQLSERVER_SERVICE_MASTER_KEY = "server_service_master_key.htm";
    public const string SQLSERVER_SERVICE_MASTER_KEYS = "server_service_master_keys.htm";
    public const string SQLSERVER_SETTINGS = "server_settings.htm";
    public const string SQLSERVER_SETTINGS_INDEX = "server_settings_index.htm";
    public const string SQLSERVER_SQL_AGENT = "server_sql_agent.htm";
    public const string SQLSERVER_SQL_AGENTS = "server_sql_agents.htm";
    public const string SQLSERVER_SYSTEM_DATA_TYPE = "server_system_data_type.htm";
    public const string SQLSERVER_SYSTEM_DATA_TYPES = "server_system_data_types.htm";
    public const string SQLSERVER_TARGET_SERVER = "server_target_server.htm";
    /// <summary>
    /// The value drops the second "server", so SQLSERVER_TARGET_SERVER_GROUP maps to
    /// "server_target_group.htm" and its plural to "server_target_groups.htm".
    /// </summary>
    public const string SQLSERVER_TARGET_SERVER_GROUP = "server_target_group.htm";
    public const string SQLSERVER_TARGET_SERVER_GROUPS = "server_target_groups.htm";
    public const string SQLSERVER_TARGET_SERVERS = "server_target_servers.htm";
    public const string SQLSERVER_TRIGGER = "server_trigger.htm";
    public const string SQLSERVER_TRIGGERS = "server_triggers.htm";
    public const string SQLSERVER_USER_DEFINED_MESSAGE = "server_user_defined_message.htm";
    public const string SQLSERVER_USER_DEFINED_MESSAGES = "server_user_defined_messages.htm";
    /// <summary>
    /// The constant says USER_OPTIONS but the value says "user_settings", so a search for "options"
    /// among the files will not find it.
    /// </summary>
    public const string SQLSERVER_USER_OPTIONS = "server_user_settings.htm";
    public const string SQLSERVERINSTANCE_INDEX = "sqlserver_index.htm";
    /// <summary>
    /// The SSAS_ entries mostly pair an item page with an _INDEX or plural page, and the CUBE,
    /// DIMENSION, ROLE and TABLE names nest further by sub-item. SSAS_CUBE_ACTIONS_INDEX is an
    /// exception: its value uses the singular "action_index".
    /// </summary>
    public const string SSAS_CONNECTION_TABULAR = "ssas_connection_tabular.htm";
    public const string SSAS_CONNECTIONS_TABULAR = "ssas_connections_tabular.htm";
    public const string SSAS_CUBE = "ssas_cube.htm";
    public const string SSAS_CUBE_ACTION = "ssas_cube_action.htm";
    public const string SSAS_CUBE_ACTIONS_INDEX = "ssas_cube_action_index.htm";
    public const string SSAS_CUBE_DIM = "ssas_cube_dim.htm";
    public const string SSAS_CUBE_DIM_INDEX = "ssas_cube_dim_index.htm";
    public const string SSAS_CUBE_KPI = "ssas_cube_kpi.htm";
    public const string SSAS_CUBE_KPI_INDEX = "ssas_cube_kpi_index.htm";
    public const string SSAS_CUBE_MDX = "ssas_cube_mdx.htm";
    public const string SSAS_CUBE_MDX_INDEX = "ssas_cube_mdx_index.htm";
    public const string SSAS_CUBE_MEASUREGROUP = "ssas_cube_measuregroup.htm";
    public const string SSAS_CUBE_MEASUREGROUP_INDEX = "ssas_cube_measuregroup_index.htm";
    public const string SSAS_CUBE_MEASUREGROUP_MEASURE = "ssas_cube_measuregroup_measure.htm";
    public const string SSAS_CUBE_MEASUREGROUP_MEASURES_INDEX = "ssas_cube_measuregroup_measures_index.htm";
    public const string SSAS_CUBE_MEASUREGROUP_PARTITION = "ssas_cube_measuregroup_partition.htm";
    public const string SSAS_CUBE_MEASUREGROUP_PARTITIONS_INDEX = "ssas_cube_measuregroup_partitions_index.htm";
    public const string SSAS_CUBE_PERSPECTIVE = "ssas_cube_perspective.htm";
    public const string SSAS_CUBE_PERSPECTIVES_INDEX = "ssas_cube_perspectives_index.htm";
    public const string SSAS_CUBES = "ssas_cubes.htm";
    public const string SSAS_DATA_SOURCE = "ssas_datasource.htm";
    public const string SSAS_DATA_SOURCE_VIEW = "ssas_datasourceview.htm";
    public const string SSAS_DATA_SOURCE_VIEWS = "ssas_datasourceviews.htm";
    public const string SSAS_DATA_SOURCES = "ssas_datasources.htm";
    public const string SSAS_DB = "ssas_db.htm";
    public const string SSAS_DB_TABULAR = "ssas_db_tabular.htm";
    public const string SSAS_DIMENSION = "ssas_dimension.htm";
    public const string SSAS_DIMENSION_ATTRIBUTE = "ssas_dimension_attribute.htm";
    public const string SSAS_DIMENSION_ATTRIBUTES_INDEX = "ssas_dimension_attributes_index.htm";
    public const string SSAS_DIMENSION_HIERARCHIES_INDEX = "ssas_dimension_hierarchies_index.htm";
    public const string SSAS_DIMENSION_HIERARCHY = "ssas_dimension_hierarchy.htm";
    public const string SSAS_DIMENSIONS = "ssas_dimensions.htm";
    public const string SSAS_DSV_TABLE = "ssas_dsv_table.htm";
    /// <summary>
    /// These two values keep the "ssas_" prefix in front of "fragment_", unlike the SSRS_FRAGMENT_
    /// values further down.
    /// </summary>
    public const string SSAS_FRAGMENT_PERSPECTIVE_DIMENSION = "ssas_fragment_perspective_dimension.htm";
    public const string SSAS_FRAGMENT_PERSPECTIVE_TABLE = "ssas_fragment_perspective_table.htm";
    public const string SSAS_INDEX = "ssas_index.htm";
    public const string SSAS_MINING_MODEL = "ssas_miningmodel.htm";
    public const string SSAS_MINING_MODEL_COLUMN = "ssas_miningmodel_column.htm";
    public const string SSAS_MINING_STRUCTURE = "ssas_miningstructure.htm";
    public const string SSAS_MINING_STRUCTURES = "ssas_miningstructures.htm";
    /// <summary>
    /// Both SSAS_PERSPECTIVE values carry a "_tabular" suffix that the constant names lack, and the
    /// index one contains no "index" at all. They are distinct from SSAS_CUBE_PERSPECTIVE and
    /// SSAS_CUBE_PERSPECTIVES_INDEX above.
    /// </summary>
    public const string SSAS_PERSPECTIVE = "ssas_perspective_tabular.htm";
    public const string SSAS_PERSPECTIVES_INDEX = "ssas_perspectives_tabular.htm";
    public const string SSAS_ROLE = "ssas_role.htm";
    public const string SSAS_ROLE_MEMBERS_INDEX = "ssas_role_members_index.htm";
    /// <summary>
    /// The four PERMISSSION constant names spell it with three s, while their values use
    /// "permission". Identifier and file name therefore differ in spelling and must each be
    /// searched as written.
    /// </summary>
    public const string SSAS_ROLE_PERMISSSION = "ssas_role_permission.htm";
    public const string SSAS_ROLE_PERMISSSIONS_INDEX = "ssas_role_permissions_index.htm";
    public const string SSAS_ROLE_TABLE_PERMISSSION = "ssas_role_table_permission.htm";
    public const string SSAS_ROLE_TABLE_PERMISSSIONS_INDEX = "ssas_role_table_permissions_index.htm";
    public const string SSAS_ROLE_TABULAR = "ssas_role_tabular.htm";
    /// <summary>
    /// The _TMSL variant names a separate file from SSAS_ROLE_TABULAR, not a section of it.
    /// </summary>
    public const string SSAS_ROLE_TABULAR_TMSL = "ssas_role_tabular_tmsl.htm";
    public const string SSAS_ROLES = "ssas_roles.htm";
    public const string SSAS_ROLES_TABULAR = "ssas_roles_tabular.htm";
    public const string SSAS_SERVER_OVERVIEW = "ssas_serveroverview.htm";
    public const string SSAS_SERVER_PROPERTIES = "ssas_server_properties.htm";
    public const string SSAS_TABLE_COLUMN = "ssas_table_column.htm";
    public const string SSAS_TABLE_COLUMNS_INDEX = "ssas_table_columns_index.htm";
    public const string SSAS_TABLE_HIERARCHIES_INDEX = "ssas_table_hierarchies_index.htm";
    public const string SSAS_TABLE_HIERARCHY = "ssas_table_hierarchy.htm";
    public const string SSAS_TABLE_MEASURE = "ssas_table_measure.htm";
    public const string SSAS_TABLE_MEASURES_INDEX = "ssas_table_measures_index.htm";
    public const string SSAS_TABLE_PARTITION = "ssas_table_partition.htm";
    public const string SSAS_TABLE_PARTITIONS_INDEX = "ssas_table_partitions_index.htm";
    public const string SSAS_TABLE_TABULAR = "ssas_table_tabular.htm";
    public const string SSAS_TABLES_TABULAR = "ssas_tables_tabular.htm";
    public const string SSIS_PROJECT_FILE = "ssis_project_file.htm";
    public const string SSIS_PROJECTS_INDEX = "ssis_projects_index.htm";
    public const string SSISDB_CATALOG_INDEX = "ssisdb_catalog_index.htm";
    public const string SSRS_DATASET = "ssrs_dataset.htm";
    public const string SSRS_DATASETS_INDEX = "ssrs_datasets_index.htm";
    public const string SSRS_DATASOURCE = "ssrs_datasource.htm";
    public const string SSRS_DATASOURCE_INDEX = "ssrs_datasource_index.htm";
    public const string SSRS_FOLDER = "ssrs_folder.htm";
    /// <summary>
    /// Both SSRS_FRAGMENT_ values drop the "ssrs_" prefix and start with "fragment_". They share
    /// that naming pattern with the general FRAGMENT_ group near the top.
    /// </summary>
    public const string SSRS_FRAGMENT_RECTANGLES = "fragment_rectangles.htm";
    public const string SSRS_FRAGMENT_TEXTBOXES = "fragment_textboxes.htm";
    public const string SSRS_INDEX = "ssrs_index.htm";
    public const string SSRS_ITEM_CHART = "ssrs_item_chart.htm";
    public const string SSRS_ITEM_RECT = "ssrs_item_rect.htm";
    public const string SSRS_ITEM_TABLIX = "ssrs_item_tablix.htm";
    public const string SSRS_ITEM_TEXTBOX = "ssrs_item_textbox.htm";
    public const string SSRS_PROJECT = "ssrs_project.htm";
    public const string SSRS_REPORT = "ssrs_report.htm";
    public const string SSRS_REPORT_DATASET = "ssrs_report_dataset.htm";
    public const string SSRS_REPORT_DATASETS_INDEX = "ssrs_report_datasets_index.htm";
    /// <summary>
    /// The EMBEDED values have no "report" in them even though the constant names do, and they keep
    /// the EMBEDED spelling.
    /// </summary>
    public const string SSRS_REPORT_EMBEDED_IMAGE = "ssrs_embeded_image.htm";
    public const string SSRS_REPORT_EMBEDED_IMAGES_INDEX = "ssrs_embeded_images_index.htm";
    public const string SSRS_REPORT_PAGE_BODY = "ssrs_report_page_body.htm";
    public const string SSRS_REPORT_PAGE_FOOTER = "ssrs_report_page_footer.htm";
    public const string SSRS_REPORT_PAGE_HEADER = "ssrs_report_page_header.htm";
    public const string SSRS_REPORT_PARAMETER = "ssrs_report_parameter.htm";
    public const string SSRS_REPORT_PARAMETERS_INDEX = "ssrs_report_parameters_index.htm";
    public const string SSRS_REPORTS_INDEX = "ssrs_reports_index.htm";
    public const string STATISTICS = "statistics.htm";
    public const string STATISTICS_ON = "statistics_on.htm";
    /// <summary>
    /// There are four style sheet names, the base one and three suffixed variants, each a separate
    /// .css file.
    /// </summary>
    public const string STYLE_SHEET_FILE = "style.css";
    public const string STYLE_SHEET_FILE_2005 = "style2005.css";
    public const string STYLE_SHEET_FILE_2010 = "style2010.css";
    public const string STYLE_SHEET_FILE_METRO = "styleMetro.css";
    public const string SYMMETRIC_KEY = "SymmetricKey.htm";
    public const string SYMMETRIC_KEYS = "SymmetricKeys.htm";
    public const string SYNONYM = "synonym.htm";
    public const string SYNONYMS = "synonyms.htm";
    public const string TABLE = "table.htm";
    public const string TABLE_EXTRA_ATTRIBUTES = "table_extra_attributes.htm";
    /// <summary>
    /// The TABLEAU_ entries follow the same item and plural or _INDEX pairing as the SSAS_ and
    /// SSRS_ groups, with PROJECT names nesting DATASOURCE and WORKBOOK names beneath them.
    /// </summary>
    public const string TABLEAU_GROUP = "tableau_group.htm";
    public const string TABLEAU_GROUPS = "tableau_groups.htm";
    public const string TABLEAU_INDEX = "tableau_index.htm";
    public const string TABLEAU_PROJECT = "tableau_project.htm";
    public const string TABLEAU_PROJECT_DATASOURCE = "tableau_project_datasource.htm";
    public const string TABLEAU_PROJECT_DATASOURCE_INDEX = "tableau_project_datasource_index.htm";
    public const string TABLEAU_PROJECT_DATASOURCE_TABLE = "tableau_project_datasource_table.htm";
    public const string TABLEAU_PROJECT_WORKBOOK = "tableau_project_workbook.htm";
    public const string TABLEAU_PROJECT_WORKBOOK_INDEX = "tableau_project_workbook_index.htm";
    public const string TABLEAU_PROJECT_WORKBOOK_VIEW = "tableau_project_workbook_view.htm";
    public const string TABLEAU_PROJECT_WORKBOOK_VIEW_INDEX = "tableau_project_workbook_view_index.htm";
    public const string TABLEAU_PROJECTS = "tableau_projects.htm";
    public const string TABLEAU_SCHEDULE = "tableau_schedule.htm";
    public const string TABLEAU_SCHEDULES = "tableau_schedules.htm";
    public const string TABLEAU_SERVER_OVERVIEW = "tableau_serveroverview.htm";
    public const string TABLEAU_SITE = "tableau_site.htm";
    public const string TABLEAU_SUBSCRIPTION = "tableau_subscription.htm";
    public const string TABLEAU_SUBSCRIPTIONS = "tableau_subscriptions.htm";
    public const string TABLEAU_USER = "tableau_user.htm";
    public const string TABLEAU_USERS = "tableau_users.htm";
    /// <summary>
    /// Although the constant name ends in IMAGE, the value is an .htm file name, and a very short
    /// one.
    /// </summary>
    public const string TABLEAU_WORKBOOK_PREVIEW_IMAGE = "pi.htm";
    public const string TABLES = "tables.htm";
    public const string TABLES_EXTRA_ATTRIBUTES = "tables_extra_attributes.htm";
    /// <summary>
    /// Two alternative names for the same page: one plain and one marked _no_js, so a caller can
    /// choose either.
    /// </summary>
    public const string TEMPLATE_ABOUT_MULTIPLE = "about_multi.htm";
    public const string TEMPLATE_ABOUT_MULTIPLE_NO_JS = "about_multi_no_js.htm";
    public const string TEMPLATE_ALERT = "Alert.htm";
    public const string TEMPLATE_ALERTS = "Alerts.htm";
    public const string TEMPLATE_BACKUP_DEVICE = "BackupDevice.htm";
    public const string TEMPLATE_BACKUP_DEVICES = "BackupDevices.htm";
    public const string TEMPLATE_CREDENTIAL = "Credential.htm";
    public const string TEMPLATE_CREDENTIALS = "Credentials.htm";
    /// <summary>
    /// The two TEMPLATE_IDX values share the base name "index" and differ only in extension, .htm
    /// and .md.
    /// </summary>
    public const string TEMPLATE_IDX_HTML = "index.htm";
    public const string TEMPLATE_IDX_MARKDOWN = "index.md";
    public const string TEMPLATE_JOB = "Job.htm";
    public const string TEMPLATE_JOB_STEP = "JobStep.htm";
    public const string TEMPLATE_JOBS = "Jobs.htm";
    public const string TEMPLATE_LINKED_SERVER = "LinkedServer.htm";
    public const string TEMPLATE_LINKED_SERVERS = "LinkedServers.htm";
    public const string TEMPLATE_LOGIN = "Login.htm";
    public const string TEMPLATE_LOGINS = "Logins.htm";
    /// <summary>
    /// Here the word order is reversed between name and value: OBJECT_INVALID maps to
    /// "invalidobject.htm".
    /// </summary>
    public const string TEMPLATE_OBJECT_INVALID = "invalidobject.htm";
    public const string TEMPLATE_OPERATOR = "Operator.htm";
    public const string TEMPLATE_OPERATORS = "Operators.htm";
    public const string TEMPLATE_SCHEDULE = "Schedule.htm";
    public const string TEMPLATE_SERVER_OVERVIEW = "ServerOverview.htm";
    public const string TEMPLATE_SERVER_ROLE = "ServerRole.htm";
    public const string TEMPLATE_SERVER_ROLES = "ServerRoles.htm";
    /// <summary>
    /// All four TEMPLATE_TABLE_STATISTICS values use the plural "tables_". The last three add
    /// _extent, _page or _row to the same base.
    /// </summary>
    public const string TEMPLATE_TABLE_STATISTICS = "tables_statistics.htm";
    public const string TEMPLATE_TABLE_STATISTICS_EXTENT = "tables_statistics_extent.htm";
    public const string TEMPLATE_TABLE_STATISTICS_PAGE = "tables_statistics_page.htm";
    public const string TEMPLATE_TABLE_STATISTICS_ROW = "tables_statistics_row.htm";
    /// <summary>
    /// The three TOC_MULTIPLE values share one base name and differ only in extension (.hhc, .HxT
    /// and .htm), so a rename has to change all three together to keep them matched.
    /// </summary>
    public const string TOC_MULTIPLE = "apexdoc_multi.hhc";
    public const string TOC_MULTIPLE_H2 = "apexdoc_multi.HxT";
    public const string TOC_MULTIPLE_HTML = "apexdoc_multi.htm";
    public const string TRIGGER = "trigger.htm";
    public const string TRIGGERS = "triggers.htm";
    /// <summary>
    /// The _ON names, here and in INDEXES_ON, RELATIONSHIP_ON and STATISTICS_ON, each map to their
    /// own file, separate from the plain plural page.
    /// </summary>
    public const string TRIGGERS_ON = "triggers_on.htm";
    public const string USER = "user.htm";
    public const string USERS = "users.htm";
    public const string VIEW = "view.htm";
    public const string VIEWS = "views.htm";
    public const string XML_SCHEMA_COLLECTION = "XmlSchemaCollection.htm";
    public const string XML_SCHEMA_COLLECTIONS = "XmlSchemaCollections.htm";
    /// <summary>
    /// The only .xsl value.
    /// </summary>
    public const string XML_TO_HTML = "xmltohtml.xsl";
}
}
