/*
 * Builds a database sync script from a comparison between a local and a remote scripting source,
 * along with sorted summaries and warnings. SetDiffProject creates a comparison project, copies
 * ComparisonOptions into it, and wires both scripting sources to the project's options and summary
 * collection. The project is then reloaded and compared, and only the objects in the caller's
 * checked list are marked for synchronization. Its script is then extended with marker lines for
 * checked static-data tables, and with optional migration scripts placed first and last. Summaries
 * and warnings are added to lists that are never cleared, so repeated calls on one instance
 * accumulate them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.SourceControl.UI.Controls.ComparisonOptions;
using SelsaRen.Diff.Engine;
using SelsaRen.Diff.Engine.Comments;
using SelsaRen.Diff.Engine.Db.CatalogObjects;
using SelsaRen.Diff.Engine.Options;
using Summary = SelsaRen.Diff.Engine.Comments.Summary;
using Warning = SelsaRen.Diff.Engine.Comments.Warning;

namespace SelsaRen.SourceControl.DatabaseUpdater
{
    public class DiffUpdater : IDiffOperations
    {
        public ComparisonOptions ComparisonOptions { get; set; }
        /// <summary>
        /// Set once in the constructor. It becomes Database1 of every comparison project, and its
        /// format provider's options and summaries are replaced on each run.
        /// </summary>
        private readonly IScripting m_localScripting;
        private string m_syncScript;
        private readonly List<Summary> m_summaries = new List<Summary>();
        private readonly List<Warning> m_warnings = new List<Warning>();

        public DiffUpdater(IScripting localScripting)
        {
            m_localScripting = localScripting;
            // Every object the local scripting side emits is scripted as a sync script; this is
            // set once here and the diff options assigned later replace the options object.
            m_localScripting.FormatProvider.Options.ScriptType = ObjectScriptType.Sync;
            // Sets a static flag on CoreProject, so it affects every project in the process, not
            // just this instance.
            CoreProject.IsConsoleMode = true;
        }

        public string SyncScript => m_syncScript;
        /// <summary>
        /// Each read returns a new array copy, so callers cannot change the internal list.
        /// </summary>
        public Summary[] Summaries => m_summaries.ToArray();
        public Warning[] Warnings => m_warnings.ToArray();

        /// <summary>
        /// Always compares with the direction flag false, so the project runs FromTargetToMaster.
        /// </summary>
        public void GenerateCompleteSyncScript(IScripting remoteScripting, IList<Tuple<SqlObjClass, string, string>> checkedObjectsCollection,
                                               IList<Tuple<string, string, string>> staticCheckedObjectsCollection, MigrationScriptOptions options = null)
        {
            GenerateCompleteSyncScript(remoteScripting, false, checkedObjectsCollection,
                                        staticCheckedObjectsCollection, options);
        }
        /// <summary>
        /// Orders summaries by TopOrder, then SubOrder, then Caption by ordinal comparison. For
        /// example, (1,2,"B") sorts before (1,3,"A"), and (1,2,"A") sorts before (1,2,"B"). The
        /// -1/1 branches run only when the values differ, so equal values fall through to the next
        /// key.
        /// </summary>
        private int CompareSummariesByCategoryId(Summary x, Summary y)
        {
            if (x.TopOrder != y.TopOrder)
            {
                if (x.TopOrder <= y.TopOrder) return -1;
                else return 1;
            }
            else
            {
                if (x.SubOrder != y.SubOrder)
                {
                    if (x.SubOrder <= y.SubOrder) return -1;
                    else return 1;
                }
                else return String.CompareOrdinal(x.Caption, y.Caption);
            }
        }
        /// <summary>
        /// Copies the user-selectable flags from comparisonOptions. It pins the rest to fixed
        /// values: all owners compared, no USE statement, no backup, CLR objects loaded, and no
        /// existence checks before create or drop. It reads comparisonOptions without a null check,
        /// so ComparisonOptions must be set before GenerateCompleteSyncScript is called.
        /// </summary>
        private void SetSyncOptions(CoreProject diffProject, ComparisonOptions comparisonOptions)
        {
            diffProject.Options.StructureSynchronization.DisableDdlTriggers = comparisonOptions.DisableDdlTriggers;
            diffProject.Options.IncludeDependentObjects = comparisonOptions.IncludeDependentObjects;
            diffProject.Options.StructureSynchronization.ScriptUseForDatabase = false;
            diffProject.Options.UseDropCreateInsteadOfAlter = comparisonOptions.UseDropCreateInsteadOfAlter;
            diffProject.Options.UseDropCreateInsteadOfAlterTables = comparisonOptions.UseDropCreateInsteadOfAlterTables;
            diffProject.Options.AddWithEncryption = comparisonOptions.AddWithEncryption;
            diffProject.Options.CheckForExistence = comparisonOptions.CheckForExistence;
            diffProject.Options.IncludeError = comparisonOptions.IncludeError;
            diffProject.Options.IgnoreColumnOrders = comparisonOptions.IgnoreColumnOrders;
            diffProject.Options.ManageOwners = comparisonOptions.ManageOwners;
            diffProject.Options.IncludingOwnersType = comparisonOptions.OwnersIncludingType;
            diffProject.Options.SuppressComments = comparisonOptions.SuppressComments;
            diffProject.Options.SuppressPrintStatements = comparisonOptions.SuppressPrintStatements;
            // The header flag is inverted because the comparison options express it as a
            // suppression.
            diffProject.Options.ScriptHeader.UseHeader = !comparisonOptions.SuppressScriptHeader;
            diffProject.Options.ScriptHeader.UseAuthorHeader = comparisonOptions.UseAuthorHeader;
            diffProject.Options.ScriptHeader.UseDateTimeHeader = comparisonOptions.HeaderDateTime;
            diffProject.Options.ScriptHeader.UseLegalHeader = comparisonOptions.UseLegalHeader;
            diffProject.Options.ScriptHeader.AuthorHeader = comparisonOptions.Author;
            diffProject.Options.ScriptHeader.LegalHeader = comparisonOptions.Legal;
            diffProject.Options.CompareObjectsOwnedBy = SelsaRen.Diff.Engine.FilteringOwners.AllOwners;
            diffProject.Options.ReloadObjectsToScripter = false;
            diffProject.Options.IgnoreEnabledState = false;
            diffProject.Options.IgnoreReformattingObjectNames = true;
            diffProject.Options.AddOwnerCommentForParser = false;
            diffProject.Options.CheckObjectBeforeCreate = false;
            diffProject.Options.CheckObjectBeforeDrop = false;
            diffProject.Options.IgnoreIndexFilter = false;
            diffProject.Options.IgnoreIndexSpatial = false;

            diffProject.Options.LoadCLRObjects = true;
            diffProject.Options.Backup = false;
        }
        private void GenerateCompleteSyncScript(IScripting remoteScripting, bool direction, IList<Tuple<SqlObjClass, string, string>>
                                                checkedObjectsCollection, IEnumerable<Tuple<string, string, string>>
                                                staticCheckedObjectsCollection, MigrationScriptOptions options = null)
        {
            // Reload must run before Compare so the catalog holds freshly loaded objects from both
            // sides before they are matched.
            var diffProject = SetDiffProject(remoteScripting);
            ((IMatchedObjectsCollection)diffProject.Catalog).Reload();
            ((IMatchedObjectsCollection)diffProject.Catalog).Compare();
            diffProject.ComparisonDirection = direction ? ComparisonDirection.FromMasterToTarget : ComparisonDirection.FromTargetToMaster;

            foreach (CatalogObject obj in diffProject.Catalog.Objects)
            {
                // Each match removes its tuple from the caller's list, so an empty list means
                // nothing is left to check and the scan stops early. The caller's list is changed
                // by this call.
                if (checkedObjectsCollection.Count == 0) break;
                ProcessObjectSync(checkedObjectsCollection, obj, options);
            }

            // Only objects flagged CheckedForSynchronize above are scripted.
            diffProject.Catalog.Synchronize(out m_syncScript);

            foreach (Summary summary in diffProject.Summaries)
            {
                m_summaries.Add(summary);
            }
            // The static-data entries are only marked in the summaries and the script, as a
            // summary plus a comment line. No insert statements are generated here.
            foreach (var checkedStaticObj in staticCheckedObjectsCollection as IList<Tuple<string, string, string>> ?? staticCheckedObjectsCollection.ToList())
            {
                // Item1 is expected to contain " [Data]", and the table name is the text before
                // it. For example, "dbo.Orders [Data]" gives "dbo.Orders".
                string objName = checkedStaticObj.Item1.Substring(0, checkedStaticObj.Item1.IndexOf(" [Data]", StringComparison.Ordinal));

                string objFile = "Insert Into " + objName;
                var table = new Sql2005Table();
                m_summaries.Add(new Summary(objFile, "Insert", table, new Sql2005Column()));

                string addNew = Environment.NewLine;
                // A newline is added only when the script is non-empty and does not already end
                // with one, so each marker starts on its own line without blank lines.
                if (string.IsNullOrEmpty(m_syncScript) || m_syncScript.EndsWith(Environment.NewLine)) addNew = String.Empty;
                m_syncScript += addNew + "-- Insert script for the " + objName + " --";
            }

            // Sorting happens before the migration summaries are inserted, so those stay at the
            // very start and end rather than in category order.
            m_summaries.Sort(CompareSummariesByCategoryId);

            if (!string.IsNullOrEmpty(options?.MigScriptToBeExecutedLast))
            {
                // The summary goes at the end to match the script text, which is appended after
                // the generated sync script as-is.
                InsertSummary(m_summaries.Count);
                m_syncScript += options.MigScriptToBeExecutedLast;
            }

            if (!string.IsNullOrEmpty(options?.MigScriptToBeExecutedFirst))
            {
                InsertSummary(0);
                // The first-run migration script is prepended after the last-run one is appended,
                // so the two positions do not affect each other.
                m_syncScript = m_syncScript.Insert(0, options.MigScriptToBeExecutedFirst);
            }

            foreach (Warning warning in diffProject.Warnings)
            {
                m_warnings.Add(warning);
            }
        }

        /// <summary>
        /// Finds the checked tuple (class, owner, name) matching obj. A match marks obj for
        /// synchronization and removes the tuple so it is not matched again. Tuples use "@" where
        /// catalog names use "\". For example, owner "NT AUTHORITY@X" matches catalog owner "NT
        /// AUTHORITY\X", but only when the catalog value contains "\".
        /// </summary>
        private void ProcessObjectSync(IList<Tuple<SqlObjClass, string, string>> checkedObjectsCollection,
                                       CatalogObject obj, MigrationScriptOptions options)
        {
            // ToList copies the list for the search only. The index found in the copy is valid in
            // the original because nothing is removed between the search and RemoveAt.
            int index = checkedObjectsCollection.ToList()
                .FindIndex(t =>
                {
                    // we pass roles today to get Public but we need it to be database_principies otherwise we don't catch permissions
                    var objClass = (long)t.Item1 == (long)SqlObjClass.Role || t.Item1 == SqlObjClass.Role ?
                        (long)SqlObjClass.Role : (long)t.Item1;
                    
                    var owner = t.Item2;
                    // in case role and user have the same name, we need to split them so a check for the respective database_principal can pass
                    if (obj.Owner.Contains("\\") && t.Item2.Contains("@")) owner = t.Item2.Replace("@", "\\");
                    var name = t.Item3;
                    if (obj.Name.Contains("\\") && t.Item3.Contains("@")) name = t.Item3.Replace("@", "\\");
                        
                    return objClass == (long)obj.ObjectClass && owner == obj.Owner && name == obj.Name;
                });

            // These exclusions apply only when options are supplied. A skipped object stays
            // unchecked and its tuple stays in the list.
            if (options != null)
            {
                if (obj.Name.Equals("SelsaRen_SourceControl_DDLTrigger")) return;
                if (obj.Name.Equals("RSExecRole")) return;
                if (obj.Name.Equals(@"NT AUTHORITY\LOCAL SERVICE")) return;

                if (options.IgnoreUsers && (long)obj.ObjectClass == (long)SqlObjClass.User) return;
            }

            if (index != -1)
            {
                obj.CheckedForSynchronize = true;
                checkedObjectsCollection.RemoveAt(index);
            }
        }

        /// <summary>
        /// Both scripting sources share the project's Summaries and Options objects, so summaries
        /// written while scripting land in diffProject.Summaries. The casts require both arguments
        /// to be concrete Scripting instances, or an InvalidCastException is thrown.
        /// </summary>
        private CoreProject SetDiffProject(IScripting remoteScripting)
        {
            var diffProject = CoreProject.NewProject();
            SetSyncOptions(diffProject, ComparisonOptions);

            // Enables loading for every value of SqlObjClass, so the catalog holds all object
            // kinds. Filtering comes only from the checked list.
            foreach (SqlObjClass objClass in Enum.GetValues(typeof(SqlObjClass)))
            {
                diffProject.Options.Load[objClass] = true;
            }

            // set summary collection for the left and right database so summaries and object operations can ba available in the caller
            m_localScripting.FormatProvider.Summaries = remoteScripting.FormatProvider.Summaries = diffProject.Summaries;

            // set Diff options to the sync script to generate better script
            m_localScripting.FormatProvider.Options = remoteScripting.FormatProvider.Options = diffProject.Options;

            // set scripting objects
            diffProject.Database1.Catalog = (Scripting)m_localScripting;
            diffProject.Database2.Catalog = (Scripting)remoteScripting;

            return diffProject;
        }

        /// <summary>
        /// Adds a fixed "Exec migration script" summary at the given position, with placeholder
        /// table and column objects.
        /// </summary>
        private void InsertSummary(int index)
        {
            var table = new Sql2005Table();
            var sql2005Column = new Sql2005Column();
            var summary = new Summary("Exec migration script", "Migration", table, sql2005Column);
            m_summaries.Insert(index, summary);
        }
    }
}
