/*
 * Supplies autocomplete hint sources for script objects, static methods, global aliases, variable
 * columns, cursor and label declarations, and variables. ScriptObjectsDataSource keeps hints keyed
 * by object id, and ScriptObjectsFilteredDataSource re-raises its updates limited to objects
 * placed no later than a given location. VariableColumnDataSource listens to the collection's
 * VariableHintDataSource and turns one named variable's child hints into column hints. The
 * declaration and variable sources rebuild their lists by diffing a sorted, de-duplicated name
 * list against the current hints under a lock on Hints. Update events are raised only after that
 * lock is released.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using SelsaRen.Common.Formatting.Autocomplete.Helpers;
using SelsaRen.Common.Formatting.Autocomplete.Types.Hints;
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.Formatting.SyntaxHighlighting;

namespace SelsaRen.Common.Formatting.Autocomplete.Types.DataSources
{
    #region Class ScriptObjectsFilteredDataSource

    /// <summary>
    /// Represents ScriptObjectsDataSource filtered by location
    /// </summary>
    internal class ScriptObjectsFilteredDataSource : HintDataSource, IMetadataHintDataSource
    {
        /// <summary>
        /// Unfiltered source shared with other views; all hints and metadata come from it.
        /// </summary>
        private readonly ScriptObjectsDataSource m_dataSource;
        /// <summary>
        /// Cut-off point: only script objects whose location compares as not greater than this one
        /// are exposed.
        /// </summary>
        private readonly Location m_currentLocation;

        internal ScriptObjectsFilteredDataSource(ScriptObjectsDataSource dataSource, Location currentLocation)
        {
            m_dataSource = dataSource;
            m_currentLocation = currentLocation;

            // Every change in the unfiltered source passes through HintDataSourceUpdated, so
            // listeners of this view only see hints that pass the location filter.
            m_dataSource.Updated += HintDataSourceUpdated;
        }

        public MetadataHelper Metadata
        {
            // The metadata is not location-filtered; it is the underlying source's helper as is.
            get { return m_dataSource.Metadata; }
        }

        public override System.Threading.WaitHandle ChangeDbDescription(DbDescription dbDescription)
        {
            // Delegates entirely, so switching the database on any filtered view switches it for
            // the shared source and for every other view over it.
            return m_dataSource.ChangeDbDescription(dbDescription);
        }

        public override IEnumerable<IHint> GetHints()
        {
            // Filters a fresh snapshot on each call, so the result follows the current location
            // and contents without caching.
            return GetFilteredCollection(m_dataSource.GetHints());
        }

        private void HintDataSourceUpdated(object sender, HintCollectionUpdateEventArgs e)
        {
            List<IHint> deleted = new List<IHint>();
            List<IHint> modifed = deleted;
            List<IHint> added = deleted;

            // A null or empty hint list skips the type dispatch below.
            IList<IHint> filteredHints = e.GetHints();

            if (filteredHints != null && filteredHints.Count > 0)
            {
                if (e.UpdateType == HintCollectionUpdateType.Added)
                {
                    added = GetFilteredCollection(filteredHints);
                }
                else if (e.UpdateType == HintCollectionUpdateType.Deleted)
                {
                    deleted = GetFilteredCollection(filteredHints);
                }
                else if (e.UpdateType == HintCollectionUpdateType.Modified)
                {
                    modifed = GetFilteredCollection(filteredHints);
                }
                else if (e.UpdateType == HintCollectionUpdateType.FilteredChilds ||
                         e.UpdateType == HintCollectionUpdateType.ResetFilteredChilds)
                {
                    // Child-filtering updates are not location-filtered; the original event
                    // arguments are forwarded unchanged.
                    OnUpdated(e);
                }
            }

            GenerateUpdateEvents(modifed, deleted, added);
        }

        private List<IHint> GetFilteredCollection(IEnumerable<IHint> source)
        {
            // Null in gives null out rather than an empty list.
            if (source == null) return null;

            List<IHint> filteredList = new List<IHint>();

            // The foreach casts every element to ScriptObjectHint, so any other hint type in the
            // source throws InvalidCastException.
            foreach (ScriptObjectHint hint in source)
            {
                // Keeps a hint when its location compares less than or equal to the current one.
                // For example, with the current location as the key, an object at an equal
                // location is kept and one comparing greater is dropped.
                if (hint.ScriptObject.Location.CompareTo(m_currentLocation) <= 0)
                {
                    filteredList.Add(hint);
                }
            }

            return filteredList;
        }
    }

    #endregion

    #region Class StaticMethodHintDataSource

    /// <summary>
    /// Data source of hints for SqlStaticMethod
    /// </summary>
    internal class StaticMethodHintDataSource : HintDataSource
    {
        /// <summary>
        /// Minimum server version for these hints, compared against DbDescription.ServerVersion.
        /// </summary>
        private readonly int m_version;
        /// <summary>
        /// Starts true so hints are visible before any database description has been supplied.
        /// </summary>
        private bool m_allowed = true;
        public StaticMethodHintDataSource(int version)
        {
            m_version = version;
        }

        public override IEnumerable<IHint> GetHints()
        {
            // While the server is too old, an empty list is returned, but Hints itself is kept so
            // the hints reappear once a newer server is selected.
            if (!m_allowed) return new List<IHint>();

            return base.GetHints();
        }

        public override System.Threading.WaitHandle ChangeDbDescription(DbDescription dbDescription)
        {
            // A null description counts as allowed. For example, with m_version 11 a server at
            // version 10 hides the hints and one at version 11 or 12 shows them.
            m_allowed = dbDescription == null || dbDescription.ServerVersion >= m_version;
            if (!m_allowed)
            {
                // Reports every current hint as deleted without clearing Hints, so listeners drop
                // them while the source can still restore them later.
                Update(new HintCollectionUpdateEventArgs(HintCollectionUpdateType.Deleted, Hints));
            }
            else if (dbDescription != null && Hints.Count > 0)
            {
                // Every element is cast to StaticMethodHint and gets the new description before
                // refiltering.
                foreach (StaticMethodHint hint in Hints)
                {
                    hint.DbDescription = dbDescription;
                }
                RefilterDataSource();
            }
            // No asynchronous work is started, so no wait handle is returned.
            return null;
        }

        /// <summary>
        /// Lets callers raise an arbitrary update event through the protected OnUpdated.
        /// </summary>
        public virtual void Update(HintCollectionUpdateEventArgs args)
        {
            OnUpdated(args);
        }
    }

    #endregion

    #region Class GlobalAliasHintDataSource

    /// <summary>
    /// Data source of hints for SqlGlobalAlias
    /// </summary>
    internal class GlobalAliasHintDataSource : HintDataSource
    {
        private readonly Autocomplete m_autoComplete;
        /// <summary>
        /// Last description passed in; null means there is no database and the source stays empty.
        /// </summary>
        private DbDescription m_dbDescription;

        public GlobalAliasHintDataSource(Autocomplete autoComplete)
        {
            m_autoComplete = autoComplete;
        }

        /// <summary>
        /// Global alias hints report that no object script is shown for them.
        /// </summary>
        internal override bool ShowObjectScript { get { return false; } }

        public override System.Threading.WaitHandle ChangeDbDescription(DbDescription dbDescription)
        {
            m_dbDescription = dbDescription;
            // Every description change fully rebuilds the list, even if the same description is
            // passed again.
            Update();
            return null;
        }

        private void Update()
        {
            // Snapshots the old hints before clearing so they can be reported as deleted.
            List<IHint> deletedList = new List<IHint>(Hints);
            Hints.Clear();

            AddNewHints();

            // No event is raised when the list was empty before and after. Otherwise all old hints
            // are reported deleted and all new ones added, even if they are the same.
            if (deletedList.Count > 0 || Hints.Count > 0)
            {
                GenerateUpdateEvents(new List<IHint>(), deletedList, new List<IHint>(Hints));
            }
        }

        private void AddNewHints()
        {
            if (m_dbDescription == null)
            {
                return;
            }

            // One dictionary shared by all FindSqlObject calls within a single rebuild, and
            // discarded afterwards.
            Dictionary<SelsaRen.Common.Scripting.Scripting, MetadataHelper> metadataCollection = new Dictionary<SelsaRen.Common.Scripting.Scripting, MetadataHelper>();
            string connectionString = m_autoComplete.ConnectionStringManager.GetConnectionString(m_dbDescription.ServerName, m_dbDescription.Name);
            // Each row maps a schema-qualified object (row.Key) to an alias (row.Value), read for
            // the current server and database using its connection string.
            foreach (var row in m_autoComplete.GlobalAliases.GetAliases(m_dbDescription.ServerName, m_dbDescription.Name, connectionString))
            {
                var objectName = new ObjectName { SchemaName = row.Key.Schema, Name = row.Key.Name };

                // Aliases may resolve to tables or views, unless table member lists are turned
                // off, in which case only tables are searched.
                SelsaRen.Common.Refactoring.Enums.SqlTypes types = SelsaRen.Common.Refactoring.Enums.SqlTypes.Table | SelsaRen.Common.Refactoring.Enums.SqlTypes.View;
                if (!m_autoComplete.Options.ShowTableMemberLists)
                {
                    types = SelsaRen.Common.Refactoring.Enums.SqlTypes.Table;
                }

                SqlObject sqlObject = SqlObjectHelper.FindSqlObject(objectName, m_dbDescription, m_autoComplete, metadataCollection, types);

                // Aliases whose object cannot be found in the database are skipped silently.
                if (sqlObject != null)
                {
                    Hints.Add(new GlobalAliasHint(row.Value, sqlObject, m_dbDescription, this));
                }
            }
        }
    }

    #endregion

    /// <summary>
    /// Holds one hint per script object, keyed by its UniqueId, and keeps a script-object metadata
    /// helper in step with the same set of objects. Reads and writes of m_data are guarded by the
    /// lock on Hints rather than on the dictionary itself.
    /// </summary>
    internal class ScriptObjectsDataSource : HintDataSource, IMetadataHintDataSource
    {
        /// <summary>
        /// Primary store of hints; the inherited Hints list is used here only as the lock object.
        /// </summary>
        private readonly Dictionary<Metadata.UniqueId, IHint> m_data = new Dictionary<SelsaRen.Common.Formatting.Metadata.UniqueId, IHint>();
        private readonly Metadata.ScriptObjectMetadataHelper m_metadataHelper = new Metadata.ScriptObjectMetadataHelper();

        /// <summary>
        /// A null description is ignored and leaves the metadata helper and hints unchanged.
        /// </summary>
        public override System.Threading.WaitHandle ChangeDbDescription(DbDescription dbDescription)
        {
            if (dbDescription != null)
            {
                // The metadata helper is switched before the base class and the refilter step, so
                // any refiltering works against the new metadata.
                m_metadataHelper.ChangeDbDescription(dbDescription);
                base.ChangeDbDescription(dbDescription);
                RefilterDataSource();
            }
            return null;
        }

        public override IEnumerable<IHint> GetHints()
        {
            List<IHint> list;
            // Copies the values under the lock so callers can enumerate the result while objects
            // are added or removed on other threads.
            lock (Hints)
            {
                list = new List<IHint>();

                foreach (KeyValuePair<SelsaRen.Common.Formatting.Metadata.UniqueId, IHint> pair in m_data)
                {
                    list.Add(pair.Value);
                }
            }

            return list;
        }

        public MetadataHelper Metadata
        {
            get { return m_metadataHelper; }
        }

        /// <summary>
        /// Objects whose UniqueId is already present are skipped, so adding the same object twice
        /// creates one hint and reports it once.
        /// </summary>
        internal void AddObjects(IEnumerable<BaseScriptObject> objects)
        {
            List<IHint> added = new List<IHint>();

            lock (Hints)
            {
                // Every element is cast to ScriptObject; other BaseScriptObject types throw
                // InvalidCastException.
                foreach (ScriptObject scriptObject in objects)
                {
                    if (!m_data.ContainsKey(scriptObject.UniqueId))
                    {
                        IHint hint = new ScriptObjectHint(scriptObject, this);
                        added.Add(hint);
                        m_data[scriptObject.UniqueId] = hint;
                    }
                }
            }

            // Runs outside the lock and receives the whole input, including objects skipped as
            // duplicates above.
            m_metadataHelper.AddObjects(objects);

            // Only newly created hints are reported, after the lock is released.
            GenerateUpdateEvents(new List<IHint>(), new List<IHint>(), added);
        }

        internal void RemoveObjects(IEnumerable<BaseScriptObject> objects)
        {
            List<IHint> removed = new List<IHint>();

            lock (Hints)
            {
                // Ids that are not present are ignored, so removing an unknown object raises no
                // deletion for it.
                foreach (ScriptObject scriptObject in objects)
                {
                    IHint hint;

                    if (m_data.TryGetValue(scriptObject.UniqueId, out hint))
                    {
                        removed.Add(hint);
                        m_data.Remove(scriptObject.UniqueId);
                    }
                }
            }

            m_metadataHelper.RemoveObjects(objects);

            // Deletions are reported after the lock is released, so listeners do not run while the
            // lock is held.
            GenerateUpdateEvents(new List<IHint>(), removed, new List<IHint>());
        }
    }

    #region Class VariableColumnDataSource

    /// <summary>
    /// Data source of hints for columns variables, like variable.column, variable.* 
    /// </summary>
    internal class VariableColumnDataSource : HintDataSource
    {
        /// <summary>
        /// When true, a wildcard hint is placed ahead of the column hints.
        /// </summary>
        private readonly bool m_addAsterisk;
        /// <summary>
        /// Matched against variable hint display names without regard to case.
        /// </summary>
        private readonly string m_variableName;
        private readonly HintCollection m_hintCollection;

        public VariableColumnDataSource(HintCollection hintCollection, string variableName, bool addAsterisk)
        {
            m_hintCollection = hintCollection;
            m_variableName = variableName;
            m_addAsterisk = addAsterisk;
            // Fills the list right away from the current variable source, then registers the same
            // handler to run again whenever the collection's variable source is replaced.
            VariableHintDataSourceChangedHandler();
            hintCollection.SetVariableHintDataSourceChanged(VariableHintDataSourceChangedHandler);
        }

        internal override bool ShowObjectScript {get { return false; } }

        private void VariableHintDataSourceChangedHandler()
        {
            // Rebuilds from the current variable source before subscribing to its updates.
            Update();
            if (m_hintCollection.VariablesHintDataSource != null)
            {
                m_hintCollection.VariablesHintDataSource.Updated += VariablesHintDataSourceUpdated;
            }
        }

        private void VariablesHintDataSourceUpdated(object sender, HintCollectionUpdateEventArgs e)
        {
            IEnumerable<IHint> columnHints;
            // Only the hints carried by the event are searched. If the variable is not among them,
            // columnHints stays null and the current list is kept.
            IHint hint = FindVariableInCollection(e.Hints, out columnHints);
            Update(hint, columnHints);
        }

        private void Update()
        {
            VariableHintDataSource dataSource = m_hintCollection.VariablesHintDataSource;
            // Without a variable source there is nothing to derive columns from, and the existing
            // hints remain.
            if (dataSource == null)
            {
                return;
            }

            IEnumerable<IHint> columnHints;
            IHint hint = FindVariableInCollection(dataSource.GetHints(), out columnHints);

            Update(hint, columnHints);
        }

        private void Update(IHint variableHint, IEnumerable<IHint> columnHints)
        {
            // A null column set means the variable was not found. The previous hints are kept and
            // no event is raised.
            if (columnHints == null)
            {
                return;
            }

            // Old hints are reported as deleted and the rebuilt list as added, even when nothing
            // changed.
            List<IHint> deletedList = new List<IHint>(Hints);
            Hints.Clear();

            AddNewHints(columnHints, variableHint);

            GenerateUpdateEvents(new List<IHint>(), deletedList, Hints);
        }

        private void AddNewHints(IEnumerable<IHint> columnHints, IHint parentVariableHint)
        {
            List<IHint> columnHintsList = new List<IHint>();
            foreach (IHint hint in columnHints)
            {
                columnHintsList.Add(new ColumnVariableHint(hint.DisplayName, hint.Description, parentVariableHint, this));
            }

            if (m_addAsterisk)
            {
                // The wildcard hint carries the parent variable and its column hints so it can
                // stand for all of its columns.
                Hints.Add(new ColumnWildcardHint(this, parentVariableHint, new ObjectName(m_variableName), null, columnHints));
            }
            
            Hints.AddRange(columnHints);
        }

        private IHint FindVariableInCollection(IEnumerable<IHint> collection, out IEnumerable<IHint> columnHints)
        {
            // Null means no matching variable, which makes callers leave their hints unchanged.
            columnHints = null;
            if (collection == null)
            {
                return null;
            }

            foreach (IHint hint in collection)
            {
                if (CheckVariable(hint))
                {
                    // The first case-insensitive name match with non-null children wins. A match
                    // whose GetChilds returns null is passed over and the search continues.
                    columnHints = hint.GetChilds(m_hintCollection);
                    if (columnHints != null)
                    {
                        return hint;
                    }
                }
            }

            return null;
        }

        private bool CheckVariable(IHint variableHint)
        {
            // For example, with m_variableName "@T", a hint named "@t" matches.
            return String.Equals(variableHint.DisplayName, m_variableName, StringComparison.OrdinalIgnoreCase);
        }
    }

    #endregion

    /// <summary>
    /// Data source of hints for cursor and label declarations
    /// </summary>
    internal class DeclarationHintDataSource : CustomHintDataSourceWithLock
    {
        /// <summary>
        /// Chooses whether new names become CursorHint or LabelHint; any other type adds no hints.
        /// </summary>
        private readonly HintType m_hintType;

        internal DeclarationHintDataSource(HintType type)
        {
            m_hintType = type;
        }

        /// <summary>
        /// Brings the hint list in line with the given declarations. Existing hints with a
        /// surviving name are kept, missing names are deleted, and new names are added.
        /// </summary>
        internal void Update(IEnumerable<Declaration> cursors)
        {
            List<string> names = new List<string>();

            foreach (Declaration cursor in cursors)
            {
                names.Add(cursor.Name);
            }

            // The default comparer is used both here and in the BinarySearch below, so the lookup
            // agrees with this order.
            names.Sort();

            // Removes adjacent exact duplicates after sorting. For example, "b","a","b" sorts to
            // "a","b","b" and leaves "a","b"; i only advances when nothing was removed.
            for (int i = 1; i < names.Count;)
            {
                if (String.Equals(names[i - 1], names[i], StringComparison.Ordinal))
                {
                    names.RemoveAt(i);
                }
                else
                {
                    i++;
                }
            }

            List<IHint> deleted = new List<IHint>();
            List<IHint> modified = new List<IHint>();
            List<IHint> added = new List<IHint>();

            lock (this.Hints)
            {
                foreach (IHint hint in Hints)
                {
                    // A hit removes the name, so the names left after this loop are exactly the
                    // new ones. For example, hints {a, c} with names {a, b} keep a, delete c and
                    // add b.
                    int i = names.BinarySearch(hint.DisplayName);
                    if (i < 0)
                    {
                        deleted.Add(hint);
                    }
                    else
                    {
                        names.RemoveAt(i);
                        modified.Add(hint);
                    }                   
                }

                foreach (string item in names)
                {
                    if (m_hintType == HintType.Cursor)
                    {
                        added.Add(new CursorHint(item, this));
                    }
                    else if (m_hintType == HintType.Label)
                    {
                        added.Add(new LabelHint(item, this));
                    }
                }

                // Rebuilds in place with kept hints first and new ones after, while still under
                // the lock.
                Hints.Clear();
                Hints.AddRange(modified);
                Hints.AddRange(added);
            }

            // Kept hints raise no event; deletions are reported before additions, and both are
            // raised outside the lock.
            if (deleted.Count > 0)
            {
                Update(new HintCollectionUpdateEventArgs(HintCollectionUpdateType.Deleted, deleted));
            }
            if (added.Count > 0)
            {
                Update(new HintCollectionUpdateEventArgs(HintCollectionUpdateType.Added, added));
            }
        }
    }

    /// <summary>
    /// Data source of hints for CustomHintDataSource with lock
    /// </summary>
    internal class CustomHintDataSourceWithLock : CustomHintDataSource
    {
        /// <summary>
        /// Returns a copy taken under the lock so callers can enumerate it while another thread
        /// rebuilds Hints.
        /// </summary>
        public override IEnumerable<IHint> GetHints()
        {
            List<IHint> hints;
            lock (Hints)
            {
                hints = new List<IHint>(Hints);
            }
            return hints;
        }
    }

    /// <summary>
    /// Data source of hints for SqlVariableHintDataSource
    /// </summary>
    internal class VariableHintDataSource : CustomHintDataSourceWithLock, IScriptDataSource
    {
        /// <summary>
        /// Latest declared variables, set by Update; hints are built from them only when
        /// ChangeMetadata runs.
        /// </summary>
        private List<Variable> m_variables;
        private readonly Autocomplete m_autoComplete;

        internal VariableHintDataSource(Autocomplete autoComplete)
        {
            m_autoComplete = autoComplete;
        }
        
        public bool IsDisposed
        {
            // This source never reports itself as disposed.
            get { return false; }
        }

        /// <summary>
        /// Hints are rebuilt only through the IMetadataHintDataSource overload; this one leaves
        /// them unchanged.
        /// </summary>
        public void ChangeMetadata(SelsaRen.Common.Scripting.IScripting scripting)
        {
        }

        /// <summary>
        /// Rebuilds the variable hints from the stored variables, using the supplied metadata to
        /// resolve user-defined table types.
        /// </summary>
        public void ChangeMetadata(IMetadataHintDataSource metadataHintDataSource)
        {
            // Nothing happens until both metadata and a variable list from Update are available.
            if (metadataHintDataSource == null ||
                metadataHintDataSource.Metadata == null ||
                m_variables == null)
            {
                return;
            }
            List<Variable> variables = new List<Variable>(m_variables);
            VariableComparerByName variableComparer = new VariableComparerByName();
            // The ordinal name sort matches the ordinal equality used to drop duplicates.
            // List.Sort is not stable, so which of two same-named variables survives is not fixed.
            variables.Sort(variableComparer);

            for (int i = 1; i < variables.Count;)
            {
                if (String.Equals(variables[i - 1].Name, variables[i].Name, StringComparison.Ordinal))
                {
                    variables.RemoveAt(i);
                }
                else
                {
                    i++;
                }
            }

            List<IHint> deleted = new List<IHint>();
            List<IHint> modified = new List<IHint>();
            List<IHint> added = new List<IHint>();

            lock (this.Hints)
            {
                foreach (IHint hint in Hints)
                {
                    // Probes by name only with a temporary Variable. A hint is kept only when
                    // Equals also matches name, type and any table columns.
                    int i = variables.BinarySearch(new Variable(hint.DisplayName, null), variableComparer);
                    if (i < 0 || !Equals(hint, variables[i]))
                    {
                        // A mismatch leaves the variable in the list, so it is rebuilt as new. For
                        // example, a hint @x "int" with variable @x "bigint" is reported deleted
                        // and a fresh hint is added.
                        deleted.Add(hint);
                    }
                    else
                    {
                        variables.RemoveAt(i);
                        modified.Add(hint);
                    }
                }

                foreach (Variable item in variables)
                {
                    // Every variable still in the list, whether new or changed, gets a fresh hint
                    // built against the current metadata.
                    added.Add(CreateHint(item, metadataHintDataSource.Metadata));
                }

                Hints.Clear();
                Hints.AddRange(modified);
                Hints.AddRange(added);
            }

            // Deletions are raised before additions, and both happen outside the lock.
            if (deleted.Count > 0)
            {
                Update(new HintCollectionUpdateEventArgs(HintCollectionUpdateType.Deleted, deleted));
            }
            if (added.Count > 0)
            {
                Update(new HintCollectionUpdateEventArgs(HintCollectionUpdateType.Added, added));
            }
        }

        internal void Update(IEnumerable<Variable> variables)
        {
            // Only stores a copy; the hints change on the next ChangeMetadata call.
            m_variables = new List<Variable>(variables);
        }

        /// <summary>
        /// A hint matches a variable only when both are table variables or neither is, and display
        /// name and description equal the variable's name and type exactly.
        /// </summary>
        private static bool Equals(IHint hint, Variable variable)
        {
            TableVariableHint v1 = hint as TableVariableHint;
            TableVariable v2 = variable as TableVariable;

            if ((v1 == null) == (v2 == null))
            {
                if (String.Equals(hint.DisplayName, variable.Name, StringComparison.Ordinal)
                    &&
                    String.Equals(hint.Description, variable.Type, StringComparison.Ordinal))
                {
                    if (v2 == null)
                    {
                        return true;
                    }
                    // Table variables must also have the same column count and, position by
                    // position, equal column names and types. A hint with null Columns counts as
                    // zero columns.
                    int length = v2.Columns.Count;

                    int count = (v1.Columns != null) ? v1.Columns.Count : 0;//Bug 28342
                    if (length != count)
                    {
                        return false;
                    }
                    for (int i = 0; i < length; i++)
                    {
                        TableVariableColumn column = v2.Columns[i];
                        // Any hint column that is not a ColumnVariableHint makes the pair unequal.
                        ColumnVariableHint hint1 = v1.Columns[i] as ColumnVariableHint;
                        if (hint1 == null)
                        {
                            return false;
                        }
                        if (!String.Equals(column.Name, hint1.DisplayName, StringComparison.Ordinal)
                            ||
                            !String.Equals(column.Type, hint1.Description, StringComparison.Ordinal))
                        {
                            return false;
                        }
                    }
                    return true;
                }
                return false;

            }

            return false;
        }

        /// <summary>
        /// Tries in order: a declared table variable, a CURSOR type, a metadata data type with
        /// columns, a scripted table type, and finally a plain variable hint.
        /// </summary>
        private IHint CreateHint(Variable variable, MetadataHelper metadataHelper)
        {
            // A table variable declared in the script brings its own column list.
            TableVariable tableVariable = variable as TableVariable;
            if (tableVariable != null)
            {
                var hint = new TableVariableHint(variable.Name, variable.Type, this);
                foreach (TableVariableColumn column in tableVariable.Columns)
                {
                    hint.AddColumn(new ColumnVariableHint(column.Name, column.Type, column.IsIdentity, hint, this));
                }
                return hint;
            }

            // The CURSOR type name is matched without regard to case.
            if (String.Equals(variable.Type, "CURSOR", StringComparison.OrdinalIgnoreCase))
            {
                return new VariableHint(variable.Name, variable.Type, HintType.CursorVariable, this);
            }

            // The variable's type name is looked up as a data type; a result with at least one
            // column is treated as a table type.
            Refactoring.Types.ObjectItem objectItem = metadataHelper.FindObject(
                new Refactoring.Types.ObjectName(variable.Type), SelsaRen.Common.Refactoring.Enums.SqlTypes.DataType);
                    
            if (objectItem != null && objectItem.Columns.Count > 0)
            {
                var hint = new TableVariableHint(variable.Name, variable.Type, this);
                foreach (Refactoring.Types.ColumnItem column in objectItem.Columns)
                {
                    hint.AddColumn(new ColumnVariableHint(column.Name, column.ColumnType, column.IsIdentity, hint, this));
                }
                return hint;
            }

            // The metadata helper may not return the columns of a table type, so they are read from the scripted data types.

            ObjectName objectname = new ObjectName(variable.Type);
            // Resolves the scripting for the type name under the metadata's database description;
            // when none is found the plain hint is returned.
            SelsaRen.Common.Scripting.Scripting scripting = SqlObjectHelper.GetScripting(objectname, metadataHelper.Description, m_autoComplete);

            if (scripting != null)
            {
                foreach(SqlObject data in scripting.DataTypes)
                {
                    Type type = data.GetType();
                    string nativeType = null;
                    ColumnsCollection columnsCollection = null;
                    // Fills nativeType and columnsCollection from the concrete type; types it does
                    // not handle leave nativeType null and are skipped.
                    GetNativeType(type, data, objectname, scripting, ref nativeType, ref columnsCollection);

                    if (nativeType != null)
                    {
                        // Only a table type whose name equals the variable's type name (ignoring
                        // case) is used, and the first one found ends the search.
                        if (nativeType == "table type" &&
                       data.Name.Equals(objectname.Name, StringComparison.OrdinalIgnoreCase))
                        {
                            var hint = new TableVariableHint(variable.Name, variable.Type, this);
                            // A matching table type with no column collection still yields a table
                            // variable hint, just without columns.
                            if (columnsCollection != null)
                            {
                                if (columnsCollection.Count > 0)
                                {
                                    // Tabs, line breaks, brackets and quotes are removed, and the
                                    // list is split on commas outside parentheses; for example
                                    // "[Id] int,\n[Name] varchar" becomes "Id int" and "Name varchar".
                                    string[] columns = Regex.Split(Regex.Replace(Regex.Replace(columnsCollection.ColList, "\\t|\\n|\\r", ""), "[\\[\\]']+", ""), ",(?![^(]*\\))");
                                    foreach(string column in columns)
                                    {
                                        // Each entry is split on single spaces. The first token
                                        // becomes the column name and the second its type, so
                                        // "Name varchar" gives name "Name" and type "varchar";
                                        // entries with fewer than two tokens are skipped.
                                        string[] columnAttributes = column.Trim().Split(Convert.ToChar(" "));
                                        if (columnAttributes.Length < 2)
                                        {
                                            continue;
                                        }
                                        // Identity cannot be read from this column text, so parsed
                                        // columns are always marked as not identity.
                                        bool isIdentity = false;
                                        hint.AddColumn(new ColumnVariableHint(columnAttributes[0], columnAttributes[1], isIdentity, hint, this)); 
                                    }
                                }
                            }

                            return hint;
                        }
                    }
                }
            }
            return new VariableHint(variable.Name, variable.Type, this);
        }

        /// <summary>
        /// Picks the handling from the runtime type name, casts, and copies NativeType; for the
        /// types that have TableTypeObject it also returns its Columns.
        /// </summary>
        private void GetNativeType(Type type, SqlObject data, ObjectName objectname, SelsaRen.Common.Scripting.Scripting scripting, ref string nativeType, ref ColumnsCollection columnsCollection)
        {
            switch (type.Name)
            {
                // Sql2005Type supplies only the native type and never a column collection.
                case "Sql2005Type":
                    Sql2005Type sql2005Type = data as Sql2005Type;
                    nativeType = sql2005Type.NativeType;
                    break;
                case "Sql2008Type":
                    Sql2008Type sql2008Type = data as Sql2008Type;
                    nativeType = sql2008Type.NativeType;
                    // When the matching table type has no table object yet, its script is
                    // reloaded. The check below then reads TableTypeObject again, so columns are
                    // used only if it is set afterwards.
                    if (nativeType == "table type" &&
                     data.Name.Equals(objectname.Name, StringComparison.OrdinalIgnoreCase) &&
                     sql2008Type.TableTypeObject == null)
                    {
                        scripting.ReloadObjectScript(data);
                    }
                    if (sql2008Type.TableTypeObject != null)
                    {
                        columnsCollection = sql2008Type.TableTypeObject.Columns;
                    }
                    break;
                case "Sql2012Type":
                    Sql2012Type sql2012Type = data as Sql2012Type;
                    nativeType = sql2012Type.NativeType;
                    // Same reload-then-read order as for Sql2008Type.
                    if (nativeType == "table type" &&
                       data.Name.Equals(objectname.Name, StringComparison.OrdinalIgnoreCase) &&
                       sql2012Type.TableTypeObject == null)
                    {
                        scripting.ReloadObjectScript(data);
                    }
                    if (sql2012Type.TableTypeObject != null)
                    {
                        columnsCollection = sql2012Type.TableTypeObject.Columns;
                    }
                    break;
                case "Sql2014Type":
                    Sql2014Type sql2014Type = data as Sql2014Type;
                    nativeType = sql2014Type.NativeType;
                    // Same reload-then-read order as for Sql2008Type.
                    if (nativeType == "table type" &&
                       data.Name.Equals(objectname.Name, StringComparison.OrdinalIgnoreCase) &&
                       sql2014Type.TableTypeObject == null)
                    {
                        scripting.ReloadObjectScript(data);
                    }
                    if (sql2014Type.TableTypeObject != null)
                    {
                        columnsCollection = sql2014Type.TableTypeObject.Columns;
                    }
                    break;
                case "Sql2016Type":
                    Sql2016Type sql2016Type = data as Sql2016Type;
                    nativeType = sql2016Type.NativeType;
                    // Same reload-then-read order as for Sql2008Type.
                    if (nativeType == "table type" &&
                       data.Name.Equals(objectname.Name, StringComparison.OrdinalIgnoreCase) &&
                       sql2016Type.TableTypeObject == null)
                    {
                        scripting.ReloadObjectScript(data);
                    }   
                    if (sql2016Type.TableTypeObject != null)
                    {
                        columnsCollection = sql2016Type.TableTypeObject.Columns;
                    }
                    break;
            }
        }
        
        /// <summary>
        /// Orders variables by name with ordinal comparison, which matches the ordinal equality
        /// used to remove duplicates after sorting.
        /// </summary>
        private class VariableComparerByName : IComparer<Variable>
        {
            public int Compare(Variable x, Variable y)
            {
                // Null variables are rejected rather than ordered, so the variable list must not
                // contain nulls.
                if (x == null)
                {
                    throw new ArgumentNullException("x");
                }
                if (y == null)
                {
                    throw new ArgumentNullException("y");
                }
                return String.Compare(x.Name, y.Name, StringComparison.Ordinal);
            }
        }
    }
}
