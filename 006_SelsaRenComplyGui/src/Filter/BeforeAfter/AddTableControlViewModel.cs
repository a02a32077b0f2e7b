/*
 * Builds the list of tables a user can add to the parent database model and keeps a three-state
 * select-all box in step with them. Refresh fetches columns from the server on a background task
 * and groups them into tables. It drops tables the parent already holds and wires change handlers,
 * so that setting IsAllChecked pushes a value to every available table and each table's check
 * updates IsAllChecked.
 */
using System;
using System.Linq;
using SelsaRen.Comply;
using SelsaRen.Comply.Shared.Messages;
using Telerik.Windows.Controls;

namespace SelsaRen.Comply.Gui.Filter.BeforeAfter
{
    public class AddTableControlViewModel : BaseViewModel<AddTableControlViewModel, DatabaseControlViewModel>
    {
        /// <summary>
        /// Backing field for IsAllChecked; a null value makes the select-all handler do nothing.
        /// </summary>
        private bool? _isAllChecked;

        public AddTableControlViewModel(string databaseName, DatabaseControlViewModel parentModel)
            : base(parentModel)
        {
            TableNames = new HashSetEx<Checkable<TableWrapper>>();
        }

        public HashSetEx<Checkable<TableWrapper>> TableNames { get; private set; }

        internal async System.Threading.Tasks.Task<bool> Refresh()
        {
            // Runs the blocking SendMessage on a task so the await does not hold the calling
            // thread; the request names the parent's server and database and passes 30 * 1000 as
            // its limit.
            var reply = await System.Threading.Tasks.Task.Factory.StartNew(
                () => SendMessage<CommGetTablesAndColumnsMessage>(
                        new CommGetTablesAndColumnsMessage { Id = ParentModel.ServerId, DatabaseName = ParentModel.DatabaseName }, 30 * 1000));

            // Flag shared by both closures: it is cleared while select-all writes every table, so
            // the per-table handlers do not recompute IsAllChecked midway and overwrite the value
            // being applied.
            var shouldCheck = true;

            this.Property(p => p.IsAllChecked).WhenChangedExecute((a, b) =>
            {
                if (IsAllChecked != null)
                {
                    shouldCheck = false;
                    AvailableTables.Foreach(p => p.IsChecked = (bool) IsAllChecked);
                    shouldCheck = true;
                }
                    }, false);

            Action checkAll = () =>
            {
                if (shouldCheck)
                {
                    // With no available tables the box is set to false instead of being computed
                    // from an empty set.
                    if (AvailableTables.Count() > 0)
                        IsAllChecked = AvailableTables.AllOrPartial(c => c.IsChecked);
                    else
                        IsAllChecked = false;
                }
            };

            if (reply.Success)
            {
                // Columns are grouped by schema and table name, giving one TableWrapper per pair.
                // A table in TablesWithFirstTrigger gets that flag and a note, and the flag also
                // hides it from AvailableTables.
                var tables = from p in reply.Message.Columns
                    group p by new {p.TableSchema, p.TableName}
                    into t
                    select
                        new TableWrapper(t.Key.TableName, t.Key.TableSchema,
                            t.Select(c => new ColumnWrapper(c.Name)).ToList(),
                            reply.Message.TablesWithFirstTrigger.Any(
                                t1 => t1.Schema == t.Key.TableSchema && t1.Name == t.Key.TableName))
                        {Note = reply.Message.TablesWithFirstTrigger.Any( t1 => t1.Schema == t.Key.TableSchema && t1.Name == t.Key.TableName) ? " (Contains first trigger)" : null};

                // Tables the parent already has, matched by both name and schema, are skipped; the
                // rest are sorted by FullName and start unchecked.
                var tablesChecked =
                    tables
                        .Where(t => !ParentModel.Tables.Any(p => (p.Name == t.Name && p.Schema == t.Schema)))
                        .OrderBy(t => t.FullName)
                        .Select(p => new Checkable<TableWrapper>(p, false))
                        .ToList();

                TableNames.AddRange(tablesChecked);

                TableNames.Foreach(p => p.Property(e => e.IsChecked).WhenChangedExecute((a, b) => checkAll(), false));
            }

            // Runs even when the reply failed, so IsAllChecked matches the current list and is
            // false when no tables are available.
            checkAll();
            return reply.Success;
        }

        public bool? IsAllChecked
        {
            get { return _isAllChecked; }
            set { SetProperty(p => p.IsAllChecked, ref _isAllChecked, value); }
        }

        /// <summary>
        /// Only tables without the first-trigger flag; select-all writes only to these, and
        /// IsAllChecked is computed only from them.
        /// </summary>
        public System.Collections.Generic.IEnumerable<Checkable<TableWrapper>> AvailableTables
        {
            get { return TableNames.Where(t => !t.Data.FirstTriggerExists); }
        }
    }
}
