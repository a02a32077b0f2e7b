using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Threading;
using SelsaRen.Common.Formatting.Autocomplete.Helpers;
using SelsaRen.Common.Formatting.Autocomplete.Types.DataSources;
using SelsaRen.Common.Formatting.Autocomplete.Types.Filter;
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.Shared;

namespace SelsaRen.Common.Formatting.Autocomplete.Types.Hints
{
    /// <summary>
    /// Represents a basic hint type that implements <see cref="IHint"/>
    /// </summary>
    internal abstract class BaseHint : IHint, IComparable
    {
        #region Fields

        /// <summary>
        /// Shared counter behind Id. Every hint of every subclass draws from it, so ids reflect
        /// creation order across the whole process.
        /// </summary>
        private static int m_nextId;
        
        /// <summary>
        /// Guards m_nextId, because hints may be created on the background threads started by
        /// BeginChildsLoading.
        /// </summary>
        private static readonly object m_lockNextId = new object();

        /// <summary>
        /// Guards Childs while it is replaced, filled or copied.
        /// </summary>
        private readonly object m_lockChilds = new object();

        #endregion//Fields

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="hintType">type of hint <see cref="HintType"/></param>
        /// <param name="dataSource">hint data source</param>
        /// <param name="parent">parent node</param>
        /// <param name="isManuallyAdded"><value>true</value>if the hint is manually added, <value>false</value> otherwise</param>
        internal BaseHint(HintType hintType, HintDataSource dataSource, IHint parent, bool isManuallyAdded):
            this(hintType, dataSource, parent)
        {
            // Chained through the three-argument constructor, so an id is already assigned when
            // this flag is set.
            this.IsManuallyAdded = isManuallyAdded;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="hintType">type of hint <see cref="HintType"/></param>
        /// <param name="dataSource">hint data source</param>
        /// <param name="parent">parent node</param>
        internal BaseHint(HintType hintType, HintDataSource dataSource, IHint parent)
        {
            HintType = hintType;
            Parent = parent;
            DataSource = dataSource;

            // Read and increment must happen together under the lock. Without it, two concurrent
            // constructors could receive the same Id, and CompareTo would then treat two different
            // column hints as equal.
            lock (m_lockNextId)
            {
                Id = m_nextId;
                ++m_nextId;
            }
        }

        #endregion//Constructor

        #region Private methods
        /// <summary>
        /// Internal loading of child subitems
        /// </summary>
        internal void InternalLoadSubItems()
        {
            // A new empty list is assigned before loading begins. LoadSubItems therefore appends
            // to a fresh list, and a second call drops any earlier children instead of duplicating
            // them.
            lock (m_lockChilds)
            {
                Childs = new List<IHint>();

                LoadSubItems();

                // The flag is set only after LoadSubItems returns. If loading throws, the flag stays
                // false and a later BeginChildsLoading will try again.
                ChildsAreLoaded = true;
            }
        }

        /// <summary>
        /// Loading of child subitems in a separate thread, followed by a notification
        /// </summary>
        private void InternalLoadSubItemsInThread()
        {
            // Runs on the worker thread. The notification comes after ChildsAreLoaded is set, so
            // handlers see the loaded state; after a failed load it comes with the flag false.
            try
            {
                lock (m_lockChilds)
                {
                    if (ChildsAreLoaded)
                    {
                        return;
                    }

                    InternalLoadSubItems();
                }
            }
            catch (Exception)
            {
            }

            FinishChildsLoading();
        }

        #endregion//Private methods

        #region Non Public Methods
        /// <summary>
        /// Gets or sets child subitems
        /// </summary>
        protected internal List<IHint> Childs { get; set; }

        /// <summary>
        /// Loading child subitems
        /// </summary>
        internal abstract void LoadSubItems();

        /// <summary>
        /// Checks whether object is equal to this hint
        /// </summary>
        /// <param name="name">object name</param>
        /// <returns>true if object is same as this hint</returns>
        internal abstract bool CheckOnObjectName(ObjectName name);

        /// <summary>
        /// Checks whether hint has given partial name
        /// </summary>
        /// <param name="partialName">partial name</param>
        /// <param name="isQuotedName">indicated whether partial name is adequately quoted value for full name</param>
        /// <returns>true if hint has given partial name</returns>
        internal abstract bool CheckOnPartialName(string partialName, bool isQuotedName);

        /// <summary>
        /// Gets hint data source
        /// </summary>
        internal HintDataSource DataSource { get; }

        /// <summary>
        /// <value>true</value>if quote is allowed in hints names.
        /// </summary>
        internal abstract bool IsAllowedQuoteName { get; }

        /// <summary>
        /// Notifies the data source that the hint collection is updated
        /// </summary>
        /// <param name="args">update arguments</param>
        internal void UpdateHintCollection(HintCollectionUpdateEventArgs args)
        {
            // With no data source, the update is silently dropped.
            DataSource?.OnUpdated(args);
        }

        /// <summary>
        /// Compares two hints
        /// </summary>
        /// <param name="obj">hint <see cref="IHint"/> to compare with</param>
        /// <returns>hint relation</returns>
        public int CompareTo(object obj)
        {
            // Anything that is not an IHint compares as equal, which includes null.
            var hint = obj as IHint;
            if (hint == null)
            {
                return 0;
            }

            // Only the other hint's type is tested here. If this hint is a column and the other is
            // not, the result falls through to the name comparison.
            if (hint.HintType == HintType.Column)
            {
                Autocomplete autocomplete = null;

                var aliasHintDataSource = DataSource as AliasHintDataSource;
                if (aliasHintDataSource != null)
                {
                    autocomplete = aliasHintDataSource.AutoComplete;
                }
                else
                {
                    var columnHintDataSource = DataSource as ColumnHintDataSource;

                    if (columnHintDataSource != null)
                    {
                        autocomplete = columnHintDataSource.AutoComplete;
                    }
                }

                // This condition reduces to "column lists are hidden, or the sorted column list is
                // off". In either case columns keep their source order instead of being sorted
                // alphabetically.
                if (autocomplete != null && (!autocomplete.Options.ShowColumnMemberLists ||
                                            (!autocomplete.Options.ShowSortedColumnList &&
                                             autocomplete.Options.ShowColumnMemberLists)))
                {
                    var thisParentAliasHint =  Parent as AliasDatasourceHint;
                    var otherParentAliasHint =  hint.Parent as AliasDatasourceHint;

                    // Columns of two aliased sources are ordered by QueryLevel first. When the
                    // levels match, or either parent is not an alias source, creation order
                    // decides.
                    if (thisParentAliasHint != null && otherParentAliasHint != null)
                    {
                        int compareResult = thisParentAliasHint.QueryLevel.CompareTo(otherParentAliasHint.QueryLevel);
                        if (compareResult != 0)
                        {
                            return compareResult;
                        }
                    }

                    // A smaller Id means an earlier creation, so columns keep the order in which
                    // they were built.
                    return Id.CompareTo(hint.Id);
                }
            }

            // Default ordering is by display name using the culture-invariant comparison, which is
            // not ordinal.
            return String.Compare(DisplayName, hint.DisplayName, StringComparison.InvariantCulture);;
        }

        /// <summary>
        /// Filtering child column.
        /// </summary>
        /// <param name="isParentChecked">if is <value>true</value> parent hint is checked by partial name</param>
        /// <param name="partialName">partial name</param>
        /// <param name="unquotedName">unquoted partial name.</param>
        /// <returns>if value is <value>true</value> means that hint is passing filter, <value>false</value> otherwise</returns>
        internal virtual bool FilterChildColumns(bool isParentChecked, string partialName, string unquotedName)
        {
            // The base rule passes only when the hint itself matched. Subclasses can override this
            // to let a hint pass through a matching child.
            return isParentChecked;
        }

        /// <summary>
        /// Returns comparer by which autocompletion objects are sorted. This method is called only once.
        /// If null is returned objects will not be sorted.
        /// </summary>
        /// <returns>comparer by which autocompletion objects are sorted</returns>
        internal virtual IComparer<IHint> GetComparerForChild(HintCollection hintCollection)
        {
            // Called once per GetChilds call that receives a collection. Returning null leaves the
            // children unsorted.
            return new HintComparer(true);
        }

        /// <summary>
        /// Gets full object name.
        /// </summary>
        /// <param name="parts">object parts</param>
        /// <returns>object name.</returns>
        internal virtual ObjectName GetFullName(out ObjectNamePart[] parts)
        {
            // A single-part name. Subclasses with more parts override this and report them through
            // parts.
            var result = new ObjectName {Name = DisplayName};

            if (IsAllowedQuoteName)
            {
                result.QuoteIfNeeded();
            }

            // parts lists, in order, which components result holds. RemoveEnteredParts and the
            // GetFullColumnName methods rely on this.
            parts = new[] { ObjectNamePart.Name };
            return result;
        }
        /// <summary>
        /// Gets full name of this object.
        /// </summary>
        /// <param name="inputName">entered part.</param>
        /// <param name="ignoreCase">is case sensitivity ignored.</param>
        /// <returns>full name of this object.</returns>
        internal ObjectName GetFullName(ObjectName inputName, bool ignoreCase)
        {
            ObjectNamePart[] nameParts;
            var result = GetFullName(out nameParts);

            // Strips the parts the user has already typed, so only the remainder is inserted.
            // Example: with "dbo." already entered, only the name is left.
            ObjectNameHelper.RemoveEnteredParts(result, nameParts, inputName, ignoreCase);

            return result;
        }


        #endregion // Non public properties


        #region IHint Members 

        /// <summary>
        /// Starts child subitem loading in thread 
        /// </summary>
        public void BeginChildsLoading()
        {
            // Returns without notifying when children are already loaded, so OnFinishChildsLoading
            // fires only for a load that this call starts.
            if (ChildsAreLoaded)
            {
                return;
            }

            // A separate thread is started on every call made before loading finishes. Loading is
            // serialized, so a later thread finds the children loaded and does nothing.
            Thread thread = new Thread(InternalLoadSubItemsInThread);

            thread.Start();
        }

        /// <summary>
        /// Gets or sets a value that indicates whether child subitems are alredy loaded
        /// </summary>
        public bool ChildsAreLoaded { get; set; }

        /// <summary>
        /// Gets hint description
        /// </summary>
        public abstract string Description { get; }

        /// <summary>
        /// Gets hint display name
        /// </summary>
        public abstract string DisplayName { get; }

        /// <summary>
        ///  Gets detailed description if the item
        /// </summary>
        public virtual string FullDescription
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// Gets a value that indicates whether hint has child nodes
        /// </summary>
        public abstract bool HasChilds { get; }

        /// <summary>
        /// Gets non deleted childs
        /// </summary>
        public IEnumerable<IHint> GetChilds(HintCollection hintCollection)
        {
            if (hintCollection != null)
            {
                // A copy is made so that removing and sorting never change the cached Childs list.
                List<IHint> childColumsInHint;
                lock (m_lockChilds)
                {
                    childColumsInHint = new List<IHint>(Childs);
                }
                childColumsInHint.RemoveAll(new DeleteSubHintsPredicate(hintCollection).DeleteSubHint);

                IComparer<IHint> hintComparer = GetComparerForChild(hintCollection);

                if (hintComparer != null)
                {
                    childColumsInHint.Sort(hintComparer);
                }

                return childColumsInHint;
            }

            // With no collection, the raw cached list is returned: not filtered, not sorted, and
            // null if children were never loaded.
            return Childs;
        }
        

        /// <summary>
        /// Gets a value that indicated whether name of the hint start with given string
        /// </summary>
        /// <param name="value">string to search in</param>
        /// <returns><see cref="true"/> if hint name starts with <paramref name="value"/>, <see cref="false"/> otherwise</returns>
        public virtual bool GetDisplayNameStartsWith(string value)
        {
            // An empty value always matches.
            return DisplayName.StartsWith(value, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Gets if hint checkbox needs to be visible
        /// </summary>
        public virtual bool GetHasCheckBox(HintCollection hintCollection)
        {
            if (hintCollection == null)
            {
                throw new ArgumentNullException("hintCollection");
            }

            if (hintCollection.ShowCheckBoxForColumn &&
                HintType == HintType.Column)
            {
                return true;
            }

            if (hintCollection.ShowCheckBoxForParameters &&
                HintType == HintType.Parameter)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Gets how to filter hint inside list
        /// </summary>
        public virtual int GetSortPriority(HintCollection hintCollection)
        {
            if (hintCollection == null)
            {
                throw new ArgumentNullException("hintCollection");
            }

            int hintPriority = 0;
            if (HintType != HintType.JoinCondition)
            {
                // Scores are not cumulative here. A substring match gives 10, and a prefix match
                // replaces it with 100. The Contains check is case-sensitive, while the later
                // checks ignore case.
                if (DisplayName.Contains(hintCollection.PartialName) || DisplayName.Contains(hintCollection.UnquotedPartialName))
                {
                    hintPriority = 10;
                }

                if (DisplayName.StartsWith(hintCollection.PartialName, StringComparison.OrdinalIgnoreCase) ||
                    DisplayName.StartsWith(hintCollection.UnquotedPartialName, StringComparison.OrdinalIgnoreCase))
                {
                    hintPriority = 100;
                }

                if (DisplayName.Equals(hintCollection.PartialName, StringComparison.OrdinalIgnoreCase) ||
                    DisplayName.Equals(hintCollection.UnquotedPartialName, StringComparison.OrdinalIgnoreCase))
                {
                    // An exact match adds to the prefix score. Example: typing "id" gives the
                    // column "Id" 100 + 100 = 200, "IdName" 100, and "RowId" 0, because "id" is
                    // not an exact-case substring.
                    hintPriority += 100;
                }

            }

            //System values should be a little bit less priority then others
            //for non empty partial name. For empty partial name sort by DisplayName
            if (this is SystemVariableHint)
            {
                // Example: with an empty partial name every hint scores 200. The -1 then places
                // system variables just below others that would otherwise be equal.
                hintPriority--;
            }

            // Script-defined hints receive +100 or -1 depending on the HintsOrder option. Any
            // other option value leaves the score unchanged.
            if (HintStyle == HintStyle.HintFromScript)
            {
                switch (hintCollection.Autocomplete.Options.HintsOrder)
                {
                case HintsOrder.ScriptObjectsAtFirst:
                    {
                        hintPriority += 100;
                        break;
                    }
                    
                case HintsOrder.ScriptObjectsAtLast:
                    {
                        hintPriority--;
                        break;
                    }
                }
            }

            return hintPriority;
        }

        /// <summary>
        /// Gets a value if this hint has filtered child.
        /// </summary>
        public virtual bool HasChildsFiltered
        {
            get { return false; }
        }

        /// <summary>
        /// Gets hint style <see cref="HintStyle"/>
        /// </summary>
        public HintStyle HintStyle { get; internal set; }

        /// <summary>
        /// Gets hint type <see cref="HintType"/> 
        /// </summary>
        public HintType HintType { get; set; }

        /// <summary>
        /// Gets hint id
        /// </summary>
        public int Id { get; }

        /// <summary>
        /// Gets a value that indicates whether the hint is manually added 
        /// </summary>
        public bool IsManuallyAdded { get; }

        /// <summary>
        /// Gets SQL object script
        /// </summary>
        public virtual string ObjectScript
        {
            get { return null; }
        }

        /// <summary>
        /// Gets a value that indicates whether object script is loaded 
        /// </summary>
        public virtual bool ObjectScriptInHtml
        {
            get { return false; }
        }

        /// <summary>
        /// Gets a value that indicates whether object script is loaded 
        /// </summary>
        public virtual bool ObjectScriptIsLoaded
        {
            get { return true; }
        }

        /// <summary>
        /// Occurs when childs are loaded
        /// </summary>
        public event EventHandler OnFinishChildsLoading;

        /// <summary>
        /// Gets parent hint
        /// </summary>
        public IHint Parent { get; }

        /// <summary>
        /// Gets a value that indicates whether script is shown
        /// </summary>
        public virtual bool ShowScript
        {
            get { return DataSource != null && DataSource.ShowObjectScript; }
        }

        /// <summary>
        /// Gets or sets hint notes
        /// </summary>
        public object Tag { get; set; }

        /// <summary>
        /// Finish childs loading
        /// </summary>
        private void FinishChildsLoading()
        {
            OnFinishChildsLoading?.Invoke(this, null);
        }


        #endregion

        #region  Methods used to work with hints 

        /// <summary>
        /// Checks whether name is match.
        /// </summary>
        /// <param name="dbDescription">database description</param>
        /// <param name="obj">item from hint list</param>
        /// <param name="name">full hint name </param>
        /// <returns>true if matches </returns>
        protected static bool CheckName(DbDescription dbDescription, ObjectName obj, ObjectName name)
        {
            // A variable name never matches an object name, whichever of the overloads below is
            // used.
            if (name.IsVariable)
            {
                return false;
            }

            // A null or empty name part acts as a wildcard and matches anything. The same rule
            // holds in all the Check* helpers.
            if (!String.IsNullOrEmpty(name.Name))
            {
                return String.Equals(name.Name, obj.Name, CommonHelper.IsCaseInsensitiveDb(dbDescription)
                                            ? StringComparison.OrdinalIgnoreCase
                                            : StringComparison.Ordinal);
            }

            return true;
        }

        /// <summary>
        /// Checks obj against datasource name
        /// </summary>
        /// <param name="objectName">name of the obj</param>
        /// <param name="name">full hint name <see cref="ObjectName"/></param>
        /// <param name="caseInsensitive">on which name we are checking on</param>
        /// <returns>true if matches</returns>
        protected static bool CheckName(string objectName, ObjectName name, bool caseInsensitive)
        {
            if (!String.IsNullOrEmpty(name.Name))
            {
                return String.Equals(objectName, name.Name, caseInsensitive
                                            ? StringComparison.OrdinalIgnoreCase
                                            : StringComparison.Ordinal);
            }

            return true;
        }

        /// <summary>
        /// Checks whether schema name is match.
        /// </summary>
        /// <param name="dbDescription">database description</param>
        /// <param name="schemaName">item from hint list </param>
        /// <param name="name">full hint name<see cref="ObjectName"/></param>
        /// <returns>true if matches </returns>
        protected static bool CheckSchemaName(DbDescription dbDescription, string schemaName, ObjectName name)
        {
            if (name.IsVariable)
            {
                return false;
            }

            if (!String.IsNullOrEmpty(name.SchemaName))
            {
                return String.Equals(name.SchemaName, schemaName, CommonHelper.IsCaseInsensitiveDb(dbDescription)
                                            ? StringComparison.OrdinalIgnoreCase
                                            : StringComparison.Ordinal);
            }
            
            return true;
        }

        /// <summary>
        /// Checks whether schema name is match.
        /// </summary>
        /// <param name="dbDescription">database description</param>
        /// <param name="obj">item from hint list </param>
        /// <param name="name">full hint name<see cref="ObjectName"/></param>
        /// <returns>true if matches </returns>
        protected static bool CheckSchemaName(DbDescription dbDescription, ObjectName obj, ObjectName name)
        {
            if (name.IsVariable)
            {
                return false;
            }

            if (!String.IsNullOrEmpty(name.SchemaName))
            {

                return String.Equals(name.SchemaName, obj.SchemaName, CommonHelper.IsCaseInsensitiveDb(dbDescription)
                                            ? StringComparison.OrdinalIgnoreCase
                                            : StringComparison.Ordinal);
            }

            return true;
        }

        /// <summary>
        /// Checks whether <param name="partialName"/> is found in <param name="hintName"/>
        /// </summary>
        protected static bool EqualPartialName(string hintName, string partialName, bool caseInsensitive)
        {
            var stringComparison = caseInsensitive ?
                                                       StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;

            return hintName.Equals(partialName, stringComparison);
        }

        /// <summary>
        /// Checks whether <param name="partialName"/> is found in <param name="hintName"/>
        /// </summary>
        protected static bool StartWithPartialName(string hintName, string partialName, bool caseInsensitive)
        {
            var stringComparison = caseInsensitive ?
                                                       StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;

            return hintName.StartsWith(partialName, stringComparison);
        }

        #endregion

        #region Methods used for hints definition

        /// <summary>
        /// Checks whether database name is match.
        /// </summary>
        /// <param name="dbDescription">database description</param>
        /// <param name="name">full hint name<see cref="ObjectName"/></param>
        /// <returns>true if matches </returns>
        internal static bool CheckDatabaseName(DbDescription dbDescription, ObjectName name)
        {
            return CheckDatabaseName(dbDescription.Name, name);
        }

        /// <summary>
        /// Checks whether database name is match.
        /// </summary>
        /// <param name="databaseName">database name</param>
        /// <param name="name">full hint name<see cref="ObjectName"/></param>
        /// <returns>true if matches </returns>
        internal static bool CheckDatabaseName(string databaseName, ObjectName name)
        {
            if (name.IsVariable)
            {
                return false;
            }

            return CheckDatabaseName(name.DatabaseName, databaseName);
        }

        /// <summary>
        /// Checks whether hint and hint database name are match.
        /// </summary>
        /// <param name="hintDatabaseName">hint database name</param>
        /// <param name="databaseName">acture database name</param>
        /// <returns>true if matches </returns>
        internal static bool CheckDatabaseName(string hintDatabaseName, string databaseName)
        {
            // Database names are always compared case-insensitively, whatever the database
            // collation.
            return String.IsNullOrEmpty(hintDatabaseName) || String.Equals(hintDatabaseName, databaseName, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Checks whether hint database name is match subset of entered server name.
        /// </summary>
        /// <param name="hintServerName">hint database name</param>
        /// <param name="serverName">name of the server</param>
        /// <returns>true if matches (server name contains hintServerName) </returns>
        internal static bool CheckLinkedServerName(string hintServerName, string serverName)
        {
            // Checks for a substring and is case-sensitive, unlike CheckServerName. serverName
            // must not be null when hintServerName is non-empty.
            return String.IsNullOrEmpty(hintServerName) || serverName.Contains(hintServerName);
        }

        /// <summary>
        /// Checks whether name is match.
        /// </summary>
        /// <param name="dbDescription">database description</param>
        /// <param name="obj">item from hint list </param>
        /// <param name="name">full hint name <see cref="ObjectName"/></param>
        /// <returns>true if matches </returns>
        internal static bool CheckName(DbDescription dbDescription, SqlObject obj, ObjectName name)
        {
            if (name.IsVariable)
            {
                return false;
            }

            if (!String.IsNullOrEmpty(name.Name))
            {
                return String.Equals(name.Name, obj.Name, CommonHelper.IsCaseInsensitiveDb(dbDescription)
                                            ? StringComparison.OrdinalIgnoreCase
                                            : StringComparison.Ordinal);
            }

            return true;
        }

        /// <summary>
        /// Checks whether hint contains given partial name.
        /// </summary>
        /// <param name="hintName">hint name.</param>
        /// <param name="partialName">partial name.</param>
        /// <param name="caseInsensitive">is case insensitive.</param>
        /// <param name="isQuotedName">indicated whether partial name is adequately quoted value for full name</param>
        /// <returns>true if hint contains partial name; otherwise false.</returns>
        internal static bool CheckOnPartialName(string hintName, string partialName, bool caseInsensitive, bool isQuotedName)
        {
            // A quoted entry must match from the start of the name. An unquoted entry may appear
            // anywhere in it.
            if (isQuotedName)
            {
                return hintName.StartsWith(partialName,  caseInsensitive ?
                                                       StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal);
            }
            else
            {
                if (caseInsensitive)
                {
                    // Upper-casing both sides makes the case-insensitive match work, because
                    // String.Contains has no comparison overload on .NET Framework.
                    hintName = hintName.ToUpperInvariant();
                    partialName = partialName.ToUpperInvariant();
                }
                return hintName.Contains(partialName);
            }
        }

        /// <summary>
        /// Checks whether hint contains given partial name.
        /// </summary>
        /// <param name="partialName">partial name.</param>
        /// <param name="unquotedName">unquoted name.</param>
        /// <returns>true if hint contains partial name; otherwise false.</returns>
        internal bool CheckOnPartialName(string partialName, string unquotedName)
        {
            // For hints that allow quotes, the hint matches if either the unquoted text matches as
            // a prefix or the raw text matches as a substring.
            bool isParentChecked = IsAllowedQuoteName ?
                this.CheckOnPartialName(unquotedName, true) || this.CheckOnPartialName(partialName, false) :
                this.CheckOnPartialName(unquotedName, false);

            return FilterChildColumns(isParentChecked, partialName, unquotedName);
        }

        /// <summary>
        /// Checks whether object schema name is match.
        /// </summary>
        /// <param name="dbDescription">database description</param>
        /// <param name="obj">item from hint list </param>
        /// <param name="name">full hint name <see cref="ObjectName"/></param>
        /// <returns>true if matches </returns>
        internal static bool CheckSchemaName(DbDescription dbDescription, SqlObject obj, ObjectName name)
        {
            if (name.IsVariable)
            {
                return false;
            }

            // Objects scoped to a SQL Server 2005-style schema supply SchemaName. Any other object
            // falls back to Owner.
            var scopedObject = obj as ISql2005SchemaScopedObject;

            var objectSchemaName = scopedObject != null ? scopedObject.SchemaName : obj.Owner;

            return CheckSchemaName(objectSchemaName,
			                      CommonHelper.IsCaseInsensitiveDb(dbDescription), name);
        }

        /// <summary>
        /// Checks whether hint schema name is match.
        /// </summary>
        /// <param name="schemaName">item from hint list </param>
        /// <param name="isCaseInsensitive">is case insensitive</param>
        /// <param name="name">full hint name<see cref="ObjectName"/></param>
        /// <returns>true if matches </returns>
        internal static bool CheckSchemaName(string schemaName, bool isCaseInsensitive, ObjectName name)
        {
            if (name.IsVariable)
            {
                return false;
            }

            if (!String.IsNullOrEmpty(name.SchemaName))
            {
                return String.Equals(name.SchemaName, schemaName, isCaseInsensitive
                                            ? StringComparison.OrdinalIgnoreCase
                                            : StringComparison.Ordinal);
            }

            return true;
        }

        /// <summary>
        /// Checks whether server name is match.
        /// </summary>
        /// <param name="dbDescription">database description</param>
        /// <param name="name">full hint name<see cref="ObjectName"/></param>
        /// <returns>true if matches </returns>
        internal static bool CheckServerName(DbDescription dbDescription, ObjectName name)
        {
            if (name.IsVariable)
            {
                return false;
            }

            return CheckServerName(name.ServerName, dbDescription.ServerName);
        }

        /// <summary>
        /// Checks whether hint and hint server name are match.
        /// </summary>
        /// <param name="hintServerName">hint server name</param>
        /// <param name="serverName">acture server name</param>
        /// <returns>true if matches </returns>
        internal static bool CheckServerName(string hintServerName, string serverName)
        {
            return String.IsNullOrEmpty(hintServerName) || String.Equals(hintServerName, serverName, StringComparison.OrdinalIgnoreCase);
        }

        #endregion

        #region Private class

        /// <summary>
        /// Determines wheater <see cref="IHint"/> will be removed from hints collection
        /// </summary>
        private class DeleteSubHintsPredicate
        {
            /// <summary>
            /// Hint collection
            /// </summary>
            private readonly HintCollection m_hintCollection;

            /// <summary>
            /// DeleteSubHintsPredicate constructor.
            /// </summary>
            /// <param name="hintCollection">hint collection</param>
            internal DeleteSubHintsPredicate(HintCollection hintCollection)
            {
                m_hintCollection = hintCollection;
            }

            /// <summary>
            /// Method that determines wheater hint will be removed.
            /// </summary>
            internal bool DeleteSubHint(IHint hint)
            {
                // Hints of a type the collection does not allow are always removed, before any
                // option-based filter runs.
                if (!m_hintCollection.AllowedHintTypesBitSet.GetBit((int) hint.HintType))
                {
                    return true;
                }

                BaseHint baseHint = hint as BaseHint;

                if (baseHint == null)
                {
                    // IHint implementations that are not BaseHint are always kept, because the
                    // filters below work only on BaseHint.
                    return false;
                }

                var filter = Filter.Filter.GetFilterConditionForSuppressHintByTypes(m_hintCollection.Autocomplete);

                // Removes the hint when any one of these applies: it is suppressed by type, it is
                // a system table, it is a system function while function lists or system functions
                // are off, or it is a temp table while temp-table autocomplete is off.
                if((filter != null && TestFor(baseHint, filter)) ||
                   (!m_hintCollection.Autocomplete.Options.ShowSystemTables && 
                     TestFor(baseHint, new FilterConditionSystemTables())) ||
                   ((!m_hintCollection.Autocomplete.Options.ShowProcedureAndFunctionsMemberLists ||
                       !m_hintCollection.Autocomplete.Options.ShowSystemFunctions) &&
                       TestFor(baseHint, new FilterConditionSystemFunctions())) ||
                   (!m_hintCollection.Autocomplete.Options.ShowTemporaryTableAutocomplete &&
                     TestFor(baseHint, new FilterConditionTemporaryTables())))
                {
                    return true;
                }

                return false;
            }

            /// <summary>
            /// Check type for filter
            /// </summary>
            /// <param name="baseHint">base hint</param>
            /// <param name="filter">filter condition</param>
            /// <returns>true if hint is filtered, false otherwise</returns>
            private static bool TestFor(BaseHint baseHint, IFilterCondition filter)
            {
                return filter.IsFiltered(baseHint);
            }
        }

        #endregion
    }
}
