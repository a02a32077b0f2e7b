/*
 * Builds and applies a synchronization script that brings a linked database back to the script
 * files under source control, with static data changes added on top. Undo first creates a scripter
 * from the local script paths, then has the current session compare them into a SyncResult. It
 * adds static data summaries to that result and shows the combined script through the optional
 * confirmation callback. Only when the callback returns OK are the object script and the flattened
 * static data script run, in that order, on the session. GetStaticDataSummary is static and fills
 * the summary list from keywords found in the static script text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Forms;
using SelsaRen.Common.Db;
using SelsaRen.Common.MsSQL.Db;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.SourceControl.UI.NewImplementation.Forms.Initializer;
using SelsaRen.Common.UI.Forms;
using SelsaRen.SourceControl.Domain.ActionCenter;
using SelsaRen.SourceControl.Domain.Common;
using SelsaRen.SourceControl.Domain.DatabaseLayer;
using SelsaRen.SourceControl.Domain.Options;
using SelsaRen.SourceControl.Domain.Properties;
using SelsaRen.Diff.Engine.Comments;
using static SelsaRen.SourceControl.Domain.Common.Extensions;

namespace SelsaRen.SourceControl.Domain.Core
{
    public class DatabaseVersion
    {
        public DatabaseVersion(LinkDatabaseInfo databaseInfo,
            Expression<Func<SyncResult, DialogResult>> confirmation = null)
        {
            LinkingInfo = databaseInfo;
            // Compiled once here so each Undo call only invokes a delegate; a null expression
            // leaves m_confirm null.
            m_confirm = confirmation?.Compile();
        }

        public bool Undo(List<string> localScriptPaths, string staticSyncScript)
        {
            SyncResult result = null;
            string dataObjectsSyncScript;
            try
            {
                var scripting = DiffEngine.CreateScripter(localScriptPaths, out string error, LinkingInfo.SourceControlConnectionInfo.LocalProjectPath);
                // Any error text from the scripter stops the undo before a sync script is built.
                if (error.Any())
                {
                    MetroMessage.Info(null, error);
                    return false;
                }

                Initializer.SetCaption(GUIStrings.SYNC_SC_DATABASE_CREATING_SYNC_SCRIPT);

                result = LinkingInfo.DatabaseInfo.CurrentSession.CreateSyncResult(localScriptPaths, scripting);

                GetStaticDataSummary(staticSyncScript, result);

                var scripts = new List<string>();

                // Kept apart because the combined text written back below is only for display;
                // execution runs the two parts separately.
                dataObjectsSyncScript = result.SynchronizationScript;

                scripts.Add(result.SynchronizationScript);
                scripts.Add(staticSyncScript);

                // Joined with a newline and trimmed, so an empty static script leaves just the
                // object script with no trailing blank line.
                result.SynchronizationScript = string.Join(Environment.NewLine, scripts.ToArray()).Trim();

                // Splits on GO batches, trims each statement, drops empty ones and joins the rest
                // with ";". For example, "A\nGO\n\nGO\nB" becomes "A;B".
                staticSyncScript = string.Join(";", MsSQLConnection.SplitScriptByGo(staticSyncScript).Select(o => o.Statement.Trim())
                            .Where(a => !string.IsNullOrEmpty(a)));
            }
            catch (Exception e)
            {
                AddinLogger.Instance.Exception(e);
                throw;
            }
            finally
            {
                // Runs on success and on exception, so the progress caption is always stopped
                // before the confirmation dialog or a rethrow.
                Initializer.Stop();
            }

            if (result == null)
            {
                return false;
            }

            // With no confirmation delegate the comparison is null != OK, which is true, so Undo
            // returns false and nothing is executed.
            if (m_confirm?.Invoke(result) != DialogResult.OK)
            {
                return false;
            }

            // && short-circuits: the static data script runs only if the object script succeeded,
            // and a failure in either returns false.
            return LinkingInfo.DatabaseInfo.CurrentSession.ExecuteScript(dataObjectsSyncScript, true, false)
                   && LinkingInfo.DatabaseInfo.CurrentSession.ExecuteScript(staticSyncScript, true, false); 
        }

        /// <summary>
        /// Adds at most one summary per keyword "update", "insert" and "delete", tested
        /// case-insensitively as plain substrings of the whole script. The same empty table and
        /// column objects are used for every summary.
        /// </summary>
        public static void GetStaticDataSummary(string staticSyncScript, SyncResult result, List<SelsaRen.SourceControl.Domain.Common.SQLObject> staticDataObjects = null)
        {
            //we have limited information to locate and/or recover static data tables
            Sql2005Table sqlTable = new Sql2005Table();
            Sql2005Column sqlColumn = new Sql2005Column();

            string objectName = string.Empty;

            string description;

            bool hasSummary = false;

            if (staticSyncScript.ToLower().Contains("update"))
            {
                description = "Update table " + objectName;

                result.Summaries.Add(new Summary(description, "Update", sqlTable, sqlColumn));

                hasSummary = true;
            }

            if (staticSyncScript.ToLower().Contains("insert"))
            {
                description = "Insert into table " + objectName;
                result.Summaries.Add(new Summary(description, "Insert", sqlTable, sqlColumn));
                hasSummary = true;
            }

            if (staticSyncScript.ToLower().Contains("delete"))
            {
                description = "Delete from table " + objectName;
                result.Summaries.Add(new Summary(description, "Delete", sqlTable, sqlColumn));
                hasSummary = true;
            }

            // Keyword summaries added above are kept even when no object list is supplied.
            if (staticDataObjects == null)
            {
                return;
            }

            // Falls back to one "Update table <name>" summary per static data object only when no
            // keyword matched. An empty list adds nothing.
            if (!hasSummary)
            {
                foreach (var so in staticDataObjects)
                {
                    description = "Update table " + so.Name;

                    result.Summaries.Add(new Summary(description, "Update", sqlTable, sqlColumn));
                }
            }
        }
           

        private LinkDatabaseInfo LinkingInfo { get; }

        /// <summary>
        /// Null when no confirmation was given to the constructor; Undo then never executes a
        /// script.
        /// </summary>
        private readonly Func<SyncResult, DialogResult> m_confirm;
    }
}
