using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Windows.Forms;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.SourceControl.UI.Core;
using SelsaRen.SourceControl.Ssms.WrapperClasses;
using SelsaRen.SourceControlTool;
using SelsaRen.SourceControlUI;
using Microsoft.SqlServer.Management.UI.VSIntegration;
using SelsaRen.Common.SC;
using SelsaRen.Common.SourceControl.Interfaces;
using System.Data.SqlClient;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Common.Utility;
using EnvDTE;

namespace SelsaRen.SourceControl.Ssms.Model
{
    static internal class SourceControlOperations
    {
        internal const string default_comment = "SelsaRen Source Control automatic operation";

        /// <summary>
        /// Writes a script to the given path and creates the folder when it is missing. If the file
        /// exists and askToOverwriteExistingFile is true, the user must answer Yes, or nothing is
        /// written. When needXml is true, a matching XML data file is also created from omi, so omi
        /// must not be null in that case.
        /// </summary>
        public static void WriteScriptToScFile(string path, string objectScript, bool askToOverwriteExistingFile, bool needXml, ObjectMappingInfo omi)
        {
            string file = Path.GetDirectoryName(path);
            if (!Directory.Exists(file))
            {
                Directory.CreateDirectory(file);
            }

            if (File.Exists(path))
            {
                if (askToOverwriteExistingFile)
                {
                    //Ask user if want to overwrite the file - if file exist
                    string message = string.Format(Properties.GuiStrings.FILE_ALREADY_EXISTS, path);

                    // The initializer is stopped before any modal question so that its work does
                    // not overlap the dialog. It must be restarted on every exit from this block,
                    // which is why both the "No" path and the "Yes" path call Start.
                    if (Initializer.Initializer.Started)//In this case the ShowQuestion method was not done because it is wold be overlapped
                    {
                        Initializer.Initializer.Stop();
                    }

                    if (DialogResult.Yes != Messages.ShowQuestion(message))
                    {
                        Initializer.Initializer.Start();
                        return;
                    }

                    Initializer.Initializer.Start();
                }

                // Clears read-only and other attributes first. File.CreateText would otherwise
                // throw on a file that source control left read-only.
                File.SetAttributes(path, FileAttributes.Normal);
            }

            // CreateText truncates any existing file, so the whole script replaces the previous
            // content. The encoding is UTF-8.
            using (StreamWriter scriptFile = File.CreateText(path))
            {
                scriptFile.Write(objectScript);
            }

            // Create the XML data file for a static data object
            if (needXml)
            {
                // Swaps the last three characters of the path for "xml", so "Tables\Orders.sql"
                // becomes "Tables\Orders.xml". This assumes a three-letter extension. A path
                // ending in ".sql" keeps its dot and only the extension changes.
                string xmlPath = path.Substring(0, path.Length - 3) + "xml";
                // IndexOf returns -1 when the name has no " [Data]" suffix, and Substring then
                // throws ArgumentOutOfRangeException. Static data names must carry that suffix,
                // for example "Orders [Data]" becomes "Orders".
                string objectName = omi.ObjectName.Substring(0, omi.ObjectName.IndexOf(" [Data]", StringComparison.Ordinal));
                WrapperContainer.CreateXmlFileForStaticData(omi.Schema, objectName, xmlPath, omi.Database);
            }
        }
        /// <summary>
        /// Gets current object script and write it into the source control file.
        /// </summary>
        /// <param name="omi">Object metadata</param>
        /// <param name="askToOverwriteExistingFile"></param>
        public static void WriteScriptToSc(ObjectMappingInfo omi, bool askToOverwriteExistingFile, SelsaRen.Common.SourceControl.UI.Core.OptionalAction action = SelsaRen.Common.SourceControl.UI.Core.OptionalAction.None)
        {
            //Get object current script
            try
            {
                string objectScript;
                bool needXml = false;
                bool isMissingStaticData = false;

                //Get object script
                if ((long)omi.ObjectType == (long)SelsaRen.Common.Scripting.SqlObjClass.UserData)
                {
                    objectScript = WrapperContainer.GetStaticDataScript(omi.Schema, omi.ObjectName, omi.Database, out isMissingStaticData);
                    needXml = true;
                }
                else
                {
                    objectScript = WrapperContainer.GetObjectScript(omi.SqlObjectInfo, action);
                }

                // When the static data is missing, nothing is written, so an existing file at that
                // path is left as it was.
                if (isMissingStaticData)
                {
                   return;
                }
                
                WriteScriptToScFile(omi.SourceControlPath, objectScript, askToOverwriteExistingFile, needXml, omi);
            }
            catch (Exception ex)
            {
                if (omi != null)
                {
                    LogHelper.LogException("Error in WriteScriptToSc for object: " + omi.ObjectName, ex);
                }
                else
                {
                    LogHelper.LogException(ex);
                }
            }
        }

        /// <summary>
        /// Writes script to the latest changes folder file.
        /// </summary>
        /// <param name="omi">An omi to write</param>
        /// <param name="askToOverwriteExistingFile">Confirm overwrite if file exists</param>
        public static void WriteScriptToLastChangesFile(ObjectMappingInfo omi, bool askToOverwriteExistingFile)
        {
            // Same as WriteScriptToSc but aimed at LastChangesPath. Exceptions are not caught here
            // and reach the caller.
            string objectScript;
            bool needXml = false;
            bool isMissingStaticData = false;

            //Get object script
            if ((long)omi.ObjectType == (long)SelsaRen.Common.Scripting.SqlObjClass.UserData)
            {
                objectScript = WrapperContainer.GetStaticDataScript(omi.Schema, omi.ObjectName, omi.Database, out isMissingStaticData);
                needXml = true;
            }
            else
            {
                objectScript = WrapperContainer.GetObjectScript(omi.SqlObjectInfo, OptionalAction.None);
            }

            if (isMissingStaticData)
            {
                return;
            }

            WriteScriptToScFile(omi.LastChangesPath, objectScript, askToOverwriteExistingFile, needXml, omi);
        }

        /// <summary>
        /// Writes a resolved script to the latest changes folder file
        /// </summary>
        /// <param name="lastChangesPath">A path to the changes file</param>
        /// <param name="resolvedScript">The resolved script</param>
        /// <param name="omi"></param>
        public static void WriteResolvedScriptToLastChangesFile(string lastChangesPath, string resolvedScript, ObjectMappingInfo omi)
        {
            // Never asks before overwriting and never writes an XML file, even for static data
            // objects.
            WriteScriptToScFile(lastChangesPath, resolvedScript, false, false, omi);
        }

        /// <summary>
        /// Writes script to the temp folder file.
        /// </summary>
        /// <param name="omi">An omi to write</param>
        /// <param name="tempPath">A path to the temp folder</param>
        public static void WriteScriptToTempFolderFile(ObjectMappingInfo omi, string tempPath)
        {
            string objectScript;
            bool needXml = false;
            bool isMissingStaticData = false;

            //Get object script
            if((long)omi.ObjectType == (long)SelsaRen.Common.Scripting.SqlObjClass.UserData)
            {
                objectScript = WrapperContainer.GetStaticDataScript(omi.Schema, omi.ObjectName, omi.Database, out isMissingStaticData);
                needXml = true;
            }
            else
            {
                objectScript = WrapperContainer.GetObjectScript(omi.SqlObjectInfo, OptionalAction.None);
            }

            if (isMissingStaticData)
            {
                return;
            }

            // RelativePath is combined under tempPath, so the temp folder mirrors the source
            // control layout.
            WriteScriptToScFile(Path.Combine(tempPath, omi.RelativePath), objectScript, false, needXml, omi);
        }

        /// <summary>
        /// Writes insert script to the temp folder.
        /// </summary>
        /// <param name="omi">An omi to write</param>
        /// <param name="tempPath">A path to the temp folder</param>
        public static void WriteInsertScriptToTempFolderFile(ObjectMappingInfo omi, string tempPath)
        {
            // Always treats omi as static data and always writes the XML file, whatever the object
            // type.
            bool isMissingStaticData = false;

            //Get object script
            string script = WrapperContainer.GetStaticDataScript(omi.Schema, omi.ObjectName, omi.Database, out isMissingStaticData);

            if (isMissingStaticData)
            {
                return;
            }

            WriteScriptToScFile(Path.Combine(tempPath, omi.RelativePath), script, false, true, omi);
        }

        /// <summary>
        /// Builds a sync script from the edited text and shows a preview, then runs it if the user
        /// confirms. It returns false on cancel, on generation failure or on errors. It returns
        /// true when there is nothing to change, or the executor's result after running.
        /// </summary>
        public static bool ApplyChangesToDatabase(IWin32Window parent, ObjectMappingInfo omi, string modifiedScript)
        {
            SelsaRen.SourceControl.ObjectEditor.ObjectUpdater updater = new SelsaRen.SourceControl.ObjectEditor.ObjectUpdater();
            Scripting scripter = omi.Database.GetScripter();
            // The returned object is not used. The call runs before the updater is initialized.
            omi.Database.GetSqlObject(omi.ObjectType, omi.Schema, omi.ObjectName, OptionalAction.None);

            updater.Initialize(scripter, omi.Database.ConnectionString, omi.ObjectType, omi.Schema, omi.ObjectName);
            // False from GenerateSyncScrypt is treated the same as a user cancel.
            if (updater.GenerateSyncScrypt(modifiedScript) == false)
            {//With "false" we need for now, like user canceled. We'll see in the future if we'll need additional outputs
                if (Initializer.Initializer.Started)
                {
                    Initializer.Initializer.Stop();
                }

                return false;
            }
            //Errors

            if (updater.Errors.Length > 0)
            {
                StringBuilder errors = new StringBuilder();
                errors.AppendLine(Properties.GuiStrings.ERROR_APPLY_TO_DATABASE);

                foreach (string err in updater.Errors)
                {
                    errors.AppendLine(StringUtility.Format(" - {0}", err));
                }

                string message = errors.ToString();
                LogHelper.LogWarning(message);

                if (Initializer.Initializer.Started)
                {
                    Initializer.Initializer.Stop();
                }

                Messages.ShowWarning(parent, message, Properties.GuiStrings.ADDIN_NAME, MessageBoxButtons.OK);
                return false;
            }

            // The preview shows the current database script next to the edited script. An empty
            // summary list means no differences, so this overload reports success without showing
            // any dialog.
            if (updater.Summaries.Length > 0)
            {
                string objectScript = WrapperContainer.GetObjectScript(omi.SqlObjectInfo, OptionalAction.None);
                using (SelsaRen.SourceControlUI.UI.Forms.ObjectSyncForm form = new SelsaRen.SourceControlUI.UI.Forms.ObjectSyncForm(objectScript, modifiedScript, updater))
                {
                    form.Icon = SelsaRen.SourceControl.Ssms.Properties.Resource.SourceControl;
                    form.ShowIcon = true;
                    form.Text = omi.QualifiedName;

                    if (Initializer.Initializer.Started)
                    {
                        Initializer.Initializer.Stop();
                    }

                    if (form.ShowDialog(parent) == DialogResult.OK)
                    {
                        SyncScriptExecutor executor = new SyncScriptExecutor(omi.Database.ConnectionString, updater.SyncScript, omi);
                        // After a successful run, the database metadata cache is invalidated so
                        // later scripting sees the new definition.
                        executor.ScriptExecutionSucceeded = OnScriptExecutionSucceeded;
                        return SyncScriptExecutor.Show(parent, executor);
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// A variant driven by type, schema and name instead of an existing omi. Unlike the omi
        /// overload, it tells the user when there is nothing to sync and does not stop the
        /// initializer before the error warning.
        /// </summary>
        public static bool ApplyChangesToDatabase(IWin32Window parent, SqlObjClass type, string schema, string name, string modifiedScript, DatabaseMappingInfo dmi)
        {
            SelsaRen.SourceControl.ObjectEditor.ObjectUpdater updater = new SelsaRen.SourceControl.ObjectEditor.ObjectUpdater();
            Scripting scripter = dmi.GetScripter();
            //First palce where we have database object and lastSqlObject
            ObjectMappingInfo omi = WrapperContainer.GetObject(dmi.ServerName, dmi.DatabaseName, type, schema, name);

            updater.Initialize(scripter, dmi.ConnectionString, type, schema, name);
            if (updater.GenerateSyncScrypt(modifiedScript) == false)
            {//With "false" we need for now, like user canceled. We'll see in the future if we'll need additional outputs

                if (Initializer.Initializer.Started)
                {
                    Initializer.Initializer.Stop();
                }

                return false;
            }
            //Errors

            if (updater.Errors.Length > 0)
            {
                StringBuilder errors = new StringBuilder();
                errors.AppendLine(Properties.GuiStrings.ERROR_APPLY_TO_DATABASE);

                foreach (string err in updater.Errors)
                {
                    errors.AppendLine(StringUtility.Format(" - {0}", err));
                }

                string message = errors.ToString();
                LogHelper.LogWarning(message);
                Messages.ShowWarning(parent, message, Properties.GuiStrings.ADDIN_NAME, MessageBoxButtons.OK);
                return false;
            }

            if (updater.Summaries.Length > 0)
            {
                // This form is built from the updater alone, with no side-by-side scripts and no
                // window title.
                using (SelsaRen.SourceControlUI.UI.Forms.ObjectSyncForm form = new SelsaRen.SourceControlUI.UI.Forms.ObjectSyncForm(updater, false))
                {
                    form.Icon = SelsaRen.SourceControl.Ssms.Properties.Resource.SourceControl;
                    form.ShowIcon = true;

                    if (Initializer.Initializer.Started)
                    {
                        Initializer.Initializer.Stop();
                    }

                    if (form.ShowDialog(parent) == DialogResult.OK)
                    {
                        SyncScriptExecutor executor = new SyncScriptExecutor(dmi.ConnectionString, updater.SyncScript, omi);
                        executor.ScriptExecutionSucceeded = OnScriptExecutionSucceeded;
                        return SyncScriptExecutor.Show(parent, executor);
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            else
            {
                if (Initializer.Initializer.Started)
                {
                    Initializer.Initializer.Stop();
                }

                Messages.ShowMessage(ServiceCache.MainShellWindow, Properties.GuiStrings.NOTHING_TO_SYNC, Properties.GuiStrings.ADDIN_NAME, MessageBoxButtons.OK);
                return true;
            }   
        }

        /// <summary>
        /// Syncs database and source control 
        /// </summary>
        /// <param name="parent">Parent window for profile dialog</param>
        /// <param name="changesForSc">List of changes for source control</param>
        /// <param name="changesForDatabase">List of changes for database</param>
        /// <param name="comment">Source control comment</param>
        public static void SyncDatabaseAndSourceControl(IWin32Window parent, List<CommitPageObject> changesForSc, List<CommitPageObject> changesForDatabase, string comment, DatabaseMappingInfo dmi)
        {
            SyncDatabaseAndSourceControlExecutor executor = new SyncDatabaseAndSourceControlExecutor(dmi.ConnectionString, changesForSc, changesForDatabase, comment, dmi);
            executor.Show(parent);
        }
        
        /// <summary>
        /// Applies selected label to source control and database
        /// </summary>
        /// <param name="parent">Parent window for profile dialog</param>
        /// <param name="path">Source control folder where selected label is located</param>
        /// <param name="dmi">Database info</param>
        public static void ApplySelectedLabel(IWin32Window parent, string path, DatabaseMappingInfo dmi)
        {

            ApplyLabelToDatabaseExecutor executor = new ApplyLabelToDatabaseExecutor(dmi, path);

            //In case of server model we should not check if other users changes are affected
            if (dmi.DatabaseSCConnectionInfo.DatabaseModel == DatabaseModel.Server)
            {
                //We need to check for its database objects
                SharedObject customerObject = Utility.CheckIfOtherUsersChangesAreAffected(executor.LabelForDatabase, dmi);

                if (null != customerObject)
                {
                    //If we are here then someone made changes to some object for this label that we are trying to sync with SC folder
                    string objectName = string.IsNullOrEmpty(customerObject.Schema) ? customerObject.Name : customerObject.Schema + "." + customerObject.Name;

                    MessageBox.Show(ServiceCache.MainShellWindow, string.Format(SelsaRen.SourceControl.Ssms.Properties.Resource.OBJECT_CHANGED_BY_ANOTHER_USER, objectName, customerObject.User), Properties.GuiStrings.ADDIN_NAME, MessageBoxButtons.OK);
                    return;
                }
            }

            executor.Show(parent);
        }

        /// <summary>
        /// This method will perform undo action for changes to database based on changesForDatabase List
        /// </summary>
        /// <param name="parent">Win32 parent window</param>
        /// <param name="changesForDatabase">The list of changes to undo</param>
        /// <param name="dmi">The database mapping information object</param>
        public static void UndoChangesToDatabase(IWin32Window parent, List<CommitPageObject> changesForDatabase, DatabaseMappingInfo dmi)
        {
            UndoChangesToDatabaseExecutor executor = new UndoChangesToDatabaseExecutor(dmi, changesForDatabase);
            executor.Show(parent);
        }

        /// <summary>
        /// Save and apply changes to to active document
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="w"></param>
        /// <param name="omi"></param>
        /// <param name="checkInAfterApply"></param>
        /// <returns></returns>
        public static bool ApplyChangesToDatabase(IWin32Window parent, Window w, ObjectMappingInfo omi, bool checkInAfterApply)
        {
            if ((w == null) || (omi == null))
            {
                return false;
            }

            Document doc = w.Document;

            if ((doc == null))
            {
                return false;
            }

            // Save with name
            if (!doc.Saved)
            {
                try
                {
                    // Passing an empty name saves the document under its existing file name. A
                    // COMException from the save is shown to the user and aborts the apply.
                    doc.Save(string.Empty);
                }
                catch (System.Runtime.InteropServices.COMException ex)
                {
                    string message = string.Format(Properties.GuiStrings.SAVING_FILE_ERROR, doc.FullName);
                    Messages.ShowWarning(ServiceCache.MainShellWindow, message + Environment.NewLine + ex.Message, Properties.GuiStrings.ADDIN_NAME, MessageBoxButtons.OK);
                    return false;
                }
            }

            string modifiedSql = GetEditorText(doc);
            return ApplyChangesToDatabase(parent, omi, modifiedSql);
        }

        /// <summary>
        /// Save and apply changes for the active document
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="tracker"></param>
        /// <param name="omi"></param>
        /// <returns></returns>
        public static bool ApplyChangesToDatabase(IWin32Window parent, WindowTracker tracker, ObjectMappingInfo omi)
        {
            Window w;
            w = tracker.GetWindow(omi);

            if (w != null)
            {
                //Check for changes - if document is active, user may be previewing 
                //and we don't want to check in each time
                Document doc = w.Document;
                // A saved document is taken to mean the user is only previewing, so no apply runs.
                if (doc.Saved == true)
                {
                    return true;
                }

                // Apply changes
                if (!ApplyChangesToDatabase(parent, w, omi, false))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Returns editor text
        /// </summary>
        /// <param name="doc"></param>
        /// <returns></returns>
        private static string GetEditorText(Document doc)
        {
            if (doc.Object("TextDocument") is TextDocument textDoc)
            {
                EditPoint editPoint = textDoc.CreateEditPoint(null);
                editPoint.StartOfDocument();
                string document = editPoint.CreateEditPoint().GetText(textDoc.EndPoint);
                return document;
            }

            return string.Empty;
        }

        /// <summary>
        /// Event handler that will be triggered if script execution succeeds
        /// </summary>
        /// <param name="tag">Additional data that will be passed</param>
        private static void OnScriptExecutionSucceeded(object tag)
        {
            // The tag is the omi given to SyncScriptExecutor. It may be null when
            // WrapperContainer.GetObject found nothing, and then nothing is invalidated.
            if ((tag is ObjectMappingInfo omi))
            {
                omi.Database.InvalidateMetadata();
            }
        }
    }
}
