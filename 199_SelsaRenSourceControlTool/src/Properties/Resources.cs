// The resource class with the members the code reads (string values are lost: the resource is embedded empty; images are blank 16x16 placeholders).
namespace SelsaRen.SourceControlTool.Properties
{
    internal static class Resources
    {
        private static global::System.Resources.ResourceManager s_resourceManager;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (s_resourceManager == null)
                {
                    s_resourceManager = new global::System.Resources.ResourceManager("SelsaRen.SourceControlTool.Properties.Resources", typeof(Resources).Assembly);
                }
                return s_resourceManager;
            }
        }

        internal static string ALLOW_COMMIT_OTHER_USER
        {
            get { return ResourceManager.GetString("ALLOW_COMMIT_OTHER_USER"); }
        }

        internal static string ALTERNATIVE_SYNC_ENGINE
        {
            get { return ResourceManager.GetString("ALTERNATIVE_SYNC_ENGINE"); }
        }

        internal static string CHANGE_WCLOCATION_CLOSER_TO_ROOT
        {
            get { return ResourceManager.GetString("CHANGE_WCLOCATION_CLOSER_TO_ROOT"); }
        }

        internal static string CHOOSE_DATABASE
        {
            get { return ResourceManager.GetString("CHOOSE_DATABASE"); }
        }

        internal static string CHOOSE_DATABASE_TOOLTIP
        {
            get { return ResourceManager.GetString("CHOOSE_DATABASE_TOOLTIP"); }
        }

        internal static string CHOOSE_SERVER
        {
            get { return ResourceManager.GetString("CHOOSE_SERVER"); }
        }

        internal static string CHOOSE_SERVER_TOOLTIP
        {
            get { return ResourceManager.GetString("CHOOSE_SERVER_TOOLTIP"); }
        }

        internal static string COMMENT_BLOCK
        {
            get { return ResourceManager.GetString("COMMENT_BLOCK"); }
        }

        internal static string COMMIT_ALL_CHANGES
        {
            get { return ResourceManager.GetString("COMMIT_ALL_CHANGES"); }
        }

        internal static string CUSTOM_FOLDER_TOOLTIP
        {
            get { return ResourceManager.GetString("CUSTOM_FOLDER_TOOLTIP"); }
        }

        internal static string CUSTOM_SCRIPTS_REMOVE
        {
            get { return ResourceManager.GetString("CUSTOM_SCRIPTS_REMOVE"); }
        }

        internal static string CUSTOM_SCRIPT_NOT_LINKED
        {
            get { return ResourceManager.GetString("CUSTOM_SCRIPT_NOT_LINKED"); }
        }

        internal static string DEFAULT_TOOL
        {
            get { return ResourceManager.GetString("DEFAULT_TOOL"); }
        }

        internal static string DIFFERENCES_OPTIONS
        {
            get { return ResourceManager.GetString("DIFFERENCES_OPTIONS"); }
        }

        internal static string ENTER_USERNAME_PASSWORD
        {
            get { return ResourceManager.GetString("ENTER_USERNAME_PASSWORD"); }
        }

        internal static string ERROR_DIGIT_SHORTCUT
        {
            get { return ResourceManager.GetString("ERROR_DIGIT_SHORTCUT"); }
        }

        internal static string ERROR_LOCALIZE_OPT
        {
            get { return ResourceManager.GetString("ERROR_LOCALIZE_OPT"); }
        }

        internal static string HISTORY_CHANGESETS_NUMBER
        {
            get { return ResourceManager.GetString("HISTORY_CHANGESETS_NUMBER"); }
        }

        internal static string IMPORT_EXTERNAL_CONNECTIONS
        {
            get { return ResourceManager.GetString("IMPORT_EXTERNAL_CONNECTIONS"); }
        }

        internal static string INFO_MESSAGE_ADMIN_TAB
        {
            get { return ResourceManager.GetString("INFO_MESSAGE_ADMIN_TAB"); }
        }

        internal static string LABELS_NUMBER
        {
            get { return ResourceManager.GetString("LABELS_NUMBER"); }
        }

        internal static string LOGGING_STATUS
        {
            get { return ResourceManager.GetString("LOGGING_STATUS"); }
        }

        internal static string NO
        {
            get { return ResourceManager.GetString("NO"); }
        }

        internal static string NO_SERVERS_CONNECTED
        {
            get { return ResourceManager.GetString("NO_SERVERS_CONNECTED"); }
        }

        internal static string OPTIONS_UPDATE_SUCCESS
        {
            get { return ResourceManager.GetString("OPTIONS_UPDATE_SUCCESS"); }
        }

        internal static string POLICY_ERROR
        {
            get { return ResourceManager.GetString("POLICY_ERROR"); }
        }

        internal static string POLICY_OPTIONAL
        {
            get { return ResourceManager.GetString("POLICY_OPTIONAL"); }
        }

        internal static string POLICY_PERMISSIVE
        {
            get { return ResourceManager.GetString("POLICY_PERMISSIVE"); }
        }

        internal static string POLICY_RESTRICTIVE
        {
            get { return ResourceManager.GetString("POLICY_RESTRICTIVE"); }
        }

        internal static string REPO_WORKING_COPY
        {
            get { return ResourceManager.GetString("REPO_WORKING_COPY"); }
        }

        internal static string REQUIERE_COMMENTS
        {
            get { return ResourceManager.GetString("REQUIERE_COMMENTS"); }
        }

        internal static string REQUIRE_COMMENT
        {
            get { return ResourceManager.GetString("REQUIRE_COMMENT"); }
        }

        internal static string SAVE_CHANGES_MADE_AGAINST_DB
        {
            get { return ResourceManager.GetString("SAVE_CHANGES_MADE_AGAINST_DB"); }
        }

        internal static string SESSION_FOR_SRV_NOT_FOUND_WARNING
        {
            get { return ResourceManager.GetString("SESSION_FOR_SRV_NOT_FOUND_WARNING"); }
        }

        internal static string SHORTCUT_EXISTS_WARNING
        {
            get { return ResourceManager.GetString("SHORTCUT_EXISTS_WARNING"); }
        }

        internal static string SHORTCUT_WRONG_COMBINATION
        {
            get { return ResourceManager.GetString("SHORTCUT_WRONG_COMBINATION"); }
        }

        internal static string SHOW_DIFFERENT_ROWS
        {
            get { return ResourceManager.GetString("SHOW_DIFFERENT_ROWS"); }
        }

        internal static string SQL_FORMATTED_LOGIN_FAILED
        {
            get { return ResourceManager.GetString("SQL_FORMATTED_LOGIN_FAILED"); }
        }

        internal static string SQL_LOGIN_FAILED
        {
            get { return ResourceManager.GetString("SQL_LOGIN_FAILED"); }
        }

        internal static string STATUS_CHECK_UP_INTERVAL
        {
            get { return ResourceManager.GetString("STATUS_CHECK_UP_INTERVAL"); }
        }

        internal static string TFS_POLICY_CHECKING
        {
            get { return ResourceManager.GetString("TFS_POLICY_CHECKING"); }
        }

        internal static string UNAVAILABLE_ADMIN_TAB
        {
            get { return ResourceManager.GetString("UNAVAILABLE_ADMIN_TAB"); }
        }

        internal static string UNAVAILABLE_GLOBAL_FILTERING_TAB
        {
            get { return ResourceManager.GetString("UNAVAILABLE_GLOBAL_FILTERING_TAB"); }
        }

        internal static string UNAVAILABLE_IGNORE_TAB
        {
            get { return ResourceManager.GetString("UNAVAILABLE_IGNORE_TAB"); }
        }

        internal static string UNAVAILABLE_OBJECT_FILTERING_TAB
        {
            get { return ResourceManager.GetString("UNAVAILABLE_OBJECT_FILTERING_TAB"); }
        }

        internal static string UPGRADE_FRAMEWORK_FAILED
        {
            get { return ResourceManager.GetString("UPGRADE_FRAMEWORK_FAILED"); }
        }

        internal static string UPGRADE_FRAMEWORK_FAILED_DATA
        {
            get { return ResourceManager.GetString("UPGRADE_FRAMEWORK_FAILED_DATA"); }
        }

        internal static string WARN_ABOUT_PEND_CHANGES
        {
            get { return ResourceManager.GetString("WARN_ABOUT_PEND_CHANGES"); }
        }

        internal static string WARN_POLICIES_CHANGING
        {
            get { return ResourceManager.GetString("WARN_POLICIES_CHANGING"); }
        }

        internal static string WARN_UPDATE_USER_MAP_FAILED
        {
            get { return ResourceManager.GetString("WARN_UPDATE_USER_MAP_FAILED"); }
        }

        internal static string YES
        {
            get { return ResourceManager.GetString("YES"); }
        }

        internal static global::System.Drawing.Bitmap FOLDER_OPENED
        {
            get { return new global::System.Drawing.Bitmap(16, 16); }
        }

        internal static global::System.Drawing.Bitmap INFORMATION
        {
            get { return new global::System.Drawing.Bitmap(16, 16); }
        }

        internal static global::System.Drawing.Bitmap Link
        {
            get { return new global::System.Drawing.Bitmap(16, 16); }
        }

        internal static global::System.Drawing.Bitmap Optional
        {
            get { return new global::System.Drawing.Bitmap(16, 16); }
        }

        internal static global::System.Drawing.Bitmap Permissive
        {
            get { return new global::System.Drawing.Bitmap(16, 16); }
        }

        internal static global::System.Drawing.Bitmap Restrictive
        {
            get { return new global::System.Drawing.Bitmap(16, 16); }
        }

        internal static global::System.Drawing.Bitmap Unlink
        {
            get { return new global::System.Drawing.Bitmap(16, 16); }
        }

        internal static global::System.Drawing.Bitmap contact_us_16x16
        {
            get { return new global::System.Drawing.Bitmap(16, 16); }
        }

        internal static global::System.Drawing.Bitmap product_page_16x16
        {
            get { return new global::System.Drawing.Bitmap(16, 16); }
        }

        internal static global::System.Drawing.Bitmap send_logs_16x16
        {
            get { return new global::System.Drawing.Bitmap(16, 16); }
        }

        internal static global::System.Drawing.Bitmap support_center_16x16
        {
            get { return new global::System.Drawing.Bitmap(16, 16); }
        }

        internal static global::System.Drawing.Bitmap tooltip_16x16
        {
            get { return new global::System.Drawing.Bitmap(16, 16); }
        }
    }
}
