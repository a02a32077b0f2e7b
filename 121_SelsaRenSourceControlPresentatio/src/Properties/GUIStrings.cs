// The presentation's texts (their resource file is lost); each text is its name in words, with the placeholders its callers fill.
namespace SelsaRen.SourceControl.Presentation.Properties
{
    internal static class GUIStrings
    {
        internal static string ADD_LABEL_SUCCESS => "Add label success: {0}";

        internal static string ADD_MIGRATION_SCRIPT => "Add migration script";

        internal static string ADVANCED_OPTIONS => "Advanced options";

        internal static string ALL_VERSIONS_OF_SELECTED_OBJECT => "All versions of selected object";

        internal static string ALREADY_ACTIVATED => "Already activated";

        internal static string ALREADY_LINKED_SHARED => "Already linked shared";

        internal static string APPLYING => "Applying";

        internal static string APPLY_COMMIT_SCHEMA_CHANGES => "Apply commit schema changes";

        internal static string APPLY_DIDNT_SUCCEED => "Apply didnt succeed";

        internal static string APPLY_POLICY => "Apply policy";

        internal static string APPLY_SUCCEEDED => "Apply succeeded";

        internal static string BRANCHES_LOADING => "Branches loading";

        internal static string BRANCHES_NOT_MERGED => "Branches not merged";

        internal static string CANNOT_GO_OFFLINE_WITH_NONDISTRIBUTED_SC => "Cannot go offline with nondistributed sc";

        internal static string CANNOT_USE_OPTION_OFFLINE => "Cannot use option offline";

        internal static string CHANGES_COUNT => "Changes count: {0}, {1}";

        internal static string CHANGES_MUST_BE_COMMITTED_BEFORE_GOING_ONLINE => "Changes must be committed before going online";

        internal static string CHANGES_WERE_NOT_APPLIED => "Changes were not applied";

        internal static string CHANGE_ACTION_COMMIT => "Change action commit";

        internal static string CHANGE_ACTION_GET => "Change action get";

        internal static string CHANGE_WORKING_COPY_LOCATION_CLOSER_TO_ROOT => "Change working copy location closer to root";

        internal static string CHANGING_WORKING_COPY_NOT_DONE => "Changing working copy not done";

        internal static string CHECK_ACCESSIBILITY => "Check accessibility";

        internal static string CHECK_ALL => "Check all";

        internal static string CHECK_SELECTED => "Check selected";

        internal static string CHEKING_PERMISSIONS => "Cheking permissions";

        internal static string CHOOSE_EMPTY_FOLDER => "Choose empty folder";

        internal static string CHOOSE_LINKED_DB => "Choose linked db";

        internal static string CHOOSE_SOLUTION => "Choose solution";

        internal static string CHOOSE_SOLUTION_TO_RESOLVE_CONFLICT => "Choose solution to resolve conflict";

        internal static string CLOUD_LINK_PERMISSIONS => "Cloud link permissions";

        internal static string COMMIT => "Commit";

        internal static string COMMIT_COMMENT => "Commit comment";

        internal static string COMMIT_NOT_ALLOWED_WHILE_MIG_EXISTS_FOR_THAT_OBJ => "Commit not allowed while mig exists for that obj";

        internal static string COMMIT_SCHEMA_CHANGES => "Commit schema changes";

        internal static string COMMIT_SUCCESSFUL => "Commit successful";

        internal static string COMPARING_DB_AND_SC => "Comparing db and sc";

        internal static string CONFLICT_DETECTED_RESOLVE_CONFLICT_IN_ACTION_CENTER => "Conflict detected resolve conflict in action center";

        internal static string CONFLICT_SELECTION_INFO => "Conflict selection info";

        internal static string CONNECTIONS_FOR_ALL_DBS_IMPORTED => "Connections for all dbs imported";

        internal static string CONNECTIONS_IMPORTED_SUCCESSFULLY => "Connections imported successfully";

        internal static string CONNECTIONS_NOT_IMPORTED => "Connections not imported: {0}";

        internal static string CONTACT_US => "Contact us";

        internal static string CREATE_LABEL_NOT_SUPPORTED_FOR_WORKING_FOLDER => "Create label not supported for working folder";

        internal static string CREATING_FRAMEWORK_OBJECTS => "Creating framework objects";

        internal static string CREATING_LABEL => "Creating label";

        internal static string CREATING_SYNC_SCRIPTS => "Creating sync scripts";

        internal static string DATABASE => "Database";

        internal static string DATABASE_ALREADY_DEDICATED => "Database already dedicated";

        internal static string DATABASE_CHANGES_DETECTED_REFRESH_AC => "Database changes detected refresh ac";

        internal static string DATABASE_COLON => "Database colon";

        internal static string DATABASE_SYNCED_TO_SC => "Database synced to sc";

        internal static string DATABASE_USED_FOR_FRAMEWORK_ONLY => "Database used for framework only";

        internal static string DATABASE_VERSION => "Database version";

        internal static string DB_IS_NOT_ACCESSIBLE => "Db is not accessible: {0}, {1}";

        internal static string DB_SYNC_OFFLINE_GO_ONLINE => "Db sync offline go online";

        internal static string DEDICATED_PERMISSIONS_MISSING_ON_UPGRADE => "Dedicated permissions missing on upgrade: {0}";

        internal static string DEFAULT_COMMENT => "Default comment";

        internal static string DELETE_LINKING_INFORMATION => "Delete linking information";

        internal static string DEPOT => "Depot";

        internal static string DEVELOPMENT_MODEL => "Development model";

        internal static string DISCONNECT_DATABASE_FROM_SOURCE_CONTROL => "Disconnect database from source control: {0}";

        internal static string DedicatedAccordionBold => "Dedicated{0}{1}";

        internal static string EDIT_MIG_SCRIPT => "Edit mig script";

        internal static string EMPTY_HISTORY_INFO => "Empty history info: {0}";

        internal static string ENTER_DESCRIPTION => "Enter description";

        internal static string ERROR_MANAGE_UPDATES => "Error manage updates";

        internal static string FAILED_UPGRADE => "Failed upgrade";

        internal static string FILTER_FILES => "Filter files";

        internal static string FO_DATABASE_WILL_BE_CREATED_QUESTION => "Fo database will be created question: {0}";

        internal static string FRAMEWORK_DATABASE_CLOUD_TOOLTIP => "Framework database cloud tooltip";

        internal static string FRAMEWORK_OBJECTS_WILL_BE_UPGRADED_DEDICATED => "Framework objects will be upgraded dedicated";

        internal static string FRAMEWORK_OBJECTS_WILL_BE_UPGRADED_SHARED => "Framework objects will be upgraded shared";

        internal static string FRAMEWORK_UPGRADE_SUCCESSFUL => "Framework upgrade successful";

        internal static string GENERATING_DATA_SCRIPT => "Generating data script";

        internal static string GETTING_LATEST => "Getting latest";

        internal static string GET_CHANGES_FROM_REPO => "Get changes from repo";

        internal static string GOING_ONLINE => "Going online";

        internal static string GRIDCONTROL_COLUMN_ACTION => "Gridcontrol column action";

        internal static string HELP_HISTORY => "Help history";

        internal static string HELP_ONLINE_LOCATION => "Help online location";

        internal static string HELP_SUPPORT_CENTER => "Help support center";

        internal static string HELP_UNLINK_DATABASE => "Help unlink database";

        internal static string HIDE_OBJECTS => "Hide objects";

        internal static string HISTORY_CHANGESETS_NUMBER => "History changesets number";

        internal static string HOST => "Host";

        internal static string IMPORT_CONNECTIONS_NO_SHARED => "Import connections no shared";

        internal static string IMPORT_CONNECTION_NO_EXISTING_DB => "Import connection no existing db";

        internal static string INFO_MESSAGE_ADMIN_TAB => "Info message admin tab";

        internal static string KEY_PAIR_PATH => "Key pair path";

        internal static string LABELS_NUMBER => "Labels number";

        internal static string LABEL_CANNOT_BE_CREATED_ON_AN_EMPTY_REPO => "Label cannot be created on an empty repo";

        internal static string LACK_OF_PERMISSIONS => "Lack of permissions: {0}, {1}, {2}, {3}, {4}";

        internal static string LINKING_DB_TO_SC => "Linking db to sc";

        internal static string LOADING_LABELS => "Loading labels";

        internal static string LOGIN_INFO => "Login info: {0} {1} {2}";

        internal static string MAKE_SURE_HOST_NAME_IS_SPECIFIED => "Make sure host name is specified";

        internal static string MAKE_SURE_HTTPS_CREDENTIALS_ARE_SPECIFIED => "Make sure https credentials are specified";

        internal static string MAKE_SURE_PPK_KEY_PATH_IS_SPECIFIED => "Make sure ppk key path is specified";

        internal static string MAKE_SURE_SC_REPO_IS_SPECIFIED => "Make sure sc repo is specified";

        internal static string MAKE_SURE_SSH_CREDENTIALS_ARE_SPECIFIED => "Make sure ssh credentials are specified";

        internal static string MAKE_SURE_WORKSPACE_IS_SPECIFIED => "Make sure workspace is specified";

        internal static string MERGE_BRANCH_NOT_IMPLEMENTED_FOR_WORKING_FOLDER => "Merge branch not implemented for working folder";

        internal static string MERGE_NOT_SUPPORTED => "Merge not supported";

        internal static string MERGE_WAS_SUCCESSFUL => "Merge was successful";

        internal static string MIGRATION_SCRIPTS_WINDOW_OPENED => "Migration scripts window opened";

        internal static string MIGRATION_SCRIPT_CANNOT_BE_EMPTY => "Migration script cannot be empty";

        internal static string MIGRATION_SCRIPT_ERROR => "Migration script error";

        internal static string MIGRATION_SCRIPT_EXISTS => "Migration script exists";

        internal static string NOTHING_TO_MERGE => "Nothing to merge";

        internal static string NOTHING_TO_SYNC => "Nothing to sync";

        internal static string NOT_ABLE_TO_LINK_GLOBALLY_EX_OBJECT => "Not able to link globally ex object";

        internal static string NOT_ABLE_TO_STLINK_GLOBALLY_EX_OBJECT1 => "Not able to stlink globally ex object1";

        internal static string NO_CHANGES_FOR_UNDO => "No changes for undo";

        internal static string NO_CHECKED_OBJECT_UNDO_BUTTON => "No checked object undo button";

        internal static string NO_INIT_COMMIT_FOR_UNDO => "No init commit for undo";

        internal static string NO_ITEMS_EXIST_IN_THIS_VIEW => "No items exist in this view";

        internal static string NO_NEW_SHARED_DATABASES_FOR_IMPORT => "No new shared databases for import";

        internal static string NO_WARNINGS_DETECTED => "No warnings detected";

        internal static string NUMBER_OF_CHANGESETS_IN_HISTORY => "Number of changesets in history";

        internal static string NUMBER_OF_LABELS => "Number of labels";

        internal static string OBJECT_CHECKEDOUT_AND_EDITED_UNDO => "Object checkedout and edited undo: {0}";

        internal static string OBJECT_CHECKEDOUT_CHECKOUT => "Object checkedout checkout: {0}";

        internal static string OBJECT_CHECKEDOUT_EDITED_CHECKOUT => "Object checkedout edited checkout: {0}";

        internal static string OBJECT_CHECKEDOUT_EDITED_COMMIT => "Object checkedout edited commit: {0}, {1}";

        internal static string OBJECT_CHECKEDOUT_LOCKED_EDITED_COMMIT => "Object checkedout locked edited commit: {0}, {1}";

        internal static string OBJECT_CHECKEDOUT_UNDO => "Object checkedout undo: {0}";

        internal static string OBJECT_EDITED_BY_ANOTHER_COMMIT => "Object edited by another commit: {0}, {1}";

        internal static string OBJECT_EDITED_CHECKOUT => "Object edited checkout: {0}";

        internal static string OBJECT_EDITED_COMMIT => "Object edited commit: {0}, {1}";

        internal static string OBJECT_HISTORY_NOT_IMPLEMENTED_FOR_WORKING_FOLDER => "Object history not implemented for working folder";

        internal static string OBJECT_IS_EXCLUDED => "Object is excluded";

        internal static string OBJECT_NAME => "Object name";

        internal static string OBJECT_STATUS_CHECK_INTERVAL => "Object status check interval";

        internal static string OPTIONS_FILE_IS_NOT_VALID => "Options file is not valid";

        internal static string PARSING_WARNINGS_CATEGORY => "Parsing warnings category";

        internal static string PLEASE_SELECT_VERSION_BEFORE_GET_IT => "Please select version before get it";

        internal static string POLICY_ERROR => "Policy error";

        internal static string PROBLEM_IMPORTING => "Problem importing: {0}";

        internal static string PRODUCT_PAGE_URL => "Product page url";

        internal static string PROJECT_DOESNT_EXIST => "Project doesnt exist: {0}";

        internal static string PROJECT_HISTORY => "Project history";

        internal static string PROJECT_HISTORY_NOT_IMPLEMENTED_FOR_WORKING_FOLDER => "Project history not implemented for working folder";

        internal static string QUESTION_TO_CHANGE_WORKSPACE => "Question to change workspace";

        internal static string REMOVE_LINK_DATABASE_NOT_DONE => "Remove link database not done: {0}";

        internal static string REMOVING_LINK => "Removing link";

        internal static string REPOSITORY_PATH => "Repository path";

        internal static string REPO_PATH => "Repo path";

        internal static string REPO_WORKING_COPY => "Repo working copy";

        internal static string RESET_SSMS_IN_CASE_OF_GIT_LINKING => "Reset ssms in case of git linking";

        internal static string SAVE_CHANGES_MADE_AGAINST_DB => "Save changes made against db: {0}";

        internal static string SC_SYSTEM => "Sc system";

        internal static string SELECT_ALL => "Select all";

        internal static string SELECT_OBJECT_TO_GET_VERSION => "Select object to get version";

        internal static string SHARED_PERMISSIONS_DB => "Shared permissions db: {0}";

        internal static string SHARED_PERMISSIONS_DB_USER => "Shared permissions db user: {0}, {1}";

        internal static string SHARED_PERMISSIONS_MISSING_ON_UPGRADE => "Shared permissions missing on upgrade: {0}";

        internal static string SHARED_PERMISSIONS_MISSING_ON_UPGRADE_MULTI => "Shared permissions missing on upgrade multi: {0}";

        internal static string SHARED_PERMISSIONS_SERVER => "Shared permissions server";

        internal static string SHARED_PERMISSIONS_SERVER_DB => "Shared permissions server db: {0}";

        internal static string SHARED_PERMISSIONS_SERVER_DB_USER => "Shared permissions server db user: {0}, {1}";

        internal static string SHOW_OBJECTS => "Show objects";

        internal static string SOLUTION_FOR_CONFLICT => "Solution for conflict";

        internal static string SOME_SCHEMAS_EXCLUDED => "Some schemas excluded";

        internal static string SOME_TYPES_EXCLUDED => "Some types excluded";

        internal static string SOURCE_DIR_DOESNT_EXIST => "Source dir doesnt exist";

        internal static string SQL_LINK_PERMISSIONS => "Sql link permissions";

        internal static string SQL_SERVER => "Sql server";

        internal static string STATIC_DATA_NOT_MAPPED_INFO => "Static data not mapped info";

        internal static string STATIC_DATA_RESTRICT_INFO => "Static data restrict info: {0}";

        internal static string STATIC_DATA_SINGLE_ACTION_ADD => "Static data single action add: {0}, {1}";

        internal static string STATIC_DATA_TABLE_NOT_LINKED => "Static data table not linked";

        internal static string STATUS_CHECK_UP_INTERVAL => "Status check up interval";

        internal static string SYNC_SC_DATABASE_COMPILE_DATABASE => "Sync sc database compile database";

        internal static string SYNC_SC_DATABASE_CONTINUE_EXECUTION => "Sync sc database continue execution";

        internal static string SharedAccordionBold => "Shared{0}{1}";

        internal static string TABLES_WITHOUT_KEY_INFO => "Tables without key info";

        internal static string TFS_NOT_UPGRADED => "Tfs not upgraded";

        internal static string TFS_POLICY_CHECKING => "Tfs policy checking";

        internal static string TFS_UPGRADED_SUCCESSFULLY => "Tfs upgraded successfully";

        internal static string TOOLTIP_COMMIT_BOTH => "Tooltip commit both";

        internal static string TOOLTIP_COMMIT_TO_DATABASE => "Tooltip commit to database";

        internal static string TOOLTIP_COMMIT_TO_SOURCE_CONTROL => "Tooltip commit to source control";

        internal static string TOOLTIP_PENDING_RESOLUTION => "Tooltip pending resolution";

        internal static string TO_MERGE_BRANCHES_GO_TO_SC_REPO => "To merge branches go to sc repo";

        internal static string TO_OPEN_PH_CHOOSE_LINKED_DB => "To open ph choose linked db";

        internal static string UNAVAILABLE_SHARED_TAB => "Unavailable shared tab: {0}";

        internal static string UNAVAILABLE_TAB => "Unavailable tab";

        internal static string UNCHECK_ALL => "Uncheck all";

        internal static string UNCHECK_SELECTED => "Uncheck selected";

        internal static string UNDO_CHANGES_TO_DATABASE => "Undo changes to database";

        internal static string UNDO_DIDNT_SUCCEED => "Undo didnt succeed";

        internal static string UNDO_SCHEMA_CHANGES_FIRST => "Undo schema changes first";

        internal static string UPDATING_REPO_WORKING_PATH => "Updating repo working path";

        internal static string UPDATING_WARNINGS_CATEGORY => "Updating warnings category";

        internal static string UPGRADING_FRAMEWORK_OBJECTS => "Upgrading framework objects";

        internal static string UPGRADING_TFS => "Upgrading tfs";

        internal static string VIEW_HISTORY_SINGLE_TEXT => "View history single text";

        internal static string WARNING_FOR_POLICIES_IN_ADMIN_TAB => "Warning for policies in admin tab";

        internal static string WARN_ABOUT_PENDING_CHANGES => "Warn about pending changes";

        internal static string WARN_ABOUT_PEND_CHANGES => "Warn about pend changes";

        internal static string WARN_POLICIES_CHANGING => "Warn policies changing";

        internal static string WORKING_COPY_PATH_CHANGED_SUCCESSFULLY => "Working copy path changed successfully";

        internal static string WORK_OFFLINE_COMMIT_MESSAGE => "Work offline commit message";

        internal static string WORK_OFFLINE_DISTRIBUTED_TOOLTIP => "Work offline distributed tooltip";

        internal static string WORK_OFFLINE_NONDISTRIBUTED_TOOLTIP => "Work offline nondistributed tooltip";
    }
}
