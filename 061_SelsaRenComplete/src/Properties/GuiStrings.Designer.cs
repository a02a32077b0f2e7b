namespace SelsaRen.Complete.Properties {
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    public class GuiStrings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal GuiStrings() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((resourceMan == null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("SelsaRen.Complete.Properties.GuiStrings", typeof(GuiStrings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string ABOUT_FREE_LICENSEE {
            get {
                return ResourceManager.GetString("ABOUT_FREE_LICENSEE", resourceCulture);
            }
        }
        
        public static string ACTIVATE {
            get {
                return ResourceManager.GetString("ACTIVATE", resourceCulture);
            }
        }
        
        public static string ALERT_EDIT_ALL_SERVERS {
            get {
                return ResourceManager.GetString("ALERT_EDIT_ALL_SERVERS", resourceCulture);
            }
        }
        
        public static string ALERT_WARNING_MESSAGE_RULE {
            get {
                return ResourceManager.GetString("ALERT_WARNING_MESSAGE_RULE", resourceCulture);
            }
        }
        
        public static string ALERT_WARNING_MESSAGE_RULES {
            get {
                return ResourceManager.GetString("ALERT_WARNING_MESSAGE_RULES", resourceCulture);
            }
        }
        
        public static string ALERTS_EXPORT_WARNING {
            get {
                return ResourceManager.GetString("ALERTS_EXPORT_WARNING", resourceCulture);
            }
        }
        
        public static string ALERTS_IMPORT_FILE_WARNING {
            get {
                return ResourceManager.GetString("ALERTS_IMPORT_FILE_WARNING", resourceCulture);
            }
        }
        
        public static string ALERTS_IMPORT_WARNING {
            get {
                return ResourceManager.GetString("ALERTS_IMPORT_WARNING", resourceCulture);
            }
        }
        
        public static string ALIAS_ALL_MUST_FILED {
            get {
                return ResourceManager.GetString("ALIAS_ALL_MUST_FILED", resourceCulture);
            }
        }
        
        public static string ALIAS_ALREADY_EXISTS {
            get {
                return ResourceManager.GetString("ALIAS_ALREADY_EXISTS", resourceCulture);
            }
        }
        
        public static string ALREADY_ACTIVATED {
            get {
                return ResourceManager.GetString("ALREADY_ACTIVATED", resourceCulture);
            }
        }
        
        public static string ALTER_OBJECT_NOT_USER_DEFINED_FUNCTION {
            get {
                return ResourceManager.GetString("ALTER_OBJECT_NOT_USER_DEFINED_FUNCTION", resourceCulture);
            }
        }
        
        public static string ALTER_OBJECT_NOT_USER_DEFINED_PROCEDURE {
            get {
                return ResourceManager.GetString("ALTER_OBJECT_NOT_USER_DEFINED_PROCEDURE", resourceCulture);
            }
        }
        
        public static string ALTER_OBJECT_SCRIPTING_WRONG_TYPE {
            get {
                return ResourceManager.GetString("ALTER_OBJECT_SCRIPTING_WRONG_TYPE", resourceCulture);
            }
        }
        
        public static string ALTER_OBJECT_WRONG_TYPE_OF_OBJECT {
            get {
                return ResourceManager.GetString("ALTER_OBJECT_WRONG_TYPE_OF_OBJECT", resourceCulture);
            }
        }
        
        public static string APOSTROPHE_NOT_ACCEPTABLE {
            get {
                return ResourceManager.GetString("APOSTROPHE_NOT_ACCEPTABLE", resourceCulture);
            }
        }
        
        public static string APOSTROPHE_NOT_ACCEPTABLE_DATABSE_NAME {
            get {
                return ResourceManager.GetString("APOSTROPHE_NOT_ACCEPTABLE_DATABSE_NAME", resourceCulture);
            }
        }
        
        public static string APOSTROPHE_NOT_ACCEPTABLE_SQL_SERVER_NAME {
            get {
                return ResourceManager.GetString("APOSTROPHE_NOT_ACCEPTABLE_SQL_SERVER_NAME", resourceCulture);
            }
        }
        
        public static string AUTOREPLACE_DELETE_ITEMS {
            get {
                return ResourceManager.GetString("AUTOREPLACE_DELETE_ITEMS", resourceCulture);
            }
        }
        
        public static string AUTOREPLACE_EMPTY {
            get {
                return ResourceManager.GetString("AUTOREPLACE_EMPTY", resourceCulture);
            }
        }
        
        public static string AUTOREPLACE_EMPTY_REPLACEMENT_NAME {
            get {
                return ResourceManager.GetString("AUTOREPLACE_EMPTY_REPLACEMENT_NAME", resourceCulture);
            }
        }
        
        public static string AUTOREPLACE_EMPTY_REPLACEMENT_STATEMENT {
            get {
                return ResourceManager.GetString("AUTOREPLACE_EMPTY_REPLACEMENT_STATEMENT", resourceCulture);
            }
        }
        
        public static string AUTOREPLACE_EXISTS {
            get {
                return ResourceManager.GetString("AUTOREPLACE_EXISTS", resourceCulture);
            }
        }
        
        public static string AUTOREPLACE_SAVE_ON_CLOSE {
            get {
                return ResourceManager.GetString("AUTOREPLACE_SAVE_ON_CLOSE", resourceCulture);
            }
        }
        
        public static string CAPTION_EDIT_ALERT {
            get {
                return ResourceManager.GetString("CAPTION_EDIT_ALERT", resourceCulture);
            }
        }
        
        public static string CAPTION_EDIT_SNIPPET {
            get {
                return ResourceManager.GetString("CAPTION_EDIT_SNIPPET", resourceCulture);
            }
        }
        
        public static string CAPTION_EXECUTED_QUERIES {
            get {
                return ResourceManager.GetString("CAPTION_EXECUTED_QUERIES", resourceCulture);
            }
        }
        
        public static string CAPTION_NEW_SNIPPET {
            get {
                return ResourceManager.GetString("CAPTION_NEW_SNIPPET", resourceCulture);
            }
        }
        
        public static string CHANGE_CONNECTION_MENU {
            get {
                return ResourceManager.GetString("CHANGE_CONNECTION_MENU", resourceCulture);
            }
        }
        
        public static string CHANGE_CONNECTION_TOOLTIP {
            get {
                return ResourceManager.GetString("CHANGE_CONNECTION_TOOLTIP", resourceCulture);
            }
        }
        
        public static string CLOSEDXML_OUTOFMEMORYEXCEPTION_MESSAGE {
            get {
                return ResourceManager.GetString("CLOSEDXML_OUTOFMEMORYEXCEPTION_MESSAGE", resourceCulture);
            }
        }
        
        public static string CONNECT_TO_SERVER_MENU {
            get {
                return ResourceManager.GetString("CONNECT_TO_SERVER_MENU", resourceCulture);
            }
        }
        
        public static string CONNECT_TO_SERVER_TOOLTIP {
            get {
                return ResourceManager.GetString("CONNECT_TO_SERVER_TOOLTIP", resourceCulture);
            }
        }
        
        public static string CONNECTION_SUCCESS {
            get {
                return ResourceManager.GetString("CONNECTION_SUCCESS", resourceCulture);
            }
        }
        
        public static string CRUD_DELETE_PROC {
            get {
                return ResourceManager.GetString("CRUD_DELETE_PROC", resourceCulture);
            }
        }
        
        public static string CRUD_INSERT_PROC {
            get {
                return ResourceManager.GetString("CRUD_INSERT_PROC", resourceCulture);
            }
        }
        
        public static string CRUD_NO_PRIMARY_KEY {
            get {
                return ResourceManager.GetString("CRUD_NO_PRIMARY_KEY", resourceCulture);
            }
        }
        
        public static string CRUD_NO_PRIMARY_KEY_PLURAL {
            get {
                return ResourceManager.GetString("CRUD_NO_PRIMARY_KEY_PLURAL", resourceCulture);
            }
        }
        
        public static string CRUD_SELECT_PROC {
            get {
                return ResourceManager.GetString("CRUD_SELECT_PROC", resourceCulture);
            }
        }
        
        public static string CRUD_SELECT_RETURN_RES_IF_NULL {
            get {
                return ResourceManager.GetString("CRUD_SELECT_RETURN_RES_IF_NULL", resourceCulture);
            }
        }
        
        public static string CRUD_UPDATE_PROC {
            get {
                return ResourceManager.GetString("CRUD_UPDATE_PROC", resourceCulture);
            }
        }
        
        public static string ENABLE_AUTO_COMPLETE {
            get {
                return ResourceManager.GetString("ENABLE_AUTO_COMPLETE", resourceCulture);
            }
        }
        
        public static string ENABLE_EXEC_QUERIES_TOOLTIP {
            get {
                return ResourceManager.GetString("ENABLE_EXEC_QUERIES_TOOLTIP", resourceCulture);
            }
        }
        
        public static string ENABLE_TAB_NAVIGATION {
            get {
                return ResourceManager.GetString("ENABLE_TAB_NAVIGATION", resourceCulture);
            }
        }
        
        public static string ENABLE_TAB_NAVIGATION_TOOLTIP {
            get {
                return ResourceManager.GetString("ENABLE_TAB_NAVIGATION_TOOLTIP", resourceCulture);
            }
        }
        
        public static string ENVIRONMENT_CANNOT_DEL {
            get {
                return ResourceManager.GetString("ENVIRONMENT_CANNOT_DEL", resourceCulture);
            }
        }
        
        public static string ENVIRONMENT_DEL {
            get {
                return ResourceManager.GetString("ENVIRONMENT_DEL", resourceCulture);
            }
        }
        
        public static string ERROR_DIGIT_SHORTCUT {
            get {
                return ResourceManager.GetString("ERROR_DIGIT_SHORTCUT", resourceCulture);
            }
        }
        
        public static string ERROR_EXTRACTING_USER_SQL_CODE {
            get {
                return ResourceManager.GetString("ERROR_EXTRACTING_USER_SQL_CODE", resourceCulture);
            }
        }
        
        public static string ERROR_LIST_MENU {
            get {
                return ResourceManager.GetString("ERROR_LIST_MENU", resourceCulture);
            }
        }
        
        public static string ERROR_LIST_TITLE {
            get {
                return ResourceManager.GetString("ERROR_LIST_TITLE", resourceCulture);
            }
        }
        
        public static string ERROR_LIST_TOOLTIP {
            get {
                return ResourceManager.GetString("ERROR_LIST_TOOLTIP", resourceCulture);
            }
        }
        
        public static string ERROR_MANAGE_UPDATES {
            get {
                return ResourceManager.GetString("ERROR_MANAGE_UPDATES", resourceCulture);
            }
        }
        
        public static string ERROR_OPENING_WEB_BROWSER {
            get {
                return ResourceManager.GetString("ERROR_OPENING_WEB_BROWSER", resourceCulture);
            }
        }
        
        public static string ERROR_SHOW_UPDATER {
            get {
                return ResourceManager.GetString("ERROR_SHOW_UPDATER", resourceCulture);
            }
        }
        
        public static string EXEC_QUERIES_DEFAULT_PERIOD_TOOLTIP {
            get {
                return ResourceManager.GetString("EXEC_QUERIES_DEFAULT_PERIOD_TOOLTIP", resourceCulture);
            }
        }
        
        public static string EXEC_QUERIES_FOLDER_TOOLTIP {
            get {
                return ResourceManager.GetString("EXEC_QUERIES_FOLDER_TOOLTIP", resourceCulture);
            }
        }
        
        public static string EXEC_QUERIES_IGNORE_CASE {
            get {
                return ResourceManager.GetString("EXEC_QUERIES_IGNORE_CASE", resourceCulture);
            }
        }
        
        public static string EXEC_QUERIES_MAX_LINES_TOOLTIP {
            get {
                return ResourceManager.GetString("EXEC_QUERIES_MAX_LINES_TOOLTIP", resourceCulture);
            }
        }
        
        public static string EXEC_QUERIES_SEARCH_INSIDE_QUERIES {
            get {
                return ResourceManager.GetString("EXEC_QUERIES_SEARCH_INSIDE_QUERIES", resourceCulture);
            }
        }
        
        public static string EXEC_QUERIES_SEARCH_WHOLE_WORD {
            get {
                return ResourceManager.GetString("EXEC_QUERIES_SEARCH_WHOLE_WORD", resourceCulture);
            }
        }
        
        public static string EXECUTED_QUERIES_TOOLTIP {
            get {
                return ResourceManager.GetString("EXECUTED_QUERIES_TOOLTIP", resourceCulture);
            }
        }
        
        public static string EXPORT_TO_EXCEL_CELL_CHARACTERS_LIMIT {
            get {
                return ResourceManager.GetString("EXPORT_TO_EXCEL_CELL_CHARACTERS_LIMIT", resourceCulture);
            }
        }
        
        public static string GO_TO_OBJECT_DATABASE_NOT_SELECTED {
            get {
                return ResourceManager.GetString("GO_TO_OBJECT_DATABASE_NOT_SELECTED", resourceCulture);
            }
        }
        
        public static string GO_TO_OBJECT_TOOLTIP {
            get {
                return ResourceManager.GetString("GO_TO_OBJECT_TOOLTIP", resourceCulture);
            }
        }
        
        public static string HELP_FILE_NAME {
            get {
                return ResourceManager.GetString("HELP_FILE_NAME", resourceCulture);
            }
        }
        
        public static string INFO_TAB_NAV_DISABLED {
            get {
                return ResourceManager.GetString("INFO_TAB_NAV_DISABLED", resourceCulture);
            }
        }
        
        public static string INSERT_SNIPPET_TOOLTIP {
            get {
                return ResourceManager.GetString("INSERT_SNIPPET_TOOLTIP", resourceCulture);
            }
        }
        
        public static string LINKED_SRV_CRED {
            get {
                return ResourceManager.GetString("LINKED_SRV_CRED", resourceCulture);
            }
        }
        
        public static string MANAGE_UPDATES {
            get {
                return ResourceManager.GetString("MANAGE_UPDATES", resourceCulture);
            }
        }
        
        public static string MAX_NUMBER_OF_QUERY_LINES_EXCEEDED {
            get {
                return ResourceManager.GetString("MAX_NUMBER_OF_QUERY_LINES_EXCEEDED", resourceCulture);
            }
        }
        
        public static string MIT_ABOUT {
            get {
                return ResourceManager.GetString("MIT_ABOUT", resourceCulture);
            }
        }
        
        public static string MIT_ASSIGN_AUTOREPLACEMENT {
            get {
                return ResourceManager.GetString("MIT_ASSIGN_AUTOREPLACEMENT", resourceCulture);
            }
        }
        
        public static string MIT_CHECK_FOR_UPDATES {
            get {
                return ResourceManager.GetString("MIT_CHECK_FOR_UPDATES", resourceCulture);
            }
        }
        
        public static string MIT_CODE_STRUCTURE {
            get {
                return ResourceManager.GetString("MIT_CODE_STRUCTURE", resourceCulture);
            }
        }
        
        public static string MIT_CONTACT_US {
            get {
                return ResourceManager.GetString("MIT_CONTACT_US", resourceCulture);
            }
        }
        
        public static string MIT_COPY_RESULTS_AS {
            get {
                return ResourceManager.GetString("MIT_COPY_RESULTS_AS", resourceCulture);
            }
        }
        
        public static string MIT_COPY_RESULTS_AS_CSV {
            get {
                return ResourceManager.GetString("MIT_COPY_RESULTS_AS_CSV", resourceCulture);
            }
        }
        
        public static string MIT_COPY_RESULTS_AS_HTML {
            get {
                return ResourceManager.GetString("MIT_COPY_RESULTS_AS_HTML", resourceCulture);
            }
        }
        
        public static string MIT_COPY_RESULTS_AS_IN_CLAUSE {
            get {
                return ResourceManager.GetString("MIT_COPY_RESULTS_AS_IN_CLAUSE", resourceCulture);
            }
        }
        
        public static string MIT_COPY_RESULTS_AS_INSERT_INTO_STATEMENT {
            get {
                return ResourceManager.GetString("MIT_COPY_RESULTS_AS_INSERT_INTO_STATEMENT", resourceCulture);
            }
        }
        
        public static string MIT_COPY_RESULTS_AS_XML {
            get {
                return ResourceManager.GetString("MIT_COPY_RESULTS_AS_XML", resourceCulture);
            }
        }
        
        public static string MIT_CRUD_PROCEDURES {
            get {
                return ResourceManager.GetString("MIT_CRUD_PROCEDURES", resourceCulture);
            }
        }
        
        public static string MIT_CURRENT_STATEMENT_EXECUTION {
            get {
                return ResourceManager.GetString("MIT_CURRENT_STATEMENT_EXECUTION", resourceCulture);
            }
        }
        
        public static string MIT_DISABLE_AUTOCOMPLETE {
            get {
                return ResourceManager.GetString("MIT_DISABLE_AUTOCOMPLETE", resourceCulture);
            }
        }
        
        public static string MIT_DISABLE_AUTOREPLACE {
            get {
                return ResourceManager.GetString("MIT_DISABLE_AUTOREPLACE", resourceCulture);
            }
        }
        
        public static string MIT_ENABLE_AUTOCOMPLETE {
            get {
                return ResourceManager.GetString("MIT_ENABLE_AUTOCOMPLETE", resourceCulture);
            }
        }
        
        public static string MIT_ENABLE_AUTOREPLACE {
            get {
                return ResourceManager.GetString("MIT_ENABLE_AUTOREPLACE", resourceCulture);
            }
        }
        
        public static string MIT_EXECUTED_QUERIES {
            get {
                return ResourceManager.GetString("MIT_EXECUTED_QUERIES", resourceCulture);
            }
        }
        
        public static string MIT_EXPORT_ALL_IN_EXCEL {
            get {
                return ResourceManager.GetString("MIT_EXPORT_ALL_IN_EXCEL", resourceCulture);
            }
        }
        
        public static string MIT_EXPORT_TO_EXCEL {
            get {
                return ResourceManager.GetString("MIT_EXPORT_TO_EXCEL", resourceCulture);
            }
        }
        
        public static string MIT_GO_TO_OBJECT {
            get {
                return ResourceManager.GetString("MIT_GO_TO_OBJECT", resourceCulture);
            }
        }
        
        public static string MIT_HELP {
            get {
                return ResourceManager.GetString("MIT_HELP", resourceCulture);
            }
        }
        
        public static string MIT_INSERT_SNIPPET {
            get {
                return ResourceManager.GetString("MIT_INSERT_SNIPPET", resourceCulture);
            }
        }
        
        public static string MIT_MANAGE_AUTOREPLACEMENTS {
            get {
                return ResourceManager.GetString("MIT_MANAGE_AUTOREPLACEMENTS", resourceCulture);
            }
        }
        
        public static string MIT_MANAGE_SNIPPETS {
            get {
                return ResourceManager.GetString("MIT_MANAGE_SNIPPETS", resourceCulture);
            }
        }
        
        public static string MIT_NAVIGATE_TO_OBJECT {
            get {
                return ResourceManager.GetString("MIT_NAVIGATE_TO_OBJECT", resourceCulture);
            }
        }
        
        public static string MIT_NEW_ALERT {
            get {
                return ResourceManager.GetString("MIT_NEW_ALERT", resourceCulture);
            }
        }
        
        public static string MIT_NEW_SNIPPET {
            get {
                return ResourceManager.GetString("MIT_NEW_SNIPPET", resourceCulture);
            }
        }
        
        public static string MIT_OPEN_ALL_IN_EXCEL {
            get {
                return ResourceManager.GetString("MIT_OPEN_ALL_IN_EXCEL", resourceCulture);
            }
        }
        
        public static string MIT_OPEN_IN_EXCEL {
            get {
                return ResourceManager.GetString("MIT_OPEN_IN_EXCEL", resourceCulture);
            }
        }
        
        public static string MIT_OPTIONS {
            get {
                return ResourceManager.GetString("MIT_OPTIONS", resourceCulture);
            }
        }
        
        public static string MIT_PRODUCT_PAGE {
            get {
                return ResourceManager.GetString("MIT_PRODUCT_PAGE", resourceCulture);
            }
        }
        
        public static string MIT_REFRESH_CACHE {
            get {
                return ResourceManager.GetString("MIT_REFRESH_CACHE", resourceCulture);
            }
        }
        
        public static string MIT_RESOURCES {
            get {
                return ResourceManager.GetString("MIT_RESOURCES", resourceCulture);
            }
        }
        
        public static string MIT_RESTORE_WORKSPACE {
            get {
                return ResourceManager.GetString("MIT_RESTORE_WORKSPACE", resourceCulture);
            }
        }
        
        public static string MIT_RESULTS_TO_EXCEL {
            get {
                return ResourceManager.GetString("MIT_RESULTS_TO_EXCEL", resourceCulture);
            }
        }
        
        public static string MIT_SEARCH_RESULTS_GRID {
            get {
                return ResourceManager.GetString("MIT_SEARCH_RESULTS_GRID", resourceCulture);
            }
        }
        
        public static string MIT_SEND_LOGS {
            get {
                return ResourceManager.GetString("MIT_SEND_LOGS", resourceCulture);
            }
        }
        
        public static string MIT_SUPPORT_CENTER {
            get {
                return ResourceManager.GetString("MIT_SUPPORT_CENTER", resourceCulture);
            }
        }
        
        public static string MIT_TAB_NAVIGATION {
            get {
                return ResourceManager.GetString("MIT_TAB_NAVIGATION", resourceCulture);
            }
        }
        
        public static string MIT_TEST_MODE {
            get {
                return ResourceManager.GetString("MIT_TEST_MODE", resourceCulture);
            }
        }
        
        public static string MY_OPTIONS_ERROR {
            get {
                return ResourceManager.GetString("MY_OPTIONS_ERROR", resourceCulture);
            }
        }
        
        public static string MY_OPTIONS_INVALID {
            get {
                return ResourceManager.GetString("MY_OPTIONS_INVALID", resourceCulture);
            }
        }
        
        public static string MY_OPTIONS_NOT_EXIST {
            get {
                return ResourceManager.GetString("MY_OPTIONS_NOT_EXIST", resourceCulture);
            }
        }
        
        public static string NAVIGATE_TO_OBJECT_DATABASE {
            get {
                return ResourceManager.GetString("NAVIGATE_TO_OBJECT_DATABASE", resourceCulture);
            }
        }
        
        public static string NO_ACTIVE_CONN {
            get {
                return ResourceManager.GetString("NO_ACTIVE_CONN", resourceCulture);
            }
        }
        
        public static string NO_SCRIPT_WINDOW_MESSAGE {
            get {
                return ResourceManager.GetString("NO_SCRIPT_WINDOW_MESSAGE", resourceCulture);
            }
        }
        
        public static string NOT_SUPPORTED_OBJECT {
            get {
                return ResourceManager.GetString("NOT_SUPPORTED_OBJECT", resourceCulture);
            }
        }
        
        public static string OPTIONS_EXPORT_ERROR {
            get {
                return ResourceManager.GetString("OPTIONS_EXPORT_ERROR", resourceCulture);
            }
        }
        
        public static string OPTIONS_EXPORT_LOGGED_EXCEPTION {
            get {
                return ResourceManager.GetString("OPTIONS_EXPORT_LOGGED_EXCEPTION", resourceCulture);
            }
        }
        
        public static string OPTIONS_IMPORT_INVALID_FILE {
            get {
                return ResourceManager.GetString("OPTIONS_IMPORT_INVALID_FILE", resourceCulture);
            }
        }
        
        public static string OPTIONS_IMPORT_LOGGED_EXCEPTION {
            get {
                return ResourceManager.GetString("OPTIONS_IMPORT_LOGGED_EXCEPTION", resourceCulture);
            }
        }
        
        public static string OPTIONS_IMPORT_NOT_FILE {
            get {
                return ResourceManager.GetString("OPTIONS_IMPORT_NOT_FILE", resourceCulture);
            }
        }
        
        public static string QUERY_EXCEEDED_LIMIT {
            get {
                return ResourceManager.GetString("QUERY_EXCEEDED_LIMIT", resourceCulture);
            }
        }
        
        public static string REPLACEMENTS_LIST_TITLE {
            get {
                return ResourceManager.GetString("REPLACEMENTS_LIST_TITLE", resourceCulture);
            }
        }
        
        public static string REPLACEMENTS_LIST_TOOLTIP {
            get {
                return ResourceManager.GetString("REPLACEMENTS_LIST_TOOLTIP", resourceCulture);
            }
        }
        
        public static string RESTORE_PREVIOUS_SESSION_INFO {
            get {
                return ResourceManager.GetString("RESTORE_PREVIOUS_SESSION_INFO", resourceCulture);
            }
        }
        
        public static string RESTORE_SESSION_AFTER_CRASH {
            get {
                return ResourceManager.GetString("RESTORE_SESSION_AFTER_CRASH", resourceCulture);
            }
        }
        
        public static string RESTORE_WORKSPACE_INFO {
            get {
                return ResourceManager.GetString("RESTORE_WORKSPACE_INFO", resourceCulture);
            }
        }
        
        public static string RESTORE_WORKSPACE_ON_STARTUP {
            get {
                return ResourceManager.GetString("RESTORE_WORKSPACE_ON_STARTUP", resourceCulture);
            }
        }
        
        public static string RESTORE_WORKSPACE_TOOLTIP {
            get {
                return ResourceManager.GetString("RESTORE_WORKSPACE_TOOLTIP", resourceCulture);
            }
        }
        
        public static string SAVE_BLANK_QUERIES {
            get {
                return ResourceManager.GetString("SAVE_BLANK_QUERIES", resourceCulture);
            }
        }
        
        public static string SEARCH_GRID_LIMITATION {
            get {
                return ResourceManager.GetString("SEARCH_GRID_LIMITATION", resourceCulture);
            }
        }
        
        public static string SEARCH_RESULTS_NO_RESULTS {
            get {
                return ResourceManager.GetString("SEARCH_RESULTS_NO_RESULTS", resourceCulture);
            }
        }
        
        public static string SELECT_TAB_COLORING_TO_DELETE {
            get {
                return ResourceManager.GetString("SELECT_TAB_COLORING_TO_DELETE", resourceCulture);
            }
        }
        
        public static string SELECT_TAB_COLORING_TO_SAVE {
            get {
                return ResourceManager.GetString("SELECT_TAB_COLORING_TO_SAVE", resourceCulture);
            }
        }
        
        public static string SNIPPETS_EXPORT_WARNING {
            get {
                return ResourceManager.GetString("SNIPPETS_EXPORT_WARNING", resourceCulture);
            }
        }
        
        public static string SNIPPETS_IMPORT_FILE_WARNING {
            get {
                return ResourceManager.GetString("SNIPPETS_IMPORT_FILE_WARNING", resourceCulture);
            }
        }
        
        public static string SNIPPETS_IMPORT_WARNING {
            get {
                return ResourceManager.GetString("SNIPPETS_IMPORT_WARNING", resourceCulture);
            }
        }
        
        public static string SPECIFY_ALIAS_TO_DELETE {
            get {
                return ResourceManager.GetString("SPECIFY_ALIAS_TO_DELETE", resourceCulture);
            }
        }
        
        public static string SYNTAX_CHECK_DISABLED {
            get {
                return ResourceManager.GetString("SYNTAX_CHECK_DISABLED", resourceCulture);
            }
        }
        
        public static string SYNTAX_CHECK_DISABLED_MENU {
            get {
                return ResourceManager.GetString("SYNTAX_CHECK_DISABLED_MENU", resourceCulture);
            }
        }
        
        public static string SYNTAX_CHECK_DISABLED_TOOLTIP {
            get {
                return ResourceManager.GetString("SYNTAX_CHECK_DISABLED_TOOLTIP", resourceCulture);
            }
        }
        
        public static string SYNTAX_CHECK_ENABLED_MENU {
            get {
                return ResourceManager.GetString("SYNTAX_CHECK_ENABLED_MENU", resourceCulture);
            }
        }
        
        public static string SYNTAX_CHECK_ENABLED_TOOLTIP {
            get {
                return ResourceManager.GetString("SYNTAX_CHECK_ENABLED_TOOLTIP", resourceCulture);
            }
        }
        
        public static string TAB_COLORING_ALL_DATABASES {
            get {
                return ResourceManager.GetString("TAB_COLORING_ALL_DATABASES", resourceCulture);
            }
        }
        
        public static string TAB_NAV_SEARCH_CONTENT {
            get {
                return ResourceManager.GetString("TAB_NAV_SEARCH_CONTENT", resourceCulture);
            }
        }
        
        public static string TAB_NAVIG_FOLDER_TOOLTIP {
            get {
                return ResourceManager.GetString("TAB_NAVIG_FOLDER_TOOLTIP", resourceCulture);
            }
        }
        
        public static string TAB_NAVIG_MIN_INTERVAL_TOOLTIP {
            get {
                return ResourceManager.GetString("TAB_NAVIG_MIN_INTERVAL_TOOLTIP", resourceCulture);
            }
        }
        
        public static string TAB_NAVIG_RECENTLY_CLOSED_TAB_PERIOD_TOOLTIP {
            get {
                return ResourceManager.GetString("TAB_NAVIG_RECENTLY_CLOSED_TAB_PERIOD_TOOLTIP", resourceCulture);
            }
        }
        
        public static string TAB_NAVIGATION_LARGE_SCRIPT_MESSAGE {
            get {
                return ResourceManager.GetString("TAB_NAVIGATION_LARGE_SCRIPT_MESSAGE", resourceCulture);
            }
        }
        
        public static string TABCOLORING_ALREADY_EXIST {
            get {
                return ResourceManager.GetString("TABCOLORING_ALREADY_EXIST", resourceCulture);
            }
        }
        
        public static string TABCOLORING_DATABASE_ALREADY_ASSIGNED {
            get {
                return ResourceManager.GetString("TABCOLORING_DATABASE_ALREADY_ASSIGNED", resourceCulture);
            }
        }
        
        public static string TEXT_FIELD_IS_EMPTY {
            get {
                return ResourceManager.GetString("TEXT_FIELD_IS_EMPTY", resourceCulture);
            }
        }
        
        public static string TEXT_FIELDS_ARE_EMPTY {
            get {
                return ResourceManager.GetString("TEXT_FIELDS_ARE_EMPTY", resourceCulture);
            }
        }
        
        public static string THERE_IS_NO_OPENED_QUERY {
            get {
                return ResourceManager.GetString("THERE_IS_NO_OPENED_QUERY", resourceCulture);
            }
        }
        
        public static string WARNING_ALERT_CONDITION_MISSING {
            get {
                return ResourceManager.GetString("WARNING_ALERT_CONDITION_MISSING", resourceCulture);
            }
        }
        
        public static string WARNING_ALERT_NAME_CONTAINS_COMMENT_SYNTAX {
            get {
                return ResourceManager.GetString("WARNING_ALERT_NAME_CONTAINS_COMMENT_SYNTAX", resourceCulture);
            }
        }
        
        public static string WARNING_ALERT_NAME_CONTAINS_FORBIDDEN_CHARACTERS {
            get {
                return ResourceManager.GetString("WARNING_ALERT_NAME_CONTAINS_FORBIDDEN_CHARACTERS", resourceCulture);
            }
        }
        
        public static string WARNING_ALERT_NAME_MISSING {
            get {
                return ResourceManager.GetString("WARNING_ALERT_NAME_MISSING", resourceCulture);
            }
        }
        
        public static string WARNING_DATE_NOT_VALID {
            get {
                return ResourceManager.GetString("WARNING_DATE_NOT_VALID", resourceCulture);
            }
        }
        
        public static string WARNING_DISABLING_TAB_NAVIGATION {
            get {
                return ResourceManager.GetString("WARNING_DISABLING_TAB_NAVIGATION", resourceCulture);
            }
        }
        
        public static string WARNING_DUPLICATE_ALERT {
            get {
                return ResourceManager.GetString("WARNING_DUPLICATE_ALERT", resourceCulture);
            }
        }
        
        public static string WARNING_DUPLICATE_SNIPPET {
            get {
                return ResourceManager.GetString("WARNING_DUPLICATE_SNIPPET", resourceCulture);
            }
        }
        
        public static string WARNING_FILDS_NEEDS_TO_BE_FILLED {
            get {
                return ResourceManager.GetString("WARNING_FILDS_NEEDS_TO_BE_FILLED", resourceCulture);
            }
        }
        
        public static string WARNING_REMOVE_ALERT {
            get {
                return ResourceManager.GetString("WARNING_REMOVE_ALERT", resourceCulture);
            }
        }
        
        public static string WARNING_REMOVE_ALIAS {
            get {
                return ResourceManager.GetString("WARNING_REMOVE_ALIAS", resourceCulture);
            }
        }
        
        public static string WARNING_REMOVE_SNIPPET {
            get {
                return ResourceManager.GetString("WARNING_REMOVE_SNIPPET", resourceCulture);
            }
        }
        
        public static string WARNING_REMOVE_TABCOLORING {
            get {
                return ResourceManager.GetString("WARNING_REMOVE_TABCOLORING", resourceCulture);
            }
        }
        
        public static string WARNING_SHORTCUT_EXISTS {
            get {
                return ResourceManager.GetString("WARNING_SHORTCUT_EXISTS", resourceCulture);
            }
        }
        
        public static string WARNING_SNIPPET_CODE_MISSING {
            get {
                return ResourceManager.GetString("WARNING_SNIPPET_CODE_MISSING", resourceCulture);
            }
        }
        
        public static string WARNING_SNIPPET_NAME_CONTAINS_COMMENT_SYNTAX {
            get {
                return ResourceManager.GetString("WARNING_SNIPPET_NAME_CONTAINS_COMMENT_SYNTAX", resourceCulture);
            }
        }
        
        public static string WARNING_SNIPPET_NAME_CONTAINS_FORBIDDEN_CHARACTERS {
            get {
                return ResourceManager.GetString("WARNING_SNIPPET_NAME_CONTAINS_FORBIDDEN_CHARACTERS", resourceCulture);
            }
        }
        
        public static string WARNING_SNIPPET_NAME_MISSING {
            get {
                return ResourceManager.GetString("WARNING_SNIPPET_NAME_MISSING", resourceCulture);
            }
        }
        
        public static string WARNING_SNIPPET_NO_DATA {
            get {
                return ResourceManager.GetString("WARNING_SNIPPET_NO_DATA", resourceCulture);
            }
        }
        
        public static string WARNING_SRV_EXPLORER_DOESNT_CONTAIN_NODES {
            get {
                return ResourceManager.GetString("WARNING_SRV_EXPLORER_DOESNT_CONTAIN_NODES", resourceCulture);
            }
        }
        
        public static string WARNING_SRV_EXPLORER_NO_CONNECTION {
            get {
                return ResourceManager.GetString("WARNING_SRV_EXPLORER_NO_CONNECTION", resourceCulture);
            }
        }
        
        public static string WARNING_UNABLE_TO_REOPEN_TAB {
            get {
                return ResourceManager.GetString("WARNING_UNABLE_TO_REOPEN_TAB", resourceCulture);
            }
        }
        
        public static string WARNING_UNABLE_TO_REOPEN_TAB2 {
            get {
                return ResourceManager.GetString("WARNING_UNABLE_TO_REOPEN_TAB2", resourceCulture);
            }
        }
        
        public static string WARNING_WRONG_SHORTCUT {
            get {
                return ResourceManager.GetString("WARNING_WRONG_SHORTCUT", resourceCulture);
            }
        }
        
        public static string WARNING_WRONG_SHORTCUT_WIN {
            get {
                return ResourceManager.GetString("WARNING_WRONG_SHORTCUT_WIN", resourceCulture);
            }
        }
        
        public static string WARNING_WRONG_TYPE_OF_OBJECT_OR_DOESNT_EXISTS {
            get {
                return ResourceManager.GetString("WARNING_WRONG_TYPE_OF_OBJECT_OR_DOESNT_EXISTS", resourceCulture);
            }
        }
        
        public static string WRONG_CREDENTIALS {
            get {
                return ResourceManager.GetString("WRONG_CREDENTIALS", resourceCulture);
            }
        }
    }
}
