using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Microsoft.SqlServer.Management.UI.VSIntegration;
using Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer;
using Microsoft.VisualStudio.Shell.Interop;
using Newtonsoft.Json;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.SC;
using SelsaRen.Common.ScriptMetadata;
using SelsaRen.Common.SourceControl.UI;
using SelsaRen.Common.SourceControl.UI.Core;
using SelsaRen.Common.UI;
using EnvDTE;
using EnvDTE80;
using SelsaRen.SourceControl.SC;
using SelsaRen.SourceControl.SC.Utility;
using SelsaRen.SourceControl.SC.Wrapper;
using SelsaRen.SourceControlUI;
using SelsaRen.SourceControlTool;
using SelsaRen.SourceControlTool.Options;
using SelsaRen.SourceControlTool.Utility;
using SelsaRen.SourceControlTool.ObjectModels;
using SelsaRen.SourceControlTool.ViewModel;
using SelsaRen.SourceControl.Ssms.Properties;
using SelsaRen.SourceControl.Ssms.SsmsLibrary;
using SelsaRen.SourceControl.Ssms.WrapperClasses;
using SelsaRen.SourceControl.SC.Cache;
using SelsaRen.SourceControl.SC.Interfaces;
using SelsaRen.SourceControlUI.UI.Forms;
using Path = System.IO.Path;
using Settings = SelsaRen.SourceControlUI.UI.Settings;
using Initializer = SelsaRen.SourceControlUI.UI.Forms.Utility.Initializer;
using Resource = SelsaRen.Common.SC.Properties.Resource;
using SelsaRen.Common.SourceControl.Helpers;
using SelsaRen.Common.SourceControl.Helpers.Types;

namespace SelsaRen.SourceControl.Ssms
{
    /// <summary>
    /// All comparison state lives in static fields, so results outlast a single call and belong to
    /// the whole process. Each run starts by clearing, filtering or reassigning these lists rather
    /// than allocating new ones.
    /// </summary>
    internal static class Utility
    {
        public static bool IsProcessingCheckedObjects { get; set; } = false;
        public static MonitorObjects.CacheWrapper CacheCore { get; set; } = null;

        public static List<SourceControl.SC.IMappedObject> SelectedObjects { get; set; } = new List<SourceControl.SC.IMappedObject>();
        public static MappedAction ScOperation { get; set; } = MappedAction.SourceControl;

        public static Dictionary<string, int> RecentlyMappedObjects = new Dictionary<string, int>();
        /// <summary>
        /// Lock taken by OpenControl so that only one tool window is created at a time.
        /// </summary>
        private static readonly object s_padLock = new object();
        /// <summary>
        /// Connection cache. DisposeCurrentSCCache treats its keys as NamedObject values with
        /// Server and Database, and its values as NativeSCControl instances; it removes an entry
        /// after disconnecting it.
        /// </summary>
        private static Hashtable s_scConnectionsCache = new Hashtable();
        /// <summary>
        /// Relative paths of source-control files that have no database object, reported as
        /// OnlyInSourceControl by FillCommitPageDatasource. The shared pass and the second
        /// dedicated pass both add to it.
        /// </summary>
        private static readonly List<string> s_onlyInSourceControlDatabaseSourceControl = new List<string>();
        /// <summary>
        /// Queue of relative paths whose LastChanges copy DeleteObsoleteLastChangesFiles removes;
        /// the dedicated passes add files that are gone from both the database side and source
        /// control. Only ClearComparisonResults empties it, so entries from the object pass remain
        /// while the script passes add more.
        /// </summary>
        private static readonly List<string> s_filesForDeletionFromLastChanges = new List<string>();
        /// <summary>
        /// Queue of relative paths whose database or scripts-folder side already equals source
        /// control. AddSameFilesToLastChangesFolder copies each one from the source-control folder
        /// into LastChanges when no copy exists there yet.
        /// </summary>
        private static readonly List<string> s_filesForAddingToLastChanges = new List<string>();
        /// <summary>
        /// Holds mapping entries rather than paths, for objects present in the database but absent
        /// from the compared folder. FillCommitPageDatasource builds rows directly from their name,
        /// schema, type, static-data flag and migration id.
        /// </summary>
        private static readonly List<IObjectMappingInfo> s_onlyInDatabaseDatabaseSourceControl = new List<IObjectMappingInfo>();
        /// <summary>
        /// Paths whose scripted database version differs from the compared folder file, reported as
        /// DifferentFile.
        /// </summary>
        private static readonly List<string> s_differentFilesDatabaseSourceControl = new List<string>();

        private static readonly List<string> s_onlyInDatabaseDatabaseLastChanges = new List<string>();
        /// <summary>
        /// Seeded by GetLastChangesFolderFiles with every non-excluded LastChanges file. The first
        /// dedicated pass removes each path that still has a database object, so what remains was
        /// removed from the database and is reported as RemovedFromDatabase.
        /// </summary>
        private static readonly List<string> s_onlyInLastChangesDatabaseLastChanges = new List<string>();

        private static readonly List<string> s_onlyInSourceControlLastChangesSourceControl = new List<string>();
        /// <summary>
        /// This list is assigned, not only cleared, because each dedicated run rebuilds it as the
        /// LastChanges files minus the source-control files, meaning files deleted from source
        /// control. They are reported as RemovedFromSourceControl.
        /// </summary>
        private static List<string> s_onlyInLastChangesLastChangesSourceControl = new List<string>();

        /// <summary>
        /// Files whose current database script differs from their LastChanges copy, reported as
        /// ChangedInDatabase.
        /// </summary>
        private static readonly List<string> s_changedFilesDatabaseLastChanges = new List<string>();
        /// <summary>
        /// Files whose source-control copy differs from their LastChanges copy, reported as
        /// ChangedInSourceControl.
        /// </summary>
        private static readonly List<string> s_changedFilesLastChangesSourceControl = new List<string>();
        /// <summary>
        /// Files changed on both sides relative to LastChanges. The dedicated pass moves them here
        /// and takes them out of both changed lists.
        /// </summary>
        private static readonly List<string> s_conflictedFiles = new List<string>();

        /// <summary>
        /// Custom and migration script results, parallel to the object lists above.
        /// ClearComparisonResultsCustomScripts removes only entries whose path contains the keyword
        /// of the pass about to run, so custom-script and migration-script results share these
        /// lists without erasing each other.
        /// </summary>
        private static readonly List<string> s_onlyInCustomScriptsCustomScriptsSourceControl = new List<string>();
        private static readonly List<string> s_onlyInSourceControlCustomScriptsSourceControl = new List<string>();
        private static readonly List<string> s_differentFilesCustomScriptSourceControl = new List<string>();

        private static readonly List<string> s_onlyInCustomScriptsLastChanges = new List<string>();
        /// <summary>
        /// Seeded by GetLastChangesCustomScriptsFolderFiles and pruned by the first script loop.
        /// What remains are LastChanges scripts that no longer exist in the scripts folder.
        /// </summary>
        private static readonly List<string> s_onlyInLastChangesCustomScriptsLastChanges = new List<string>();

        private static readonly List<string> s_onlyInSourceControlCustomScripts = new List<string>();
        /// <summary>
        /// Each dedicated script pass rebuilds this by assignment, as LastChanges scripts minus
        /// source-control scripts.
        /// </summary>
        private static List<string> s_onlyInLastChangesCustomScripts = new List<string>();

        private static readonly List<string> s_changedFilesCustomScriptsLastChanges = new List<string>();

        private static readonly List<string> s_changedFilesCustomScriptsLastChangesSourceControl = new List<string>();
        /// <summary>
        /// Script files changed both in the scripts folder and in source control relative to
        /// LastChanges.
        /// </summary>
        private static readonly List<string> s_conflictedFilesCustomScript = new List<string>();

        /// <summary>
        /// Exclusion lists read by IsObjectExcluded and IsInTheExcludedList. They stay null until
        /// FillListsOfExcludedItems runs, which each object pass does before comparing. The
        /// dedicated script pass reuses them without refilling, because CompareObjectsForCommitPage
        /// always runs the object pass first.
        /// </summary>
        static List<SqlObjClass> s_listOfExcludedTypes;
        static List<string> s_listOfExcludedSchemas;
        static List<string> s_listOfExcludedObjects;
        static List<string> s_listOfExcludedSCObjects;
        /// <summary>
        /// Stored by FillCommitPageDatasource so that CurrentUser can fill in each row's editing
        /// user while that method builds rows.
        /// </summary>
        static List<SharedObject> s_editedObjects;
        /// <summary>
        /// Object Explorer service cached by GetObjectExplorer once a lookup succeeds. A failed
        /// lookup leaves it null, so the next call tries again.
        /// </summary>
        static IObjectExplorerService s_objectExplorer = null;

        /// <summary>
        /// Exposes the connection cache. The setter replaces the whole table instead of merging
        /// entries into it.
        /// </summary>
        public static Hashtable SCConnectionsCache
        {
            get
            {
                return s_scConnectionsCache;
            }
            set
            {
                s_scConnectionsCache = value;
            }
        }

        /// <summary>
        /// Cleared at the start of CompareObjectsForCommitPage. Any pass sets it when an object or
        /// script has no usable path; that item is skipped and appears in no result list.
        /// </summary>
        public static bool ErrorsComparingObjects { get; private set; }
        public static bool RefreshActionCenter { get; set; }
        /// <summary>
        /// Reverse DNS results keyed by IP address, filled by GetServerNameFromIpAddress. Each
        /// address is resolved at most once per process, and failed lookups are cached as well.
        /// </summary>
        private static readonly Dictionary<IPAddress, string> s_knownIpAddresses = new Dictionary<IPAddress, string>();

        /// <summary>
        /// Called by the environment to check for any unhandled exceptions
        /// </summary>
        /// <param name="ex">The <see cref="Exception"/> that has been thrown</param>
        public static void DisplayExceptionReporter(Exception ex)
        {
            // The description and the fourth argument to the reporter are both empty strings. Only
            // the exception and the product name carry information.
            var errorDescription = string.Empty;
            var productInfo = new SourceControlInfo();

            // Logging happens before the reporter is shown, so the exception is recorded even
            // while the dialog is still open.
            LogHelper.LogException("Reported Exception;", ex);

            ErrorHandlingSupport.DisplayException(ex, false, errorDescription, string.Empty, productInfo.ProductName);
        }

        /// <summary>
        /// Decides what happens after a source-control login fails. For a credential error it shows
        /// the logon form: it returns true if the user cancels, and false once new credentials have
        /// been written into connInfo. For any other error it logs and returns true without
        /// prompting.
        /// </summary>
        public static bool OnLoginFailedEventHandler(Exception ex, ISCConnectionInfo connInfo, string username, string password)
        {
            if (SourceControlExtHelper.SCErrorIsCausedByInvalidCredentials(ex))
            {
                if (CallLogonForm(ex, connInfo, username, password))
                    return true;
            }
            else
            {
                LogHelper.LogException("(Native.cs): Error opening Native SC driver; ", ex);
                return true;
            }
            return false;
        }

        #region GetDatabaseObjects

        /// <summary>
        /// Shows the modal logon form and returns true only when the user cancels. On OK the
        /// entered credentials replace the passed ones; on any other dialog result the passed
        /// username and password are kept. In both non-cancel cases they are written into connInfo
        /// and mirrored into the saved wizard connections, and the method returns false.
        /// </summary>
        static bool CallLogonForm(Exception ex, ISCConnectionInfo connInfo, string username, string password)
        {
            string oldUserName;
            using (NativeLogonForm logon = new NativeLogonForm(username, new SourceControlConnectionInfoViewModel(connInfo)))
            {
                bool splashScreenStarted = false;
                
                // The splash screen is stopped while the modal logon dialog is open and restarted
                // afterwards.
                if (Initializer.Started)
                {
                    Initializer.Stop();
                    splashScreenStarted = true;
                }
                // The main shell window owns the dialog, so it is modal to the host UI.
                DialogResult result = logon.ShowDialog(ServiceCache.MainShellWindow);
                if (splashScreenStarted)
                {
                    Initializer.Start();
                }
                if (result == DialogResult.OK)
                {
                    // Clearing Faultlogon marks the failure as handled. The form's
                    // RememberPassword choice is copied into connInfo's StoreEncryptedPassword
                    // flag.
                    username = logon.Username;
                    password = logon.Password;
                    SourceControlExtHelper.Faultlogon = false;
                    connInfo.StoreEncryptedPassword = logon.RememberPassword;
                }
                else if (result == DialogResult.Cancel)
                {
                    // Cancel logs the original failure and returns before connInfo or the saved
                    // connections are touched.
                    LogHelper.LogException("(Native.cs): Error opening Native SC driver; ", ex);
                    SourceControlExtHelper.Faultlogon = false;
                    return true;
                }
            }
            // The previous user name is captured before it is overwritten, so
            // SavePasswordForSccInfo can still find the saved connection stored under it.
            oldUserName = connInfo.UserName;
            connInfo.UserName = username;
            connInfo.Password = password;
            //update parent SC connection info
            SavePasswordForSccInfo(connInfo, password, oldUserName);
            return false;
        }

        /// <summary>
        /// Save password for specified SCC info.
        /// </summary>
        /// <param name="scinfo">SC connection info</param>
        /// <param name="password">password</param>
        /// <param name="oldUserName">old user name</param>
        private static void SavePasswordForSccInfo(ISCConnectionInfo scinfo, string password, string oldUserName)
        {
            // Updates at most one saved wizard connection: the first whose server, old user name
            // and repository match case-insensitively and whose stored password differs from the
            // one now in scinfo. scinfo already holds the new credentials, so those are the values
            // copied. Errors are logged and swallowed, so a failed save does not break the logon
            // flow.
            try
            {
                // With no saved connections there is nothing to update.
                if (ApplicationOptions.Instance.Internal.SourceControlInternal.RecentWizardConnections == null)
                {
                    return;
                }

                foreach (ScConnectionInfo sc in ApplicationOptions.Instance.Internal.SourceControlInternal.RecentWizardConnections)
                {
                    if (StringUtility.Compare(sc.Server, scinfo.Server, true) == 0 && StringUtility.Compare(sc.UserName, oldUserName, true) == 0
                        && StringUtility.Compare(sc.Repository, scinfo.Repository, true) == 0 && StringUtility.Compare(sc.Password, scinfo.Password, true) != 0)
                    {
                        sc.Password = scinfo.Password;
                        sc.UserName = scinfo.UserName;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.LogException("(Start.cs) SavePasswordForSCCInfo(): ", ex);
            }
        }

        /// <summary>
        /// Parse tree and choose selected objects.
        /// </summary>
        /// <param name="parent">
        /// Parent node of tree view.
        /// </param>
        /// <param name="lst">
        /// Returning list of selected objects.
        /// </param>
        public static void GetObjects(INavigableItem parent, List<IMappedObject> lst)
        {
            // Depth-first walk of the Object Explorer children. A node whose context has a nonzero
            // ObjectType is collected without descending into it, and system-object folders are
            // skipped entirely. Any other node is descended into only if it can contain object
            // types and is not a leaf. Nodes that expose no INodeInformation are ignored.
            INodeInformation nodeInfo;
            foreach (INavigableItem node in parent.GetChildren(ItemScope.Self))
            {
                nodeInfo = GetService<INodeInformation>(node);

                if (nodeInfo != null)
                {
                    SsmsNodeContext context = new SsmsNodeContext(nodeInfo);
                    if (context.ObjectType !=0)
                    {
                        lst.Add(context);
                    }
                    else if (context.NodeType == "Folder" && context.IsSystemObjectsFolder)
                    { }
                    else
                    {
                        if (context.GetContainedTypes().Length > 0 && !node.IsLeaf(ItemScope.Self))
                        {
                            // The recursion appends to the same list, so objects come out in tree
                            // order.
                            GetObjects(node, lst);
                        }                            
                    }
                }                
            }
        }

        #endregion

        #region Comapare Objects Methods

        /// <summary>
        /// Compare objects for action center
        /// </summary>
        /// <param name="cp">Action center</param>
        public static void CompareObjectsForCommitPage(SourceControlUI.UI.Controls.ActionCenter cp, CancellationToken ct)
        {
            // Reset here so the flag reflects only this run.
            ErrorsComparingObjects = false;
            // The shared model compares the database and the custom scripts directly with the
            // source-control folder. The dedicated model also uses the LastChanges snapshot and
            // runs the script pass twice, first for custom scripts and then with
            // isMigrationScripts true for migration scripts. The object pass comes first in both
            // models because it reloads metadata, clears the object result lists and fills the
            // exclusion lists that the dedicated script passes reuse.
            if (((DatabaseMappingInfo)cp.Dmi).DatabaseSCConnectionInfo.DatabaseModel == DatabaseModel.SharedDatabaseModel)
            {
                CompareObjectsForCommitPageShared(cp, ct);
                CompareObjectsForCommitPageCustomScriptsShared(cp, ct);
            }
            else
            {
                CompareObjectsForCommitPageDedicated(cp, ct);
                CompareObjectsForCommitPageCustomScriptsDedicated(cp, ct);
                CompareObjectsForCommitPageCustomScriptsDedicated(cp, ct, true);
            }
        }

        public static void DeleteObsoleteLastChangesFiles(DatabaseMappingInfo dmi)
        {
            // Deletes the LastChanges copy of each queued file, building the path as
            // LastChangesPath, a backslash, then the relative path, and skipping files that are
            // already gone. The try covers the whole loop, so the first failure is logged and ends
            // the loop, leaving the remaining files untouched. The queue is not cleared here;
            // ClearComparisonResults empties it at the start of the next object pass.
            try
            {
                foreach (var file in s_filesForDeletionFromLastChanges)
                {
                    var pathToFile = $"{dmi.LastChangesPath}\\{file}";
                    if (File.Exists(pathToFile))
                        File.Delete(pathToFile);
                }
            }
            catch (Exception e)
            {
                LogHelper.LogException("Unable to delete file from LastChanges folder.", e);
            }
        }

        public static void AddSameFilesToLastChangesFolder(DatabaseMappingInfo dmi)
        {
            // Copies each queued file from the source-control folder to the same relative location
            // under LastChanges. It creates directories as needed and never overwrites an existing
            // copy. As with deletion, one exception is logged and ends the loop.
            try
            {
                foreach (var file in s_filesForAddingToLastChanges)
                {
                    var fileToReplace = file;
                    // Migration script paths from the dedicated script pass may carry a leading
                    // SourceControl or LastChanges segment. Cutting everything before
                    // MigrationScripts makes the path relative to both roots, so
                    // SourceControl\MigrationScripts\a.sql becomes MigrationScripts\a.sql.
                    if (file.Contains("MigrationScripts"))
                        fileToReplace = file.Remove(0, file.IndexOf("MigrationScripts", StringComparison.Ordinal));

                    var fileFromSourceControlPath = $"{dmi.SourceControlPath}\\{fileToReplace}";
                    var fileToLastChangesPath = $"{dmi.LastChangesPath}\\{fileToReplace}";
                    var directoryPath = Path.GetDirectoryName(fileToLastChangesPath);

                    if (!Directory.Exists(directoryPath))
                        Directory.CreateDirectory(directoryPath);

                    if (!File.Exists(fileToLastChangesPath))
                        File.Copy(fileFromSourceControlPath, fileToLastChangesPath);
                }
            }
            catch (Exception e)
            {
                LogHelper.LogException("Unable to copy file from SourceControl to LastChanges folder.", e);
            }
        }

        public static CommitPageObject CreateCommitPageObject(string path, ChangeType changeType, bool markForProcessing, DatabaseModel databaseModel, string sourceControlPath)
        {
            // Parses type, schema and name from the relative path. It returns null when parsing
            // fails (all three outputs null) or anything throws, and CreateCPO skips such results.
            // The editing user comes from CurrentUser, which only finds anyone while
            // FillCommitPageDatasource has set the edited-object list.
            try
            {
                string name, schema, type;
                ReturnSchemaTypeAndNameFromPath(path, out type, out schema, out name);

                if ((name != null) && (schema != null) && (type != null))
                {
                    // The parser returns "StaticData" for static data paths.
                    var isStatic = type == "StaticData";

                    return new CommitPageObject(markForProcessing, path, name, schema, GetSqlObjType(type),
                        changeType, databaseModel == DatabaseModel.SharedDatabaseModel, isStatic, CurrentUser(name, schema, type));
                }
                return null;
            }
            catch (Exception expt)
            {
                LogHelper.LogException("Error in CreateCommitPageObject.", expt);
                return null;
            }
        }

        public static CommitPageObject CreateCommitPageObjectCustomScripts(string path, ChangeType changeType, bool markForProcessing, IDatabaseMappingInfo dmi)
        {
            // Builds a commit row for a custom or migration script. The row has no schema, type
            // All and no static data, and its name is the file name without extension. For
            // migration scripts the file is also read as JSON to attach the script's UniqueId. Any
            // failure, including a missing or unreadable migration file, is logged and yields
            // null.
            try
            {
                var name = string.Empty;
                try
                {
                    // Paths are normalized to backslashes and one leading backslash is dropped, so
                    // /CustomScripts/x.sql becomes CustomScripts\x.sql with name x.
                    path = path.Replace("/", "\\");
                    if (path.StartsWith("\\"))
                        path = path.Substring(path.IndexOf("\\") + 1);

                    name = Path.GetFileNameWithoutExtension(path);
                }
                catch (Exception ex)
                {
                    LogHelper.LogException($"Error in CCPObjCS: path:{path}", ex);
                    throw;
                }

                // A migration path is resolved against a root chosen by its first segment. A
                // SourceControl or LastChanges prefix selects that folder and trims the path so it
                // starts at MigrationScripts; any other path is taken as relative to the parent of
                // MigrationScriptsPath.
                if (path.Contains("MigrationScripts"))
                {
                    string originPath;
                    if (path.StartsWith("SourceControl"))
                    {
                        originPath = dmi.SourceControlPath;
                        path = path.Remove(0, path.IndexOf("MigrationScripts", StringComparison.Ordinal));
                    }
                    else if (path.StartsWith("LastChanges"))
                    {
                        originPath = dmi.LastChangesPath;
                        path = path.Remove(0, path.IndexOf("MigrationScripts", StringComparison.Ordinal));
                    }
                    else
                    {
                       // For example, with MigrationScriptsPath C:\Work\MigrationScripts the root
                       // becomes C:\Work\, and combining it with MigrationScripts\a.sql gives
                       // C:\Work\MigrationScripts\a.sql.
                       originPath = dmi.MigrationScriptsPath.Substring(0, dmi.MigrationScriptsPath.LastIndexOf("MigrationScripts", StringComparison.Ordinal));
                    }

                    var migrationScriptContent = JsonConvert.DeserializeObject<MigrationScriptContent>(File.ReadAllText(Path.Combine(originPath, path)));
                    return new CommitPageObject(markForProcessing, path, name, string.Empty, SqlObjClass.All,
                        changeType, dmi.DatabaseSCConnectionInfo.DatabaseModel == DatabaseModel.SharedDatabaseModel, false, string.Empty, migrationScriptContent.UniqueId);
                }
                else
                {
                    // Plain custom scripts get a null user and an empty migration id.
                    return new CommitPageObject(markForProcessing, path, name, string.Empty, SqlObjClass.All,
                        changeType, dmi.DatabaseSCConnectionInfo.DatabaseModel == DatabaseModel.SharedDatabaseModel, false, null, default(Guid));
                }
            }
            catch (Exception expt)
            {
                LogHelper.LogException("Error in CCPObjCS.", expt);
                return null;
            }
        }

        public static void ReturnSchemaTypeAndNameFromPath(string path, out string type, out string schema, out string name)
        {
            // Splits a relative script path of the form Folder\schema.name.sql into type, schema
            // and name; on any exception all three outputs become null, which callers treat as
            // unparseable. The type is the first folder name without its last character, so plural
            // folders map to singular words. For example, Procedures\dbo.GetUser.sql gives type
            // Procedure, schema dbo and name GetUser.
            try
            {
                // Forward slashes are normalized and one leading backslash is removed before any
                // index is taken, so every index below refers to the normalized path.
                path = path.Replace("/", "\\");
                if (path.StartsWith("\\"))
                    path = path.Substring(path.IndexOf("\\") + 1);

                int lastIndexOfSlash = path.LastIndexOf("\\");
                int firstIndexOfSlash = path.IndexOf("\\");
                int firstIndexOfDot = path.IndexOf(".");
                int lastIndexOfDot = path.LastIndexOf(".");

                // Static data paths are recognized by folder rather than by first segment and get
                // the fixed type StaticData. CreateCommitPageObject and GetSqlObjType both rely on
                // that word.
                if (path.Contains("Tables\\StaticData") || path.StartsWith("StaticData\\"))
                {
                    type = "StaticData";
                }
                else
                {
                    // A path without a backslash gives firstIndexOfSlash -1 and a length of -2, so
                    // Substring throws and the catch returns nulls. Assemblies\x.sql yields
                    // Assemblie, which GetSqlObjType accepts.
                    type = path.Substring(0, firstIndexOfSlash - 1);
                }

                // Service and message type names may contain slashes, which the file names encode
                // with ampersands. The name is the whole stem up to the last dot, decoded, so
                // Services\&&Orders&Submit.sql gives //Orders/Submit with an empty schema.
                if (type.Equals("Service") || type.Equals("MessageType"))
                {
                    schema = string.Empty;
                    name = path.Substring(lastIndexOfSlash + 1, lastIndexOfDot - lastIndexOfSlash - 1);
                    name = name.Replace("&&", "//");
                    name = name.Replace("&", "/");
                }
                else if (firstIndexOfDot == lastIndexOfDot)
                {
                    // A single dot means the file name has no schema part: Schemas\Sales.sql gives
                    // name Sales and an empty schema.
                    schema = string.Empty;
                    name = path.Substring(lastIndexOfSlash + 1, firstIndexOfDot - lastIndexOfSlash - 1);
                }
                else
                {
                    // Static data file names keep the [Data] suffix in the name.
                    // Tables\StaticData\dbo.Customer [Data].sql gives schema dbo (the text between
                    // the last backslash and the first dot) and name Customer [Data], with only
                    // .sql removed.
                    if (path.Contains("StaticData"))
                    {
                        var indexOfSlash = path.Substring(lastIndexOfSlash + 1, firstIndexOfDot - lastIndexOfSlash - 1);
                        var indexOfStaticDataSlash = indexOfSlash.IndexOf("\\");
                        schema = indexOfSlash.Substring(indexOfStaticDataSlash + 1);
                        name = path.Substring(firstIndexOfDot + 1);
                        var indexOfTable = name.IndexOf(".sql");
                        if (indexOfTable > 0)
                            name = name.Remove(indexOfTable);

                        return;
                    }

                    // The listed types have no schema, so every dot before the extension belongs
                    // to the name: Users\app.reader.sql gives name app.reader and an empty schema.
                    if (IsObjectSchemaScoped(GetSqlObjType(type)))
                    {
                        schema = string.Empty;
                        name = path.Substring(lastIndexOfSlash + 1, lastIndexOfDot - lastIndexOfSlash - 1);
                    }
                    else
                    {
                        // Otherwise the first dot separates schema from name and the last dot
                        // starts the extension, so Tables\dbo.Order.Lines.sql gives schema dbo and
                        // name Order.Lines.
                        schema = path.Substring(lastIndexOfSlash + 1, firstIndexOfDot - lastIndexOfSlash - 1);
                        name = path.Substring(firstIndexOfDot + 1, lastIndexOfDot - firstIndexOfDot - 1);
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.LogException($"Error in RSTAndNFP: path:{path}", ex);
                type = null;
                schema = null;
                name = null;
            }
        }

        private static bool IsObjectSchemaScoped(SqlObjClass getSqlObjType)
        {
            // Returns true for the listed types. ReturnSchemaTypeAndNameFromPath parses these with
            // an empty schema and the full file stem as name, and parses every other type as
            // schema.name. The list is rebuilt on each call.
            return new List<SqlObjClass>()
            {
                SqlObjClass.AppRole,
                SqlObjClass.Assembly,
                SqlObjClass.AsymmetricKey,
                SqlObjClass.Credential,
                SqlObjClass.Certificate,
                SqlObjClass.Contract,
                SqlObjClass.DDLTrigger,
                SqlObjClass.EventNotification,
                SqlObjClass.ExternalDataSource,
                SqlObjClass.ExternalFileFormat,
                SqlObjClass.FulltextCatalog,
                SqlObjClass.FulltextStopList,
                SqlObjClass.MessageType,
                SqlObjClass.PartitionFunction,
                SqlObjClass.PartitionScheme,
                SqlObjClass.RemoteServiceBinding,
                SqlObjClass.Role,
                SqlObjClass.Route,
                SqlObjClass.SearchPropertyList,
                SqlObjClass.Service,
                SqlObjClass.SymmetricKey,
                SqlObjClass.Schema,
                SqlObjClass.User
            }.Contains(getSqlObjType);
        }

        public static SqlObjClass GetSqlObjType(this string objType)
        {
            // Maps a type word taken from a path or from the database to SqlObjClass, ignoring
            // case and surrounding spaces; unknown words return All. Both plain words and the
            // truncated plural forms produced by path parsing are accepted, such as assemblie and
            // type. A null argument throws at the ToLower call.
            SqlObjClass sqlObjType = SqlObjClass.All;

            // Both spellings of application role are rewritten to a single token, which the switch
            // maps to AppRole.
            if (string.Equals("applicationrole", objType, StringComparison.OrdinalIgnoreCase)
                || string.Equals("approle", objType, StringComparison.OrdinalIgnoreCase))
            {
                objType = "uniuqeapprole";
            }

            switch (objType.ToLower().Trim())
            {
                case "uniuqeapprole":
                    sqlObjType = SqlObjClass.AppRole;
                    break;
                case "assemblie":
                case "assembly":
                    sqlObjType = SqlObjClass.Assembly;
                    break;
                case "asymmetrickey":
                    sqlObjType = SqlObjClass.AsymmetricKey;
                    break;
                case "certificate":
                    sqlObjType = SqlObjClass.Certificate;
                    break;
                case "contract":
                    sqlObjType = SqlObjClass.Contract;
                    break;
                case "credential":
                    sqlObjType = SqlObjClass.Credential;
                    break;
                case "datatype":
                case "type":
                    sqlObjType = SqlObjClass.DataType;
                    break;
                case "trigger":
                    sqlObjType = SqlObjClass.Trigger;
                    break;
                case "ddltrigger":
                    sqlObjType = SqlObjClass.DDLTrigger;
                    break;
                case "default":
                    sqlObjType = SqlObjClass.Default;
                    break;
                case "eventnotification":
                    sqlObjType = SqlObjClass.EventNotification;
                    break;
                case "externaldatasource":
                    sqlObjType = SqlObjClass.ExternalDataSource;
                    break;
                case "externalfileformat":
                    sqlObjType = SqlObjClass.ExternalFileFormat;
                    break;
                case "fulltextcatalog":
                    sqlObjType = SqlObjClass.FulltextCatalog;
                    break;
                case "fulltextstoplist":
                    sqlObjType = SqlObjClass.FulltextStopList;
                    break;
                case "function":
                    sqlObjType = SqlObjClass.Function;
                    break;
                case "messagetype":
                    sqlObjType = SqlObjClass.MessageType;
                    break;
                case "partitionfunction":
                    sqlObjType = SqlObjClass.PartitionFunction;
                    break;
                case "partitionscheme":
                    sqlObjType = SqlObjClass.PartitionScheme;
                    break;
                case "procedure" :
                    sqlObjType = SqlObjClass.Procedure;
                    break;
                case "queue":
                    sqlObjType = SqlObjClass.Queue;
                    break;
                case "remoteservicebinding":
                    sqlObjType = SqlObjClass.RemoteServiceBinding;
                    break;
                case "role":
                    sqlObjType = SqlObjClass.Role;
                    break;
                case "route":
                    sqlObjType = SqlObjClass.Route;
                    break;
                case "rule":
                    sqlObjType = SqlObjClass.Rule;
                    break;
                case "schema":
                    sqlObjType = SqlObjClass.Schema;
                    break;
                case "searchpropertylist":
                    sqlObjType = SqlObjClass.SearchPropertyList;
                    break;
                case "sequence":
                    sqlObjType = SqlObjClass.Sequence;
                    break;
                case "service":
                    sqlObjType = SqlObjClass.Service;
                    break;
                case "symmetrickey":
                    sqlObjType = SqlObjClass.SymmetricKey;
                    break;
                case "synonym":
                    sqlObjType = SqlObjClass.Synonym;
                    break;
                case "table":
                    sqlObjType = SqlObjClass.Table;
                    break;
                case "user":
                    sqlObjType = SqlObjClass.User;
                    break;
                case "view":
                    sqlObjType = SqlObjClass.View;
                    break;
                case "xmlschemacollection":
                    sqlObjType = SqlObjClass.XmlSchemaCollection;
                    break;
                case "staticdata":
                    sqlObjType = SqlObjClass.StaticData;
                    break;
            }
            return sqlObjType;
        }

        /// <summary>
        /// Returns object type for given SqlObjClass.
        /// </summary>
        /// <param name="objType">Object type.</param>
        /// <returns>String represent SqlObjClass.</returns>
        public static string GetSqlObjType(this SqlObjClass objType)
        {

            // Returns the type word upper-cased with the current UI culture, using the same
            // spellings that appear among the string overload's cases. StaticData, All and any
            // other unlisted value give an empty string.
            switch (objType)
            {
                case SqlObjClass.AppRole:
                    return "applicationrole".ToUpper(CultureInfo.CurrentUICulture);
                case SqlObjClass.Assembly:
                    return "assemblie".ToUpper(CultureInfo.CurrentUICulture);
                case SqlObjClass.AsymmetricKey:
                    return "asymmetrickey".ToUpper(CultureInfo.CurrentUICulture);
                case SqlObjClass.Certificate:
                    return "certificate".ToUpper(CultureInfo.CurrentUICulture);
                case SqlObjClass.Contract:
                    return "contract".ToUpper(CultureInfo.CurrentUICulture);
                case SqlObjClass.DataType:
                    return "datatype".ToUpper(CultureInfo.CurrentUICulture);
                case SqlObjClass.Trigger:
                    return "trigger".ToUpper(CultureInfo.CurrentUICulture);
                case SqlObjClass.DDLTrigger:
                    return "ddltrigger".ToUpper(CultureInfo.CurrentUICulture);
                case SqlObjClass.Default:
                    return "default".ToUpper(CultureInfo.CurrentUICulture);
                case SqlObjClass.EventNotification:
                    return "eventnotification".ToUpper(CultureInfo.CurrentUICulture);
                case SqlObjClass.ExternalDataSource:
                    return "externaldatasource".ToUpper(CultureInfo.CurrentUICulture);
                case SqlObjClass.ExternalFileFormat:
                    return "externalfileformat".ToUpper(CultureInfo.CurrentUICulture);
                case SqlObjClass.FulltextCatalog:
                    return "fulltextcatalog".ToUpper(CultureInfo.CurrentUICulture);
                case SqlObjClass.FulltextStopList:
                    return "fulltextstoplist".ToUpper(CultureInfo.CurrentUICulture);
                case SqlObjClass.Function:
                    return "function".ToUpper(CultureInfo.CurrentUICulture);
                case SqlObjClass.MessageType:
                    return "messagetype".ToUpper(CultureInfo.CurrentUICulture);
                case SqlObjClass.PartitionFunction:
                    return "partitionfunction".ToUpper(CultureInfo.CurrentUICulture);
                case SqlObjClass.PartitionScheme:
                    return "partitionscheme".ToUpper(CultureInfo.CurrentUICulture);
                case SqlObjClass.Procedure:
                    return "procedure".ToUpper(CultureInfo.CurrentUICulture);
                case SqlObjClass.Queue:
                    return "queue".ToUpper(CultureInfo.CurrentUICulture);
                case SqlObjClass.RemoteServiceBinding:
                    return "remoteservicebinding".ToUpper(CultureInfo.CurrentUICulture);
                case SqlObjClass.Role:
                    return "role".ToUpper(CultureInfo.CurrentUICulture);
                case SqlObjClass.Route:
                    return "route".ToUpper(CultureInfo.CurrentUICulture);
                case SqlObjClass.Rule:
                    return "rule".ToUpper(CultureInfo.CurrentUICulture);
                case SqlObjClass.Schema:
                    return "schema".ToUpper(CultureInfo.CurrentUICulture);
                case SqlObjClass.SearchPropertyList:
                    return "searchpropertylist".ToUpper(CultureInfo.CurrentUICulture);
                case SqlObjClass.Sequence:
                    return "sequence".ToUpper(CultureInfo.CurrentUICulture);
                case SqlObjClass.Service:
                    return "service".ToUpper(CultureInfo.CurrentUICulture);
                case SqlObjClass.SymmetricKey:
                    return "symmetrickey".ToUpper(CultureInfo.CurrentUICulture);
                case SqlObjClass.Synonym:
                    return "synonym".ToUpper(CultureInfo.CurrentUICulture);
                case SqlObjClass.Table:
                    return "table".ToUpper(CultureInfo.CurrentUICulture);
                case SqlObjClass.User:
                    return "user".ToUpper(CultureInfo.CurrentUICulture);
                case SqlObjClass.View:
                    return "view".ToUpper(CultureInfo.CurrentUICulture);
                case SqlObjClass.XmlSchemaCollection:
                    return "xmlschemacollection".ToUpper(CultureInfo.CurrentUICulture);
            }
            return string.Empty;
        }
        
        public static void FillCommitPageDatasource(bool markAsChecked, IDatabaseMappingInfo dmi, List<SharedObject> editedObjects)
        {
            // A null mapping means nothing is filled, and the stored edited-object list keeps its
            // previous value.
            if(dmi == null)
            {
                return;
            }
            
            // Stored in a static field for CurrentUser, which the loop below and
            // CreateCommitPageObject call. It stays set after this method returns.
            s_editedObjects = editedObjects;
            // A new list replaces any earlier rows, so the datasource shows only the result lists
            // from the most recent comparison run.
            dmi.CommitPageDatasource = new List<ICommitPageObject>();
            // Database-only entries are mapping objects, so their rows are built directly; the
            // foreach casts each entry to ObjectMappingInfo.
            foreach (ObjectMappingInfo item in s_onlyInDatabaseDatabaseSourceControl)
            {
                var cpo = new CommitPageObject(markAsChecked, item.RelativePath, item.Name, item.Schema,
                    item.ObjectType, ChangeType.OnlyInDatabase, dmi.DatabaseSCConnectionInfo.DatabaseModel == DatabaseModel.SharedDatabaseModel,
                    item.HasInsertScript, CurrentUser(item.Name, item.Schema, item.ObjectType.ToString()), item.MigrationScriptUniqueId);

                dmi.CommitPageDatasource.Add(cpo);
            }

            // Path lists become rows in this fixed order, which is also the order of rows in the
            // datasource. One ChangeType can come from different comparisons; for example,
            // OnlyInSourceControl comes from both the shared and the dedicated source-control
            // checks.
            CreateCPO(markAsChecked, s_onlyInSourceControlDatabaseSourceControl, ChangeType.OnlyInSourceControl, dmi);
            CreateCPO(markAsChecked, s_differentFilesDatabaseSourceControl, ChangeType.DifferentFile, dmi);
            CreateCPO(markAsChecked, s_onlyInDatabaseDatabaseLastChanges, ChangeType.OnlyInDatabase, dmi);
            CreateCPO(markAsChecked, s_onlyInLastChangesDatabaseLastChanges, ChangeType.RemovedFromDatabase, dmi);
            CreateCPO(markAsChecked, s_onlyInSourceControlLastChangesSourceControl, ChangeType.OnlyInSourceControl, dmi);
            CreateCPO(markAsChecked, s_onlyInLastChangesLastChangesSourceControl, ChangeType.RemovedFromSourceControl, dmi);
            CreateCPO(markAsChecked, s_changedFilesDatabaseLastChanges, ChangeType.ChangedInDatabase, dmi);
            CreateCPO(markAsChecked, s_changedFilesLastChangesSourceControl, ChangeType.ChangedInSourceControl, dmi);
            CreateCPO(markAsChecked, s_conflictedFiles, ChangeType.Conflict, dmi);

            // Script lists follow. Scripts found only in the scripts folder are labeled
            // OnlyInDatabase, with the scripts folder taking the database's place in the
            // comparison.
            CreateCPOCustomScripts(markAsChecked, dmi, s_onlyInCustomScriptsCustomScriptsSourceControl,
                ChangeType.OnlyInDatabase);
            CreateCPOCustomScripts(markAsChecked, dmi, s_onlyInSourceControlCustomScriptsSourceControl,
                ChangeType.OnlyInSourceControl);
            CreateCPOCustomScripts(markAsChecked, dmi, s_differentFilesCustomScriptSourceControl,
                ChangeType.DifferentFile);

            CreateCPOCustomScripts(markAsChecked, dmi, s_onlyInCustomScriptsLastChanges,
                ChangeType.OnlyInDatabase);
            CreateCPOCustomScripts(markAsChecked, dmi, s_onlyInLastChangesCustomScriptsLastChanges,
                ChangeType.RemovedFromDatabase);

            CreateCPOCustomScripts(markAsChecked, dmi, s_onlyInSourceControlCustomScripts,
                ChangeType.OnlyInSourceControl);
            CreateCPOCustomScripts(markAsChecked, dmi, s_onlyInLastChangesCustomScripts,
                ChangeType.RemovedFromSourceControl);

            CreateCPOCustomScripts(markAsChecked, dmi, s_changedFilesCustomScriptsLastChanges,
                ChangeType.ChangedInDatabase);
            CreateCPOCustomScripts(markAsChecked, dmi, s_changedFilesCustomScriptsLastChangesSourceControl,
                ChangeType.ChangedInSourceControl);
            CreateCPOCustomScripts(markAsChecked, dmi, s_conflictedFilesCustomScript,
                ChangeType.Conflict);
        }

        private static string CurrentUser(string name, string schema, string type)
        {
            // Returns the user recorded as editing the object, or an empty string when nothing
            // matches or no list is set. Name and schema must match exactly; the type is compared
            // case-insensitively with the enum name, so the parsed word Procedure matches
            // ObjectType Procedure.
            string user = string.Empty;
            if (s_editedObjects != null)
            {
                var item = s_editedObjects.Where(e => e.Name == name && e.Schema == schema && e.ObjectType.ToString().ToUpper() == type.ToUpper()).FirstOrDefault();
                if (item != null)
                {
                    user = item.User;
                }
            }
            return user;
        }

        #endregion

        public static List<SourceControlUI.ResolveConflictObject> FillConflictPageDatasource(DatabaseMappingInfo dmi, List<string> conflictFiles)
        {
            // Builds one row per conflicting path, every row of kind Conflict. Type, schema and
            // name come from the same path parser used for the commit page.
            List<SourceControlUI.ResolveConflictObject> data = new List<SourceControlUI.ResolveConflictObject>();
            foreach (var file in conflictFiles)
            {
                string name;
                string schema;
                string objType;
                ReturnSchemaTypeAndNameFromPath(file, out objType, out schema, out name);
                SourceControlUI.ResolveConflictObject resolve = new SourceControlUI.ResolveConflictObject(file, name, schema, GetSqlObjType(objType), DedicatedModelConflictActionType.Conflict);
                data.Add(resolve);
            }
            return data;
        }

        /// <summary>
        /// Save data in DatabaseMapping from argument to applicationOptions and create new cache (mode which has new parameters), save options and set dbmap.
        /// </summary>
        /// <param name="args">
        /// DmiEventArgs
        /// </param>
        /// <param name="sender">
        /// SenderSC
        /// </param>
        public static void SetDbMapItemWithNewValues(SelsaRen.SourceControlTool.Options.Internal.SourceControlOptionsInternal.DmiEventArgs args, object sender)
        {
            // Nothing happens unless a mapping exists for the server and database named in args.
            DatabaseMappingInfo map = WrapperContainer.GetDatabaseMapping(args.ServerName, args.DatabaseName);
            if (map != null)
            {
                // The sender becomes the new type-to-file-name map when it is a
                // DbTypeToFileNameMap; otherwise null is passed. The connection info and
                // comparison options are reused from the existing mapping.
                ScConnectionInfoEx cache = new ScConnectionInfoEx(map.DatabaseSCConnectionInfo as ScConnectionInfo, sender as DbTypeToFileNameMap, map.ComparisonOptions);

                map.ScConnectionInfo = cache;
                // The framework version from args is applied to every registered connection, not
                // only this database's, and the whole connection list is then saved to the
                // options.
                foreach (ScInfoWrapper item in SourceControlExtHelper.ScConnections)
                {
                    item.FrameworkVersion = args.FrameworkVersion;
                }

                ApplicationOptions.Instance.ScConnections = SourceControlExtHelper.ScConnections;
                ApplicationOptions.Instance.Save();
            }
        }

        #region Methods that return local SC version for selected object

        /// <summary>
        /// Returns absolute path of object from Source Control folder.
        /// <example>For example: C:\TestProj\StoreProcedure\Schema.Name.sql</example>
        /// </summary>
        /// <param name="cpo">Commit page object.</param>
        /// <param name="dmi">Database map item.</param>
        /// <returns>Absolute path of object from Source Control folder.</returns>
        public static string GetLocalSCScriptForObject(ICommitPageObject cpo, IDatabaseMappingInfo dmi)
        {
            // Joins the mapping's source-control path and the row's relative path with a
            // backslash, so C:\Repo and Tables\dbo.T.sql give C:\Repo\Tables\dbo.T.sql. A null
            // argument throws inside the try, and the method logs and returns null.
            try
            {
                return dmi.SourceControlPath + "\\" + cpo.ObjectPath;
            }
            catch (Exception ex)
            {
                LogHelper.LogException("Error in GLSCSFO", ex);
            }
            return null;
        }
        #endregion
        
        /// <summary>
        /// Utility to determine if the currently selected SC is distributed
        /// </summary>
        /// <returns>True if it is a distributed SC</returns>
        public static bool IsCurrentSCSystemDistributed(IDatabaseMappingInfo dmi)
        {
            if (dmi == null)
            {
                return false;
            }

            // A case-sensitive substring test on the source control type name, so any type name
            // containing Git or Mercurial counts as distributed.
            string scVendor = dmi.ScConnectionInfo.ScConnectionInfo.SourceControlType;

            if (scVendor.Contains("Git") || scVendor.Contains("Mercurial"))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Utility method to extract this specific operation "Create/ALter object"
        /// </summary>
        /// <param name="sql"></param>
        /// <returns></returns>
        public static string ExtractCreateObjectFromScript(string sql)
        {
            //include also the "Go" statement when parsing
            var createRegEx = "\\r?\\n\\s*go\\s*\\r?\\n+";
            // Each line that holds only go, in any case, is replaced together with its surrounding
            // line breaks by a null character. Split then uses that character as the batch
            // separator.
            sql = Regex.Replace(sql, createRegEx, "\0", RegexOptions.IgnoreCase);
            string[] sqlScripts = sql.Split('\0');

            // Returns the first batch with create or alter followed by one of the listed object
            // kinds. For SET NOCOUNT ON, a GO line, then CREATE PROCEDURE p AS ..., the second
            // batch is returned.
            createRegEx = "(create|alter)\\s*(table|procedure|proc|view|index|function|trigger|synonym)";

            foreach (string script in sqlScripts)
            {
               if(Regex.IsMatch(script, createRegEx, RegexOptions.IgnoreCase))
               {
                  return script;
               }
               
            }

            // When no batch matches, the whole script is returned with its GO lines already
            // replaced by null characters.
            return sql;
        }

        /// <summary>
        /// Writes a sql object in to a file file
        /// </summary>
        /// <param name="fileLoc"></param>
        /// <param name="fileContent"></param>
        public static void WriteFileToStream(string fileLoc, string fileContent)
        {
           
            // Overwrites fileLoc with fileContent. A read-only flag on an existing file is removed
            // first, because the StreamWriter cannot open a read-only file for writing. Afterwards
            // the attributes are set to ReadOnly alone, so any other attributes are dropped and
            // the file ends read-only whether or not it was before.
            bool bReadOnly = false;

            //check if the file exists and in case it does, reset
            if (File.Exists(fileLoc))
            {
                FileAttributes fileAttributes = File.GetAttributes(fileLoc);
                bReadOnly = (fileAttributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly;

                if(bReadOnly)
                   File.SetAttributes(fileLoc, fileAttributes & ~FileAttributes.ReadOnly);
                
            }

            using(StreamWriter streamWrite = new StreamWriter(fileLoc, false))
            {
                streamWrite.Write(fileContent);
                streamWrite.Close();
            }

            //set it to read only
            File.SetAttributes(fileLoc, FileAttributes.ReadOnly);

            if (bReadOnly)
            {
                FileAttributes fileAttributes = File.GetAttributes(fileLoc);
                File.SetAttributes(fileLoc, fileAttributes | FileAttributes.ReadOnly);
            }
        }

        /// <summary>
        /// Special delete method that occurs in source control panel as well
        /// </summary>
        /// <param name="fileSystemInfo"></param>
        public static void DeleteDirectoryWithReadOnlyFiles(FileSystemInfo fileSystemInfo)
        {
            // Deletes depth-first: a directory's children are removed before the directory, and
            // each entry's attributes are reset to Normal so read-only files can be deleted. A
            // failure is logged for that entry only. If anything is left inside a directory, that
            // directory's own delete then fails and is logged too.
            DirectoryInfo directoryInfo = fileSystemInfo as DirectoryInfo;
            try
            {
                if (directoryInfo != null)
                {
                    foreach (FileSystemInfo childInfo in directoryInfo.GetFileSystemInfos())
                        DeleteDirectoryWithReadOnlyFiles(childInfo);
                }

                fileSystemInfo.Attributes = FileAttributes.Normal;
                fileSystemInfo.Delete();
            }
            catch (Exception e)
            {
                LogHelper.LogException($@"DelDirWithROF: Problem deleting file '{fileSystemInfo.FullName}'.", e);
            }
        }

        #region Window

        /// <summary>
        /// Opens a child window and embeds a control within it
        /// </summary>
        /// <param name="dte">An active DTE2 instance</param>
        /// <param name="addIn">Current addin</param>
        /// <param name="assemblyPath">Path to the assembly containing the control to be embedded</param>
        /// <param name="className">Class name of the control within the assembly specified in the previous param</param>
        /// <param name="windowCaption">Window caption that will be displayed</param>
        /// <param name="controlObject">The reference to the control that is embedded within the window, this must be passed as ref</param>
        /// <returns>The Window2 instance created</returns>
        public static Window2 OpenControl(DTE2 dte, EnvDTE.AddIn addIn, string assemblyPath, string className, string windowCaption, ref object controlObject, bool visible)
        {
            try
            {
                // The lock lets only one thread create a window at a time. Each call uses a fresh
                // GUID, so each call creates a separate tool window. If dte.Windows is not a
                // Windows2, nothing is created and null is returned; exceptions are logged and
                // rethrown.
                lock (s_padLock)
                {
                    if (dte.Windows is Windows2 windows)
                    {
                        Window2 window = (Window2)windows.CreateToolWindow2(addIn,
                                                              assemblyPath,
                                                              className,
                                                              windowCaption,
                                                              Guid.NewGuid().ToString("B"),
                                                              ref controlObject);

                        // The window floats while its state or kind is set and is made
                        // non-floating afterwards. Hosts for which IsSsms2012OrNewer is true get a
                        // maximized window; older ones get a document window.
                        window.IsFloating = true;
                        if (IsSsms2012OrNewer(dte))
                        {
                            window.WindowState = EnvDTE.vsWindowState.vsWindowStateMaximize;
                        }
                        else
                        {
                            window.SetKind(EnvDTE.vsWindowType.vsWindowTypeDocument);
                        }
                       
                        window.IsFloating = false;
                        window.Linkable = false;
                        window.Visible = visible;
                            
                        return window;
                    }
                    
                }
            }
            catch(Exception e)
            {
                LogHelper.LogException("Exc in OC", e);
                throw;
            }

            return null;
        }
        #endregion

        public static SharedObject CheckIfOtherUsersChangesAreAffected(IEnumerable<ICommitPageObject> changes, IDatabaseMappingInfo dmi)
        {
            // Returns the first edited object, in change order, whose name, schema and type match
            // a change and whose user is not the mapping's current user; null when none matches.
            // The current user's own edits never count.
            var editedObjects = SsmsHelper.GetEditedObjects(dmi);
            foreach (var change in changes)
            {
                foreach (var item in editedObjects)
                {
                    if (item.Name == change.Name && item.Schema == change.Schema && item.ObjectType == change.ObjectType && item.User != dmi.CurrentUser)
                        return item;
                }
            }
            return null;
        }

        public static SharedObject LockedObjects(IEnumerable<ICommitPageObject> changes, IDatabaseMappingInfo dmi)
        {
            // Same matching as CheckIfOtherUsersChangesAreAffected, applied to the locked-object
            // list.
            var lockedObejcts = SsmsHelper.GetLockedObjects(dmi);
            foreach (var change in changes)
            {
                foreach (var item in lockedObejcts)
                {
                    if (item.Name == change.Name && item.Schema == change.Schema && item.ObjectType == change.ObjectType && item.User != dmi.CurrentUser)
                        return item;
                }
            }
            return null;
        }

        public static bool ReturnAfterCheckingObjects(IEnumerable<ICommitPageObject> objects, IDatabaseMappingInfo dmi)
        {
            // The input is copied into a list so that both checks below can enumerate it, even if
            // the caller passed a sequence that can only be read once.
            IEnumerable<ICommitPageObject> changes = new List<ICommitPageObject>(objects);
            // Returns true when the caller should stop. A lock held by another user always stops
            // with a warning, while another user's edit stops only if the user answers No. Locks
            // are checked first, so a locked object produces the warning without the question.
            SharedObject lockedObjects = LockedObjects(changes, dmi);
            if (lockedObjects != null)
            {
                // Shown as schema.name, or as the name alone for objects without a schema.
                string name = string.IsNullOrEmpty(lockedObjects.Schema) ? lockedObjects.Name
                    : lockedObjects.Schema + "." + lockedObjects.Name;

                MetroMessageSC.Warning(ServiceCache.MainShellWindow,
                    string.Format(GuiStrings.OBJECT_LOCKED_BY_ANOTHER_USER, name, lockedObjects.User),
                    MessageBoxButtons.OK);
                return true;
            }
            SharedObject sharedObject = CheckIfOtherUsersChangesAreAffected(changes, dmi);
            if (sharedObject != null)
            {
                string name = string.IsNullOrEmpty(sharedObject.Schema) ? sharedObject.Name
                    : sharedObject.Schema + "." + sharedObject.Name;

                if (MetroMessageSC.Question(ServiceCache.MainShellWindow,
                    string.Format(GuiStrings.OBJECT_CHANGED_BY_ANOTHER_USER, name, sharedObject.User),
                    MessageBoxButtons.YesNo) == DialogResult.No)
                {
                    return true;
                }
            }
            return false;
        }

        #region Static Data

        /// <summary>
        /// We need additional code for comparing static data.
        /// </summary>
        /// <param name="cpo"></param>
        /// <param name="dmi"></param>
        /// <returns></returns>
        public static CommitPageObject CompareSingleStaticDataObject(CommitPageObject cpo, DatabaseMappingInfo dmi)
        {
            // Compares one table's current data, scripted from the database, with its static data
            // file in source control. A difference turns the row into an Edit with change type
            // DifferentFile, sets HasInsertScript and puts the name in DatabaseColumn; equal data
            // sets DatabaseColumn to Equal. The row passed in is modified and returned.
            ObjectMappingInfo omi = new ObjectMappingInfo(dmi, cpo.Schema, cpo.Name, SqlObjClass.StaticData, true);
            
            //write static data from database
            IEnumerable<string> staticData = WrapperContainer.GetStaticDataScriptArray(cpo.Schema, cpo.Name, dmi);
            // The temporary file has a fixed name in the system temp folder, so each static data
            // comparison overwrites it, and this method does not delete it.
            FileInfo temp = WriteStaticDataToTempFile(staticData);

            FileInfo fiDest = new FileInfo(omi.SourceControlPath);

            // Byte-level comparison between the freshly written data and the file in source
            // control.
            if (false == Comparer.CheckEqualFileArrayByte(temp, fiDest))
            {
                cpo.ActionType = ActionType.Edit;
                cpo.DatabaseColumn = cpo.Name;
                cpo.HasInsertScript = true;
                cpo.ChangeType = ChangeType.DifferentFile;
            }
            else
            {
                cpo.DatabaseColumn = "Equal";
            }

            return cpo;
        }
        #endregion

        public static bool IsDatabaseScriptDifferentToFileScript(DatabaseMappingInfo dmi, IObjectMappingInfo omi)
        {
            // Returns true when the object's current database script differs from its file, when
            // the file is missing, or when anything throws. It returns false when the two are
            // byte-equal or when no path can be built. An object no longer in the database is
            // compared as an empty script.
            try
            {
                string databaseObjectScript;
                FileInfo fileToCompare = null;
                ISqlObject foundObject = dmi.DatabaseInfo.GetSqlObjectRefreshed(omi.ObjectType, omi.Schema, omi.Name);
                if (foundObject == null)
                {
                    databaseObjectScript = string.Empty;
                }
                else
                {
                    WrapperContainer.ScriptCreate(foundObject, out databaseObjectScript);
                }

                // Dedicated mappings compare with the LastChanges copy; shared mappings compare
                // with the source-control copy.
                string filePath = dmi.DatabaseSCConnectionInfo.DatabaseModel == DatabaseModel.DedicatedDatabaseModel ? omi.LastChangesPath : omi.SourceControlPath;
                if (string.IsNullOrEmpty(filePath))
                {
                    LogHelper.LogWarning("CheckIfObjectIsDifferentToFile failed:Error in getting path for object: " + omi.Name);
                    return false;
                }

                if (File.Exists(filePath))
                {
                    fileToCompare = new FileInfo(filePath);
                }

                if (fileToCompare != null)
                {
                    // The database script is written to a uniquely named temporary file so that
                    // two files can be compared byte for byte. The temp file is deleted whether or
                    // not they match.
                    string pathToSave = PathHelper.Combine(Settings.TemporaryFolderPath, $"Temp_{Guid.NewGuid()}.sql", PathNormalizeType.LocalDelimiter);
                    File.WriteAllText(pathToSave, databaseObjectScript);
                    FileInfo fiTemp = new FileInfo(pathToSave);

                    if (Comparer.CheckEqualFileArrayByte(fiTemp, fileToCompare) == false)
                    {
                        fiTemp.Delete();
                        return true;
                    }
                    fiTemp.Delete();
                }
                else
                {
                    // A missing file counts as a difference.
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                LogHelper.LogException("CheckIfObjectIsDifferentToFile failed with Exception:", ex);
            }
            // Only reached after an exception, which also counts as a difference.
            return true;
        }

        public static void DeleteMigrationScript(IDatabaseMappingInfo dmi, MigrationScriptContent migScript, string path)
        {
            // Splits FullyQualifiedName at its first dot: dbo.Orders gives schema dbo and name
            // Orders, and a.b.c gives schema a and name b.c. Without a dot the schema length
            // becomes -1, so Substring throws before anything is changed or deleted.
            int nameStartIndex = migScript.FullyQualifiedName.IndexOf(".", StringComparison.Ordinal) + 1;
            string schema = migScript.FullyQualifiedName.Substring(0, nameStartIndex - 1);
            string name = migScript.FullyQualifiedName.Substring(nameStartIndex, migScript.FullyQualifiedName.Length - nameStartIndex);

            // If the object is still mapped, its migration id and old name are cleared, along with
            // the migration id of the first filtered object with the same owner, name and type.
            // The script file is deleted whether or not a mapping was found.
            IObjectMappingInfo omi = dmi.MappedObjects.GetObjectMapping(migScript.SqlObjType, schema, name);
            if (omi != null)
            {
                omi.MigrationScriptUniqueId = Guid.Empty;
                omi.OldObjectName = string.Empty;

                var filteredObject = dmi.Map.FilteredObjectsCollection.FirstOrDefault(item => item.MigrationScriptUniqueId != default(Guid)
                    && item.Owner == omi.Schema && item.Name == omi.Name && item.Type == omi.ObjectType);
                if (filteredObject != null)
                {
                    filteredObject.MigrationScriptUniqueId = Guid.Empty;
                }
            }

            File.Delete(path);
        }

        public static List<string> GetMigScriptsFolderFiles(string path)
        {
            // Returns the full path of every .sql file under path, including subfolders. Unlike
            // GetFolderFiles, it neither trims nor skips any path.
            return FastDirectoryEnumerator.EnumerateFiles(path, "*.sql", SearchOption.AllDirectories)
                .Select(f => f.Path)
                .Where(f => f != null)
                .ToList();
        }

        public static bool IsAcVisible(object window, bool hide = false, bool close = false)
        {
            // Treats window as a shell window frame: an object that is not a frame throws at the
            // cast, and null gives false. When IsVisible returns 0 (S_OK), the frame is hidden if
            // hide is set, otherwise closed if close is set, and the method returns true. If both
            // flags are set, hide wins.
            IVsWindowFrame frame = (IVsWindowFrame)window;
            if (frame != null && frame.IsVisible() == 0)
            {
                if (hide)
                {
                    frame.Hide();
                }
                else if (close)
                {
                    frame.CloseFrame(65792u);
                }
                return true;
            }
            return false;
        }

        internal static SqlConnectionStringBuilder FormatSrvName(INodeInformation nodeInfo)
        {
            // Copies the node's connection string and normalizes only its data source, with IP
            // lookup turned off.
            SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(nodeInfo.Connection.ConnectionString);
            builder.DataSource = FormatServerName(builder.DataSource, false);
            return builder;
        }

        internal static string FormatServerName(string server, bool checkForNameFromIp = true)
        {
            // Replaces local aliases with the machine name and keeps any instance suffix, so
            // .\SQLEXPRESS, localhost\SQLEXPRESS and (local)\SQLEXPRESS all become
            // MACHINE\SQLEXPRESS. The prefix tests are case-sensitive and run in this order.
            try
            {
                if (server.StartsWith("."))
                {
                    string instance = server.Remove(0, 1);
                    server = $"{Environment.MachineName}{instance}";
                }
                else if (server.StartsWith("localhost"))
                {
                    string instance = server.Remove(0, "localhost".Length);
                    server = $"{Environment.MachineName}{instance}";
                }
                else if (server.StartsWith("(local)"))
                {
                    string instance = server.Remove(0, "(local)".Length);
                    server = $"{Environment.MachineName}{instance}";
                }
                else if (checkForNameFromIp && Regex.IsMatch(server, "^\\d"))
                {
                    string originalServer = server;
                    IPAddress ipAddress;
                    string serverName;
                    if (server.Contains("\\"))
                    {
                        int indexOfSlash = originalServer.IndexOf("\\", StringComparison.Ordinal);
                        if (IPAddress.TryParse(originalServer.Substring(0, indexOfSlash), out ipAddress))
                        {
                            // The instance is what remains after removing as many characters as
                            // the parsed address prints with, backslash included.
                            string instance = originalServer.Remove(0, ipAddress.ToString().Length);
                            serverName = GetServerNameFromIpAddress(ipAddress);
                            server = $"{serverName}{instance}";
                        }
                    }
                    else if (IPAddress.TryParse(originalServer, out ipAddress))
                    {
                        serverName = GetServerNameFromIpAddress(ipAddress);
                        server = serverName;
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are logged, and the name is returned as far as it had been rewritten.
                LogHelper.LogException("Error while trying to format the server name from: " + server, ex);
            }
            return server;
        }

        private static string GetServerNameFromIpAddress(IPAddress ip)
        {
            string serverName;
            // Addresses already cached return their stored name without a DNS call.
            if (s_knownIpAddresses.ContainsKey(ip))
            {
                s_knownIpAddresses.TryGetValue(ip, out serverName);
            }
            else
            {
                try
                {
                    // Reverse lookup. If it throws, the address text becomes the name and is
                    // cached as well, so a failing address is not looked up again.
                    serverName = Dns.GetHostEntry(ip).HostName;
                }
                catch (Exception)
                {
                    serverName = ip.ToString();
                }
                if (!s_knownIpAddresses.ContainsKey(ip))
                {
                    s_knownIpAddresses.Add(ip, serverName);
                }
            }
            return serverName;
        }

        internal static string GetSrvNameDbName(SqlConnection connection)
        {
            // Builds a key of the form server-database, such as HOST\INST-Sales, with the server
            // normalized and IP lookup enabled.
            string serverName = FormatServerName(connection.DataSource, true);
            return $"{serverName}-{connection.Database}";
        }

        internal static void GetListOfModifiedObjects(DataTable dt, List<NamedObject> listOfModifiedObjects)
        {
            try
            {
                // Turns rows of a change table into NamedObject entries appended to
                // listOfModifiedObjects, skipping any entry the list already Contains. What counts
                // as a duplicate follows NamedObject's equality. A null table adds nothing; any
                // exception is logged and rethrown.
                if (dt == null)
                {
                    return;
                }

                DataColumn objectNameColumn = dt.Columns[Resource.COL_OBJNAME];
                DataColumn objectIdColumn = dt.Columns[Resource.COL_OBJECTID];
                DataColumn objectTypeColumn = dt.Columns[Resource.COL_OBJTYPE];
                DataColumn eventColumn = dt.Columns[Resource.COL_EVENT];
                DataColumn parentObjectNameColumn = dt.Columns[Resource.COL_PARENTOBJNAME];
                DataColumn parentObjectTypeColumn = dt.Columns[Resource.COL_PARENTOBJTYPE];
                DataColumn databaseNameColumn = dt.Columns[Resource.COL_DATABASENAME];
                DataColumn schemaNameColumn = dt.Columns[Resource.COL_SCHEMANAME];
                DataColumn newObjectNameColumn = dt.Columns[Resource.COL_NEWOBJNAME];

                foreach (DataRow row in dt.Rows)
                {
                    object schemaName = row[schemaNameColumn];
                    // The as cast yields null for DBNull or for a value that is not an int; for
                    // non-rename events that marks the object for deletion below.
                    int? objectId = row[objectIdColumn] as int?;
                    object parentObjectName = row[parentObjectNameColumn];
                    object databaseName = row[databaseNameColumn];
                    object objectName = row[objectNameColumn];
                    object objectType = row[objectTypeColumn];
                    object parentObjectType = row[parentObjectTypeColumn];
                    object newObjectName = row[newObjectNameColumn];
                    NamedObject namedObject;

                    // Renames are handled separately. A top-level table or type rename is recorded
                    // under its new name with the old name kept, and a column rename records its
                    // parent object. Renames of anything else add nothing.
                    if (string.Equals(row[eventColumn].ToString(), "RENAME"))
                    {
                        if (string.IsNullOrEmpty(parentObjectName.ToString()))
                        {
                            if (string.Equals(objectType.ToString(), "TABLE") || string.Equals(objectType.ToString(), "TYPE"))
                            {
                                namedObject = new NamedObject(string.Empty, databaseName.ToString(), GetSqlObjType(objectType.ToString()), schemaName.ToString(), newObjectName.ToString(), objectId);
                                namedObject.OldObjName = objectName.ToString();
                                if (!listOfModifiedObjects.Contains(namedObject))
                                {
                                    listOfModifiedObjects.Add(namedObject);
                                }
                            }
                        }

                        if (string.Equals(objectType.ToString(), "COLUMN"))
                        {
                            namedObject = new NamedObject(string.Empty, databaseName.ToString(), GetSqlObjType(parentObjectType.ToString()), schemaName.ToString(), parentObjectName.ToString(), objectId);
                            if (!listOfModifiedObjects.Contains(namedObject))
                            {
                                listOfModifiedObjects.Add(namedObject);
                            }
                        }
                    }
                    else
                    {
                        // Spaces are removed from the reported type before mapping, so a type name
                        // written as two words is looked up as one word.
                        namedObject = new NamedObject(string.Empty, databaseName.ToString(), GetSqlObjType(objectType.ToString().Replace(" ", string.Empty)), schemaName.ToString(), objectName.ToString(), objectId);
                        // An object without an id is marked for deletion.
                        if (!namedObject.ObjectId.HasValue)
                        {
                            namedObject.MarkedForDeletaion = true;
                        }
                        // Types the mapping does not know (All), and defaults bound to a parent,
                        // are also marked for deletion and keep their parent's name and type.
                        if (namedObject.Type == SqlObjClass.All)
                        {
                            namedObject.MarkedForDeletaion = true;
                            namedObject.ParentObjName = parentObjectName.ToString();
                            namedObject.ParentObjType = parentObjectType.ToString();
                        }
                        if (namedObject.Type == SqlObjClass.Default && !string.IsNullOrEmpty(parentObjectName.ToString()))
                        {
                            namedObject.MarkedForDeletaion = true;
                            namedObject.ParentObjName = parentObjectName.ToString();
                            namedObject.ParentObjType = parentObjectType.ToString();
                        }
                        if (!listOfModifiedObjects.Contains(namedObject))
                        {
                            listOfModifiedObjects.Add(namedObject);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.LogException("Utility::GetListOfModifiedObjects ", ex);
                throw;
            }
        }

        internal static bool IsSsms2012OrNewer(DTE2 dte)
        {
            // True when the DTE version string begins with 201, compared case-insensitively.
            return dte.Version.StartsWith("201", StringComparison.OrdinalIgnoreCase);
        }

        internal static T GetService<T>(this object obj) where T : class
        {
            // Returns null when obj is not a service provider or the service it returns is not a
            // T.
            T service = default(T);
            System.IServiceProvider serviceProvider = obj as System.IServiceProvider;
            if (serviceProvider != null)
            {
                service = serviceProvider.GetService(typeof(T)) as T;
            }
            return service;
        }

        internal static bool DisposeCurrentSCCache(string server, string database)
        {
            // Returns false for a missing server or database name before touching any cache.
            if (string.IsNullOrEmpty(server) || string.IsNullOrEmpty(database))
            {
                return false;
            }

            // The cache wrapper is cleared for this database first, whether or not a matching
            // connection is found below.
            CacheCore.ClearInternalCache(server, database);

            // Only the first key whose server and database match case-insensitively is handled. If
            // its control or connection info is missing, the loop stops and false is returned;
            // otherwise the connection is disconnected, the entry removed and true returned.
            foreach (NamedObject key in SCConnectionsCache.Keys)
            {
                string keyServer = key.Server;
                string keyDatabase = key.Database;
                if (StringUtility.Compare(server, keyServer, true) == 0 && StringUtility.Compare(database, keyDatabase, true) == 0)
                {
                    NativeSCControl scControl = SCConnectionsCache[key] as NativeSCControl;
                    ScConnectionInfoEx connectionInfo = SourceControlExtHelper.MappingAllUsedConnectionsInfo[keyServer, keyDatabase];
                    if (scControl == null || connectionInfo == null)
                    {
                        break;
                    }
                    scControl.Disconnect(connectionInfo.ScConnectionInfo);
                    SCConnectionsCache.Remove(key);
                    // Returning right after Remove means the Hashtable is not enumerated again
                    // after being modified, which would throw.
                    return true;
                }
            }
            return false;
        }

        internal static TreeView GetTreeView(IObjectExplorerService objectExplorer)
        {
            // Reads the tree control from a non-public instance field of the Object Explorer
            // service through reflection, trying the field named tree and then objectExplorerTree.
            // If neither exists, a warning is logged and null is returned.
            FieldInfo treeField = objectExplorer.GetType().GetField("tree", BindingFlags.Instance | BindingFlags.NonPublic);
            if (treeField == null)
            {
                treeField = objectExplorer.GetType().GetField("objectExplorerTree", BindingFlags.Instance | BindingFlags.NonPublic);
            }
            if (treeField == null)
            {
                LogHelper.LogWarning("!!!!Getting object explorer tree failed!!!!");
                return null;
            }
            return (TreeView)treeField.GetValue(objectExplorer);
        }

        internal static bool GetObjectExplorer(out TreeView treeView)
        {
            // The return value is true on failure and false on success, and treeView is set only
            // on success. The service is cached once found.
            if (s_objectExplorer == null)
            {
                s_objectExplorer = SsmsCommandTarget.GetObjectExplorerService();
            }

            treeView = null;
            if (s_objectExplorer == null)
            {
                LogHelper.LogWarning("Getting object explorer failed!");
                return true;
            }

            treeView = GetTreeView(s_objectExplorer);
            if (treeView == null)
            {
                LogHelper.LogWarning("Getting treeView failed!");
                return true;
            }
            return false;
        }

        #region Get file element from path

        private static CommitPageObject DetermineType(CommitPageObject cpo, string onlyInSC, IDatabaseMappingInfo dmi)
        {
            // Role rows are checked for an application role. If the script file defines one with
            // the row's name, the row is replaced by a new one built from that role, with change
            // type OnlyInSourceControl and not marked for processing, whatever the row's original
            // change type was. All other rows pass through unchanged.
            if (cpo.ObjectType == SqlObjClass.Role)
            {
                var sqlObj = GetAppRoleSqlObject(cpo.ObjectType.ToString(), onlyInSC, cpo.Name, dmi.ScConnectionInfo.ScConnectionInfo.SourceControlFolder);
                if (sqlObj != null)
                {
                    Sql2005Role role = sqlObj as Sql2005Role;
                    cpo = new CommitPageObject(false, onlyInSC, role.Name, role.Owner, role.ObjectClass, ChangeType.OnlyInSourceControl, dmi.DatabaseSCConnectionInfo.DatabaseModel == DatabaseModel.SharedDatabaseModel);
                }
            }
            return cpo;
        }

        private static ISqlObject GetAppRoleSqlObject(string type, string sourceControlFilePath, string name, string sourceControlFolder)
        {
            // Parsing happens only for the exact type word Role. The file under
            // sourceControlFolder is then loaded as a metadata source and searched for an
            // application role called name, using the script's own case sensitivity. Any other
            // type returns null without opening the file.
            ISqlObject sqlObject = null;
            if (type.Equals("Role"))
            {
                FileInfo file = new FileInfo(sourceControlFolder + "\\" + sourceControlFilePath);
                MetadataSource metaSource = new MetadataSource(new FileStream(string.Format(@"{0}\{1}", file.DirectoryName, file.Name), FileMode.Open, FileAccess.Read));
                Scripting scripting = new Scripting();
                scripting.Init(metaSource);
                scripting.Reload();
                sqlObject = scripting.GetObject(SqlObjClass.AppRole, name, scripting.Description.IsCaseInsensitive);
            }
            return sqlObject;
        }
        #endregion

        #region Compare Objects for CommitPage - Shared/Dedicated
        private static void CompareObjectsForCommitPageShared(SourceControlUI.UI.Controls.ActionCenter cp, CancellationToken ct)
        {
            // Shared model: each database object is scripted and compared byte for byte with its
            // file in the source-control folder. Source-control files that no object claimed are
            // then checked against the database. Cancellation passes straight to the caller; other
            // exceptions are logged and rethrown.
            try
            {
                DatabaseMappingInfo dmi = (DatabaseMappingInfo)cp.Dmi;

                // Reloads metadata, clears the previous results and returns every .sql path in the
                // source-control folder outside the script subfolders. Entries are removed as
                // database objects claim them.
                List<string> allSourceControlFilePaths = LoadMetadataForDbAndSourceControlFolder(ct, dmi);

                cp.SetLoadingMessage(GuiStrings.COMMIT_PAGE_LOADING_DB_ITEMS);

                // Must run before any IsObjectExcluded call, since that method reads the lists
                // filled here.
                FillListsOfExcludedItems(dmi);

                // The maximum counts every database object, but only non-excluded objects that
                // reach the end of the loop advance the bar.
                int progressMaximum = dmi.InvalidateDatabase.Objects.Count;

                cp.SetLoadingMessage(string.Format(GuiStrings.COMMIT_PAGE_COMPARING_OBJECTS, 0, progressMaximum));
                cp.SetProgressBarMaximum(progressMaximum);

                int iteration = 0;
                //Compare database objects with source control folder files
                foreach (var databaseObject in dmi.InvalidateDatabase.Objects)
                {
                    if (ct.IsCancellationRequested)
                        ct.ThrowIfCancellationRequested();

                    var omi = databaseObject.Value;
                    // A table counts as having static data if any filtered object with the same
                    // name has an insert script; the match uses the name only.
                    if (dmi.Map.FilteredObjectsCollection.FirstOrDefault(a => a.Name == omi.Name && a.HasInsertScript) != null)
                    {
                        omi.HasInsertScript = true;
                    }

                    if (!(IsObjectExcluded(s_listOfExcludedObjects, omi.ObjectType, omi.Schema, omi.Name)
                        || IsObjectExcluded(s_listOfExcludedSCObjects, omi.ObjectType, omi.Schema, omi.Name)))
                    {
                        string databaseObjectScript = string.Empty;

                        string localSourceControlPath = omi.SourceControlPath;
                        // An object without a source-control path is flagged and skipped, so it
                        // appears in no result list.
                        if (string.IsNullOrEmpty(localSourceControlPath))
                        {
                            ErrorsComparingObjects = true;
                            continue;
                        }

                        if (!File.Exists(localSourceControlPath)) //Objekat je u bazi, a ne postoji u folderu
                        {
                            s_onlyInDatabaseDatabaseSourceControl.Add(omi);
                        }
                        else                                      //Objekat postoji u folderu
                        {
                            //get object with all options
                            ISqlObject foundObject = dmi.DatabaseInfo.GetSqlObject(omi.ObjectType, omi.Schema, omi.Name, OptionalAction.FallbackScGeneration);
                            // If the object cannot be found, the script stays empty, and the
                            // comparison reports a difference unless the file is empty as well.
                            if (foundObject != null)
                            {
                                databaseObjectScript = WrapperContainer.SetDifferentScriptOptions(foundObject);
                            }
                          
                            // Claimed files are removed so that the second loop sees only files
                            // with no database counterpart.
                            allSourceControlFilePaths.Remove(omi.RelativePath);
                            //compare files
                            if ((File.GetAttributes(localSourceControlPath) & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                            {
                                // A read-only file in the working folder is made writable here, as
                                // a side effect of the comparison.
                                File.SetAttributes(localSourceControlPath, FileAttributes.Normal);
                            }
                            FileInfo fiDest = new FileInfo(localSourceControlPath);

                            // Writing the database script to a uniquely named temporary file lets
                            // Comparer work on two files.
                            string pathToSave = PathHelper.Combine(Settings.TemporaryFolderPath, $"Temp_{Guid.NewGuid()}.sql", PathNormalizeType.LocalDelimiter);
                            File.WriteAllText(pathToSave, databaseObjectScript);

                            FileInfo fiTemp = new FileInfo(pathToSave);

                            if (false == Comparer.CheckEqualFileArrayByte(fiTemp, fiDest))
                            {
                                s_differentFilesDatabaseSourceControl.Add(omi.RelativePath);
                            }
                            fiTemp.Delete();
                        }

                        ObjectMappingInfo omiStatic = null;

                        //check Static Data
                        if ((omi.ObjectType == SqlObjClass.Table) && (omi.HasInsertScript == true))
                        {
                            // Static data is tracked through a companion mapping named after the
                            // table with the [Data] suffix, for example Customer [Data].
                            omiStatic = new ObjectMappingInfo(dmi, omi.Schema, omi.Name + " [Data]", SqlObjClass.StaticData, true);
                        }

                        if (omiStatic != null)
                        {
                            string staticDataPathLocal = omiStatic.SourceControlPath;

                            if (!File.Exists(staticDataPathLocal)) //Objekat je u bazi, a ne postoji u folderu
                            {
                                s_onlyInDatabaseDatabaseSourceControl.Add(omiStatic);
                            }
                            else                                                       //Objekat postoji u folderu
                            {
                                //write static data from database
                                IEnumerable<string> staticData = WrapperContainer.GetStaticDataScriptArray(omiStatic.Schema, omiStatic.Name, omiStatic.Database);

                                allSourceControlFilePaths.Remove(omiStatic.RelativePath);

                                FileInfo temp = WriteStaticDataToTempFile(staticData);
                                FileInfo fiDest = new FileInfo(staticDataPathLocal);

                                // If the data could not be written out, the rest of this object's
                                // work is skipped, including the progress update.
                                if (temp == null)
                                {
                                    continue;
                                }
                                if (false == Comparer.CheckEqualFileArrayByte(temp, fiDest))
                                {
                                    s_differentFilesDatabaseSourceControl.Add(omiStatic.RelativePath);
                                }
                                temp.Delete();
                            }
                        }

                        iteration++;
                        cp.FillProgressBar(iteration);
                        cp.SetLoadingMessage(string.Format(GuiStrings.COMMIT_PAGE_COMPARING_OBJECTS, iteration, progressMaximum));
                    }
                }

                //getting the rest of the static data script
                foreach (var file in allSourceControlFilePaths)
                {
                    if (ct.IsCancellationRequested)
                        ct.ThrowIfCancellationRequested();

                    string staticDataTableName;
                    string name;
                    string schema;
                    string objType;

                    //this mark that single file should be skipped
                    if (file.StartsWith(".") || file.StartsWith("DatabaseScript"))
                    {
                        // Paths starting with a dot or with DatabaseScript are neither reported
                        // nor looked up in the database.
                        continue;
                    }

                    // Unparseable or excluded files are skipped. The parsed type, schema and name
                    // come back through the out parameters for use below.
                    var shouldExclude = ExcludeObject(file, out schema, out name, out objType);

                    if (shouldExclude)
                        continue;

                    //if special static data, filter additionally
                    if (file.Contains(@"[Data]"))
                    {
                        // The table name is the parsed name before the [Data] suffix. A suffix at
                        // position 0, or none at all, is logged and the file skipped.
                        int dataIndex = name.IndexOf(@" [Data]");
                        if (dataIndex > 0)
                        {
                            staticDataTableName = name.Remove(dataIndex);
                        }
                        else
                        {
                            staticDataTableName = string.Empty;
                        }
                        if (staticDataTableName == string.Empty)
                        {
                            LogHelper.LogWarning("Unable to extract table name from static data path:" + file);
                            continue;
                        }
                       
                        // Static data for a table not in the filtered collection is ignored. If
                        // the table no longer has an insert script, its data file counts as
                        // source-control-only.
                        var staticTable = dmi.Map.FilteredObjectsCollection.FirstOrDefault(a => a.Name == staticDataTableName);
                        if (staticTable == null)
                        {
                            continue;
                        }

                        if (!staticTable.HasInsertScript)
                        {
                            s_onlyInSourceControlDatabaseSourceControl.Add(file);
                            continue;
                        }

                    }

                    bool isAppRoleCpo = false;
                    // A role file may define an application role. In that case the database lookup
                    // uses the role's own class, owner and name instead of the values taken from
                    // the path.
                    ISqlObject appRoleSqlObject = GetAppRoleSqlObject(objType, file, name, dmi.ScConnectionInfo.ScConnectionInfo.SourceControlFolder);
                    if (appRoleSqlObject != null)
                    {
                        isAppRoleCpo = true;
                    }

                    ISqlObject foundObject;
                    if (isAppRoleCpo)
                    {
                        foundObject = dmi.DatabaseInfo.GetSqlObject(appRoleSqlObject.ObjectClass, appRoleSqlObject.Owner, appRoleSqlObject.Name, OptionalAction.FallbackScGeneration);
                    }
                    else
                    {
                        foundObject = dmi.DatabaseInfo.GetSqlObject(GetSqlObjType(objType), schema, name, OptionalAction.FallbackScGeneration);
                    }

                    // Only a missing database object produces a result here; a file whose object
                    // exists adds nothing.
                    if (foundObject == null)
                    {
                        s_onlyInSourceControlDatabaseSourceControl.Add(file);
                    }
                    // The counter advances, but this loop does not update the progress bar.
                    iteration++;
                }
            }
            catch (OperationCanceledException)
            {
                throw;
            }
            catch(Exception e)
            {
                LogHelper.LogException("Utility::COFCPS", e);
                throw;
            }
        }

        private static void CompareObjectsForCommitPageDedicated(SourceControlUI.UI.Controls.ActionCenter cp, CancellationToken ct)
        {
            // Dedicated model: a three-way comparison of database, LastChanges snapshot and
            // source-control folder. Rules then turn pairs of one-sided changes into conflicts,
            // drop changes to deleted files, and queue LastChanges deletions and copies, which are
            // applied at the end.
            DatabaseMappingInfo dmi = (DatabaseMappingInfo)cp.Dmi;

            try
            {
                // Must come first: it clears all object result lists, including both LastChanges
                // queues, before anything is added.
                List<string> allSourceControlFilePaths = LoadMetadataForDbAndSourceControlFolder(ct, dmi);

                //ensure that last changes folder exists
                if (!Directory.Exists(dmi.ScConnectionInfo.ScConnectionInfo.LastChangesFolder))
                {
                    Directory.CreateDirectory(dmi.ScConnectionInfo.ScConnectionInfo.LastChangesFolder);
                }

                //get all files in last changes folder

                List<string> lastChangesFolderFiles = GetFolderFiles(dmi.ScConnectionInfo.ScConnectionInfo.LastChangesFolder);

                cp.SetLoadingMessage(GuiStrings.COMMIT_PAGE_LOADING_DB_ITEMS);

                // The exclusion lists must be filled before the LastChanges files are seeded
                // below, because seeding calls ExcludeObject.
                FillListsOfExcludedItems(dmi);

                //filter just neccessary folder files
                GetLastChangesFolderFiles(lastChangesFolderFiles, dmi);
                
                // The same list object as allSourceControlFilePaths, counted here before the first
                // pass removes entries from it.
                IEnumerable<string> allStaticData = allSourceControlFilePaths;

                // The maximum is the number of database objects plus the number of source-control
                // files. The second pass starts counting at the database object count.
                int progressMaximum = dmi.InvalidateDatabase.Objects.Count + allStaticData.Count();

                cp.SetLoadingMessage(string.Format(GuiStrings.COMMIT_PAGE_COMPARING_OBJECTS, 0, progressMaximum));
                cp.SetProgressBarMaximum(progressMaximum);
                //1th
                CompareDatabaseObjectsWithLastChanges(cp, ct, dmi, allSourceControlFilePaths, progressMaximum);
                //2th
                CompareLastChangesWithSourceControlFolder(cp, ct, allSourceControlFilePaths, dmi, lastChangesFolderFiles,
                    dmi.InvalidateDatabase.Objects.Count, progressMaximum);
                // Files that are in LastChanges but no longer in source control were removed from
                // source control.
                s_onlyInLastChangesLastChangesSourceControl = (lastChangesFolderFiles.Except(allSourceControlFilePaths)).ToList();

                List<string> filesToErase = new List<string>();
                // A file changed in the database and also changed in source control becomes a
                // conflict. A file changed in the database but deleted from source control is
                // marked for removal from the database changes.
                foreach (var fileChanged in s_changedFilesDatabaseLastChanges)
                {
                    if (ct.IsCancellationRequested)
                        ct.ThrowIfCancellationRequested();

                    if (s_changedFilesLastChangesSourceControl.Contains(fileChanged))
                    {
                        s_conflictedFiles.Add(fileChanged);
                        s_changedFilesLastChangesSourceControl.Remove(fileChanged);
                    }
                    if (s_onlyInLastChangesLastChangesSourceControl.Contains(fileChanged))
                    {
                        filesToErase.Add(fileChanged);
                    }
                }

                // Conflicts and database changes to deleted files are removed afterwards, because
                // the list iterated above cannot be modified during that loop.
                foreach (var resFile in s_conflictedFiles)
                {
                    //db -> remove unique items from db
                    s_changedFilesDatabaseLastChanges.Remove(resFile);
                }
                foreach (var changedFile in filesToErase)
                {
                    //db -> remove unique items from db
                    s_changedFilesDatabaseLastChanges.Remove(changedFile);
                }

                //LC -> remove common items from LC
                foreach (var fileOnlyInDb in s_onlyInLastChangesDatabaseLastChanges)
                {
                    // A file removed from the database no longer counts as changed in source
                    // control. A file removed from both sides is queued for deletion from
                    // LastChanges instead of being reported.
                    if (s_changedFilesLastChangesSourceControl.Contains(fileOnlyInDb))
                    {
                        s_changedFilesLastChangesSourceControl.Remove(fileOnlyInDb);
                    }
                    if (s_onlyInLastChangesLastChangesSourceControl.Contains(fileOnlyInDb))
                    {
                        s_onlyInLastChangesLastChangesSourceControl.Remove(fileOnlyInDb);
                        s_filesForDeletionFromLastChanges.Add(fileOnlyInDb);
                    }
                }

                // Queued files are taken out of the removed-from-database list. For example,
                // Tables\dbo.Old.sql, still in LastChanges after its table was dropped and its
                // file deleted from source control, ends up only in the deletion queue and gets no
                // commit row.
                foreach (var fileToDelete in s_filesForDeletionFromLastChanges)
                {
                    s_onlyInLastChangesDatabaseLastChanges.Remove(fileToDelete);
                }
            }
            catch (OperationCanceledException)
            {
                throw;
            }
            catch (Exception e)
            {
                LogHelper.LogException("Utility::COFCPD", e); 
                throw;
            }

            // The queued LastChanges edits run only after the comparison succeeds; an exception or
            // cancellation above leaves the method before this point.
            DeleteObsoleteLastChangesFiles(dmi);
            AddSameFilesToLastChangesFolder(dmi);
        }

        private static List<string> LoadMetadataForDbAndSourceControlFolder(CancellationToken ct,
            DatabaseMappingInfo dmi)
        {
            // Starts the metadata reload as a task. Only its completion matters here, never a
            // result value.
            var cancelableTask = dmi.InvalidateDatabase.InvalidateMetadata();
            // Any completed status ends this polling loop, and a faulted or cancelled reload then
            // throws. The cancellation token is the only other way out, and it also cancels the
            // metadata reload before throwing. The loop polls without sleeping, so it keeps a
            // thread busy until the reload finishes.
            while (!cancelableTask.IsCompleted)
            {
                if (ct.IsCancellationRequested)
                {
                    dmi.InvalidateDatabase.CancelReloadMetadata();
                    ct.ThrowIfCancellationRequested();
                }
            }
            // Wait rethrows a faulted or cancelled reload, wrapped in an AggregateException.
            cancelableTask.Wait();

            // Results and datasource rows are cleared only after the reload finishes, so a run
            // cancelled during the reload leaves the earlier results intact.
            ClearComparisonResults(dmi);
            if (ct.IsCancellationRequested)
                ct.ThrowIfCancellationRequested();

            // Relative paths of all .sql files under the source-control folder, excluding the
            // script subfolders.
            var allSourceControlFilePaths = GetFolderFiles(dmi.ScConnectionInfo.ScConnectionInfo.SourceControlFolder);

            if (ct.IsCancellationRequested)
                ct.ThrowIfCancellationRequested();

            return allSourceControlFilePaths;
        }

        #region 2comparison
        private static void CompareLastChangesWithSourceControlFolder(SourceControlUI.UI.Controls.ActionCenter cp, CancellationToken ct, List<string> sourceControlFilePaths, DatabaseMappingInfo dmi, List<string> lastChangesFolderFiles, int iteration, int progressMaximum)
        {
            // Second dedicated pass over the source-control files the first pass did not claim.
            // The counter continues from the database object count passed in, so the progress bar
            // covers both passes.
            int recomputed = iteration;

            foreach (var file in sourceControlFilePaths)
            {
                if (ct.IsCancellationRequested)
                    ct.ThrowIfCancellationRequested();

                string staticDataTableName;
                string name;
                string schema;
                string objType;

                // Entries starting with a dot or with DatabaseScript are skipped without advancing
                // the counter.
                if (file.StartsWith(".") || file.StartsWith("DatabaseScript"))
                {
                    continue;
                }

                //last changes comparison
                var shouldExclude = ExcludeObject(file, out schema, out name, out objType);

                if (shouldExclude)
                    continue;

                // Static data files are kept only while their table is in the filtered collection.
                // Unlike the shared pass, the insert-script flag is not checked here.
                if (file.Contains("[Data]"))
                {
                    int dataIndex = name.IndexOf(" [Data]");
                    if (dataIndex > 0)
                    {
                        staticDataTableName = name.Remove(dataIndex);
                    }
                    else
                    {
                        staticDataTableName = string.Empty;
                    }
                    if (staticDataTableName == string.Empty)
                    {
                        LogHelper.LogWarning("Unable to extract table name from static data path:" + file);
                        continue;
                    }

                    var staticTable = dmi.Map.FilteredObjectsCollection.FirstOrDefault(a => a.Name == staticDataTableName);
                    if (staticTable == null)
                        continue;
                }

                // LastChanges paths are relative in the same form, so a plain IndexOf finds the
                // counterpart.
                int indexOfFileInLastChangesFolder = lastChangesFolderFiles.IndexOf(file);

                if (indexOfFileInLastChangesFolder > -1)                 //The file exists in LatChanges
                {
                    FileInfo scFile = new FileInfo(dmi.ScConnectionInfo.ScConnectionInfo.SourceControlFolder + "\\" + file);
                    FileInfo lcFile = new FileInfo(dmi.ScConnectionInfo.ScConnectionInfo.LastChangesFolder + "\\" + lastChangesFolderFiles.ElementAt(indexOfFileInLastChangesFolder));

                    // Source control differs from the snapshot, so the file counts as changed in
                    // source control.
                    if (Comparer.CheckEqualFileArrayByte(scFile, lcFile) == false)
                    {
                        s_changedFilesLastChangesSourceControl.Add(file);
                    }
                }
                else                                                     //The file does not exist
                {
                    // With no snapshot copy, the file is compared with the database directly. A
                    // missing object makes it source-control-only, differing scripts make it
                    // DifferentFile, and matching scripts queue it for copying into LastChanges.
                    var isAppRoleCpo = false;
                    ISqlObject appRoleSqlObject = GetAppRoleSqlObject(objType, file, name, dmi.ScConnectionInfo.ScConnectionInfo.SourceControlFolder);
                    if (appRoleSqlObject != null)
                    {
                        isAppRoleCpo = true;
                    }

                    ISqlObject foundObject;
                    if (isAppRoleCpo)
                    {
                        foundObject = dmi.DatabaseInfo.GetSqlObject(appRoleSqlObject.ObjectClass, appRoleSqlObject.Owner, appRoleSqlObject.Name, OptionalAction.FallbackScGeneration);
                    }
                    else
                    {
                        foundObject = dmi.DatabaseInfo.GetSqlObject(GetSqlObjType(objType), schema, name, OptionalAction.FallbackScGeneration);
                    }

                    if (foundObject == null)            //only in SC folder
                    {
                        s_onlyInSourceControlDatabaseSourceControl.Add(file);
                    }
                    else
                    {
                        //get object with all options
                        string foundObjectScript;
                        WrapperContainer.ScriptCreate(foundObject, out foundObjectScript);

                        FileInfo scFile = new FileInfo(dmi.ScConnectionInfo.ScConnectionInfo.SourceControlFolder + "\\" + file);
                        string pathToSave = PathHelper.Combine(Settings.TemporaryFolderPath, $"Temp_{Guid.NewGuid()}.sql", PathNormalizeType.LocalDelimiter);
                        File.WriteAllText(pathToSave, foundObjectScript);
                        FileInfo fiTemp = new FileInfo(pathToSave);

                        if (Comparer.CheckEqualFileArrayByte(fiTemp, scFile) == false)
                        {
                            s_differentFilesDatabaseSourceControl.Add(file);
                        }
                        else
                        {
                            s_filesForAddingToLastChanges.Add(file);
                        }

                        fiTemp.Delete();
                    }

                }
                recomputed++;
                cp.FillProgressBar(recomputed);
                cp.SetLoadingMessage(string.Format(GuiStrings.COMMIT_PAGE_COMPARING_OBJECTS, recomputed, progressMaximum));
            }
        }

        private static void CompareDatabaseObjectsWithLastChanges(SourceControlUI.UI.Controls.ActionCenter cp, CancellationToken ct, DatabaseMappingInfo dmi, List<string> sourceControlFolderFiles, int progressMaximum)
        {
            // First dedicated pass: each database object is compared with its LastChanges copy or,
            // where none exists, with its source-control file. Null and excluded objects are
            // skipped without advancing progress.
            int recomputed = 0;
            foreach (var databaseObject in dmi.InvalidateDatabase.Objects)
            {
                if (ct.IsCancellationRequested)
                    ct.ThrowIfCancellationRequested();

                var omi = databaseObject.Value;

                if (omi == null)
                    continue;

                if(dmi.Map.FilteredObjectsCollection.FirstOrDefault(a => a.Name == omi.Name && a.HasInsertScript) != null)
                {
                    omi.HasInsertScript = true;
                }

                if (IsObjectExcluded(s_listOfExcludedObjects, omi.ObjectType, omi.Schema, omi.Name)
                    || IsObjectExcluded(s_listOfExcludedSCObjects, omi.ObjectType, omi.Schema, omi.Name))
                    continue;

                string databaseObjectScript;

                string localLastChangesPath = omi.LastChangesPath;

                if (string.IsNullOrEmpty(localLastChangesPath))
                {
                    ErrorsComparingObjects = true;
                    continue;
                }

                if (!File.Exists(localLastChangesPath))                    //The object is in the database, but is not in the folder
                {
                    // Falling back to the source-control file handles objects not yet in the
                    // snapshot. A match queues the source-control copy for adding to LastChanges.
                    localLastChangesPath = omi.SourceControlPath;

                    if (string.IsNullOrEmpty(localLastChangesPath))
                    {
                        ErrorsComparingObjects = true;
                        continue;
                    }
                    
                    if (!File.Exists(localLastChangesPath))
                    {
                        s_onlyInDatabaseDatabaseSourceControl.Add(omi);
                    }
                    else
                    {
                        //get object with all options                        
                        databaseObjectScript = WrapperContainer.GetObjectScript(omi.SqlObjectInfo, OptionalAction.FallbackScGeneration);

                        // Claimed so that the second pass does not process this file again.
                        sourceControlFolderFiles.Remove(omi.RelativePath);

                        FileInfo fiDest = new FileInfo(localLastChangesPath);

                        string pathToSave = PathHelper.Combine(Settings.TemporaryFolderPath, $"Temp_{Guid.NewGuid()}.sql", PathNormalizeType.LocalDelimiter);
                        File.WriteAllText(pathToSave, databaseObjectScript);
                        FileInfo fiTemp = new FileInfo(pathToSave);

                        if (Comparer.CheckEqualFileArrayByte(fiTemp, fiDest) == false)
                        {
                            s_differentFilesDatabaseSourceControl.Add(omi.RelativePath);
                        }
                        else
                        {
                            s_filesForAddingToLastChanges.Add(omi.RelativePath);
                        }

                        fiTemp.Delete();
                    }
                }
                else                                                    //Objekat postoji u folderu
                {
                    databaseObjectScript = WrapperContainer.GetObjectScript(omi.SqlObjectInfo, OptionalAction.FallbackScGeneration);
        
                    // The object still exists, so its LastChanges file does not count as removed
                    // from the database.
                    s_onlyInLastChangesDatabaseLastChanges.Remove(omi.RelativePath);

                    FileInfo fiDest = new FileInfo(localLastChangesPath);
                    string pathToSave = PathHelper.Combine(Settings.TemporaryFolderPath, $"Temp_{Guid.NewGuid()}.sql", PathNormalizeType.LocalDelimiter);
                    File.WriteAllText(pathToSave, databaseObjectScript);
                    FileInfo fiTemp = new FileInfo(pathToSave);


                    // The database differs from the snapshot, so the file counts as changed in the
                    // database.
                    if (Comparer.CheckEqualFileArrayByte(fiTemp, fiDest) == false)
                    {
                        s_changedFilesDatabaseLastChanges.Add(omi.RelativePath);
                    }
                     
                    fiTemp.Delete();

                }

                // ComparisonOfStaticData returns true only when it stopped early, so the progress
                // bar advances only when it returns false.
                if (!ComparisonOfStaticData(dmi, sourceControlFolderFiles, omi))
                {
                    recomputed++;
                    cp.FillProgressBar(recomputed);
                    cp.SetLoadingMessage(string.Format(GuiStrings.COMMIT_PAGE_COMPARING_OBJECTS, recomputed, progressMaximum));
                }
            }


        }
        
        /// <summary>
        /// Separated comparison for static data
        /// </summary>
        /// <param name="dmi"></param>
        /// <param name="sourceControlFolderFiles"></param>
        /// <param name="omi"></param>
        /// <returns></returns>
        private static bool ComparisonOfStaticData(DatabaseMappingInfo dmi, List<string> sourceControlFolderFiles, IObjectMappingInfo omi)
        {
            // Applies the object pass's three-way logic to a table's [Data] companion. Returns
            // false when there is nothing to compare or the comparison finished, and true when it
            // stopped early on exclusion, a missing path or a failed temp write.
            ObjectMappingInfo omiStatic = null;

            //check Static Data
            if ((omi.ObjectType == SqlObjClass.Table) && (omi.HasInsertScript == true))
            {
                omiStatic = new ObjectMappingInfo(dmi, omi.Schema, omi.Name + " [Data]", SqlObjClass.StaticData, true);
            }

            if (omiStatic == null)
            {
                return false;
            }

            // Only the source-control object list is checked here, together with the type and
            // schema exclusions.
            if (IsObjectExcluded(s_listOfExcludedSCObjects, omiStatic.ObjectType, omiStatic.Schema, omiStatic.Name))
            {
                return true;
            }

            string localLastChangesPath = omiStatic.LastChangesPath;

            if (string.IsNullOrEmpty(localLastChangesPath))
            {
                ErrorsComparingObjects = true;
                return true;
            }

            if (!File.Exists(localLastChangesPath))                    //Object is in the database, but it does not exist in the folder
            {
                localLastChangesPath = omiStatic.SourceControlPath;
                if (string.IsNullOrEmpty(localLastChangesPath))
                {
                    ErrorsComparingObjects = true;
                    return true;
                }
                if (!File.Exists(localLastChangesPath))
                {
                    s_onlyInDatabaseDatabaseSourceControl.Add(omiStatic);
                }
                else
                {
                    //write static data from database
                    IEnumerable<string> staticData = WrapperContainer.GetStaticDataScriptArray(omiStatic.Schema, omiStatic.Name, omiStatic.Database);

                    sourceControlFolderFiles.Remove(omiStatic.RelativePath);

                    FileInfo temp = WriteStaticDataToTempFile(staticData);
                    FileInfo fiDest = new FileInfo(localLastChangesPath);

                    if (temp == null)
                    {
                        return true;
                    }

                    if (Comparer.CheckEqualFileArrayByte(temp, fiDest) == false)
                    {
                        s_differentFilesDatabaseSourceControl.Add(omiStatic.RelativePath);
                    }
                    else
                    {
                        s_filesForAddingToLastChanges.Add(omiStatic.RelativePath);
                    }
                    temp.Delete();
                }
            }
            else                                                       //Object exists in the folder
            {
                //write static data from database
                IEnumerable<string> staticData = WrapperContainer.GetStaticDataScriptArray(omiStatic.Schema, omiStatic.Name, omiStatic.Database);

                s_onlyInLastChangesDatabaseLastChanges.Remove(omiStatic.RelativePath);

                FileInfo temp = WriteStaticDataToTempFile(staticData);
                FileInfo fiDest = new FileInfo(localLastChangesPath);

                if (temp == null)
                {
                    return true;
                }
                if (Comparer.CheckEqualFileArrayByte(temp, fiDest) == false)
                {
                    s_changedFilesDatabaseLastChanges.Add(omiStatic.RelativePath);
                }
                temp.Delete();
            }

            return false;
        }

        private static void GetLastChangesFolderFiles(IEnumerable<string> lastChangesFolderFiles, DatabaseMappingInfo dmi)
        {
            // Seeds the removed-from-database list with every parseable, non-excluded LastChanges
            // file. The first pass then removes each one that still has a database object.
            foreach (var file in lastChangesFolderFiles)
            {
                string name;
                string schema;
                string objType;
               
                var shouldExclude = ExcludeObject(file, out schema, out name, out objType);

                if (shouldExclude)
                    continue;

                s_onlyInLastChangesDatabaseLastChanges.Add(file);
            }
        }

        private static void GetLastChangesCustomScriptsFolderFiles(IEnumerable<string> lastChangesFolderFiles, DatabaseMappingInfo dmi)
        {
            // The same seeding for scripts. Every parseable, non-excluded LastChanges script
            // starts out as removed and is taken off the list once it is found in the scripts
            // folder.
            foreach (var file in lastChangesFolderFiles)
            {
                string name;
                string schema;
                string objType;

                var shouldExclude = ExcludeObject(file, out schema, out name, out objType);

                if (shouldExclude)
                    continue;

                s_onlyInLastChangesCustomScriptsLastChanges.Add(file);
            }
        }

        private static bool ExcludeObject(string file, out string schema, out string name, out string type)
        {
            // Returns true, meaning skip, when the path cannot be parsed or when its type, schema
            // or name is excluded by the object list or by the source-control object list.
            ReturnSchemaTypeAndNameFromPath(file, out type, out schema, out name);

            if (name == null || schema == null || type == null)
            {
                LogHelper.LogWarning("Unable to create object elements from path:" + file);
                return true;
            }

            if (IsObjectExcluded(s_listOfExcludedObjects, GetSqlObjType(type), schema, name))
            {
                return true;
            }

            if (IsObjectExcluded(s_listOfExcludedSCObjects, GetSqlObjType(type), schema, name))
            {
                return true;
            }

            return false;
        }

        private static List<string> GetFolderFiles(string path)
        {
            // Makes each full path relative by dropping path and one separator, so with path
            // C:\Repo the file C:\Repo\Tables\dbo.T.sql becomes Tables\dbo.T.sql. Files under
            // CustomScripts or MigrationScripts are left out; the script passes handle them.
            int lengthOfPath = path.Length + 1;
            return FastDirectoryEnumerator.EnumerateFiles(path, "*.sql", SearchOption.AllDirectories)
                .Select(f =>
                {
                    var removeTemp = f.Path.Remove(0, lengthOfPath);
                    if (removeTemp.StartsWith("CustomScripts") || removeTemp.StartsWith("MigrationScripts"))
                        return null;
                    return f.Path.Remove(0, lengthOfPath);
                })
                .Where(f => f != null)
                .ToList();
        }
        #endregion

        #endregion

        #region Compare Objects for CommitPage - Custom Scripts

        private static void CompareObjectsForCommitPageCustomScriptsDedicated(SourceControlUI.UI.Controls.ActionCenter cp,
            CancellationToken ct, bool isMigrationScripts = false)
        {
            // Dedicated three-way comparison for custom scripts or, with isMigrationScripts set,
            // for migration scripts, with the scripts folder taking the database's place. The flow
            // follows the object passes: scripts against LastChanges or source control, then
            // source-control scripts against LastChanges, then the conflict and deletion rules,
            // then the queued LastChanges edits.
            DatabaseMappingInfo dmi = (DatabaseMappingInfo) cp.Dmi;

            try
            {
                string customScriptsPath;
                int customScriptsLastChangesBasePath;
                int customScriptsSourceControlBasePath;

                // Only entries containing this pass's keyword are cleared, so custom-script
                // results survive the later migration pass.
                ClearComparisonResultsCustomScripts(isMigrationScripts);

                if (ct.IsCancellationRequested)
                    ct.ThrowIfCancellationRequested();

                string partOfThePath;
                if (isMigrationScripts)
                {
                    customScriptsPath = dmi.MigrationScriptsPath;
                    partOfThePath = "MigrationScripts";
                    LogHelper.LogInformation("CompareObjMigScriptsDedicated started.");

                }
                else
                {
                    customScriptsPath = dmi.ScConnectionInfo.ScConnectionInfo.CustomScriptsFolderLocation;

                    // A configured custom scripts folder that does not exist is created, so the
                    // enumeration below finds an empty folder instead of a missing one.
                    if (!string.IsNullOrEmpty(customScriptsPath) && !Directory.Exists(customScriptsPath))
                    {
                        Directory.CreateDirectory(dmi.ScConnectionInfo.ScConnectionInfo.CustomScriptsFolderLocation);
                    }
                    
                    partOfThePath = "CustomScripts";
                    LogHelper.LogInformation("CompareObjCustomScriptsDedicated started.");
                }

                LogHelper.LogInformation("Loading scripts files.");
                // Length of the scripts folder plus its separator. Removing that prefix and adding
                // CustomScripts\ or MigrationScripts\ makes the paths look like repository paths,
                // so D:\Scripts\a\b.sql becomes CustomScripts\a\b.sql. A null or empty folder
                // gives an empty list.
                var customScriptPath = (customScriptsPath?.Length ?? 0) + 1;

                List<string> allCustomScriptFilePaths;
                if (!string.IsNullOrEmpty(customScriptsPath))
                {
                    allCustomScriptFilePaths = FastDirectoryEnumerator.EnumerateFiles(customScriptsPath, "*", SearchOption.AllDirectories)
                        .Select(f => f.Path.Remove(0, customScriptPath).Insert(0, $"{partOfThePath}\\")).ToList();
                }
                else
                    allCustomScriptFilePaths = new List<string>();

                // For migration scripts, LastChanges paths are cut at the first occurrence of the
                // LastChanges folder name, so they keep a LastChanges\ prefix. For custom scripts
                // they are made relative to the LastChanges folder.
                if (isMigrationScripts)
                {
                    customScriptsLastChangesBasePath =
                        dmi.ScConnectionInfo.ScConnectionInfo.LastChangesFolder.IndexOf("LastChanges", StringComparison.Ordinal);
                }
                else
                {
                    customScriptsLastChangesBasePath =
                        dmi.ScConnectionInfo.ScConnectionInfo.LastChangesFolder.Length + 1;
                }


                LogHelper.LogInformation("Loading last changes files.");
                var scriptsLastChangesPath = $@"{dmi.ScConnectionInfo.ScConnectionInfo.LastChangesFolder}\{partOfThePath}";
                List<string> allCustomScriptsLastChangesFilePaths;
                if (Directory.Exists(scriptsLastChangesPath))
                {
                    // Paths under the snapshot's script subfolder, or an empty list when that
                    // subfolder does not exist yet.
                    allCustomScriptsLastChangesFilePaths = FastDirectoryEnumerator.EnumerateFiles(scriptsLastChangesPath, "*", SearchOption.AllDirectories)
                    .Select(f => f.Path.Remove(0, customScriptsLastChangesBasePath)).ToList();
                }
                else
                    allCustomScriptsLastChangesFilePaths = new List<string>();


                // Likewise, migration source-control paths are cut at the last occurrence of
                // SourceControl and keep that leading segment, while custom script paths are
                // relative to the source-control folder.
                if (isMigrationScripts)
                {
                    customScriptsSourceControlBasePath =
                        dmi.ScConnectionInfo.ScConnectionInfo.SourceControlFolder.LastIndexOf("SourceControl", StringComparison.Ordinal);

                }
                else
                {
                    customScriptsSourceControlBasePath =
                    dmi.ScConnectionInfo.ScConnectionInfo.SourceControlFolder.Length + 1;

                }

                LogHelper.LogInformation("Loading source control files.");
                var scriptSourceControlPath = $@"{dmi.ScConnectionInfo.ScConnectionInfo.SourceControlFolder}\{partOfThePath}";
                List<string> allCustomScriptSourceControlFilePaths;
                if (Directory.Exists(scriptSourceControlPath))
                {
                     // Paths under the repository's script subfolder, or an empty list when it
                     // does not exist.
                     allCustomScriptSourceControlFilePaths = FastDirectoryEnumerator.EnumerateFiles(scriptSourceControlPath, "*",
                    SearchOption.AllDirectories)
                    .Select(f => f.Path.Remove(0, customScriptsSourceControlBasePath)).ToList();
                }
                else
                    allCustomScriptSourceControlFilePaths = new List<string>();

                if (ct.IsCancellationRequested)
                    ct.ThrowIfCancellationRequested();

                cp.SetLoadingMessage(GuiStrings.COMMIT_PAGE_LOADING_CUSTOM_SCRIPTS);

                var progressMaximum = allCustomScriptFilePaths.Count;
                LogHelper.LogInformation("Comparing last changes with scripts.");
                // Seeds the removed-from-scripts list, which the first loop then prunes.
                GetLastChangesCustomScriptsFolderFiles(allCustomScriptsLastChangesFilePaths, dmi);

                cp.SetLoadingMessage(string.Format(GuiStrings.COMMIT_PAGE_COMPARING_OBJECTS, 0, progressMaximum));
                cp.SetProgressBarMaximum(progressMaximum);

                var iteration = 0;

                LogHelper.LogInformation("Comparing scripts with last changes.");
                //COM 1 -> Custom Script Last Changes
                foreach (var customScript in allCustomScriptFilePaths)
                {
                    if (ct.IsCancellationRequested)
                        ct.ThrowIfCancellationRequested();

                    // Looks for the script's snapshot copy under LastChanges first and falls back
                    // to its source-control copy.
                    string pathLcLocal = Path.Combine(dmi.ScConnectionInfo.ScConnectionInfo.LastChangesFolder,
                        customScript);

                    if (string.IsNullOrEmpty(pathLcLocal))
                    {
                        ErrorsComparingObjects = true;
                        continue;
                    }

                    if (!File.Exists(pathLcLocal))
                    {
                        pathLcLocal = Path.Combine(dmi.ScConnectionInfo.ScConnectionInfo.SourceControlFolder,
                            customScript);

                        if (string.IsNullOrEmpty(pathLcLocal))
                        {
                            ErrorsComparingObjects = true;
                            continue;
                        }

                        if (!File.Exists(pathLcLocal))
                        {
                            //Objekat je u bazi, a ne postoji u folderu
                            s_onlyInCustomScriptsCustomScriptsSourceControl.Add(customScript);
                        }
                        else
                        {
                            //Objekat postoji u folderu
                            allCustomScriptSourceControlFilePaths.Remove(customScript);

                            FileInfo fiDest = new FileInfo(pathLcLocal);
                            // The scripts-folder file is found again by removing the prefix added
                            // during enumeration.
                            FileInfo fiTemp = new FileInfo(Path.Combine(customScriptsPath,
                                customScript.Remove(0, $"{partOfThePath}\\".Length)));
                            // The scripts folder is compared with source control when no snapshot
                            // exists. A difference gives DifferentFile; a match is queued for
                            // copying into LastChanges.
                            if (Comparer.CheckEqualFileArrayByte(fiTemp, fiDest) == false)
                            {
                                s_differentFilesCustomScriptSourceControl.Add(customScript);
                            }
                            else
                            {
                                //Same files
                                s_filesForAddingToLastChanges.Add(customScript);
                            }
                        }
                    }
                    else
                    {
                        //Objekat postoji u folderu
                        s_onlyInLastChangesCustomScriptsLastChanges.Remove(customScript);

                        FileInfo fiDest = new FileInfo(pathLcLocal);
                        FileInfo fiTemp = new FileInfo(Path.Combine(customScriptsPath,
                            customScript.Remove(0, $"{partOfThePath}\\".Length)));
                        // The scripts folder differs from the snapshot, so the script counts as
                        // changed locally.
                        if (Comparer.CheckEqualFileArrayByte(fiTemp, fiDest) == false)
                        {
                            s_changedFilesCustomScriptsLastChanges.Add(customScript);
                        }
                    }

                    iteration++;
                    cp.FillProgressBar(iteration);
                    cp.SetLoadingMessage(string.Format(GuiStrings.COMMIT_PAGE_COMPARING_OBJECTS, iteration,
                        progressMaximum));
                }

                // The second loop gets its own progress range; a count of zero leaves the bar as
                // it was.
                progressMaximum = allCustomScriptSourceControlFilePaths.Count;

                if (progressMaximum != 0)
                {
                    cp.SetLoadingMessage(string.Format(GuiStrings.COMMIT_PAGE_COMPARING_OBJECTS, 0, progressMaximum));
                    cp.SetProgressBarMaximum(progressMaximum);
                }

                iteration = 0;
                LogHelper.LogInformation("Comparing last changes with source control.");
                //COM 2 -> Source Control Custom Scripts Files
                foreach (var fileInScFolder in allCustomScriptSourceControlFilePaths)
                {
                    // Script paths are parsed like object paths only so that exclusions can apply.
                    // CustomScripts\a.sql parses as type CustomScript and name a, which
                    // GetSqlObjType maps to All.
                    ReturnSchemaTypeAndNameFromPath(fileInScFolder, out string objType, out string schema, out string name);

                    if (name == null || schema == null || objType == null)
                    {
                        LogHelper.LogWarning("Unable to create object elements from path:" + fileInScFolder);
                        continue;
                    }

                    if (IsObjectExcluded(s_listOfExcludedSCObjects, GetSqlObjType(objType), schema, name))
                    {
                        continue;
                    }

                    if (ct.IsCancellationRequested)
                        ct.ThrowIfCancellationRequested();

                    if (fileInScFolder.StartsWith(".") || fileInScFolder.StartsWith("DatabaseScript"))
                    {
                        continue;
                    }

                    //script file -> Last Changes File
                    int indexOfFileInLcFolder = allCustomScriptsLastChangesFilePaths.IndexOf(fileInScFolder);
                    if (indexOfFileInLcFolder > -1) //Objekat postoji u last changes
                    {
                        string pathInSc = fileInScFolder;
                        string pathInLc = allCustomScriptsLastChangesFilePaths.ElementAt(indexOfFileInLcFolder);

                        // Migration paths lose their leading SourceControl\ segment before being
                        // joined to the two roots.
                        if (isMigrationScripts)
                        {
                            pathInSc = fileInScFolder.Remove(0, "SourceControl".Length + 1);
                            pathInLc = allCustomScriptsLastChangesFilePaths.ElementAt(indexOfFileInLcFolder).Remove(0, "SourceControl".Length + 1);
                        }

                        FileInfo fileInScFolderToCompare = new FileInfo(Path.Combine(dmi.SourceControlPath, pathInSc));

                        FileInfo fileInLcFolderToCompare =
                            new FileInfo(Path.Combine(dmi.LastChangesPath, pathInLc));

                        if (Comparer.CheckEqualFileArrayByte(fileInScFolderToCompare, fileInLcFolderToCompare) == false)
                        {
                            s_changedFilesCustomScriptsLastChangesSourceControl.Add(fileInScFolder);
                        }

                    }
                    else if (!File.Exists(Path.Combine(customScriptsPath, isMigrationScripts ? Path.GetFileName(fileInScFolder) : fileInScFolder)))
                    {
                        // Reached when the file is neither in the snapshot list nor in the scripts
                        // folder. For migration scripts the scripts folder is checked for the file
                        // name alone; for custom scripts it is checked for the relative path,
                        // CustomScripts\ prefix included.
                        s_onlyInSourceControlCustomScriptsSourceControl.Add(fileInScFolder);
                    }
                    else
                    {
                        // The file exists in source control and in the scripts folder but not in
                        // the snapshot list. For migration scripts the path is cut to start at
                        // MigrationScripts. The files at that path under LastChangesPath and
                        // SourceControlPath are compared: a mismatch is DifferentFile, a match is
                        // queued for copying.
                        string pathInSc = fileInScFolder;
                        if (isMigrationScripts)
                        {
                            var basePath = fileInScFolder.IndexOf("MigrationScripts", StringComparison.Ordinal);
                            pathInSc = fileInScFolder.Remove(0, basePath);
                        }

                        FileInfo fileInScFolderToCompare = new FileInfo(Path.Combine(dmi.SourceControlPath, pathInSc));

                        FileInfo fileCustomScriptsPathToCompare =
                            new FileInfo(Path.Combine(dmi.LastChangesPath, pathInSc));

                        if (Comparer.CheckEqualFileArrayByte(fileCustomScriptsPathToCompare, fileInScFolderToCompare) == false)
                        {
                            s_differentFilesCustomScriptSourceControl.Add(fileInScFolder);
                        }
                        else
                        {
                            s_filesForAddingToLastChanges.Add(fileInScFolder);
                        }
                       
                    }
                    iteration++;
                    cp.FillProgressBar(iteration);
                    cp.SetLoadingMessage(string.Format(GuiStrings.COMMIT_PAGE_COMPARING_OBJECTS, iteration,progressMaximum));
                }

                // Snapshot scripts that are missing from source control.
                s_onlyInLastChangesCustomScripts =
                    (allCustomScriptsLastChangesFilePaths.Except(allCustomScriptSourceControlFilePaths)).ToList();

                List<string> filesToErase = new List<string>();
                    
                progressMaximum = s_changedFilesCustomScriptsLastChanges.Count;

                if (progressMaximum != 0)
                {
                    cp.SetLoadingMessage(string.Format(GuiStrings.COMMIT_PAGE_COMPARING_OBJECTS, 0, progressMaximum));
                    cp.SetProgressBarMaximum(progressMaximum);
                }

                iteration = 0;

                foreach (var changedFile in s_changedFilesCustomScriptsLastChanges)
                {
                    if (ct.IsCancellationRequested)
                        ct.ThrowIfCancellationRequested();

                    // The same reconciliation as the object pass: scripts changed on both sides
                    // become conflicts, and local changes to scripts deleted from source control
                    // are marked for removal.
                    if (s_changedFilesCustomScriptsLastChangesSourceControl.Contains(changedFile))
                    {
                        s_conflictedFilesCustomScript.Add(changedFile);
                        s_changedFilesCustomScriptsLastChangesSourceControl.Remove(changedFile);
                    }

                    if (s_onlyInLastChangesCustomScripts.Contains(changedFile))
                    {
                        filesToErase.Add(changedFile);
                    }

                    iteration++;
                    cp.FillProgressBar(iteration);
                    cp.SetLoadingMessage(string.Format(GuiStrings.COMMIT_PAGE_COMPARING_OBJECTS, iteration, progressMaximum));
                }

                foreach (var resFile in s_conflictedFilesCustomScript)
                {
                    s_changedFilesCustomScriptsLastChanges.Remove(resFile);
                }

                foreach (var changedFile in filesToErase)
                {
                    s_changedFilesCustomScriptsLastChanges.Remove(changedFile);
                }

                // Scripts gone from the scripts folder no longer count as changed in source
                // control. Those also gone from source control are queued for deletion from
                // LastChanges.
                foreach (var fileOnlyInDb in s_onlyInLastChangesCustomScriptsLastChanges)
                {

                    if (s_changedFilesCustomScriptsLastChangesSourceControl.Contains(fileOnlyInDb))
                    {
                        s_changedFilesCustomScriptsLastChangesSourceControl.Remove(fileOnlyInDb);
                    }
                    if (s_onlyInLastChangesCustomScripts.Contains(fileOnlyInDb))
                    {
                        s_onlyInLastChangesCustomScripts.Remove(fileOnlyInDb);
                        s_filesForDeletionFromLastChanges.Add(fileOnlyInDb);
                    }
                }

                // Queued scripts are not also reported as removed.
                foreach (var fileToDelete in s_filesForDeletionFromLastChanges)
                {
                    s_onlyInLastChangesCustomScriptsLastChanges.Remove(fileToDelete);
                }
            }
            catch (OperationCanceledException)
            {
                throw;
            }
            catch (Exception e)
            {
                LogHelper.LogException("Utility::COFCPCSD", e);
                throw;
            }

            // Applies the whole shared queues, so entries added by the object pass or by the
            // previous script pass are processed again. Both methods check whether the file exists
            // first, so repeating an already handled entry changes nothing.
            DeleteObsoleteLastChangesFiles(dmi);
            AddSameFilesToLastChangesFolder(dmi);

            LogHelper.LogInformation("CompareObjScriptsDedicated finished.");
        }

        private static void CompareObjectsForCommitPageCustomScriptsShared(SourceControlUI.UI.Controls.ActionCenter cp, CancellationToken ct)
        {
            // Shared model for custom scripts: a two-way comparison between the custom scripts
            // folder and the CustomScripts folder in source control. This model does not compare
            // migration scripts.
            DatabaseMappingInfo dmi = (DatabaseMappingInfo)cp.Dmi;

            try
            {
                // Clears only entries containing CustomScripts.
                ClearComparisonResultsCustomScripts();

                if (ct.IsCancellationRequested)
                    ct.ThrowIfCancellationRequested();

                // Length of the scripts folder plus its separator, used to make script paths
                // relative before CustomScripts\ is added in front.
                var customScriptPath = dmi.ScConnectionInfo.ScConnectionInfo.CustomScriptsFolderLocation.Length + 1;

                List<string> allCustomScriptFilePaths;
                if (!string.IsNullOrEmpty(dmi.ScConnectionInfo.ScConnectionInfo.CustomScriptsFolderLocation))
                {
                    allCustomScriptFilePaths = FastDirectoryEnumerator.EnumerateFiles(dmi.ScConnectionInfo.ScConnectionInfo.CustomScriptsFolderLocation, "*", SearchOption.AllDirectories)
                       .Select(f => f.Path.Remove(0, customScriptPath).Insert(0, "CustomScripts\\")).ToList();
                }
                else
                    allCustomScriptFilePaths = new List<string>();

                var customScriptSourceControlPath = dmi.ScConnectionInfo.ScConnectionInfo.SourceControlFolder.Length + 1;
                var scriptSourceControlPath = $@"{dmi.ScConnectionInfo.ScConnectionInfo.SourceControlFolder}\CustomScripts";
                List<string> allCustomScriptSourceControlFilePaths;
                if (Directory.Exists(scriptSourceControlPath))
                {
                    allCustomScriptSourceControlFilePaths = FastDirectoryEnumerator.EnumerateFiles(scriptSourceControlPath, "*",
                    SearchOption.AllDirectories)
                    .Select(f => f.Path.Remove(0, customScriptSourceControlPath)).ToList();
                }
                else
                    allCustomScriptSourceControlFilePaths = new List<string>();

                if (ct.IsCancellationRequested)
                    ct.ThrowIfCancellationRequested();

                cp.SetLoadingMessage(GuiStrings.COMMIT_PAGE_LOADING_CUSTOM_SCRIPTS);
                
                var progressMaximum = allCustomScriptFilePaths.Count;

                cp.SetLoadingMessage(string.Format(GuiStrings.COMMIT_PAGE_COMPARING_OBJECTS, 0, progressMaximum));
                cp.SetProgressBarMaximum(progressMaximum);

                var iteration = 0;

                //COM 1 -> Custom Scripts SourceControl Folder
                foreach (var customScript in allCustomScriptFilePaths)
                {
                    if (ct.IsCancellationRequested)
                        ct.ThrowIfCancellationRequested();

                    // The source-control counterpart at the same relative path.
                    string pathLcLocal = Path.Combine(dmi.ScConnectionInfo.ScConnectionInfo.SourceControlFolder, customScript);

                    if (string.IsNullOrEmpty(pathLcLocal))
                    {
                        ErrorsComparingObjects = true;
                        continue;
                    }

                    if (!File.Exists(pathLcLocal)) //Objekat je u bazi, a ne postoji u folderu
                    {
                        s_onlyInCustomScriptsCustomScriptsSourceControl.Add(customScript);
                    }
                    else                                                          //Objekat postoji u folderu
                    {
                        // Claimed so that the second loop sees only scripts that exist in source
                        // control alone.
                        allCustomScriptSourceControlFilePaths.Remove(customScript);
                        
                        FileInfo fiDest = new FileInfo(pathLcLocal);
                        FileInfo fiTemp = new FileInfo(Path.Combine(dmi.ScConnectionInfo.ScConnectionInfo.CustomScriptsFolderLocation, customScript.Remove(0, "CustomScripts\\".Length)));
                        // Different content is reported as DifferentFile; matching scripts produce
                        // nothing in the shared model.
                        if (Comparer.CheckEqualFileArrayByte(fiTemp, fiDest) == false)
                        {
                            s_differentFilesCustomScriptSourceControl.Add(customScript);
                        }
                    }

                    iteration++;
                    cp.FillProgressBar(iteration);
                    cp.SetLoadingMessage(string.Format(GuiStrings.COMMIT_PAGE_COMPARING_OBJECTS, iteration, progressMaximum));
                }

                //COM 2 -> Scripts
                foreach (var fileInScFolder in allCustomScriptSourceControlFilePaths)
                {

                    if (ct.IsCancellationRequested)
                        ct.ThrowIfCancellationRequested();

                    if (fileInScFolder.StartsWith(".") || fileInScFolder.StartsWith("DatabaseScript"))
                    {
                        continue;
                    }

                    // Remaining source-control scripts are looked up under dmi.CustomScriptsPath
                    // after the CustomScripts\ prefix is stripped. If absent there, they are
                    // source-control-only.
                    string pathLcLocal = Path.Combine(dmi.CustomScriptsPath, fileInScFolder.Remove(0, "CustomScripts\\".Length));

                    if (!File.Exists(pathLcLocal))                                               //file is in SC folder
                    {
                        s_onlyInSourceControlCustomScriptsSourceControl.Add(fileInScFolder);
                    }

                    // The counter continues from the first loop and is shown against the same
                    // maximum.
                    iteration++;
                    cp.FillProgressBar(iteration);
                    cp.SetLoadingMessage(string.Format(GuiStrings.COMMIT_PAGE_COMPARING_OBJECTS, iteration, progressMaximum));
                }
            }
            catch (OperationCanceledException)
            {
                throw;
            }
            catch(Exception e)
            {
                LogHelper.LogException("Utility::COFCPCSS", e);
                throw;
            }
        }

        #endregion

        #region IsObjectExcluded

        private static void FillListsOfExcludedItems(DatabaseMappingInfo dmi)
        {
            // Excluded types are map items marked not included, and excluded schemas are unchecked
            // schema entries with an owner. The two object lists hold only the names of unchecked
            // objects, so exclusion by object ignores schema and type.
            s_listOfExcludedTypes = dmi.Map.Items.Where(dbTypeToFileNameMapItem => !dbTypeToFileNameMapItem.IsIncluded).Select(dbTypeToFileNameMapItem => dbTypeToFileNameMapItem.Type).ToList();
            s_listOfExcludedSchemas = dmi.Map.FilteredSchemaCollection.Where(schemaItem => (!schemaItem.IsChecked) && (!string.IsNullOrEmpty(schemaItem.Owner))).Select(schemaItem => schemaItem.Owner).ToList();
            s_listOfExcludedObjects = dmi.Map.FilteredObjectsCollection.Where(objectItem => !objectItem.IsChecked).Select(objectItem => objectItem.Name).ToList();
            s_listOfExcludedSCObjects = dmi.Map.FilteredSCObjectsCollection.Where(objectItem => !objectItem.IsChecked).Select(objectItem => objectItem.Name).ToList();
        }

        private static bool IsObjectExcluded(List<string> excludedObjects, SqlObjClass type, string schema, string name)
        {
            // An object is excluded if its type or schema is excluded or its name is in the given
            // list. With an object Log unchecked, both dbo.Log and audit.Log are excluded.
            if (IsInTheExcludedList(type, schema, name))
                return true;

            return excludedObjects.Contains(name);
        }

        private static bool IsInTheExcludedList(SqlObjClass type, string schema, string name)
        {
            if (s_listOfExcludedTypes.Contains(type) == true)
            {
                return true;
            }
            // A schema object is checked against the excluded schemas by its own name, so
            // excluding schema Audit excludes Schemas\Audit.sql as well as every object in that
            // schema.
            string checkSchema = schema;
            if (type == SqlObjClass.Schema)
            {
                checkSchema = name;
            }
            return s_listOfExcludedSchemas.Contains(checkSchema);
        }
        #endregion

        private static FileInfo WriteStaticDataToTempFile(IEnumerable<string> staticDataScript)
        {
            try
            {
                // Always the same file in the system temp folder, overwritten on each call; the
                // comparison passes delete it after comparing. Returns null when writing fails,
                // and the callers then skip that comparison.
                string tempFile = Path.GetTempPath() + @"tempStaticData.sql";
                File.WriteAllLines(tempFile, staticDataScript);

                return new FileInfo(tempFile);
            }
            catch(Exception ex)
            {
                LogHelper.LogException("Utility::WriteStaticDataToTempFile", ex);
                return null;
            }

        }

        private static void ClearComparisonResults(IDatabaseMappingInfo dmi)
        {
            // Resets every object result list and both LastChanges queues. The mapping's existing
            // commit rows are cleared with them.
            s_changedFilesDatabaseLastChanges.Clear();
            s_changedFilesLastChangesSourceControl.Clear();
            s_conflictedFiles.Clear();
            s_onlyInDatabaseDatabaseLastChanges.Clear();
            s_onlyInDatabaseDatabaseSourceControl.Clear();
            s_onlyInLastChangesDatabaseLastChanges.Clear();
            s_onlyInLastChangesLastChangesSourceControl.Clear();
            s_onlyInSourceControlDatabaseSourceControl.Clear();
            s_onlyInSourceControlLastChangesSourceControl.Clear();
            s_differentFilesDatabaseSourceControl.Clear();
            s_filesForDeletionFromLastChanges.Clear();
            s_filesForAddingToLastChanges.Clear();

            if(dmi != null)
                dmi.CommitPageDatasource.Clear();
        }

        private static void ClearComparisonResultsCustomScripts(bool isMigrationScripts = false)
        {
            // Keyword filter: with isMigrationScripts false, CustomScripts\a.sql is removed and
            // MigrationScripts\b.sql stays.
            var keyword = isMigrationScripts ? "MigrationScripts" : "CustomScripts";

            s_onlyInCustomScriptsCustomScriptsSourceControl.RemoveAll(s => s.Contains(keyword));
            s_onlyInSourceControlCustomScriptsSourceControl.RemoveAll(s => s.Contains(keyword));
            s_differentFilesCustomScriptSourceControl.RemoveAll(s => s.Contains(keyword));

            s_onlyInCustomScriptsLastChanges.RemoveAll(s => s.Contains(keyword));
            s_onlyInLastChangesCustomScriptsLastChanges.RemoveAll(s => s.Contains(keyword));
            s_changedFilesCustomScriptsLastChanges.RemoveAll(s => s.Contains(keyword));

            s_onlyInLastChangesCustomScripts.RemoveAll(s => s.Contains(keyword));
            s_onlyInSourceControlCustomScripts.RemoveAll(s => s.Contains(keyword));
            s_changedFilesCustomScriptsLastChangesSourceControl.RemoveAll(s => s.Contains(keyword));

            s_conflictedFilesCustomScript.RemoveAll(s => s.Contains(keyword));
        }

        private static void CreateCPOCustomScripts(bool markAsChecked, IDatabaseMappingInfo dmi, IEnumerable<string> list, ChangeType changeType)
        {
            // Adds one row per path, in list order, labeled with the given change type.
            foreach (var item in list)
            {
                CommitPageObject cpo = CreateCommitPageObjectCustomScripts(item, changeType, markAsChecked, dmi);
                dmi.CommitPageDatasource.Add(cpo);
            }
        }

        private static void CreateCPO(bool markAsChecked, IEnumerable<string> list, ChangeType changeType, IDatabaseMappingInfo dmi)
        {
            // Rows are built in list order, and paths that cannot be parsed produce no row.
            foreach (var item in list)
            {
                CommitPageObject cpo = CreateCommitPageObject(item, changeType, markAsChecked, dmi.DatabaseSCConnectionInfo.DatabaseModel,
                    dmi.SourceControlPath);
                if (cpo == null)
                    continue;
                // Role rows may become application role rows here.
                cpo = DetermineType(cpo, item, dmi);

                if (cpo.ObjectType != SqlObjClass.StaticData)
                {
                    // For changed or conflicting tables and procedures, the row takes the
                    // migration script id of the database object with the same name, schema and
                    // type.
                    if (changeType == ChangeType.ChangedInDatabase || changeType == ChangeType.Conflict)
                    {
                        var matchedObject = dmi.InvalidateDatabase.Objects.FirstOrDefault(e =>
                           ((e.Value.ObjectType == SqlObjClass.Table || e.Value.ObjectType == SqlObjClass.Procedure) &&
                           (e.Value.Name == cpo.Name && e.Value.Schema == cpo.Schema) &&
                           e.Value.ObjectType == cpo.ObjectType)
                        );

                        if (matchedObject.Value != null)
                            cpo.MigrationScriptGuid = matchedObject.Value.MigrationScriptUniqueId;
                    }
                }
                
                dmi.CommitPageDatasource.Add(cpo);
            }
        }
    }
}
