/*
 * Pairs each documentation option, by field name, with a short string code, in groups for database
 * server, SSIS, SSAS, SSRS, SharePoint and Tableau options, plus page and output settings. The
 * class is static and holds only public const strings, so it keeps no state and needs no call
 * order. Because the fields are const, each value is compiled into every assembly that reads it,
 * so a changed value takes effect there only after those assemblies are rebuilt. Some codes are
 * shared by more than one field, as noted at each one.
 */
namespace SelsaRen.Common.Documenter.Classes
{
    public static class CliSynonyms
    {
        #region options

        /// <summary>
        /// Codes run from one to five characters long, so length alone does not tell which group a
        /// code belongs to.
        /// </summary>
        public const string OBJECTS_SYNONYM = "ob";
        public const string SERVER_PROPERTIES_SYNONYM = "sp";
        public const string SERVER_VERSION_SYNONYM = "sv";
        public const string SERVER_CONFIGURATION_SYNONYM = "sc";
        /// <summary>
        /// Same string "sd" as STATISTICAL_DATA_ANALYSIS_SYNONYM in the SSRS group, so a lookup by
        /// value alone cannot tell the two apart.
        /// </summary>
        public const string SERVER_DATABASES_SYNONYM = "sd";
        public const string EXTENDED_PROPERTIES_SYNONYM = "expr";
        /// <summary>
        /// Same string "s" as SHOW_EMPTY_SECTIONS_SYNONYM; it is one of the codes that are a single
        /// letter long.
        /// </summary>
        public const string RESULT_SET_SYNONYM = "s";
        public const string TABLES_SYNONYM = "tb";
        public const string COLUMNS_SYNONYM = "cl";
        public const string TRIGGERS_SYNONYM = "tr";
        public const string PARAMETERS_SYNONYM = "pa";
        public const string DEPENDENCIES_SYNONYM = "de";
        public const string PERMISSIONS_SYNONYM = "pe";
        public const string RELATIONSHIPS_SYNONYM = "rl";
        public const string STATISTICS_SYNONYM = "st";
        public const string IDENTITY_SYNONYM = "it";
        public const string OPTIONS_SYNONYM = "op";
        public const string CREATION_OPTIONS_SYNONYM = "cr";
        public const string INDEXES_SYNONYM = "ix";
        /// <summary>
        /// Same string "dp" as GR_DEPS_SYNONYM.
        /// </summary>
        public const string DB_PERMISSIONS_SYNONYM = "dp";
        public const string RECORDSET_SYNONYM = "rs";
        public const string CHECKS_SYNONYM = "ch";
        public const string EMBEDED_IMAGES_SYNONYM = "emi";
        public const string SYSTEM_VARIABLES_SYNONYM = "sysvr";
        public const string DDL_SYNONYM = "dd";
        public const string COLLATIONS_SYNONYM = "ct";
        public const string CONFIGURATION_SETTINGS_SYNONYM = "cose";
        public const string DATABASE_SUMMARY_INFO_SYNONYM = "ds";
        public const string INCLUDE_SYSTEM_OBJECTS_SYNONYM = "is";

        // SSIS
        public const string CONNECTIONS_SYNONYM = "con";
        /// <summary>
        /// This is a separate field from PARAMETERS_SYNONYM ("pa"); the two names differ by one
        /// letter, so check the value when choosing between them.
        /// </summary>
        public const string PARAMETARS_SYNONYM = "prm";
        public const string VARIABLES_SYNONYM = "vr";
        public const string BOOKMARKS_SYNONYM = "b";
        public const string LOG_ENTRY_INFORMATION_SYNONYM = "lei";
        public const string EXTENDED_PROPERTIES_SSIS_SYNONYM = "exps";
        public const string PRECEDENCE_CONSTRAINTS_SYNONYM = "pc";
        public const string PROPERTIES_SYNONYM = "pr";
        public const string CONNECTION_MANAGERS_SYNONYM = "cm";
        /// <summary>
        /// Same string "tp" as TABLEAU_PROJECTS_SYNONYM.
        /// </summary>
        public const string TYPE_SYNONYM = "tp";
        public const string DEFAULT_VALUE_SYNONYM = "d";
        public const string LOG_PROVIDERS_SYNONYM = "lp";
        public const string EVENT_HANDLERS_SYNONYM = "eh";
        public const string SHOW_DEFAULT_OWNER_SYNONYM = "do";
        public const string DATA_FLOW_DIAGRAMS_SYNONYM = "dfd";
        public const string CONTROL_FLOW_DIAGRAMS_SYNONYM = "cfd";
        /// <summary>
        /// Same string "ps" as SHAREPOINT_PATCH_STATUS_SYNONYM.
        /// </summary>
        public const string INCLUDE_PACKAGE_SOURCE_SYNONYM = "ps";
        public const string PROJECT_PARAMETERS_SYNONYM = "prpa";
        public const string EXECUTABLES_SYNONYM = "ex";
        public const string NONE_VALUE_SYNONYM = "n";

        // SSAS
        public const string CUBES_SYNONYM = "cub";
        /// <summary>
        /// Each explicit code here adds a leading e to the plain code for the same object: "rl"
        /// becomes "erl", "st" becomes "est", "tr" becomes "etr" and "ix" becomes "eix".
        /// </summary>
        public const string EXPLICIT_RELATIONSHIPS_SYNONYM = "erl";
        public const string DATA_MODELS_SYNONYM = "dm";
        public const string DATA_SOURCES_VIEWS_SYNONYM = "dsv";
        public const string EXPLICIT_STATISTICS_SYNONYM = "est";
        public const string EXPLICIT_TRIGGERS_SYNONYM = "etr";
        public const string EXPLICIT_INDEXES_SYNONYM = "eix";
        public const string MINING_STRUCTURES_SYNONYM = "ms";
        /// <summary>
        /// Role codes differ by group: "mrol" here, "rol" two fields below, and "ro" in the SSRS
        /// group.
        /// </summary>
        public const string MULTIDIMENSIONAL_ROLES_SSAS_SYNONYM = "mrol";
        public const string PERSPECTIVES_SYNONYM = "per";
        public const string DATA_SOURCES_SYNONYM = "das";
        public const string ROLES_SSAS_SYNONYM = "rol";
        public const string DIMENSIONS_SYNONYM = "dim";

        // SSRS
        public const string SHARED_DATA_SOURCES_SYNONYM = "sdso";
        public const string SSRS_DATA_SOURCES_SYNONYM = "dso";
        public const string SHARED_DATASETS_SYNONYM = "sdst";
        /// <summary>
        /// Shares "sd" with SERVER_DATABASES_SYNONYM above.
        /// </summary>
        public const string STATISTICAL_DATA_ANALYSIS_SYNONYM = "sd";
        public const string DATASETS_SYNONYM = "dst";
        public const string ROLES_SYNONYM = "ro";
        public const string USERS_SYNONYM = "us";

        // SharePoint
        public const string SHAREPOINT_FARM_MANAGEMENT_SYNONYM = "fman";
        public const string SHAREPOINT_OBJECT_UPGRADE_AND_MIGRATION_SYNONYM = "upam";
        public const string SHAREPOINT_OBJECT_MONITORING_SYNONYM = "mon";
        public const string SHAREPOINT_OBJECT_BACKUP_AND_RESTORE_SYNONYM = "bnr";
        public const string SHAREPOINT_OBJECT_SECURITY_SYNONYM = "secu";
        public const string SHAREPOINT_OBJECT_APPLICATION_MANAGEMENT_SYNONYM = "appm";
        public const string SHAREPOINT_OBJECT_SYSTEM_SETTINGS_SYNONYM = "syss";
        public const string SHAREPOINT_OBJECT_GENERAL_APPLICATION_SETTINGS_SYNONYM = "gas";
        public const string SHAREPOINT_SHAREPOINT_DESIGNER_SETTINGS_SYNONYM = "dset";
        public const string SHAREPOINT_OBJECT_USER_LICENSING_SYNONYM = "usrl";
        public const string SHAREPOINT_OBJECT_FARM_OVERVIEW_SYNONYM = "frmo";
        /// <summary>
        /// Same string "sif" as SHAREPOINT_SERVERS_IN_FARM_SYNONYM further down.
        /// </summary>
        public const string SHAREPOINT_OBJECT_SERVERS_IN_FARM_OBJECT_SYNONYM = "sif";
        public const string SHAREPOINT_OBJECT_SERVICES_ON_SERVER_SYNONYM = "sos";
        public const string SHAREPOINT_GENERAL_SECURITY_SYNONYM = "gsec";
        public const string SHAREPOINT_GENERAL_SETTINGS_SYNONYM = "gs";
        public const string SHAREPOINT_SITE_COLLECTIONS_SYNONYM = "scol";
        public const string SHAREPOINT_VISUAL_UPGRADE_SYNONYM = "vupg";
        public const string SHAREPOINT_EXTERNAL_SERVICE_CONNECTIONS_SYNONYM = "esc";
        public const string SHAREPOINT_APPLICATION_URLS_SYNONYM = "appu";
        public const string SHAREPOINT_SERVICE_APPLICATIONS_SYNONYM = "ssa";
        public const string SHAREPOINT_CONTENT_DATABASES_SYNONYM = "cdbs";
        public const string SHAREPOINT_MONITORED_APPLICATIONS_SYNONYM = "mapp";
        public const string SHAREPOINT_PROGRAMS_LIST_SYNONYM = "pl";
        public const string SHAREPOINT_INSTALLED_PRODUCTS_SYNONYM = "ip";
        /// <summary>
        /// Shares "ps" with INCLUDE_PACKAGE_SOURCE_SYNONYM in the SSIS group.
        /// </summary>
        public const string SHAREPOINT_PATCH_STATUS_SYNONYM = "ps";
        public const string SHAREPOINT_SERVERS_IN_FARM_SYNONYM = "sif";
        public const string SHAREPOINT_DISKS_INFO_SYNONYM = "di";
        public const string SHAREPOINT_PROCESSORS_INFO_SYNONYM = "prin";
        public const string SHAREPOINT_EMAIL_AND_TEXT_MESSAGES_SMS_SYNONYM = "esms";
        public const string SHAREPOINT_CONTENT_DEPLOYMENT_SYNONYM = "cd";
        public const string SHAREPOINT_INFOPATH_SERVICES_SYNONYM = "ips";
        public const string SHAREPOINT_LOCAL_ADMINS_SYNONYM = "loca";
        public const string SHAREPOINT_GROUPS_SYNONYM = "grps";
        public const string SHAREPOINT_USERS_SYNONYM = "usrs";
        public const string SHAREPOINT_HEALTH_ANALYZER_SYNONYM = "ha";
        public const string SHAREPOINT_TIMER_JOBS_SYNONYM = "tjob";
        public const string SHAREPOINT_BACKUP_SETTINGS_SYNONYM = "bs";
        public const string SHAREPOINT_BACKUP_HISTORY_SYNONYM = "bh";
        public const string SHAREPOINT_REPORTING_SYNONYM = "rep";
        public const string SHAREPOINT_DATABASES_SYNONYM = "spdb";
        public const string SHAREPOINT_WEB_APPLICATIONS_AND_SITE_COLLECTIONS_SYNONYM = "wasc";
        public const string SHAREPOINT_WEB_APPLICATIONS_SYNONYM = "wapp";
        public const string SHAREPOINT_SERVICES_SYNONYM = "srvc";
        /// <summary>
        /// This code is also the start of "appm", "appu" and "appl", so matching input by prefix
        /// rather than by whole string would not single it out.
        /// </summary>
        public const string SHAREPOINT_OBJECT_APPLICATIONS_SYNONYM = "app";
        public const string SHAREPOINT_APPLICATIONS_LICENSES_SYNONYM = "appl";

        /// <summary>
        /// Each of the three grouping codes is one letter: "f", "p" and "o".
        /// </summary>
        public const string GROUP_FILE_GROUP_SYNONYM = "f";
        public const string GROUP_PARTITION_SCHEME_SYNONYM = "p";
        public const string GROUP_OWNER_SYNONYM = "o";

        /// <summary>
        /// Page layout codes are "p" followed by two more letters: header "phd", footer "pft" and
        /// body "pbd".
        /// </summary>
        public const string PAGE_HEADER_SYNONYM = "phd";
        public const string PAGE_FOOTER_SYNONYM = "pft";
        public const string PAGE_BODY_SYNONYM = "pbd";
        public const string GLOSSARY_SYNONYM = "g";
        public const string EXT_PROPERTIES_SYNONYM = "e";
        public const string SHOW_WORD_TOC_SYNONYM = "t";
        /// <summary>
        /// A second name for the same "t" code as SHOW_WORD_TOC_SYNONYM; either field yields the
        /// same string.
        /// </summary>
        public const string SHOW_WORD_TOC_SYNONIM = "t";

        public const string EXTRA_ATTRIBUTES_SYNONYM = "ea";

        public const string SYNTAX_HIGHLIGHTING_SYNONYM = "h";
        public const string SHOW_EMPTY_NODES_SYNONYM = "nd";
        /// <summary>
        /// Shares "s" with RESULT_SET_SYNONYM.
        /// </summary>
        public const string SHOW_EMPTY_SECTIONS_SYNONYM = "s";
        public const string EXPLICITLY_PARSE_SYNONYM = "ep";
        /// <summary>
        /// These two fields have no _SYNONYM suffix, so a search on that suffix misses them.
        /// </summary>
        public const string SHOW_EMPTY_EXT_PROP = "exp";
        public const string SHOW_SERVER_NODE = "ssn";

        /// <summary>
        /// Shares "dp" with DB_PERMISSIONS_SYNONYM.
        /// </summary>
        public const string GR_DEPS_SYNONYM = "dp";

        // Tableau
        public const string TABLEAU_WORKBOOKS_SYNONYM = "tw";
        public const string TABLEAU_SCHEDULES_SYNONYM = "ts";
        public const string TABLEAU_PROJECTS_SYNONYM = "tp";
        public const string TABLEAU_USERS_SYNONYM = "tu";
        public const string TABLEAU_GROUPS_SYNONYM = "tg";
        public const string TABLEAU_WORKBOOK_VIEWS_SYNONYM = "twv";
        public const string TABLEAU_DATA_SOURCES_SYNONYM = "tds";
        /// <summary>
        /// The table and column codes extend the data source code "tds" by one letter, giving
        /// "tdst" and "tdsc".
        /// </summary>
        public const string TABLEAU_DATA_SOURCE_TABLES_SYNONYM = "tdst";
        public const string TABLEAU_DATA_SOURCE_TABLE_COLUMNS_SYNONYM = "tdsc";
        public const string TABLEAU_SUBSCRIPTIONS_SYNONYM = "tsb";

        #endregion options
    }
}
