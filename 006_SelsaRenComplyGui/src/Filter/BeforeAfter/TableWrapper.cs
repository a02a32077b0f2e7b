/*
 * Holds one table's columns and keeps the table-level Insert, Update and Delete flags in step with
 * the per-column flags in both directions. Setting a table flag to true or false pushes that value
 * down to every column. A change to any column flag recomputes the three table flags with
 * AllOrPartial. The columns are subscribed for this when they are added to the set. shouldRefresh
 * stops the recompute while a value is being pushed down. A cloned snapshot of the columns is the
 * baseline that SaveState replaces and RollbackState restores.
 */
using System.Collections.Generic;
using System.Linq;

namespace SelsaRen.Comply.Gui.Filter.BeforeAfter
{
    public class TableWrapper : NotifyPropertyChanged<TableWrapper>
    {
        /// <summary>
        /// This is cleared during a push-down so that column handlers skip RefreshDmls. Otherwise a
        /// half-updated set could make Insert null mid-loop, and the loop's next read of
        /// Insert.Value would throw.
        /// </summary>
        private bool shouldRefresh = true;
        private bool? _insert;
        private bool? _update;
        private bool? _delete;
        private bool m_hasBeenModified;

        public TableWrapper(string name, string schema, List<ColumnWrapper> columns, bool firstTriggerExists)
        {
            Name = name;
            Schema = schema;
            // The handler is attached before AddRange so that the initial columns are subscribed
            // through the AddedRange event.
            Columns = new HashSetEx<ColumnWrapper>();
            Columns.HashSetChanged += Columns_HashSetChanged;
            Columns.AddRange(columns);
            FirstTriggerExists = firstTriggerExists;
            // Clones are taken so that later edits to the live column objects leave the baseline
            // unchanged.
            OriginalColumns = columns.Select(c => c.Clone()).ToList();

            // Only a definite true or false is pushed down; a null flag leaves the columns as they
            // are.
            Property(p => p.Insert).WhenChangedExecute((a, b) =>
            {
                if (Insert.HasValue)
                {
                    shouldRefresh = false;
                    Columns.Foreach(p => p.Insert = Insert.Value);
                    shouldRefresh = true;
                }
            });
            Property(p => p.Update).WhenChangedExecute((a, b) =>
            {
                if (Update.HasValue)
                {
                    shouldRefresh = false;
                    Columns.Foreach(p => p.Update = Update.Value);
                    shouldRefresh = true;
                }
            });
            Property(p => p.Delete).WhenChangedExecute((a, b) =>
            {
                if (Delete.HasValue)
                {
                    shouldRefresh = false;
                    Columns.Foreach(p => p.Delete = Delete.Value);
                    shouldRefresh = true;
                }
            });

            // Recomputes the table flags from the initial columns once all three push-down
            // handlers are in place.
            RefreshDmls();

        }

        private void Columns_HashSetChanged(object sender, HashSetChangedEventArgs<ColumnWrapper> e)
        {
            // Added columns get RefreshDmls hooked to their three flags, and removed ones are
            // unhooked. Any other reason hooks nothing but still recomputes.
            if (e.Reason == HashSetChangedReason.Added || e.Reason == HashSetChangedReason.AddedRange)
                e.Items.Foreach(p => p.Property(c => c.Insert).Property(c => c.Update).Property(c => c.Delete).WhenChangedExecute(RefreshDmls));
            else if (e.Reason == HashSetChangedReason.Removed)
                e.Items.Foreach(p => p.Property(c => c.Insert).Property(c => c.Update).Property(c => c.Delete).Remove(RefreshDmls));

            RefreshDmls();
        }

        /// <summary>
        /// The parameters let this method serve as a column change callback. The result depends
        /// only on the current Columns.
        /// </summary>
        private void RefreshDmls(ColumnWrapper w = null, string p = null)
        {
            if (shouldRefresh)
            {
                Insert = Columns.AllOrPartial(f => f.Insert);
                Update = Columns.AllOrPartial(f => f.Update);
                Delete = Columns.AllOrPartial(f => f.Delete);
            }
        }

        public string Schema { get; private set; }
        public string Name { get; private set; }

        public string FullName { get { return Schema + "." + Name; } }

        public HashSetEx<ColumnWrapper> Columns { get; private set; }

        public bool? Insert
        {
            get { return _insert; }
            set { SetProperty(p => p.Insert, ref _insert, value); }
        }

        public bool? Update
        {
            get { return _update; }
            set { SetProperty(p => p.Update, ref _update, value); }
        }

        public bool? Delete
        {
            get { return _delete; }
            set { SetProperty(p => p.Delete, ref _delete, value); }
        }

        public bool FirstTriggerExists { get; set; }
        public string Note { get; internal set; }
        /// <summary>
        /// Note is appended after a single space only when it has non-whitespace text. Otherwise
        /// the title is just the schema-qualified name.
        /// </summary>
        public string Title { get { return FullName + (StringHelper.IsNotNullOrWhitespace(Note) ? " " + Note : ""); } }

        /// <summary>
        /// Raises its notification directly on every assignment instead of going through
        /// SetProperty.
        /// </summary>
        public bool HasBeenModified
        {
            get { return m_hasBeenModified; }
            set
            {
                m_hasBeenModified = value;
                OnPropertyChanged(p => p.HasBeenModified);
            }
        }

        private List<ColumnWrapper> OriginalColumns { get; set; }

        /// <summary>
        /// Snapshots clones of the current columns as the new rollback baseline.
        /// </summary>
        public void SaveState()
        {
            OriginalColumns = Columns.Select(c => c.Clone()).ToList();
            HasBeenModified = false;
        }

        public void RollbackState()
        {
            // Clones of the baseline are added back, so further edits leave it unchanged and it can
            // be restored more than once.
            Columns.Clear();
            Columns.AddRange(OriginalColumns.Select(c => c.Clone()));
            HasBeenModified = false;
        }
    }
}
