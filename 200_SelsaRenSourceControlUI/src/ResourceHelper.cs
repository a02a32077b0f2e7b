/*
 * Exposes the program's embedded images, icons and text as static read-only properties, each
 * forwarding straight to the generated Properties.Resource class. Nothing is cached or kept here,
 * and every property access evaluates its expression again, so changing a resource entry changes
 * what callers get with no edit in this class. The declared type decides how callers may use a
 * value: Bitmap members need no cast where a Bitmap is wanted, Image members need one, and Icon
 * members are not Images at all. Comments split the members into groups by where they are shown,
 * and a few members do not match the type of their group.
 */
using System.Drawing;

namespace SelsaRen.SourceControlUI
{
    /// <summary>
    /// The class is not static, but it has only static members, so an instance holds nothing and
    /// every use goes through the type name.
    /// </summary>
    public class ResourceHelper
    {
        //images for buttons
        public static Bitmap Help => Properties.Resource.HELP;

        //warning messages
        public static Bitmap Questionx32 => Properties.Resource.StatusHelp_32x;

        /// <summary>
        /// Infox32, like the other Bitmap members at the top, hands out a Bitmap, so code that
        /// needs Bitmap-only members can use it without a cast.
        /// </summary>
        public static Bitmap Infox32 => Properties.Resource.StatusInformation_32x;

        public static Bitmap Warningx32 => Properties.Resource.StatusWarning_32x;

        //object type images 
        public static Bitmap Table32 => Properties.Resource.Table32x32;

        public static Bitmap View32 => Properties.Resource.View32x32;

        public static Bitmap Procedure32 =>Properties.Resource.Procedure32x32;

        public static Bitmap Function32 => Properties.Resource.Function32x32;

        /// <summary>
        /// Default reads Touch32x32, not a resource named after an object type, and it is a
        /// different member from DefaultObject further down.
        /// </summary>
        public static Bitmap Default => Properties.Resource.Touch32x32;

        /// <summary>
        /// All is typed Bitmap like the 32x members around it, yet it reads the resource named
        /// Script_16x16.
        /// </summary>
        public static Bitmap All => Properties.Resource.Script_16x16;

        /// <summary>
        /// From here the object-type members are typed Image, so assigning one to a Bitmap variable
        /// needs an explicit cast.
        /// </summary>
        public static Image Alert => Properties.Resource.Alert_16x16;

        public static Image AppRole => Properties.Resource.Application_role_16x16;

        public static Image Assemblies => Properties.Resource.Assemblies_16x16;

        public static Image AsymmetricKey => Properties.Resource.Asymmetric_keys_16x16;

        public static Image BackupDevice => Properties.Resource.Backup_Device_16x16;

        /// <summary>
        /// BranchCreated returns text from BRANCH_CREATED even though it sits among the images;
        /// callers receive a string, not an Image.
        /// </summary>
        public static string BranchCreated => Properties.Resource.BRANCH_CREATED;

        public static Image Certificate => Properties.Resource.Certificates_16x16;

        public static Image Contract => Properties.Resource.Contract_16x16;

        public static Image Credential => Properties.Resource.Credentials_16x16;

        public static Image DataType => Properties.Resource.Datatype_16x16;

        public static Image DdlTrigger => Properties.Resource.DDL_Triggers_16x16;

        /// <summary>
        /// DefaultObject reads Defaults_16x16, while Default above reads Touch32x32, so the two
        /// names are not interchangeable.
        /// </summary>
        public static Image DefaultObject => Properties.Resource.Defaults_16x16;

        public static Image EventNotify => Properties.Resource.Event_notifications_16x16;

        public static Image ExternalDataSource => Properties.Resource.OBJECT_EXTERNAL_DATA_SOURCE;

        public static Image ExternalFileFormat => Properties.Resource.OBJECT_EXTERNAL_FILE_FORMAT;

        public static Image FileGroup => Properties.Resource.Filegroup_16x16;

        public static Image FullTextStopList => Properties.Resource.Full_Text_Stoplist_16x16;

        public static Image FullTextCatalog => Properties.Resource.Full_Text_Catalogs_16x16;

        /// <summary>
        /// Function, Procedure, Table and View each have a Bitmap twin above (Function32 and the
        /// others) that reads a different resource, so changing one picture leaves its twin as it
        /// was.
        /// </summary>
        public static Image Function => Properties.Resource.Function_16x16;

        public static Image Job => Properties.Resource.Job_16x16;

        public static Image JobHistory => Properties.Resource.JobHistory_16x16;

        public static Image LinkedServer => Properties.Resource.Linked_server_16x16;

        public static Image Login => Properties.Resource.Login_16x16;

        public static Image MessageType => Properties.Resource.Message_Types_16x16;

        public static Image Operator => Properties.Resource.Operator_16x16;

        public static Image PartitionFunction => Properties.Resource.Partition_Functions_16x16;

        public static Image PartitionSchema => Properties.Resource.Partition_Schemas_16x16;

        public static Image Procedure => Properties.Resource.Procedures_16x16;

        public static Image Queue => Properties.Resource.Queues_16x16;

        public static Image RemoteServiceBinding => Properties.Resource.Remote_Service_Bindings_16x16;

        public static Image Role => Properties.Resource.Roles_16x16;

        public static Image Route => Properties.Resource.Routes2_16x16;

        public static Image Rule => Properties.Resource.Rules_16x16;

        public static Image Schema => Properties.Resource.Schema_16x16;

        public static Image SearchPropertyList => Properties.Resource.Search_Property_List_16x16;

        public static Image Sequance => Properties.Resource.Sequence_16x16;

        public static Image ServerRole => Properties.Resource.Server_Role_16x16;

        public static Image Service => Properties.Resource.Services_16x16;

        public static Image SymmetricKey => Properties.Resource.Symmetric_Keys_16x16;

        public static Image Synonym => Properties.Resource.Synonyms_16x16;

        public static Image Table => Properties.Resource.Table_16x16;

        public static Image Trigger => Properties.Resource.Triggers_16x16;

        public static Image User => Properties.Resource.Users_16x16;

        public static Image View => Properties.Resource.Views_16x16;

        public static Image XmlSchemaCollection => Properties.Resource.XML_Schema_Collections_16x16;

        public static Image Undefined => Properties.Resource.CHECK_UNDEFINED;
        
        //Commit/get direction images
        public static Image CommitToSourceControl => Properties.Resource.ArrowToSc;

        /// <summary>
        /// The direction images read separately named resources: ArrowToSc for source control,
        /// ArrowToDbBlue for the database and ArrowBoth for both ways.
        /// </summary>
        public static Image CommitToDatabase => Properties.Resource.ArrowToDbBlue;

        public static Image CommitBoth => Properties.Resource.ArrowBoth;

        /// <summary>
        /// CommitBothBtn reads BothBlue, a separate resource from the one behind CommitBoth, so the
        /// two pictures can differ.
        /// </summary>
        public static Image CommitBothBtn => Properties.Resource.BothBlue;

        /// <summary>
        /// Conflict, Warning and Warningx32 read three distinct resources (Warning_small,
        /// Warning_24x24 and StatusWarning_32x), so swapping one does not alter the others.
        /// </summary>
        public static Image Conflict => Properties.Resource.Warning_small;

        public static Image Warning => Properties.Resource.Warning_24x24;
        
        public static Image DifferentFile => Properties.Resource.different;

        public static Image Refresh => Properties.Resource.Ref;

        public static Image Edit => Properties.Resource.Edit_Grey;

        //migration scripts & static data
        public static Image PrevDiff => Properties.Resource.PrevDiff;

        public static Image NextDiff => Properties.Resource.NextDiff;

        public static Image InfoMessage => Properties.Resource.Information24x24;

        /// <summary>
        /// CheckSelectedImg is the picture; the text with a similar name is CheckSelected in the
        /// string group below.
        /// </summary>
        public static Image CheckSelectedImg => Properties.Resource.CHECK_BLUE;

        /// <summary>
        /// Commit and Get read CommitContext and GetContext; their text counterparts are
        /// ChangeActionCommit and ChangeActionGet.
        /// </summary>
        public static Image Commit => Properties.Resource.CommitContext;

        public static Image Get => Properties.Resource.GetContext;

        public static Image Checked => Properties.Resource.Checked;

        public static Image TableAdd => Properties.Resource.Table_Add;

        public static Image TableRemove => Properties.Resource.Table_Remove;

        public static Image StaticData => Properties.Resource.staticData;

        public static Image MigrationScript => Properties.Resource.Script_Add;

        //toolbar
        public  static Image Add => Properties.Resource.Add;

        public static Image Delete => Properties.Resource.Delete;

        public static Image Modify => Properties.Resource.Modify;

        /// <summary>
        /// Each small variant reads its own _small resource, separate from the ones behind Add,
        /// Delete and Modify above.
        /// </summary>
        public static Image AddSmall => Properties.Resource.Add_small;

        public static Image DeleteSmall => Properties.Resource.Delete_small;

        public static Image ModifySmall => Properties.Resource.Modify_small;

        public static Image Undo => Properties.Resource.Undo;

        public static Image Clock => Properties.Resource.Clock;

        public static Image Save => Properties.Resource.Save;

        //tooltips
        public static Icon DbIcon => Properties.Resource.DbStatus;

        /// <summary>
        /// These members are typed Icon, which does not derive from Image; where an Image is wanted
        /// a caller has to convert, for example with Icon.ToBitmap.
        /// </summary>
        public static Icon DevModelIcon => Properties.Resource.DevModel;

        public static Icon Depot => Properties.Resource.Depot;

        public static Icon RepoPathIcon => Properties.Resource.RepoPath;

        public static Icon SCsysIcon => Properties.Resource.SCsys;

        public static Icon CLIIcon => Properties.Resource.Command_Prompt;

        //solution resource helper
        public static Icon SourceControlIcon => Properties.Resource.SourceControl;

        /// <summary>
        /// From here the members return text read from the same resource class.
        /// </summary>
        public static string ChooseSolution => Properties.Resource.CHOOSE_SOLUTION;

        public static string ChangesCount => Properties.Resource.CHANGES_COUNT;

        public static string RepositoryUrl => Properties.Resource.REPOSITORY_URL;

        /// <summary>
        /// RepoPath is the text, while RepoPathIcon above is the Icon, and they read different
        /// resources (REPO_PATH and RepoPath).
        /// </summary>
        public static string RepoPath => Properties.Resource.REPO_PATH;

        public static string Server => Properties.Resource.SERVER;

        public static string SolutionForConflict => Properties.Resource.SOLUTION_FOR_CONFLICT;

        public static string ConflictsLeft => Properties.Resource.CONFLICTS_LEFT;

        /// <summary>
        /// CheckSelected and UncheckSelected read two separate strings, so a wording change has to
        /// touch both entries.
        /// </summary>
        public static string CheckSelected => Properties.Resource.CHECK_SELECTED_OBJECTS;

        public static string UncheckSelected => Properties.Resource.UNCHECK_SELECTED_OBJECTS;

        //commit reports
        public static string ChangeActionCommit => Properties.Resource.CHANGE_ACTION_COMMIT;

        public static string ChangeActionGet => Properties.Resource.CHANGE_ACTION_GET;

        public static string ConflictedObjects => Properties.Resource.CONFLICTED_OBJECTS;

        public static string ReportTitle => Properties.Resource.REPORT_TITLE;

        public static string TablesWithoutKey => Properties.Resource.TABLES_WITHOUT_KEY_INFO;

        //manage static data table
        public static string ManageStaticDataTitle => Properties.Resource.MANAGE_STATIC_DATA;

        //merge
        public static string ConflictSelectionInfo => Properties.Resource.CONFLICT_SELECTION_INFO;

        public static string StaticDataNotMappedInfo => Properties.Resource.STATIC_DATA_NOT_MAPPED_INFO;

        public static string StaticDataNothingToApply => Properties.Resource.STATIC_DATA_NOTHING_TO_APPLY;

        public static string MergeNotAllResolved => Properties.Resource.MERGE_NOT_ALL_RESOLVED;

        /// <summary>
        /// MergeInProgress reads MERGE_COMMITING, not a resource named for progress.
        /// </summary>
        public static string MergeInProgress => Properties.Resource.MERGE_COMMITING;

        public static string MergeSuccess => Properties.Resource.MERGE_WAS_SUCCESSFUL;

        public static string MergePrepering => Properties.Resource.MERGE_PREPERING_COMMIT;

        public static string MergeSendToRepository => Properties.Resource.MERGE_SEND_REPOSITORY;

        public static string Conflicted => Properties.Resource.CONFLICTED;

        public static string Resolved => Properties.Resource.RESOLVED;

        /// <summary>
        /// Local, Repository, Source and Target read the MERGE_DIFF_* strings, so relabeling one
        /// side of a comparison means editing that resource entry.
        /// </summary>
        public static string Local => Properties.Resource.MERGE_DIFF_LOCAL;

        public static string Repository => Properties.Resource.MERGE_DIFF_REPO;

        public static string Source => Properties.Resource.MERGE_DIFF_SOURCE;

        public static string Target => Properties.Resource.MERGE_DIFF_TARGET;

        //commit dialog
        public static string Description => Properties.Resource.DESCRIPTION;

        public static string AddMigrationScripts => Properties.Resource.ADD_MIGRATION_SCRIPT;

        public static string EditMigrationScripts => Properties.Resource.EDIT_MIG_SCRIPT;

        public static string CommitComment => Properties.Resource.COMMIT_COMMENT;

        //branching create dialog
        public static string BranchEmptyTarget => Properties.Resource.BRANCH_EMPTY_TARGET;

        public static string BranchUses => Properties.Resource.BRANCH_USES;

        public static string Branching => Properties.Resource.BRANCHING;

        /// <summary>
        /// MergeChangesCount and MergePendingCount both read MERGE_PENDING, so they return the same
        /// text and editing that entry changes both.
        /// </summary>
        public static string MergeChangesCount => Properties.Resource.MERGE_PENDING;

        public static string MergePendingCount => Properties.Resource.MERGE_PENDING;

        public static string BranchEqual => Properties.Resource.BRANCH_EQUAL;

        /// <summary>
        /// TargetSourceEqual reads TARGET_SOURCE_EQUAL and is a separate entry from the one behind
        /// BranchEqual.
        /// </summary>
        public static string TargetSourceEqual => Properties.Resource.TARGET_SOURCE_EQUAL;

        public static string SourceEmpty => Properties.Resource.SOURCE_EMPTY;

        public static string TargetEmpty => Properties.Resource.TARGET_EMPTY;
    }
}
