/*
 * Holds the tables chosen for one database and three tri-state flags, Insert, Update and Delete,
 * that summarize and drive the same flags on every table. Setting a flag pushes its value to each
 * table. Changing a table's flag recomputes the summary through RefreshProperties, which is
 * attached to each table when it enters Tables and detached when it is removed. ReloadStructure
 * syncs each table's columns with the server, and SaveState and RollbackState snapshot and restore
 * the table list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SelsaRen.Comply.Shared;
using System.Threading.Tasks;
using SelsaRen.Comply.Shared.Messages;

namespace SelsaRen.Comply.Gui.Filter.BeforeAfter
{
    public class DatabaseControlViewModel : DatabasesContainer.DatabaseObjectViewModel
    {
        private bool shouldRefresh = true;
        private bool? _insert;
        private bool? _update;
        private bool? _delete;

        public DatabaseControlViewModel(string databaseName, InstanceId serverId, List<TableWrapper> tables)
            : base(databaseName, serverId)
        {
            Tables = new HashSetEx<TableWrapper>();
            // Subscribed before the initial AddRange so that the starting tables are hooked up and
            // the summary flags are computed from them.
            Tables.HashSetChanged += Tables_HashSetChanged;
            OriginalTables = tables;

            if (tables != null)
            {
                Tables.AddRange(tables);
            }

            Property(_<DatabaseControlViewModel>.GetName(p => p.Insert)).WhenChangedExecute((a, b) =>
            {
                if (Insert != null)
                {
                    // Suppresses recomputation while each table is updated; otherwise every single
                    // table change would recompute Insert from a half-updated set. Assigning null
                    // pushes nothing to the tables.
                    ShouldRefresh = false;
                    Tables.Foreach(p => p.Insert = Insert.Value);
                    ShouldRefresh = true;
                }
            });

            Property(_<DatabaseControlViewModel>.GetName(p => p.Update)).WhenChangedExecute((a, b) =>
            {
                if (Update != null)
                {
                    ShouldRefresh = false;
                    Tables.Foreach(p => p.Update = Update.Value);
                    ShouldRefresh = true;
                }
            });

            Property(_<DatabaseControlViewModel>.GetName(p => p.Delete)).WhenChangedExecute((a, b) =>
            {
                if (Delete != null)
                {
                    ShouldRefresh = false;
                    Tables.Foreach(p => p.Delete = Delete.Value);
                    ShouldRefresh = true;
                }
            });
        }

        public async Task ReloadStructure()
        {
            //get all tables from database

            var test = await Task.Factory.StartNew(() =>
            {
                // Runs the server request off the calling thread, and the rest of the method
                // continues once it completes; if Success is false, nothing changes.
                return SendMessage(new CommGetTablesAndColumnsMessage { Id = ServerId, DatabaseName = DatabaseName });
            });

            if (test.Success)
            {
                var freshColumns = test.Message.Columns;
                var isModified = false;

                foreach (var table in Tables)
                {
                    table.HasBeenModified = false;

                    var toRemove = new List<ColumnWrapper>();
                    // Fresh columns are matched to a table by name and schema, then to its
                    // existing columns by name only. For example, with columns A and B locally and
                    // A and C on the server, B is removed and C is added with all three flags
                    // false.
                    var relevantColumns = freshColumns.Where(c => c.TableName == table.Name && c.TableSchema == table.Schema).ToList();

                    foreach (var column in table.Columns)
                    {
                        if (!relevantColumns.Any(c => c.Name == column.Name))
                        {
                            toRemove.Add(column);
                            table.HasBeenModified = true;
                        }
                    }

                    foreach (var freshColumn in relevantColumns)
                    {
                        if (!table.Columns.Any(c => c.Name == freshColumn.Name))
                        {
                            table.Columns.Add(new ColumnWrapper(freshColumn.Name, false, false, false));
                            table.HasBeenModified = true;
                        }
                    }

                    // Removal is deferred so that table.Columns isn't modified while it is being
                    // enumerated above.
                    foreach (var col in toRemove)
                    {
                        table.Columns.Remove(col);
                    }

                    if(table.HasBeenModified)
                    {
                        isModified = true;
                    }
                }

                if (isModified)
                {
                    // Adds no table; this call is made only when at least one table's columns
                    // changed.
                    Tables.AddRange(new List<TableWrapper>());
                }
            }

        }

        private void RefreshProperties(TableWrapper w, string propertName)
        {
            // Any flag change on any table marks the model dirty, even while ShouldRefresh is off.
            IsDirty = true;
            if (ShouldRefresh)
            {
                Insert = Tables.AllOrPartial(f => f.Insert);
                Update = Tables.AllOrPartial(f => f.Update);
                Delete = Tables.AllOrPartial(f => f.Delete);
            }
        }

        private void Tables_HashSetChanged(object sender, HashSetChangedEventArgs<TableWrapper> e)
        {
            if (e.Reason == HashSetChangedReason.Added || e.Reason == HashSetChangedReason.AddedRange)
            {
                // Each added table gets RefreshProperties attached to its Insert, Update and
                // Delete changes, removed tables get it detached, and null entries are skipped.
                // Other change reasons only recompute the summary.
                e.Items.Where(p => p != null).Foreach(p => p.Property(c => c.Insert).Property(c => c.Update).Property(c => c.Delete).WhenChangedExecute(RefreshProperties));
            }
            else if (e.Reason == HashSetChangedReason.Removed)
            {
                e.Items.Where(p => p != null).Foreach(p => p.Property(c => c.Insert).Property(c => c.Update).Property(c => c.Delete).Remove(RefreshProperties));
            }

            RefreshProperties(null, null);
            IsDirty = true;
        }

        private bool ShouldRefresh
        {
            get { return shouldRefresh; }
            set { shouldRefresh = value; } 
        }

        public HashSetEx<TableWrapper> Tables { get; private set; }

        public bool? Insert
        {
            get { return _insert; }
            set { SetProperty((DatabaseControlViewModel p) => p.Insert, ref _insert, value); }
        }

        public bool? Update
        {
            get { return _update; }
            set { SetProperty((DatabaseControlViewModel p) => p.Update, ref _update, value); }
        }

        public bool? Delete
        {
            get { return _delete; }
            set { SetProperty((DatabaseControlViewModel p) => p.Delete, ref _delete, value); }
        }

        public List<TableWrapper> OriginalTables { get; private set; }

        public override void SaveState()
        {
            // Copies the current set into a new list so later edits to Tables don't alter the
            // snapshot; each table also saves its own state.
            OriginalTables = Tables.ToList();
            OriginalTables.ForEach(p => p.SaveState());
            IsDirty = false;
        }

        public override void RollbackState()
        {
            // Tables are rolled back before being re-added, so the re-add recomputes the summary
            // flags from their restored values.
            Tables.Clear();
            OriginalTables.ForEach(p => p.RollbackState());
            Tables.AddRange(OriginalTables);
            IsDirty = false;
        }
    }
}
