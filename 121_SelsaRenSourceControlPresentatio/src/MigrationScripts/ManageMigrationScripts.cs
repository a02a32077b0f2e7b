/*
 * Opens, edits and saves the migration scripts attached to database objects.
 * ActionCenterOpenMigScriptWindow and EditMigrationScript collect the script fields, either from
 * the database rename log or from the JSON files in the local migration scripts folder.
 * AddMigrationScriptInControl then builds a MigrationScripts control, wires its close, open-query
 * and save-as events, and passes it to the shared window delegate. Only one migration script
 * window may be visible at a time. m_isEdit is set by whichever entry point last got past that
 * check, and OnCloseQueryWindow reads it to decide whether an existing file blocks the save. On
 * close, the script is parse-checked, serialized to indented JSON, written as name.json and
 * attached to its object, and the action center is asked to refresh.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SelsaRen.Common.MsSQL.Db;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.UI.Forms;
using SelsaRen.SourceControl.Domain.ActionCenter;
using SelsaRen.SourceControl.Domain.Common;
using SelsaRen.SourceControl.Domain.DatabaseLayer;
using SelsaRen.SourceControl.Domain.Util;
using SelsaRen.SourceControl.Presentation.ActionCenter.View;
using Newtonsoft.Json;
using DialogResult = System.Windows.Forms.DialogResult;

namespace SelsaRen.SourceControl.Presentation.MigrationScripts
{
    public class ManageMigrationScripts
    {
        #region Variables

        /// <summary>
        /// Shows a control in the migration script window under a caption; the constructor fixes it
        /// to EventHandlerHelper.MigrationScriptWindow.
        /// </summary>
        private readonly Action<Control, string> m_showMigrationScript;
        /// <summary>
        /// True when the open window edits a stored script rather than creating one. A single flag
        /// is enough because CheckIfMigScriptWindowIsOpened allows only one window at a time.
        /// </summary>
        private bool m_isEdit;

        #endregion Variables

        #region Properties

        /// <summary>
        /// Used for the rename-log query and the parse check, and, through GetLinkInfo, to find the
        /// local script folder and the object collection.
        /// </summary>
        public MsSQLConnectionInfo CurrentSession { get; }

        #endregion Properties

        #region Constructor

        public ManageMigrationScripts(MsSQLConnectionInfo currentSession)
        {
            CurrentSession = currentSession;
            m_showMigrationScript = EventHandlerHelper.MigrationScriptWindow;
        }

        #endregion Constructor

        #region Methods

        #region Public

        /// <summary>
        /// Action center open mig script window
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="eventArgs"></param>
        public void ActionCenterOpenMigScriptWindow(object sender, ActionCenter.ObjectEventArgs eventArgs)
        {
            var ac = sender as ActionCenter.View.ActionCenter;
            string sqlScript;
            var oldObjectName = string.Empty;
            var insertSql = false;
            var oldEventName = string.Empty;
            var oldEventMigrationName = string.Empty;
            var oldEventDescription = string.Empty;
            var deploymentOrder = (byte)0;
            var oldEventObjectName = string.Empty;
            var oldEventSchemaName = string.Empty;

            // An object with a known type is used directly. Otherwise the row is a migration
            // script, and its parent is the first typed action center row with the same guid. When
            // no parent exists, nothing opens.
            var objectType = eventArgs.ActionCenterObject.Type != SqlObjClass.Unknown ? eventArgs.ActionCenterObject
                : GetMigrationScriptParent(eventArgs.ActionCenterObject.MigrationScriptGuid.ToString(), ac);
            if (objectType == null)
                return;

            // Same caption format as in AddMigrationScriptInControl, so the open-window check
            // compares matching strings.
            var migrationScriptName = "Migration script - " + CurrentSession.DatabaseName + "." + objectType.Schema + "." + objectType.Name;
            if (CheckIfMigScriptWindowIsOpened(migrationScriptName))
                return;
            // Reset before branching so an earlier edit does not carry over into a new script.
            m_isEdit = false;

            // An empty guid means the object has no script yet, so a new one is prepared.
            if (objectType.MigrationScriptGuid == Guid.Empty)
            {
                new SelsaRen.Common.ReactiveTelemetry.FeatureSensor("Forms.ActionCenter", "Add_migration_script_context_menu", null).Dispose();
                // Finds a previous name for the object: the log row whose NewObjectName equals the
                // current name supplies the old ObjectName. Quotes are doubled by
                // EscapeSqlLiteral.
                sqlScript = "SELECT ObjectName FROM SelsaRen_SourceControl_DatabaseLog WHERE NewObjectName = '" +
                               EscapeSqlLiteral(objectType.Name) + "'";

                Utils.SafeExecute(() =>
                {
                    // A null scalar becomes an empty string; if the lambda never assigns,
                    // oldObjectName stays empty and no rename script is proposed.
                    oldObjectName = SqlExtensions.ExecuteScalar(sqlScript, CurrentSession, CurrentSession.DatabaseName, null, true)?.ToString()
                                    ?? string.Empty;
                });

                // A found old name pre-fills an sp_rename script. For example, schema dbo, old
                // Customer and new Client give a script that renames [dbo].[Customer] to Client.
                // insertSql makes AddMigrationScriptInControl keep this text; otherwise the editor
                // starts empty.
                if (!string.IsNullOrEmpty(oldObjectName))
                {
                    insertSql = true;
                    oldEventMigrationName = SetMigrationScript(objectType.Schema, oldObjectName, objectType.Name);
                }

                AddMigrationScriptInControl(insertSql, oldEventName, oldEventDescription, deploymentOrder,
                    oldEventMigrationName, objectType.Name, objectType.Schema, objectType.Type,
                    objectType.MigrationScriptGuid, oldObjectName);
            }
            else
            {
                new SelsaRen.Common.ReactiveTelemetry.FeatureSensor("Forms.ActionCenter", "Edit_migration_script_context_menu", null).Dispose();
                m_isEdit = true;
                insertSql = true;

                // Every JSON file in the local folder is deserialized first, then searched for the
                // script whose UniqueId matches the object's guid.
                var migrationScripts = MigrationScriptsHandler.GetMigrationScripts(CurrentSession.GetLinkInfo().DatabaseInfo.LocalMigrationScriptsPath);
                var deserializedMigrationScripts = new List<MigrationScriptContent>();

                foreach (var migrationScript in migrationScripts)
                {
                    var obj = JsonConvert.DeserializeObject<MigrationScriptContent>(IO.ReadFile(migrationScript));
                    deserializedMigrationScripts.Add(obj);
                }
                
                foreach (var migrationScript in deserializedMigrationScripts)
                {
                    if (migrationScript.UniqueId.Equals(objectType.MigrationScriptGuid))
                    {
                        oldEventMigrationName = migrationScript.Script;
                        oldEventName = migrationScript.Name;
                        oldEventDescription = migrationScript.Description;
                        deploymentOrder = migrationScript.DeploymentOrder;
                        oldEventObjectName = migrationScript.ObjectName;
                        oldEventSchemaName = migrationScript.Schema;
                        // Only the last dot segment of the stored old name is kept, so
                        // "dbo.Customer" gives "Customer". If no file matches, all fields stay
                        // empty and the window opens blank.
                        oldObjectName = migrationScript.OldFullyQualifiedName?.Split('.').LastOrDefault() ?? string.Empty;
                        break;
                    }
                }

                AddMigrationScriptInControl(insertSql, oldEventName, oldEventDescription, deploymentOrder, oldEventMigrationName, oldEventObjectName, oldEventSchemaName, objectType.Type, objectType.MigrationScriptGuid, oldObjectName);
            }
        }

        /// <summary>
        /// The batch is prefixed with SET PARSEONLY ON so the server only parses it. The result is
        /// the exception message, or an empty string when parsing succeeds; callers treat a
        /// non-empty result as a syntax error.
        /// </summary>
        private static string CheckQuerySyntax(MsSQLConnectionInfo currentSession, string text)
        {
            try
            {
                var setWhenClause = "SET PARSEONLY ON; ";

                SqlExtensions.Execute(setWhenClause + text, currentSession, null, null, false);
            }
            catch (Exception ex)
            {
                return ex.Message;
            }

            return string.Empty;
        }

        /// <summary>
        /// Is the passed migration script related to the passed table.
        /// Used when a table is selected from CC or AC, on order to check if it
        /// is mig script related.
        /// </summary>
        /// <param name="migScript"></param>
        /// <param name="table"></param>
        /// <returns></returns>
        public static bool IsTableRelated(MigrationScriptContent migScript, SQLObject table)
        {
            // A script counts as related only if it records an old name. Relative object file
            // paths are then built for the table and for the script's new and old names, and a
            // match with either one returns true.
            if (table == null || migScript == null)
                return false;
            
            if (String.IsNullOrEmpty(migScript.OldFullyQualifiedName))
                return false;

            // For example, "dbo.Orders_old" gives "Orders_old", which is combined with the
            // script's own type and schema.
            var oldObjName = migScript.OldFullyQualifiedName.Split('.').LastOrDefault();
            var tableRelativePath = IO.GetObjectFilePath2(String.Empty, table);

            var migScriptNewObjectPath = IO.GetObjectFilePath2(String.Empty, migScript.SqlObjType, migScript.Schema, migScript.ObjectName);
            var migScriptOldObjectPath = IO.GetObjectFilePath2(String.Empty, migScript.SqlObjType, migScript.Schema, oldObjName);

            return migScriptNewObjectPath == tableRelativePath || migScriptOldObjectPath == tableRelativePath;
        }

        public void EditMigrationScript(MigrationScriptContent migrationScript)
        {
            // Edits a stored script directly. insertSql is true, so the saved SQL text is shown,
            // and m_isEdit makes saving under the same name overwrite the file.
            var migrationScriptName = "Migration script - " + CurrentSession.DatabaseName + "." + migrationScript.Schema + "." + migrationScript.ObjectName;

            if (CheckIfMigScriptWindowIsOpened(migrationScriptName))
                return;
            m_isEdit = true;

            AddMigrationScriptInControl(true, migrationScript.Name, migrationScript.Description, migrationScript.DeploymentOrder, migrationScript.Script,
                migrationScript.ObjectName,
                migrationScript.Schema, migrationScript.SqlObjType, migrationScript.UniqueId,
                migrationScript.OldFullyQualifiedName?.Split('.').LastOrDefault() ?? string.Empty);
        }

        #endregion

        #region Private

        /// <summary>
        /// Add migration script in control
        /// </summary>
        /// <param name="insertSql"></param>
        /// <param name="name"></param>
        /// <param name="description"></param>
        /// <param name="order"></param>
        /// <param name="sql"></param>
        /// <param name="objName"></param>
        /// <param name="schema"></param>
        /// <param name="type"></param>
        /// <param name="guid"></param>
        /// <param name="oldObjName"></param>
        private void AddMigrationScriptInControl(bool insertSql, string name, string description, byte order, string sql,
            string objName, string schema, SqlObjClass type, Guid guid, string oldObjName = "")
        {
            // When insertSql is false, the supplied sql is discarded and the editor opens empty.
            var migrationScript = insertSql ? sql : string.Empty;

            var migrationScriptWindow = new MigrationScripts(name, description, migrationScript, order, objName,
                    schema, type,
                    guid, oldObjName)
            { Dock = DockStyle.Top };

            // Each handler gets the control back through sender, so one instance of this class can
            // serve whichever window is open.
            migrationScriptWindow.OnCloseQueryWindow += OnCloseQueryWindow;
            migrationScriptWindow.OnOpenNewQueryWindow += OnOpenNewQueryWindow;
            migrationScriptWindow.OnSaveScriptAs += OnSaveScriptAs;
            var caption = "Migration script - " + CurrentSession.DatabaseName + "." + schema + "." + objName;

            m_showMigrationScript(migrationScriptWindow, caption);
        }

        public static string BuildMigrationScriptName(string migScriptPath, string migrationScriptName)
        {
            // For example, folder "C:\m" and name "AddCol" give "C:\m\AddCol.json";
            // OnCloseQueryWindow uses this path for its collision check.
            return Path.Combine(migScriptPath, migrationScriptName + ".json");
        }

        /// <summary>
        /// Returns true whenever any migration script window is visible. It only chooses the
        /// message by whether that window's caption equals name; both cases block opening another
        /// window.
        /// </summary>
        private bool CheckIfMigScriptWindowIsOpened(string name)
        {
            if (EventHandlerHelper.IsMigrationScriptVisible())
            {
                if (EventHandlerHelper.MigrationScriptWindowCaption() != name)
                    MetroMessage.Info(Database.PresentationLayer.MainWindow,
                       string.Format(Properties.GUIStrings.MIGRATION_SCRIPTS_WINDOW_OPENED, "different",
                           ". Close it in order to continue"));
                else
                    MetroMessage.Info(Database.PresentationLayer.MainWindow,
                       string.Format(Properties.GUIStrings.MIGRATION_SCRIPTS_WINDOW_OPENED, "the same",
                           string.Empty));
                return true;
            }

            return false;

        }

        private string FormatMigrationContent(string text, MigrationScripts migrationScript)
        {
            // A description still equal to the ENTER_DESCRIPTION placeholder is stored as empty.
            var migrationScriptContent = new MigrationScriptContent(text, migrationScript.MigrationScriptName,
                migrationScript.Schema, migrationScript.ObjectName, migrationScript.Type,
                migrationScript.Guid)
            {
                Description =
                    string.Equals(migrationScript.MigrationScriptDescription,
                        Properties.GUIStrings.ENTER_DESCRIPTION)
                        ? string.Empty
                        : migrationScript.MigrationScriptDescription,
                DeploymentOrder = migrationScript.MigrationScriptDeploymentOrder
            };

            // The old name is stored as "schema.old", which is the form the entry points later
            // split on '.'.
            if (!String.IsNullOrEmpty(migrationScript.OldObjectName))
                migrationScriptContent.OldFullyQualifiedName =
                    migrationScript.Schema + "." + migrationScript.OldObjectName;

            // When the object exists in the linked database's collection, the script guid is
            // attached through MigrationScriptsHandler and also set on the in-memory object. This
            // is a side effect of formatting, so it runs before the file is written.
            var sqlObject =
                CurrentSession.GetLinkInfo().DatabaseInfo.SqlObjectInfoCollection[
                    new SQLObject(migrationScript.Type, migrationScript.Schema, migrationScript.ObjectName)];

            if (sqlObject != null)
            {
                MigrationScriptsHandler.AttachMigrationScript(new SQLObject(migrationScript.Type, migrationScript.Schema,
                    migrationScript.ObjectName), CurrentSession.GetLinkInfo(), migrationScriptContent.UniqueId);
                sqlObject.MigrationScriptGuid = migrationScriptContent.UniqueId;
            }

            // Deployment order 0 is reported as pre-deploy; any other value as post-deploy.
            new SelsaRen.Common.ReactiveTelemetry.FeatureSensor("Functionality.AttachMigrationScript", "Serializing_Migration_script", new System.Collections.Generic.Dictionary<string, string>() { { "Deploy_order-", migrationScript.MigrationScriptDeploymentOrder == 0 ? "Pre_deploy_order" : "Post_deploy_order" } }).Dispose();

            return JsonConvert.SerializeObject(migrationScriptContent, Formatting.Indented);
        }

        private ActionCenterObject GetMigrationScriptParent(string migrationScriptGuid, ActionCenter.View.ActionCenter actionCenter)
        {
            // Guids are compared as strings. Rows of Unknown type are skipped so that only real
            // objects can be parents.
            return (from aco in actionCenter.GetActionCenterDataSource() where aco.Type != SqlObjClass.Unknown && aco.MigrationScriptGuid.ToString() == migrationScriptGuid select aco).FirstOrDefault();
        }

        /// <summary>
        /// The save path runs in order: empty check, parse check, name collision check, removal of
        /// the old file on rename, write, close, refresh. Any failure returns early with a message
        /// and leaves the window open for correction.
        /// </summary>
        private void OnCloseQueryWindow(object sender, EventArgs e)
        {
            if (!(sender is MigrationScripts migrationScript))
                return;

            var script = migrationScript.MigrationScriptText;

            var path = CurrentSession.GetLinkInfo().DatabaseInfo.LocalMigrationScriptsPath;

            if (string.IsNullOrEmpty(script))
            {
                MetroMessage.Info(Database.PresentationLayer.MainWindow,
                    Properties.GUIStrings.MIGRATION_SCRIPT_CANNOT_BE_EMPTY);
                return;
            }
            
            var output = CheckQuerySyntax(CurrentSession, script);

            if (!string.IsNullOrEmpty(output))
            {
                MetroMessage.Info(Database.PresentationLayer.MainWindow,
                    string.Format(Properties.GUIStrings.MIGRATION_SCRIPT_ERROR, output));
                return;
            }

            var destinationPath = BuildMigrationScriptName(path, migrationScript.MigrationScriptName);

            // True when a stored script's name was changed in the window, i.e. an old name exists
            // and differs from the new one.
            var differentParameters = !string.IsNullOrEmpty(migrationScript.OldMigrationScriptName) && !migrationScript.OldMigrationScriptName.Equals(migrationScript.MigrationScriptName);

            // New scripts and renamed ones may not overwrite an existing file; editing under an
            // unchanged name overwrites its own file.
            if (m_isEdit == false || differentParameters)
            {
                if (File.Exists(destinationPath))
                {
                    MetroMessage.Warning(Database.PresentationLayer.MainWindow,
                        Properties.GUIStrings.MIGRATION_SCRIPT_EXISTS, MessageBoxButtons.OK);
                    return;
                }
            }

            if (differentParameters)
            {
                // Removing the old file prevents a rename from leaving two JSON files with the
                // same guid.
                File.Delete(Path.Combine(path, migrationScript.OldMigrationScriptName + ".json"));
            }
            var outputText = FormatMigrationContent(script, migrationScript);

            // Creates the folder on the first save, since the write below needs it.
            if (!Directory.Exists(path))
                Directory.CreateDirectory(path);

            IO.WriteToFile(Path.Combine(path, migrationScript.MigrationScriptName + ".json"), outputText);

            // The window closes only after the file is written.
            if (EventHandlerHelper.IsMigrationScriptVisible())
                EventHandlerHelper.CloseMigrationScript();

            // A visible action center is told that changes were detected, and the message is
            // recorded on the instance even if it is hidden.
            if (EventHandlerHelper.IsActionCenterVisible())
                ActionCenter.View.ActionCenter.Instance?.ShowRefreshInfo(true, Properties.GUIStrings.DATABASE_CHANGES_DETECTED_REFRESH_AC, false, CurrentSession.GetLinkInfo());

            if (ActionCenter.View.ActionCenter.Instance != null)
            {
                ActionCenter.View.ActionCenter.Instance.RefreshInfoMessageDisplayed =
                    Properties.GUIStrings.DATABASE_CHANGES_DETECTED_REFRESH_AC;
            }
        }

        private void OnOpenNewQueryWindow(object sender, EventArgs e)
        {
            if (!(sender is MigrationScripts migrationScript))
                return;

            // Sends the current editor text to a query window under the fixed caption "caption".
            EventHandlerHelper.OnMigrationScriptOpen("caption", migrationScript.MigrationScriptText, CurrentSession);
        }

        private void OnSaveScriptAs(object sender, EventArgs e)
        {
            if (!(sender is MigrationScripts migrationScript))
                return;
          
            // Save As writes the raw SQL text, not the JSON form, to a user-chosen file; the
            // dialog starts in a folder under the user's Documents.
            using (var sfd = new DevExpress.XtraEditors.XtraSaveFileDialog
            {
                Filter = Properties.GUIStrings.FILTER_FILES,
                FilterIndex = 1,
                ShowHelp = true,
                CreatePrompt = false,
                OverwritePrompt = true,
                InitialDirectory = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "SelsaRen", "SelsaRen Source Control")
            })
            {
                if (sfd.ShowDialog() == DialogResult.OK)
                {
                    using (var sw = new StreamWriter(sfd.FileName))
                    {
                        sw.WriteLine(migrationScript.MigrationScriptText);
                    }
                }
            }
        }

        private string SetMigrationScript(string schema, string oldObjectName, string newObjectName)
        {
            // Placeholders: {0} is the schema, {1} the old name and {2} the new name. The
            // existence check uses INFORMATION_SCHEMA.TABLES, so the rename runs only when the old
            // table exists; otherwise it prints a skip message.
            return string.Format("DECLARE @ShouldRunMigrationScript BIT\nSET @ShouldRunMigrationScript = 1\nIF NOT EXISTS (SELECT 1 FROM [INFORMATION_SCHEMA].[TABLES] WHERE TABLE_SCHEMA = '{0}' AND TABLE_NAME = '{1}')\nBEGIN\n\tSET @ShouldRunMigrationScript = 0;\n\tPRINT 'Object ''[{0}].[{1}]'' could not be found - skipping migration.';\nEND\nIF @ShouldRunMigrationScript = 1\nBEGIN\nEXEC sp_rename '[{0}].[{1}]', '{2}'\nEND", EscapeSqlLiteral(schema), EscapeSqlLiteral(oldObjectName), EscapeSqlLiteral(newObjectName));
        }

        private static string EscapeSqlLiteral(string value)
        {
            // Doubles single quotes so the value can sit inside a T-SQL string literal, e.g.
            // O'Neil becomes O''Neil; null stays null.
            return value?.Replace("'", "''");
        }

        #endregion

        #endregion Methods
    }
}
