// The resource class with the members the code reads (string values are lost: the resource is embedded empty but for the format strings the code fills; images and icons are blank 16x16 placeholders).
namespace SelsaRen.SourceControlUI.Properties
{
    internal static class Resource
    {
        private static global::System.Resources.ResourceManager s_resourceManager;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (s_resourceManager == null)
                {
                    s_resourceManager = new global::System.Resources.ResourceManager("SelsaRen.SourceControlUI.Properties.Resource", typeof(Resource).Assembly);
                }
                return s_resourceManager;
            }
        }

        internal static string ADD_MIGRATION_SCRIPT
        {
            get { return ResourceManager.GetString("ADD_MIGRATION_SCRIPT"); }
        }

        internal static global::System.Drawing.Bitmap Add
        {
            get { return new global::System.Drawing.Bitmap(16, 16); }
        }

        internal static global::System.Drawing.Bitmap Add_small
        {
            get { return new global::System.Drawing.Bitmap(16, 16); }
        }

        internal static global::System.Drawing.Bitmap Alert_16x16
        {
            get { return new global::System.Drawing.Bitmap(16, 16); }
        }

        internal static global::System.Drawing.Bitmap Application_role_16x16
        {
            get { return new global::System.Drawing.Bitmap(16, 16); }
        }

        internal static global::System.Drawing.Bitmap ArrowBoth
        {
            get { return new global::System.Drawing.Bitmap(16, 16); }
        }

        internal static global::System.Drawing.Bitmap ArrowToDbBlue
        {
            get { return new global::System.Drawing.Bitmap(16, 16); }
        }

        internal static global::System.Drawing.Bitmap ArrowToSc
        {
            get { return new global::System.Drawing.Bitmap(16, 16); }
        }

        internal static global::System.Drawing.Bitmap Assemblies_16x16
        {
            get { return new global::System.Drawing.Bitmap(16, 16); }
        }

        internal static global::System.Drawing.Bitmap Asymmetric_keys_16x16
        {
            get { return new global::System.Drawing.Bitmap(16, 16); }
        }

        internal static string BRANCHING
        {
            get { return ResourceManager.GetString("BRANCHING"); }
        }

        internal static string BRANCH_CREATED
        {
            get { return ResourceManager.GetString("BRANCH_CREATED"); }
        }

        internal static string BRANCH_EMPTY_TARGET
        {
            get { return ResourceManager.GetString("BRANCH_EMPTY_TARGET"); }
        }

        internal static string BRANCH_EQUAL
        {
            get { return ResourceManager.GetString("BRANCH_EQUAL"); }
        }

        internal static string BRANCH_USES
        {
            get { return ResourceManager.GetString("BRANCH_USES"); }
        }

        internal static global::System.Drawing.Bitmap Backup_Device_16x16
        {
            get { return new global::System.Drawing.Bitmap(16, 16); }
        }

        internal static global::System.Drawing.Bitmap BothBlue
        {
            get { return new global::System.Drawing.Bitmap(16, 16); }
        }

        internal static string CHANGES_COUNT
        {
            get { return ResourceManager.GetString("CHANGES_COUNT"); }
        }

        internal static string CHANGE_ACTION_COMMIT
        {
            get { return ResourceManager.GetString("CHANGE_ACTION_COMMIT"); }
        }

        internal static string CHANGE_ACTION_GET
        {
            get { return ResourceManager.GetString("CHANGE_ACTION_GET"); }
        }

        internal static global::System.Drawing.Bitmap CHECK_BLUE
        {
            get { return new global::System.Drawing.Bitmap(16, 16); }
        }

        internal static string CHECK_SELECTED_OBJECTS
        {
            get { return ResourceManager.GetString("CHECK_SELECTED_OBJECTS"); }
        }

        internal static global::System.Drawing.Bitmap CHECK_UNDEFINED
        {
            get { return new global::System.Drawing.Bitmap(16, 16); }
        }

        internal static string CHOOSE_SOLUTION
        {
            get { return ResourceManager.GetString("CHOOSE_SOLUTION"); }
        }

        internal static string COMMIT_COMMENT
        {
            get { return ResourceManager.GetString("COMMIT_COMMENT"); }
        }

        internal static string COMPANY_NAME
        {
            get { return ResourceManager.GetString("COMPANY_NAME"); }
        }

        internal static string CONFLICTED
        {
            get { return ResourceManager.GetString("CONFLICTED"); }
        }

        internal static string CONFLICTED_OBJECTS
        {
            get { return ResourceManager.GetString("CONFLICTED_OBJECTS"); }
        }

        internal static string CONFLICTS_LEFT
        {
            get { return ResourceManager.GetString("CONFLICTS_LEFT"); }
        }

        internal static string CONFLICT_SELECTION_INFO
        {
            get { return ResourceManager.GetString("CONFLICT_SELECTION_INFO"); }
        }

        internal static global::System.Drawing.Bitmap Certificates_16x16
        {
            get { return new global::System.Drawing.Bitmap(16, 16); }
        }

        internal static global::System.Drawing.Bitmap Checked
        {
            get { return new global::System.Drawing.Bitmap(16, 16); }
        }

        internal static global::System.Drawing.Bitmap Clock
        {
            get { return new global::System.Drawing.Bitmap(16, 16); }
        }

        internal static global::System.Drawing.Icon Command_Prompt
        {
            get { return global::System.Drawing.Icon.FromHandle(new global::System.Drawing.Bitmap(16, 16).GetHicon()); }
        }

        internal static global::System.Drawing.Bitmap CommitContext
        {
            get { return new global::System.Drawing.Bitmap(16, 16); }
        }

        internal static global::System.Drawing.Bitmap Contract_16x16
        {
            get { return new global::System.Drawing.Bitmap(16, 16); }
        }

        internal static global::System.Drawing.Bitmap Credentials_16x16
        {
            get { return new global::System.Drawing.Bitmap(16, 16); }
        }

        internal static global::System.Drawing.Bitmap DATABASE
        {
            get { return new global::System.Drawing.Bitmap(16, 16); }
        }

        internal static string DB_FOR_FOS_MUST_BE_SPECIFIED
        {
            get { return ResourceManager.GetString("DB_FOR_FOS_MUST_BE_SPECIFIED"); }
        }

        internal static global::System.Drawing.Bitmap DDL_Triggers_16x16
        {
            get { return new global::System.Drawing.Bitmap(16, 16); }
        }

        internal static string DESCRIPTION
        {
            get { return ResourceManager.GetString("DESCRIPTION"); }
        }

        internal static global::System.Drawing.Bitmap Datatype_16x16
        {
            get { return new global::System.Drawing.Bitmap(16, 16); }
        }

        internal static global::System.Drawing.Icon DbStatus
        {
            get { return global::System.Drawing.Icon.FromHandle(new global::System.Drawing.Bitmap(16, 16).GetHicon()); }
        }

        internal static global::System.Drawing.Bitmap Defaults_16x16
        {
            get { return new global::System.Drawing.Bitmap(16, 16); }
        }

        internal static global::System.Drawing.Bitmap Delete
        {
            get { return new global::System.Drawing.Bitmap(16, 16); }
        }

        internal static global::System.Drawing.Bitmap Delete_small
        {
            get { return new global::System.Drawing.Bitmap(16, 16); }
        }

        internal static global::System.Drawing.Icon Depot
        {
            get { return global::System.Drawing.Icon.FromHandle(new global::System.Drawing.Bitmap(16, 16).GetHicon()); }
        }

        internal static global::System.Drawing.Icon DevModel
        {
            get { return global::System.Drawing.Icon.FromHandle(new global::System.Drawing.Bitmap(16, 16).GetHicon()); }
        }

        internal static string EDIT_MIG_SCRIPT
        {
            get { return ResourceManager.GetString("EDIT_MIG_SCRIPT"); }
        }

        internal static global::System.Drawing.Bitmap Edit_Grey
        {
            get { return new global::System.Drawing.Bitmap(16, 16); }
        }

        internal static global::System.Drawing.Bitmap Event_notifications_16x16
        {
            get { return new global::System.Drawing.Bitmap(16, 16); }
        }

        internal static string FO_DATABASE_WILL_BE_CREATED_QUESTION
        {
            get { return ResourceManager.GetString("FO_DATABASE_WILL_BE_CREATED_QUESTION"); }
        }

        internal static global::System.Drawing.Bitmap Filegroup_16x16
        {
            get { return new global::System.Drawing.Bitmap(16, 16); }
        }

        internal static global::System.Drawing.Bitmap Full_Text_Catalogs_16x16
        {
            get { return new global::System.Drawing.Bitmap(16, 16); }
        }

        internal static global::System.Drawing.Bitmap Full_Text_Stoplist_16x16
        {
            get { return new global::System.Drawing.Bitmap(16, 16); }
        }

        internal static global::System.Drawing.Bitmap Function32x32
        {
            get { return new global::System.Drawing.Bitmap(16, 16); }
        }

        internal static global::System.Drawing.Bitmap Function_16x16
        {
            get { return new global::System.Drawing.Bitmap(16, 16); }
        }

        internal static global::System.Drawing.Bitmap GetContext
        {
            get { return new global::System.Drawing.Bitmap(16, 16); }
        }

        internal static global::System.Drawing.Bitmap HELP
        {
            get { return new global::System.Drawing.Bitmap(16, 16); }
        }

        internal static global::System.Drawing.Bitmap INFORMATION
        {
            get { return new global::System.Drawing.Bitmap(16, 16); }
        }

        internal static global::System.Drawing.Bitmap Information24x24
        {
            get { return new global::System.Drawing.Bitmap(16, 16); }
        }

        internal static global::System.Drawing.Bitmap JobHistory_16x16
        {
            get { return new global::System.Drawing.Bitmap(16, 16); }
        }

        internal static global::System.Drawing.Bitmap Job_16x16
        {
            get { return new global::System.Drawing.Bitmap(16, 16); }
        }

        internal static string KEEP_LOCAL
        {
            get { return ResourceManager.GetString("KEEP_LOCAL"); }
        }

        internal static global::System.Drawing.Bitmap Linked_server_16x16
        {
            get { return new global::System.Drawing.Bitmap(16, 16); }
        }

        internal static global::System.Drawing.Bitmap Login_16x16
        {
            get { return new global::System.Drawing.Bitmap(16, 16); }
        }

        internal static string MANAGE_STATIC_DATA
        {
            get { return ResourceManager.GetString("MANAGE_STATIC_DATA"); }
        }

        internal static string MERGE
        {
            get { return ResourceManager.GetString("MERGE"); }
        }

        internal static string MERGE_COMMITING
        {
            get { return ResourceManager.GetString("MERGE_COMMITING"); }
        }

        internal static string MERGE_DIFF_LOCAL
        {
            get { return ResourceManager.GetString("MERGE_DIFF_LOCAL"); }
        }

        internal static string MERGE_DIFF_REPO
        {
            get { return ResourceManager.GetString("MERGE_DIFF_REPO"); }
        }

        internal static string MERGE_DIFF_SOURCE
        {
            get { return ResourceManager.GetString("MERGE_DIFF_SOURCE"); }
        }

        internal static string MERGE_DIFF_TARGET
        {
            get { return ResourceManager.GetString("MERGE_DIFF_TARGET"); }
        }

        internal static string MERGE_NOT_ALL_RESOLVED
        {
            get { return ResourceManager.GetString("MERGE_NOT_ALL_RESOLVED"); }
        }

        internal static string MERGE_PENDING
        {
            get { return ResourceManager.GetString("MERGE_PENDING"); }
        }

        internal static string MERGE_PREPERING_COMMIT
        {
            get { return ResourceManager.GetString("MERGE_PREPERING_COMMIT"); }
        }

        internal static string MERGE_SEND_REPOSITORY
        {
            get { return ResourceManager.GetString("MERGE_SEND_REPOSITORY"); }
        }

        internal static string MERGE_WAS_SUCCESSFUL
        {
            get { return ResourceManager.GetString("MERGE_WAS_SUCCESSFUL"); }
        }

        internal static global::System.Drawing.Bitmap Message_Types_16x16
        {
            get { return new global::System.Drawing.Bitmap(16, 16); }
        }

        internal static global::System.Drawing.Bitmap Modify
        {
            get { return new global::System.Drawing.Bitmap(16, 16); }
        }

        internal static global::System.Drawing.Bitmap Modify_small
        {
            get { return new global::System.Drawing.Bitmap(16, 16); }
        }

        internal static global::System.Drawing.Bitmap NextDiff
        {
            get { return new global::System.Drawing.Bitmap(16, 16); }
        }

        internal static global::System.Drawing.Bitmap OBJECT_EXTERNAL_DATA_SOURCE
        {
            get { return new global::System.Drawing.Bitmap(16, 16); }
        }

        internal static global::System.Drawing.Bitmap OBJECT_EXTERNAL_FILE_FORMAT
        {
            get { return new global::System.Drawing.Bitmap(16, 16); }
        }

        internal static global::System.Drawing.Bitmap Operator_16x16
        {
            get { return new global::System.Drawing.Bitmap(16, 16); }
        }

        internal static string PARSING_WARNINGS_CATEGORY
        {
            get { return ResourceManager.GetString("PARSING_WARNINGS_CATEGORY"); }
        }

        internal static global::System.Drawing.Bitmap Partition_Functions_16x16
        {
            get { return new global::System.Drawing.Bitmap(16, 16); }
        }

        internal static global::System.Drawing.Bitmap Partition_Schemas_16x16
        {
            get { return new global::System.Drawing.Bitmap(16, 16); }
        }

        internal static global::System.Drawing.Bitmap PrevDiff
        {
            get { return new global::System.Drawing.Bitmap(16, 16); }
        }

        internal static global::System.Drawing.Bitmap Procedure32x32
        {
            get { return new global::System.Drawing.Bitmap(16, 16); }
        }

        internal static global::System.Drawing.Bitmap Procedures_16x16
        {
            get { return new global::System.Drawing.Bitmap(16, 16); }
        }

        internal static global::System.Drawing.Bitmap Queues_16x16
        {
            get { return new global::System.Drawing.Bitmap(16, 16); }
        }

        internal static string REPORT_TITLE
        {
            get { return ResourceManager.GetString("REPORT_TITLE"); }
        }

        internal static string REPOSITORY_URL
        {
            get { return ResourceManager.GetString("REPOSITORY_URL"); }
        }

        internal static string REPO_PATH
        {
            get { return ResourceManager.GetString("REPO_PATH"); }
        }

        internal static string RESOLVED
        {
            get { return ResourceManager.GetString("RESOLVED"); }
        }

        internal static global::System.Drawing.Bitmap Ref
        {
            get { return new global::System.Drawing.Bitmap(16, 16); }
        }

        internal static global::System.Drawing.Bitmap Remote_Service_Bindings_16x16
        {
            get { return new global::System.Drawing.Bitmap(16, 16); }
        }

        internal static global::System.Drawing.Icon RepoPath
        {
            get { return global::System.Drawing.Icon.FromHandle(new global::System.Drawing.Bitmap(16, 16).GetHicon()); }
        }

        internal static global::System.Drawing.Bitmap Roles_16x16
        {
            get { return new global::System.Drawing.Bitmap(16, 16); }
        }

        internal static global::System.Drawing.Bitmap Routes2_16x16
        {
            get { return new global::System.Drawing.Bitmap(16, 16); }
        }

        internal static global::System.Drawing.Bitmap Rules_16x16
        {
            get { return new global::System.Drawing.Bitmap(16, 16); }
        }

        internal static global::System.Drawing.Icon SCsys
        {
            get { return global::System.Drawing.Icon.FromHandle(new global::System.Drawing.Bitmap(16, 16).GetHicon()); }
        }

        internal static string SERVER
        {
            get { return ResourceManager.GetString("SERVER"); }
        }

        internal static global::System.Drawing.Bitmap SEVERITY_YELLOW
        {
            get { return new global::System.Drawing.Bitmap(16, 16); }
        }

        internal static string SOLUTION_FOR_CONFLICT
        {
            get { return ResourceManager.GetString("SOLUTION_FOR_CONFLICT"); }
        }

        internal static string SOURCE_EMPTY
        {
            get { return ResourceManager.GetString("SOURCE_EMPTY"); }
        }

        internal static string STATIC_DATA_NOTHING_TO_APPLY
        {
            get { return ResourceManager.GetString("STATIC_DATA_NOTHING_TO_APPLY"); }
        }

        internal static string STATIC_DATA_NOT_MAPPED_INFO
        {
            get { return ResourceManager.GetString("STATIC_DATA_NOT_MAPPED_INFO"); }
        }

        internal static string STATIC_DATA_TABLE_NOT_LINKED
        {
            get { return ResourceManager.GetString("STATIC_DATA_TABLE_NOT_LINKED"); }
        }

        internal static global::System.Drawing.Bitmap Save
        {
            get { return new global::System.Drawing.Bitmap(16, 16); }
        }

        internal static global::System.Drawing.Bitmap Schema_16x16
        {
            get { return new global::System.Drawing.Bitmap(16, 16); }
        }

        internal static global::System.Drawing.Bitmap Script_16x16
        {
            get { return new global::System.Drawing.Bitmap(16, 16); }
        }

        internal static global::System.Drawing.Bitmap Script_Add
        {
            get { return new global::System.Drawing.Bitmap(16, 16); }
        }

        internal static global::System.Drawing.Bitmap Search_Property_List_16x16
        {
            get { return new global::System.Drawing.Bitmap(16, 16); }
        }

        internal static global::System.Drawing.Bitmap Sequence_16x16
        {
            get { return new global::System.Drawing.Bitmap(16, 16); }
        }

        internal static global::System.Drawing.Bitmap Server_Role_16x16
        {
            get { return new global::System.Drawing.Bitmap(16, 16); }
        }

        internal static global::System.Drawing.Bitmap Services_16x16
        {
            get { return new global::System.Drawing.Bitmap(16, 16); }
        }

        internal static global::System.Drawing.Icon SourceControl
        {
            get { return global::System.Drawing.Icon.FromHandle(new global::System.Drawing.Bitmap(16, 16).GetHicon()); }
        }

        internal static global::System.Drawing.Bitmap StatusHelp_32x
        {
            get { return new global::System.Drawing.Bitmap(16, 16); }
        }

        internal static global::System.Drawing.Bitmap StatusInformation_32x
        {
            get { return new global::System.Drawing.Bitmap(16, 16); }
        }

        internal static global::System.Drawing.Bitmap StatusWarning_32x
        {
            get { return new global::System.Drawing.Bitmap(16, 16); }
        }

        internal static global::System.Drawing.Bitmap Symmetric_Keys_16x16
        {
            get { return new global::System.Drawing.Bitmap(16, 16); }
        }

        internal static global::System.Drawing.Bitmap Synonyms_16x16
        {
            get { return new global::System.Drawing.Bitmap(16, 16); }
        }

        internal static string TABLES_WITHOUT_KEY_INFO
        {
            get { return ResourceManager.GetString("TABLES_WITHOUT_KEY_INFO"); }
        }

        internal static string TAKE_FROM_REPOSITORY
        {
            get { return ResourceManager.GetString("TAKE_FROM_REPOSITORY"); }
        }

        internal static string TARGET_EMPTY
        {
            get { return ResourceManager.GetString("TARGET_EMPTY"); }
        }

        internal static string TARGET_SOURCE_EQUAL
        {
            get { return ResourceManager.GetString("TARGET_SOURCE_EQUAL"); }
        }

        internal static global::System.Drawing.Bitmap Table32x32
        {
            get { return new global::System.Drawing.Bitmap(16, 16); }
        }

        internal static global::System.Drawing.Bitmap Table_16x16
        {
            get { return new global::System.Drawing.Bitmap(16, 16); }
        }

        internal static global::System.Drawing.Bitmap Table_Add
        {
            get { return new global::System.Drawing.Bitmap(16, 16); }
        }

        internal static global::System.Drawing.Bitmap Table_Remove
        {
            get { return new global::System.Drawing.Bitmap(16, 16); }
        }

        internal static global::System.Drawing.Bitmap Touch32x32
        {
            get { return new global::System.Drawing.Bitmap(16, 16); }
        }

        internal static global::System.Drawing.Bitmap Triggers_16x16
        {
            get { return new global::System.Drawing.Bitmap(16, 16); }
        }

        internal static string UNCHECK_SELECTED_OBJECTS
        {
            get { return ResourceManager.GetString("UNCHECK_SELECTED_OBJECTS"); }
        }

        internal static string UPDATING_WARNINGS_CATEGORY
        {
            get { return ResourceManager.GetString("UPDATING_WARNINGS_CATEGORY"); }
        }

        internal static global::System.Drawing.Bitmap Undo
        {
            get { return new global::System.Drawing.Bitmap(16, 16); }
        }

        internal static global::System.Drawing.Bitmap Users_16x16
        {
            get { return new global::System.Drawing.Bitmap(16, 16); }
        }

        internal static global::System.Drawing.Bitmap View32x32
        {
            get { return new global::System.Drawing.Bitmap(16, 16); }
        }

        internal static global::System.Drawing.Bitmap Views_16x16
        {
            get { return new global::System.Drawing.Bitmap(16, 16); }
        }

        internal static global::System.Drawing.Bitmap Warning_24x24
        {
            get { return new global::System.Drawing.Bitmap(16, 16); }
        }

        internal static global::System.Drawing.Bitmap Warning_small
        {
            get { return new global::System.Drawing.Bitmap(16, 16); }
        }

        internal static global::System.Drawing.Bitmap XML_Schema_Collections_16x16
        {
            get { return new global::System.Drawing.Bitmap(16, 16); }
        }

        internal static global::System.Drawing.Bitmap different
        {
            get { return new global::System.Drawing.Bitmap(16, 16); }
        }

        internal static global::System.Drawing.Bitmap staticData
        {
            get { return new global::System.Drawing.Bitmap(16, 16); }
        }
    }
}
