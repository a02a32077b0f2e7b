/*
 * Base for autocomplete hint items. Each hint has a type, a style, an optional parent, a data
 * source and a creation Id that is unique across the process, and it may own a list of child hints
 * that subclasses fill in LoadSubItems. Children are loaded in one of two ways: synchronously
 * through InternalLoadSubItems, or on a new thread through BeginChildsLoading, which raises
 * OnFinishChildsLoading when it is done. m_lockChilds guards the list while it is rebuilt and
 * while GetChilds copies it. GetChilds then drops the children that the collection's allowed types
 * or options exclude, and sorts the rest with the comparer from GetComparerForChild. CompareTo,
 * GetSortPriority and the static Check helpers supply the ordering, ranking and name matching that
 * subclasses build on.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using SelsaRen.Common.Formatting.Autocomplete.Helpers;
using SelsaRen.Common.Formatting.Autocomplete.Types.DataSources;
using SelsaRen.Common.Formatting.Autocomplete.Types.Filter;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.UI;
using System.Threading;

namespace SelsaRen.Common.Formatting.Autocomplete.Types.Hints
{
    internal abstract class BaseHint : IHint, IComparable
    {
        /// <summary>
        /// Holds the hint collection so that DeleteSubHint can be passed to List.RemoveAll as a
        /// method group. A true result means the child is removed from the copy that GetChilds
        /// returns.
        /// </summary>
        private class DeleteSubHintsPredicate
        {
            private readonly HintCollection m_hintCollection;

            internal DeleteSubHintsPredicate(HintCollection hintCollection)
            {
                m_hintCollection = hintCollection;
            }

            internal bool DeleteSubHint(IHint hint)
            {
                // A child whose type bit is clear in the collection's allowed set is always
                // removed, before any option is examined.
                if (!m_hintCollection.AllowedHintTypesBitSet.GetBit((int)hint.HintType))
                    return true;

                var dataSource = hint as BaseHint;
                // A hint that is not a BaseHint is kept whenever its type is allowed, because the
                // filter conditions below only test BaseHint instances.
                if (dataSource == null)
                    return false;

                // The suppress-by-type condition may be null; in that case this step removes
                // nothing.
                var filterCondition = Filter.Filter.GetFilterConditionForSuppressHintByTypes(m_hintCollection.Autocomplete);
                if (filterCondition != null && TestFor(dataSource, filterCondition))
                    return true;

                var options = m_hintCollection.Autocomplete.Options;

                if (!options.ShowSystemTables && TestFor(dataSource, new FilterConditionSystemTables()))
                    return true;

                // System functions are hidden unless both the member-list option and the
                // system-functions option are on. If either option is off, any hint matched by the
                // system-functions condition is removed.
                if (!(options.ShowProcedureAndFunctionsMemberLists && options.ShowSystemFunctions)
                    && TestFor(dataSource, new FilterConditionSystemFunctions()))
                    return true;

                // This is the last test. A temporary table is removed only when its option is off
                // and the condition matches; otherwise the hint stays.
                return !options.ShowTemporaryTableAutocomplete && TestFor(dataSource, new FilterConditionTemporaryTables());
            }

            private static bool TestFor(BaseHint baseHint, IFilterCondition filterCondition)
            {
                return filterCondition.IsFiltered(baseHint);
            }
        }

        /// <summary>
        /// Guards s_nextId so that hints constructed on different threads, such as a child-loading
        /// thread, never receive the same Id.
        /// </summary>
        private static readonly object s_lockNextId = new object();

        /// <summary>
        /// The next creation Id to hand out. It grows by one for every hint constructed, across all
        /// instances.
        /// </summary>
        private static int s_nextId;
        private readonly bool m_isManuallyAdded;
        private readonly HintDataSource m_dataSource;
        private readonly int m_id;
        private readonly IHint m_parent;

        private HintType m_hintType;
        private HintStyle m_hintStyle;
        /// <summary>
        /// Null until InternalLoadSubItems first runs. Each later load replaces it with a fresh
        /// list.
        /// </summary>
        private List<IHint> m_childs;
        /// <summary>
        /// Together with m_childsLoading, this flag stops BeginChildsLoading from starting a second
        /// thread. m_childsLoading is only changed while m_lockLoading is held.
        /// </summary>
        private bool m_childsAreLoaded;
        private bool m_childsLoading;
        private readonly object m_lockChilds = new object();
        private readonly object m_lockLoading = new object();
        private object m_tag;

        public abstract string DisplayName { get; }
        public abstract string Description { get; }
        public abstract bool HasChilds { get; }
        internal abstract bool IsAllowedQuoteName { get; }

        internal abstract bool CheckOnPartialName(string partialName, bool isQuotedName);
        internal abstract bool CheckOnObjectName(ObjectName name);
        internal abstract void LoadSubItems();

        /// <summary>
        /// Chains to the main constructor so the Id is assigned exactly once. Only this overload
        /// records the manually-added flag; with the other overload it stays false.
        /// </summary>
        internal BaseHint(HintType hintType, HintDataSource dataSource, IHint parent, bool isManuallyAdded)
            : this(hintType, dataSource, parent)
        {
            m_isManuallyAdded = isManuallyAdded;
        }
        internal BaseHint(HintType hintType, HintDataSource dataSource, IHint parent = null)
        {
            m_hintType = hintType;
            m_parent = parent;
            m_dataSource = dataSource;
            // Example: if three hints were created before this one, it gets Id 3 and the counter
            // becomes 4. CompareTo uses these Ids to keep creation order.
            lock (s_lockNextId)
            {
                m_id = s_nextId;
                s_nextId++;
            }
        }

        public event EventHandler OnFinishChildsLoading;

        public HintType HintType
        {
            get
            {
                return m_hintType;
            }
            set
            {
                m_hintType = value;
            }
        }
        public object Tag
        {
            get { return m_tag; }
            set { m_tag = value; }
        }
        public HintStyle HintStyle
        {
            get
            {
                return m_hintStyle;
            }
            internal set
            {
                m_hintStyle = value;
            }
        }
        public IHint Parent
        {
            get { return m_parent; }
        }

        public virtual string FullDescription
        {
            get
            {
                return string.Empty;
            }
        }

        public virtual string ObjectScript
        {
            get { return null; }
        }

        public virtual bool ObjectScriptIsLoaded
        {
            get { return true; }
        }

        public virtual bool ObjectScriptInHtml
        {
            get { return false; }
        }

        /// <summary>
        /// True only when a data source exists and that data source asks for object scripts. The
        /// column hint subclasses override this to always return false.
        /// </summary>
        public virtual bool ShowScript
        {
            get
            {
                return m_dataSource != null && m_dataSource.ShowObjectScript;
            }
        }

        /// <summary>
        /// The public setter lets callers mark the children as loaded without running a load. Doing
        /// so also makes BeginChildsLoading return early.
        /// </summary>
        public bool ChildsAreLoaded
        {
            get { return m_childsAreLoaded; }
            set { m_childsAreLoaded = value; }
        }
        public int Id
        {
            get { return m_id; }
        }
        public virtual bool HasChildsFiltered
        {
            get
            {
                return false;
            }
        }
        public bool IsManuallyAdded
        {
            get { return m_isManuallyAdded; }
        }

        internal HintDataSource DataSource
        {
            get { return m_dataSource; }
        }
        protected internal List<IHint> Childs
        {
            get { return m_childs; }
            set { m_childs = value; }
        }

        /// <summary>
        /// A column hint gets a check box only when the collection enables it for columns, and a
        /// parameter hint only when the collection enables it for parameters. Every other case
        /// returns false.
        /// </summary>
        public virtual bool GetHasCheckBox(HintCollection hintCollection)
        {
            if (hintCollection == null)
                throw new ArgumentNullException("hintCollection");

            if (hintCollection.ShowCheckBoxForColumn && m_hintType == HintType.Column)
            {
                return true;
            }

            if (hintCollection.ShowCheckBoxForParameters && m_hintType == HintType.Parameter)
            {
                return true;
            }

            return false;
        }
        /// <summary>
        /// Prefix test using ordinal comparison that ignores case.
        /// </summary>
        public virtual bool GetDisplayNameStartsWith(string value)
        {
            return DisplayName.StartsWith(value, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// With no collection, returns the live child list itself, unfiltered and unsorted; this is
        /// null before the first load. With a collection, returns a filtered and sorted copy.
        /// </summary>
        public IEnumerable<IHint> GetChilds(HintCollection hintCollection)
        {
            if (hintCollection == null)
            {
                return m_childs;
            }

            List<IHint> result;
            lock (m_lockChilds)
            {
                // Copying under m_lockChilds waits for any running InternalLoadSubItems, so the
                // copy is never taken while the list is half filled. Filtering and sorting then
                // work on the copy outside the lock.
                result = new List<IHint>(m_childs);
            }
            result.RemoveAll(new DeleteSubHintsPredicate(hintCollection).DeleteSubHint);

            var comparer = GetComparerForChild(hintCollection);
            // The base comparer is a HintComparer. An override that returns null keeps the
            // children in their loaded order.
            if (comparer != null)
            {
                result.Sort(comparer);
            }

            return result;
        }
        /// <summary>
        /// Starts a new thread unless loading has finished or is already running on another
        /// thread. OnFinishChildsLoading is raised on that worker thread, not on the caller's thread.
        /// </summary>
        public void BeginChildsLoading()
        {
            lock (m_lockLoading)
            {
                if (m_childsAreLoaded || m_childsLoading)
                    return;
                m_childsLoading = true;
            }

            var thread = new Thread(InternalLoadSubItemsInThread);
            thread.Start();
        }
        /// <summary>
        /// Returns 0 for any object that is not an IHint, so such objects sort as equal to this
        /// hint.
        /// </summary>
        public int CompareTo(object obj)
        {
            var baseHint = obj as IHint;
            if (baseHint == null) return 0;

            // The special ordering applies only when the other hint is a column and this hint's
            // data source is an alias or column data source, whose Autocomplete supplies the
            // options.
            if (baseHint.HintType == HintType.Column)
            {
                Autocomplete autocomplete = null;
                var aliasHintDataSource = m_dataSource as AliasHintDataSource;
                if (aliasHintDataSource != null)
                {
                    autocomplete = aliasHintDataSource.AutoComplete;
                }
                else
                {
                    var columnHintsDataSource = m_dataSource as ColumnHintDataSource;
                    if (columnHintsDataSource != null)
                    {
                        autocomplete = columnHintsDataSource.AutoComplete;
                    }
                }

                if (autocomplete != null)
                {
                    // When column member lists or sorted column lists are turned off, columns are
                    // not sorted alphabetically. They are ordered first by the query level of
                    // their alias parents, when both parents are alias hints, and then by creation
                    // Id.
                    if (!autocomplete.Options.ShowColumnMemberLists || !autocomplete.Options.ShowSortedColumnList)
                    {
                        var thisAliasHint = Parent as AliasDatasourceHint;
                        var objAliasHint = baseHint.Parent as AliasDatasourceHint;

                        if (thisAliasHint != null && objAliasHint != null)
                        {
                            var queryLevelsCompareResult = thisAliasHint.QueryLevel.CompareTo(objAliasHint.QueryLevel);
                            if (queryLevelsCompareResult != 0)
                                return queryLevelsCompareResult;
                        }

                        // keep the hints in the order in which they were created
                        return m_id.CompareTo(baseHint.Id);
                    }
                }
            }

            // Default ordering: a culture-invariant comparison of the display names.
            return string.Compare(DisplayName, baseHint.DisplayName, StringComparison.InvariantCulture);
        }
        /// <summary>
        /// Ranks this hint against the text the user typed; a higher score is a better match.
        /// Example with partial name 'ord': 'Orders' scores 100, because the case-sensitive
        /// Contains test fails but the case-ignoring prefix test passes. 'ord' itself scores 10,
        /// then 100, then 200, because the exact-match bonus is added to the prefix score. An empty
        /// partial name gives every non-empty name 100.
        /// </summary>
        public virtual int GetSortPriority(HintCollection hintCollection)
        {
            if (hintCollection == null)
                throw new ArgumentNullException("hintCollection");

            int result = 0;

            // JOIN condition items are not ranked by the entered name
            if (this.HintType != HintType.JoinCondition)
            {
                // A substring match only sets the score to 10. A prefix match then overwrites it
                // with 100 rather than adding to it.
                if (DisplayName.Contains(hintCollection.PartialName) || DisplayName.Contains(hintCollection.UnquotedPartialName))
                {
                    result = 10;
                }
                if (DisplayName.StartsWith(hintCollection.PartialName, StringComparison.OrdinalIgnoreCase)
                    || DisplayName.StartsWith(hintCollection.UnquotedPartialName, StringComparison.OrdinalIgnoreCase))
                {
                    result = 100;
                }
                if (DisplayName.Equals(hintCollection.PartialName, StringComparison.OrdinalIgnoreCase)
                    || DisplayName.Equals(hintCollection.UnquotedPartialName, StringComparison.OrdinalIgnoreCase))
                {
                    result = result + 100;
                }
            }

            // System variables lose one point, so when the text match is equal they rank just
            // below other hints.
            if (this is SystemVariableHint)
            {
                result--;
            }

            // Hints found in the script are shifted by the HintsOrder option. ScriptObjectsAtFirst
            // adds 100, one whole match level. ScriptObjectsAtLast subtracts 1, which only breaks
            // ties. Any other HintsOrder value leaves the score unchanged.
            if (m_hintStyle == HintStyle.HintFromScript)
            {
                switch (hintCollection.Autocomplete.Options.HintsOrder)
                {
                    case HintsOrder.ScriptObjectsAtFirst:
                        result = result + 100;
                        break;
                    case HintsOrder.ScriptObjectsAtLast:
                        result--;
                        break;
                }
            }

            return result;
        }

        /// <summary>
        /// A quoted name must match as a prefix, honouring the case flag; an unquoted name may
        /// match anywhere. Example: hint 'OrderDate' with partial 'date', case-insensitive.
        /// Unquoted, 'ORDERDATE' contains 'DATE', so the result is true; quoted, the prefix test
        /// fails, so the result is false.
        /// </summary>
        internal static bool CheckOnPartialName(string hintName, string partialName, bool caseInsensitive, bool isQuotedName)
        {
            if (isQuotedName)
            {
                return hintName.StartsWith(partialName, caseInsensitive ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal);
            }
            else
            {
                if (caseInsensitive)
                {
                    // Upper-casing both sides turns the ordinal Contains below into a
                    // case-insensitive test.
                    hintName = hintName.ToUpperInvariant();
                    partialName = partialName.ToUpperInvariant();
                }
                return hintName.Contains(partialName);
            }
        }
        /// <summary>
        /// Compares the name part the user typed with a SQL object's name. The comparison ignores
        /// case when the database is case-insensitive. An empty name part matches any object, so
        /// only the parts actually typed narrow the result.
        /// </summary>
        internal static bool CheckName(DbDescription dbDescription, SqlObject obj, ObjectName name)
        {
            // Do NOT proceed with variables, because a non-variable is not allowed to have a variable as a child
            if (name.IsVariable)
            {
                return false;
            }

            if (!string.IsNullOrEmpty(name.Name))
            {
                return string.Equals(name.Name, obj.Name, CommonHelper.IsCaseInsensitiveDb(dbDescription) ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal);
            }
            return true;
        }
        internal static bool CheckSchemaName(DbDescription dbDescription, SqlObject obj, ObjectName name)
        {
            // Do NOT proceed with variables, because a non-variable is not allowed to have a variable as a child
            if (name.IsVariable)
            {
                return false;
            }

            // Schema-scoped objects are compared by their SchemaName; all other objects by their
            // Owner.
            return CheckSchemaName(obj is ISql2005SchemaScopedObject ? (obj as ISql2005SchemaScopedObject).SchemaName : obj.Owner,
                CommonHelper.IsCaseInsensitiveDb(dbDescription), name);
        }
        internal static bool CheckSchemaName(string schemaName, bool isCaseInsensitive, ObjectName name)
        {
            // Do NOT proceed with variables, because a non-variable is not allowed to have a variable as a child
            if (name.IsVariable)
            {
                return false;
            }

            if (!string.IsNullOrEmpty(name.SchemaName))
            {
                return string.Equals(name.SchemaName, schemaName, isCaseInsensitive ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal);
            }
            return true;
        }
        internal static bool CheckDatabaseName(DbDescription dbDescription, ObjectName name)
        {
            return BaseHint.CheckDatabaseName(dbDescription.Name, name);
        }
        internal static bool CheckDatabaseName(string databaseName, ObjectName name)
        {
            // Do NOT proceed with variables, because a non-variable is not allowed to have a variable as a child
            if (name.IsVariable)
            {
                return false;
            }

            return BaseHint.CheckDatabaseName(name.DatabaseName, databaseName);
        }
        /// <summary>
        /// Database names always compare ignoring case, whatever the database's own case setting.
        /// An empty hint database name matches any database.
        /// </summary>
        internal static bool CheckDatabaseName(string hintDatabaseName, string databaseName)
        {
            return string.IsNullOrEmpty(hintDatabaseName) || string.Equals(hintDatabaseName, databaseName, StringComparison.OrdinalIgnoreCase);
        }
        internal static bool CheckServerName(DbDescription dbDescription, ObjectName name)
        {
            // Do NOT proceed with variables, since a non-variable is not allowed to have a variable as a child
            if (name.IsVariable)
            {
                return false;
            }

            return BaseHint.CheckServerName(name.ServerName, dbDescription.ServerName);
        }
        internal static bool CheckServerName(string hintServerName, string serverName)
        {
            // Servers follow the same rule: an empty name matches anything; otherwise the names
            // must be equal, ignoring case.
            return string.IsNullOrEmpty(hintServerName) || string.Equals(hintServerName, serverName, StringComparison.OrdinalIgnoreCase);
        }

        internal static bool CheckLinkedServerName(string hintServerName, string linkedServerName)
        {
            // Linked servers match by ordinal substring: any linked server name that contains the
            // typed server name matches.
            return string.IsNullOrEmpty(hintServerName) || linkedServerName.Contains(hintServerName);
        }

        /// <summary>
        /// When quoting is allowed, two tests are tried. The unquoted text is tested as a prefix
        /// (quoted mode) and the raw text as a substring (unquoted mode). Otherwise only the
        /// unquoted text is tested, as a substring. The result then passes through
        /// FilterChildColumns, which subclasses can override.
        /// </summary>
        internal bool CheckOnPartialName(string partialName, string unquotedName)
        {
            bool result = IsAllowedQuoteName
                ? (CheckOnPartialName(unquotedName, true) || CheckOnPartialName(partialName, false))
                : CheckOnPartialName(unquotedName, false);

            return FilterChildColumns(result, partialName, unquotedName);
        }
        /// <summary>
        /// The base hook returns the parent result unchanged.
        /// </summary>
        internal virtual bool FilterChildColumns(bool isParentChecked, string partialName, string unquotedName)
        {
            return isParentChecked;
        }
        /// <summary>
        /// The base full name holds only the Name part, set from DisplayName and quoted if needed
        /// when quoting is allowed. The parts array tells callers which parts the name carries, for
        /// use with ObjectNameHelper.RemoveEnteredParts.
        /// </summary>
        internal virtual ObjectName GetFullName(out ObjectNamePart[] parts)
        {
            ObjectName fullName = new ObjectName();
            fullName.Name = DisplayName;

            if (IsAllowedQuoteName)
            {
                fullName.QuoteIfNeeded();
            }

            parts = new ObjectNamePart[] { ObjectNamePart.Name };

            return fullName;
        }

        internal ObjectName GetFullName(ObjectName inputName, bool ignoreCase)
        {
            ObjectNamePart[] parts;
            var result = GetFullName(out parts);

            ObjectNameHelper.RemoveEnteredParts(result, parts, inputName, ignoreCase);

            return result;
        }

        internal virtual IComparer<IHint> GetComparerForChild(HintCollection hintCollection)
        {
            return new HintComparer(true);
        }

        /// <summary>
        /// A new list is assigned and filled by LoadSubItems while m_lockChilds is held. The loaded
        /// flag is set only after the lock is released, so if LoadSubItems throws, the flag is not
        /// set.
        /// </summary>
        internal void InternalLoadSubItems()
        {
            lock (m_lockChilds)
            {
                m_childs = new List<IHint>();
                LoadSubItems();
            }

            m_childsAreLoaded = true;
        }

        /// <summary>
        /// Forwards the update to the data source. A hint without a data source ignores it.
        /// </summary>
        internal void UpdateHintCollection(HintCollectionUpdateEventArgs args)
        {
            if (DataSource != null)
            {
                DataSource.OnUpdated(args);
            }
        }

        #region Protected

        /// <summary>
        /// Same rules as the public schema check, but compares against an explicitly given schema
        /// name.
        /// </summary>
        protected static bool CheckSchemaName(DbDescription dbDescription, string schemaName, ObjectName name)
        {
            // Do NOT proceed with variables, since a non-variable is not allowed to have a variable as a child
            if (name.IsVariable)
            {
                return false;
            }

            if (!string.IsNullOrEmpty(name.SchemaName))
            {
                return string.Equals(name.SchemaName, schemaName, CommonHelper.IsCaseInsensitiveDb(dbDescription) ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal);
            }
            return true;
        }

        protected static bool CheckSchemaName(DbDescription dbDescription, ObjectName obj, ObjectName name)
        {
            // Do NOT proceed with variables, because a non-variable is not allowed to have a variable as a child
            if (name.IsVariable)
            {
                return false;
            }

            if (!string.IsNullOrEmpty(name.SchemaName))
            {
                return string.Equals(name.SchemaName, obj.SchemaName, CommonHelper.IsCaseInsensitiveDb(dbDescription) ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal);
            }
            return true;
        }
        protected static bool CheckName(DbDescription dbDescription, ObjectName obj, ObjectName name)
        {
            // Do NOT proceed with variables, because a non-variable is not allowed to have a variable as a child
            if (name.IsVariable)
            {
                return false;
            }

            if (!string.IsNullOrEmpty(name.Name))
            {
                return string.Equals(name.Name, obj.Name, CommonHelper.IsCaseInsensitiveDb(dbDescription) ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal);
            }
            return true;
        }

        /// <summary>
        /// Unlike the other name checks, this overload does not reject variables. An empty name
        /// part still matches anything.
        /// </summary>
        protected static bool CheckName(string objectName, ObjectName name, bool caseInsensitive)
        {
            if (!string.IsNullOrEmpty(name.Name))
            {
                return string.Equals(objectName, name.Name, caseInsensitive ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal);
            }
            return true;
        }

        /// <summary>
        /// This helper and EqualPartialName choose between ordinal and ordinal ignore-case
        /// comparison from the flag.
        /// </summary>
        protected static bool StartWithPartialName(string hintName, string partialName, bool caseInsensitive)
        {
            return hintName.StartsWith(partialName, caseInsensitive ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal);
        }

        protected static bool EqualPartialName(string hintName, string partialName, bool caseInsensitive)
        {
            return hintName.Equals(partialName, caseInsensitive ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal);
        }

        #endregion

        #region Private

        /// <summary>
        /// Runs on the worker thread. The list is reassigned before LoadSubItems fills it, so
        /// readers of the live list on other threads can briefly see a partial list.
        /// </summary>
        private void InternalLoadSubItemsInThread()
        {
            // Any exception thrown while loading is caught and dropped. The loading flag is still
            // cleared and the finish event still raised. ChildsAreLoaded is then not set, so a
            // later BeginChildsLoading starts another attempt.
            try
            {
                InternalLoadSubItems();
            }
            catch (Exception)
            {
            }

            lock (m_lockLoading)
            {
                m_childsLoading = false;
            }

            FinishChildsLoading();
        }

        private void FinishChildsLoading()
        {
            // The event is raised with null event arguments.
            if (OnFinishChildsLoading != null)
            {
                OnFinishChildsLoading(this, null);
            }
        }

        #endregion
    }
}
