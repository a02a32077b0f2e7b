using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.SourceControl.Enums;
using SelsaRen.Common.SourceControl.Helpers;
using SelsaRen.Common.SourceControl.Interfaces.NewImplementation;
using SelsaRen.Common.SourceControl.Interfaces.Types;
using SelsaRen.SourceControl.Domain;
using SelsaRen.SourceControl.Domain.ActionCenter;
using SelsaRen.SourceControl.Domain.Common;
using SelsaRen.SourceControl.Domain.Options;
using SelsaRen.SourceControl.Presentation.Properties;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace SelsaRen.SourceControl.Presentation.ActionCenter.View
{
    public static class ActionCenterEventHelper
    {
        /// <summary>
        /// Copy files needed for object commit to SC and execution of SC descriptor
        /// </summary>
        /// <param name="checkedObjectsForActionCenter"></param>
        public static void CopyFilesToScFolder(LinkDatabaseInfo linkDatabaseInfo, IEnumerable<ActionCenterObject> checkedObjectsForActionCenter)
        {
            // Do not touch files that are not going to SC
            foreach (var checkedObjectForActionCenter in checkedObjectsForActionCenter.Where(o => o.ActionType != ActionType.CommitToDatabase))
            {
                // A file that is read-only would make the write or delete below fail, so its
                // attributes are reset first; a missing file is left for the write to create.
                if (File.Exists(checkedObjectForActionCenter.RemoteScriptPath))
                {
                    File.SetAttributes(checkedObjectForActionCenter.RemoteScriptPath, FileAttributes.Normal);
                }
                
                // Change types not listed here fall through and leave the remote file untouched.
                switch (checkedObjectForActionCenter.ChangeType)
                {
                    case ChangeType.AddedInDatabase:
                    case ChangeType.ChangedInDatabase:
                        // This file is going to source control, so we need to copy it to remote path
                        IO.WriteToFile(checkedObjectForActionCenter.RemoteScriptPath, GetScriptForCommit(checkedObjectForActionCenter, linkDatabaseInfo));
                        break;

                    case ChangeType.RemovedFromDatabase:
                        // This file is being deleted in SC
                        Utils.SafeExecute(() => IOHelper.DeleteFile(checkedObjectForActionCenter.RemoteScriptPath));
                        break;
                }
            }
        }

        private static string GetScriptForCommit(ActionCenterObject checkedObjectForActionCenter, LinkDatabaseInfo linkDatabaseInfo)
        {
            // Table data is committed from the local static data folder under Tables, not from the
            // object's in-memory Script.
            if (checkedObjectForActionCenter.Type == SqlObjClass.StaticData) // If object is table data 
            {
                return IO.ReadFile(IO.GetObjectFilePath2(Path.Combine(linkDatabaseInfo.DatabaseInfo.LocalStaticDataPath, "Tables"), checkedObjectForActionCenter.Type,
                    checkedObjectForActionCenter.Schema, checkedObjectForActionCenter.Name));
            }

            // Migration scripts are read from the local migration folder as Name plus ".json".
            if (checkedObjectForActionCenter.Type == SqlObjClass.Unknown)
            {
                // For migration scripts we are getting file from Migration scripts folder
                return IO.ReadFile(Path.Combine(linkDatabaseInfo.DatabaseInfo.LocalMigrationScriptsPath, checkedObjectForActionCenter.Name + ".json"));
            }

            // For every other object type the committed content is the script held in memory.
            return checkedObjectForActionCenter.Script;
        }
        
        public static string CountChanges(int rowCount, int checkedObjectsCount)
        {
            try
            {
                // Throws FormatException if CHANGES_COUNT holds a placeholder beyond {1}; it is
                // logged and rethrown.
                return string.Format(GUIStrings.CHANGES_COUNT, rowCount, checkedObjectsCount);
            }
            catch (Exception e)
            {
                AddinLogger.Instance.Exception(e);
                throw;
            }
        }

        public static void FormatActionNames(ImageComboBoxItemCollection items)
        {
            try
            {
                foreach (ImageComboBoxItem item in items)
                {
                    // For example "ApplyToDatabase" becomes "Apply to database".
                    item.Description = StringWithSpaces(item.Description);
                }
            }
            catch (Exception ex)
            {
                // A failure leaves the remaining items with their unformatted descriptions.
                AddinLogger.Instance.Exception(ex);
            }
        }

        /// <summary>
        /// Get list of objects that are checked and separate by action type
        /// </summary>
        /// <param name="changesForSC">Objects that are going to SC</param>
        /// <param name="changesForDatabase">Objects that are going to connected database</param>
        /// <param name="checkedObjectsForActionCenter">Objects that are checked</param>
        public static void GetObjectsBasedOnActionType(ICollection<CommitObject> changesForSC, ICollection<string> changesForDatabase, IEnumerable<ActionCenterObject> checkedObjectsForActionCenter)
        {
            foreach (var checkedObjectForActionCenter in checkedObjectsForActionCenter)
            {
                // An object with any other action type is added to neither collection.
                switch (checkedObjectForActionCenter.ActionType)
                {
                    case ActionType.CommitToSourceControl:
                        changesForSC.Add(GetCommitObject(checkedObjectForActionCenter));
                        break;
                    
                    case ActionType.CommitToDatabase:
                        changesForDatabase.Add(GetApplyObjectPath(checkedObjectForActionCenter));
                        break;

                    // Both puts the object into both collections, so the commit and the apply each
                    // see it.
                    case ActionType.CommitBoth:
                        changesForSC.Add(GetCommitObject(checkedObjectForActionCenter));
                        changesForDatabase.Add(GetApplyObjectPath(checkedObjectForActionCenter));
                        break;
                }
            }
        }

        /// <summary>
        /// Update database folder after objects are applied to database
        /// </summary>
        /// <param name="checkedObjectsForActionCenter">Objects that are checked in Action Center</param>
        public static void UpdateDatabaseFolderAfterApplyToDatabase(IEnumerable<ActionCenterObject> checkedObjectsForActionCenter)
        {
            // Copy files to database  
            foreach (var checkedObjectForActionCenter in checkedObjectsForActionCenter.Where(o => o.ActionType != ActionType.CommitToSourceControl))
            {
                // Cleared so the overwrite or delete below does not fail on a read-only file.
                if (File.Exists(checkedObjectForActionCenter.LocalScriptPath))
                {
                    File.SetAttributes(checkedObjectForActionCenter.LocalScriptPath, FileAttributes.Normal);
                }
                
                // These case groups differ from the commit direction: removed in source control
                // means the remote copy is written locally, and absent remotely means the local
                // file is deleted.
                switch (checkedObjectForActionCenter.ChangeType)
                {
                    case ChangeType.RemovedFromDatabase:
                    case ChangeType.ChangedInDatabase:

                        // Get file from remote folder to local database folder
                        IO.WriteToFile(checkedObjectForActionCenter.LocalScriptPath, IO.ReadFile(checkedObjectForActionCenter.RemoteScriptPath));

                        break;

                    case ChangeType.AddedInDatabase:

                        // Remove file from local database folder
                        Utils.SafeExecute(() => IOHelper.DeleteFile(checkedObjectForActionCenter.LocalScriptPath));
                        break;
                }
            }
        }

        /// <summary>
        /// Copy all files from database to Source Control after commit
        /// </summary>
        /// <param name="checkedObjectsForActionCenter"></param>
        public static void UpdateDatabaseFolderAfterCommitToSourceControl(IEnumerable<ActionCenterObject> checkedObjectsForActionCenter)
        {
            // Copy all files to SC 
            foreach (var checkedObjectForActionCenter in checkedObjectsForActionCenter.Where(o => o.ActionType != ActionType.CommitToDatabase))
            {
                // Cleared so the overwrite or delete below does not fail on a read-only file.
                if (File.Exists(checkedObjectForActionCenter.LocalScriptPath))
                {
                    File.SetAttributes(checkedObjectForActionCenter.LocalScriptPath, FileAttributes.Normal);
                }
                
                // After a commit the local folder mirrors whatever the remote folder now holds for
                // each committed object.
                switch (checkedObjectForActionCenter.ChangeType)
                {
                    case ChangeType.AddedInDatabase:
                    case ChangeType.ChangedInDatabase:

                        // Get file from remote to local database folder
                        IO.WriteToFile(checkedObjectForActionCenter.LocalScriptPath, IO.ReadFile(checkedObjectForActionCenter.RemoteScriptPath));

                        break;

                    case ChangeType.RemovedFromDatabase:

                        // Remove file from local database folder since it was removed in Source Control
                        Utils.SafeExecute(() => IOHelper.DeleteFile(checkedObjectForActionCenter.LocalScriptPath));
                        break;
                }
            }
        }
        
        internal static ImageComboBoxItem[] FormatTypesNames(IEnumerable<ImageComboBoxItem> items)
        {
            // In case collection is generated from IQueryable<>
            var imageComboBoxItems = items as ImageComboBoxItem[] ?? items.ToArray();

            // Formatting errors are logged and the items are still returned, sorted by whatever
            // description each has.
            try
            {
                for (var i = 0; i < imageComboBoxItems.Length; i++)
                {
                    imageComboBoxItems[i].Description = UIHelper.Instance.FormatTypeName(imageComboBoxItems[i].Description);
                }
            }
            catch (Exception ex)
            {
                AddinLogger.Instance.Exception(ex);
            }

            // Sorting happens after formatting so the order follows the displayed names.
            return imageComboBoxItems.OrderBy(i => i.Description).ToArray();
        }
        
        internal static string StringWithSpaces(string input)
        {
            try
            {
                // Spaces go before each capital that follows a lowercase letter, then all is
                // lowercased and only the first letter raised; "NewUpdated" gives "New updated".
                // Runs of capitals such as "SQLTable" get no inner spaces.
                return Regex.Replace(Regex.Replace(input, "([a-z])([A-Z])", "$1 $2").ToLower(), "^[a-z]", m => m.Value.ToUpper());
            }
            catch (Exception e)
            {
                AddinLogger.Instance.Exception(e);
                // On error the input is returned unchanged so the label stays usable.
                return input;
            }
        }

        /// <summary>
        /// Get script path of the aco that needs to be applied to database
        /// </summary>
        /// <param name="aco"></param>
        /// <returns></returns>
        private static string GetApplyObjectPath(ActionCenterObject aco)
        {
            // "LocalFullPath" is path of the remote file because local is empty when file is not in database folder
            return aco.RemoteScriptPath;
        }

        /// <summary>
        /// Mapping between CommitChangeType from Source Control and ChangeClass from aco
        /// </summary>
        /// <param name="changeType"></param>
        /// <returns></returns>
        private static CommitChangeType GetCommitChangeType(ChangeType changeType)
        {
            // Change types not listed map to None.
            switch (changeType)
            {
                case ChangeType.AddedInDatabase:
                    return CommitChangeType.Add;

                case ChangeType.RemovedFromDatabase:
                    return CommitChangeType.Delete;

                case ChangeType.ChangedInDatabase:
                    return CommitChangeType.Modify;

                default:
                    return CommitChangeType.None;
            }
        }
        
        /// <summary>
        /// Create commit object from action center object needed to send it to Source Control
        /// </summary>
        /// <param name="aco"></param>
        private static CommitObject GetCommitObject(ActionCenterObject aco)
        {
            // Custom scripts are committed under CustomScripts with only their file name kept.
            if (aco.Type == SqlObjClass.All)
            {
                return new CommitObject
                {
                    CommitChangeType = GetCommitChangeType(aco.ChangeType),
                    Path = aco.RemoteScriptPath,
                    RelativePath = Path.Combine("CustomScripts", Path.GetFileName(aco.RemoteScriptPath))
                };
            }

            // Table data goes under the Tables folder in source control.
            if (aco.Type == SqlObjClass.StaticData)
            {
                return new CommitObject
                {
                    CommitChangeType = GetCommitChangeType(aco.ChangeType),

                    // Path is path where file is located - on local file system
                    Path = aco.RemoteScriptPath,

                    // RelativePath is object path relative to database name e.g. Tables/dbo/MyTable.sql
                    RelativePath = IO.GetObjectFilePath2("Tables", aco.Type, aco.Schema, aco.Name)
                };
            }

            // Migration scripts keep only their file name under MigrationScripts.
            if (aco.Type == SqlObjClass.Unknown)
            {
                return new CommitObject
                {
                    CommitChangeType = GetCommitChangeType(aco.ChangeType),

                    // Path is path where file is located - on Source Control
                    Path = aco.RemoteScriptPath,

                    RelativePath = Path.Combine("MigrationScripts", Path.GetFileName(aco.RemoteScriptPath))
                };
            }
            
            // Only this default branch normalizes Path; the other branches pass RemoteScriptPath
            // as it is.
            return new CommitObject
            {
                CommitChangeType = GetCommitChangeType(aco.ChangeType),

                // Path is path where file is located - on local file system
                Path = IO.GetNormalizedPath(aco.RemoteScriptPath),

                // RelativePath is object path relative to database name e.g. Tables/dbo/MyTable.sql
                RelativePath = IO.GetObjectFilePath2("", aco.Type, aco.Schema, aco.Name)
            };
        }
    }
}
