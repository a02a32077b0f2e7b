using System.Collections.Generic;
using System.Data;
using System.Globalization;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Scripting;
using System;

namespace SelsaRen.Common.Documenter.Classes.Objects
{
    /// <summary>
    ///     Helper class to be used when generating object dependencies.
    /// </summary>
    public static class DependenciesHelper
    {
        /// <summary>
        ///     Dictionary containing the dependency trees for child dependencies
        /// </summary>
        private static readonly Dictionary<LiveDatabase, DependenciesTree> s_dependenciesTreeChildren = new Dictionary<LiveDatabase, DependenciesTree>();

        /// <summary>
        ///     Dictionary containing the dependency trees for parent dependencies
        /// </summary>
        private static readonly Dictionary<LiveDatabase, DependenciesTree> s_dependenciesTreeParents = new Dictionary<LiveDatabase, DependenciesTree>();

        /// <summary>
        /// Guards every read and write of the four static dictionaries during GetDependencies.
        /// InitializeHelper clears them without taking this lock.
        /// </summary>
        private static readonly object s_lockObject = new object();

        /// <summary>
        ///     Dictionary containing the sql object to tree mappings for child dependencies
        /// </summary>
        private static readonly Dictionary<LiveDatabase, Dictionary<ISqlObject, DependenciesTree>>
            s_sqlObjectDependencyTreeChildren = new Dictionary<LiveDatabase, Dictionary<ISqlObject, DependenciesTree>>();

        /// <summary>
        ///     Dictionary containing the sql object to tree mappings for parent dependencies
        /// </summary>
        private static readonly Dictionary<LiveDatabase, Dictionary<ISqlObject, DependenciesTree>> s_sqlObjectDependencyTreeParents =
            new Dictionary<LiveDatabase, Dictionary<ISqlObject, DependenciesTree>>();

        #region public

        /// <summary>
        ///     Gets the dependencies for the specified sqlObject explored to a given level.
        /// </summary>
        /// <param name="database">The database to get dependencies from.</param>
        /// <param name="sqlObject">The sqlObject to get depdencies to</param>
        /// <param name="totalItems">out parameter containing the number of currently displayed items in the tree.</param>
        /// <param name="maxLevels">The maximum number or levels to go.</param>
        /// <param name="isParent">true if parent dependencies are needed false if children dependencies are needed.</param>
        /// <returns>System.Collections.Generic.List of dependency info objects.</returns>
        public static List<DependencyInfo> GetDependencies(LiveDatabase database, ISqlObject sqlObject, out int totalItems,
            int maxLevels, bool isParent)
        {
            // The whole lookup, build and flatten runs under one lock, so concurrent callers never
            // grow the shared per-database trees at the same time.
            lock (s_lockObject)
            {
                totalItems = 0;
                // One synthetic root per database and direction. It has no SqlObject and only
                // collects top-level trees, so they stay reachable across calls.
                DependenciesTree parent = GetParentDependencyTree(database, isParent);
                DependenciesTree sqlObjectDependencyTree = null;
                // Trees are cached per object. A tree built as a child of another object's walk is
                // reused here rather than rebuilt.
                sqlObjectDependencyTree = FindDependencyTreeForObject(database, isParent, sqlObject);
                if (sqlObjectDependencyTree == null)
                {
                    // Starts at level 0. The depth check is "currentLevel > maxLevels", so a tree
                    // can hold up to maxLevels + 1 levels below this object.
                    sqlObjectDependencyTree = CreateDependencyTree(database, sqlObject, isParent, maxLevels, 0);
                    if (sqlObjectDependencyTree != null)
                    {
                        // Set after the build even when the build stopped early at the depth
                        // limit. Later calls with a larger maxLevels will therefore reuse the
                        // shallower tree.
                        sqlObjectDependencyTree.FullyProcessed = true;
                        parent.Children.Add(sqlObjectDependencyTree);
                    }
                }
                else
                {
                    // A cached but unfinished node, such as one cut off by a failed query, is
                    // filled in place, so every parent that already links to it sees the new
                    // children.
                    if (!sqlObjectDependencyTree.FullyProcessed)
                    {
                        sqlObjectDependencyTree = CreateDependencyTree(sqlObjectDependencyTree, database, sqlObject, isParent, maxLevels, 0);
                        sqlObjectDependencyTree.FullyProcessed = true;
                    }
                }
                List<DependencyInfo> unwrappedTree = new List<DependencyInfo>();
                // Direct dependencies get level 1 and their dependencies level 2, and so on. The
                // root object itself is not added to the list.
                UnwrapTree(unwrappedTree, sqlObjectDependencyTree, 1);
                // Counts list entries, not distinct objects. An object reachable by two paths is
                // counted twice.
                totalItems = unwrappedTree.Count;
                // Orders by level, then by name with culture-sensitive CompareTo. Owner is ignored
                // here, unlike DependencyInfo.CompareTo.
                unwrappedTree.Sort(CompareDependencyInfo);
                return unwrappedTree;
            }
           
        }

        /// <summary>
        ///     Initializes the helper class.
        /// </summary>
        public static void InitializeHelper()
        {
            // Drops every cached tree for every database. After this call, the next
            // GetDependencies re-queries the server.
            s_dependenciesTreeParents.Clear();
            s_dependenciesTreeChildren.Clear();
            s_sqlObjectDependencyTreeParents.Clear();
            s_sqlObjectDependencyTreeChildren.Clear();
        }

        #endregion

        #region private

        /// <summary>
        ///     Helper method to compare two DependencyInfo based on level and database object name.
        /// </summary>
        /// <param name="compareFirst">First DependencyInfo to compare.</param>
        /// <param name="compareSecond">Second DependencyInfo to compare.</param>
        /// <returns>negative value if first is smaller, 0 if they are the same and positive value if second is smaller.</returns>
        private static int CompareDependencyInfo(DependencyInfo compareFirst, DependencyInfo compareSecond)
        {
            // Level goes first, so all level-1 entries come before any level-2 entry whatever
            // their names.
            int result = compareFirst.Level.CompareTo(compareSecond.Level);
            if (result == 0)
            {
                return compareFirst.SqlObject.Name.CompareTo(compareSecond.SqlObject.Name);
            }
            return result;
        }

        /// <summary>
        ///     Counts the number of tree items inside of the tree structure to the bottom of the tree.
        /// </summary>
        /// <param name="parent">The root node of the tree.</param>
        /// <returns>The number of nodes in the tree.</returns>
        private static int CountItemsInTree(DependenciesTree parent)
        {
            int total = 0;
            // A null node counts as zero. The synthetic root has no SqlObject, so it adds nothing
            // but its children are still counted.
            if (parent == null)
            {
                return 0;
            }
            if (parent.SqlObject != null)
            {
                total++;
            }
            foreach (DependenciesTree node in parent.Children)
            {
                total += CountItemsInTree(node);
            }
            return total;
        }

        /// <summary>
        ///     Move recursively from the root of the tree to the last node and exclude nodes
        ///     on a level higher then the maximum level.
        /// </summary>
        /// <param name="cutOffResultParent">The root result tree.</param>
        /// <param name="parent">The root of the tree to cut.</param>
        /// <param name="maxLevels">The maximum depth for the dependencies.</param>
        /// <param name="currentLevel">The current depth in the tree.</param>
        private static void CutByMaximumLevel(DependenciesTree cutOffResultParent, DependenciesTree parent,
            int maxLevels, int currentLevel)
        {
            // Copies nodes down to depth maxLevels. With maxLevels 0 the result keeps no children.
            // Copies share SqlObject but not Children.
            if (currentLevel < maxLevels)
            {
                foreach (DependenciesTree node in parent.Children)
                {
                    DependenciesTree newCopyTree = new DependenciesTree(node);
                    cutOffResultParent.Children.Add(newCopyTree);
                    CutByMaximumLevel(newCopyTree, node, maxLevels, currentLevel + 1);
                }
            }
        }

        private static DependenciesTree FindDependencyTreeForObject(LiveDatabase database, bool isParent, ISqlObject sqlObject)
        {
            var findTreeHelper = GetFindTreeHelper(database, isParent);
            if (findTreeHelper.ContainsKey(sqlObject))
            {
                return findTreeHelper[sqlObject];
            }
            return null;
        }
        /// <summary>
        /// Creates the per-database map on first use, so callers never get null back.
        /// </summary>
        static Dictionary<ISqlObject, DependenciesTree> GetFindTreeHelper(LiveDatabase database, bool isParent)
        {
            if (isParent)
            {
                if (!s_sqlObjectDependencyTreeParents.ContainsKey(database))
                {
                    Dictionary<ISqlObject, DependenciesTree> dictionary = new Dictionary<ISqlObject, DependenciesTree>();
                    s_sqlObjectDependencyTreeParents.Add(database, dictionary);
                    return dictionary;
                }
                return s_sqlObjectDependencyTreeParents[database];
            }
            if (!s_sqlObjectDependencyTreeChildren.ContainsKey(database))
            {
                Dictionary<ISqlObject, DependenciesTree> dictionary =
                    new Dictionary<ISqlObject, DependenciesTree>();
                s_sqlObjectDependencyTreeChildren.Add(database, dictionary);
                return dictionary;
            }
            return s_sqlObjectDependencyTreeChildren[database];
        }

        /// <summary>
        ///     Creates the dependency tree for the specified sqlObject.
        /// </summary>
        /// <param name="database">The database to get dependencies from.</param>
        /// <param name="sqlObject">The sqlObject whose dependencies are needed.</param>
        /// <param name="isParent">Whether the dependencies to generate are parent if not then children.</param>
        /// <param name="maxLevels">The maximum depth for the dependencies.</param>
        /// <param name="currentLevel">What is the current depth</param>
        /// <returns>The created dependency tree.</returns>
        private static DependenciesTree CreateDependencyTree(LiveDatabase database, ISqlObject sqlObject, bool isParent,
            int maxLevels, int currentLevel)
        {
            // The new node is registered in the lookup map before recursion starts. This lets a
            // dependency cycle back to this object find it instead of recursing forever.
            return CreateDependencyTree(CreateNewTreeItem(database, isParent, sqlObject), database, sqlObject,
                isParent, maxLevels, currentLevel);
        }

        /// <summary>
        ///     Creates a tree item for the parent of the tree and and returns it.
        /// </summary>
        /// <param name="database">The database the dependencies are needed from.</param>
        /// <param name="isParent">Whether the dependency to generate are parent or children if not true.</param>
        /// <returns>A tree with the dependencies</returns>
        private static DependenciesTree GetParentDependencyTree(LiveDatabase database, bool isParent)
        {
            // Lazily creates the synthetic root the first time a database is seen in the given
            // direction.
            if (isParent)
            {
                if (!s_dependenciesTreeParents.ContainsKey(database))
                {
                    DependenciesTree tree = new DependenciesTree();
                    s_dependenciesTreeParents.Add(database, tree);
                    return tree;
                }
                return s_dependenciesTreeParents[database];
            }

            if (!s_dependenciesTreeChildren.ContainsKey(database))
            {
                DependenciesTree tree = new DependenciesTree();
                s_dependenciesTreeChildren.Add(database, tree);
                return tree;
            }
            return s_dependenciesTreeChildren[database];
        }

        /// <summary>
        ///     Finds the table inside of the dataset that contains data about the dependencies.
        /// </summary>
        /// <param name="dataSet">The dataset to check for the table.</param>
        /// <param name="isParent">Whether the dependency to search for is parent not true if children</param>
        /// <returns>The index of the table holding the data</returns>
        private static int GetTableIndexForDependencies(DataSet dataSet, bool isParent)
        {
            // sp_depends can return one or two result sets. Only the set that has an "updated"
            // column is treated as the parent list. A return of -1 means no usable table.
            int tableIndex = -1;
            if (isParent)
            {
                if (dataSet.Tables[0].Columns.Contains("updated"))
                {
                    tableIndex = 0;
                }
                else if (dataSet.Tables.Count > 1 && dataSet.Tables[1].Columns.Contains("updated"))
                {
                    tableIndex = 1;
                }
            }
            else
            {
                // For children: if table 0 is the parent set, the child set must be table 1. If
                // table 0 lacks "updated", table 0 is the child set.
                if (dataSet.Tables[0].Columns.Contains("updated"))
                {
                    if (dataSet.Tables.Count > 1)
                    {
                        tableIndex = 1;
                    }
                }
                else
                {
                    tableIndex = 0;
                }
            }
            return tableIndex;
        }

        /// <summary>
        ///     Doubles single quotes so the value can be placed inside a string literal.
        /// </summary>
        /// <param name="value">The value to escape.</param>
        /// <returns>The escaped value.</returns>
        private static string EscapeQuotes(string value)
        {
            // Owner and name are placed inside an N'...' literal. Doubling quotes keeps a name
            // like O'Brien from ending the literal early.
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        ///     Recursive method to get the dependencies of a single sqlObject instance.
        /// </summary>
        /// <param name="newTreeItem">tree item to populate dependencies into.</param>
        /// <param name="database">The database to get dependencies from.</param>
        /// <param name="sqlObject">The sqlObject whose dependencies are needed.</param>
        /// <param name="isParent">Whether the dependencies to generate are parent if not then children.</param>
        /// <param name="maxLevels">The maximum depth for the dependencies.</param>
        /// <param name="currentLevel">What is the current depth</param>
        /// <returns>The created dependency tree item</returns>
        private static DependenciesTree CreateDependencyTree(DependenciesTree newTreeItem, LiveDatabase database, ISqlObject sqlObject, bool isParent,
            int maxLevels, int currentLevel)
        {
            // Return the tree if max level has been reached.
            if (currentLevel > maxLevels)
            {
                return newTreeItem;
            }

            DataSet dataSet;
            try
            {
                // Database access goes through the shared DbMutex so that this query does not
                // overlap other queries on the connection.
                lock (DbMutex.Mutex)
                {
                    dataSet = Utilities.ExecuteQuery(database.DatabaseInfo, string.Format(CultureInfo.InvariantCulture,
                        "EXEC sp_depends @objname = N'{0}.{1}'", EscapeQuotes(sqlObject.Owner), EscapeQuotes(sqlObject.Name)));
                }
            }
            catch (Exception )
            {
                // On query failure the node is returned with FullyProcessed left false, so a later
                // GetDependencies call retries it.
                return newTreeItem;
            }

            if (dataSet.Tables.Count == 0)
            {
                newTreeItem.FullyProcessed = true;
                return newTreeItem;
            }
            int tableIndex = GetTableIndexForDependencies(dataSet, isParent);
            if (tableIndex == -1)
            {
                newTreeItem.FullyProcessed = true;
                return newTreeItem;
            }

            // If there's no dependencies then exit.
            if (dataSet.Tables[tableIndex].Rows.Count == 0)
            {
                // No rows means nothing to expand. The loop below then does nothing and the node
                // is returned marked done.
                newTreeItem.FullyProcessed = true;
            }

            // Loop through the dependencies needed.
            foreach (DataRow row in dataSet.Tables[tableIndex].Rows)
            {
                // Each row name is split into owner and name and matched exactly against the
                // scripted objects. Rows that match no scripted object are skipped.
                Tuple<string, string> dependencyOwnerAndName = SqlObjectUtil.ParseFullNameSpDepends(row["name"].ToString());
                ISqlObject dependencySqlObject = null;
                foreach (ISqlObject obj in database.DbScripting.Objects)
                {
                    if (obj.Owner == dependencyOwnerAndName.First && obj.Name == dependencyOwnerAndName.Second)
                    {
                        dependencySqlObject = obj;
                        break;
                    }
                }

                if (dependencySqlObject == null)
                {
                    continue;
                }

                // Ignore reference dependencies onto ourselves.
                if (dependencySqlObject.Name == sqlObject.Name &&
                    dependencySqlObject.Owner == sqlObject.Owner)
                {
                    continue;
                }

                DependenciesTree dependenciesTree =
                    FindDependencyTreeForObject(database, isParent, dependencySqlObject);
                // Skips the edge when the dependency already lists this node as a child, which
                // stops a two-object cycle from being linked both ways.
                if (dependenciesTree != null && dependenciesTree.Children.Contains(newTreeItem))
                {
                    // This handes references to 2005 system objects created by MS and not SS.
                    // Example's sysalerts, syscategories .. ect. We can't get information about
                    // them because we can't find them inside sys.objects. And they cause infinite
                    // looping in this method because of the circular referencing they create.

                    continue;
                }
                // Already-built trees are shared by reference, not copied. One node can appear
                // under several parents.
                if (dependenciesTree != null && dependenciesTree.FullyProcessed)
                {
                    if (!newTreeItem.Children.Contains(dependenciesTree))
                    {
                        newTreeItem.Children.Add(dependenciesTree);
                    }
                    continue;
                }
                if (dependenciesTree != null && !dependenciesTree.FullyProcessed)
                {
                    int newLevel2 = currentLevel + 1;
                    // Stops the whole row loop, not just this row, once the next level would pass
                    // maxLevels. The node is left not fully processed.
                    if (newLevel2 > maxLevels)
                    {
                        return newTreeItem;
                    }
                    // Fills the cached unfinished node in place. It is not added to newTreeItem
                    // here, so the link exists only if it was made earlier.
                    CreateDependencyTree(dependenciesTree, database, dependencySqlObject, isParent, maxLevels, newLevel2);
                }
                else
                {
                    int newLevel = currentLevel + 1;
                    if (newLevel > maxLevels)
                    {
                        return newTreeItem;
                    }
                    // The new subtree is created through CreateNewTreeItem, so it is registered in
                    // the lookup map before its own query runs.
                    dependenciesTree = CreateDependencyTree(database, dependencySqlObject, isParent, maxLevels, newLevel);
                    newTreeItem.Children.Add(dependenciesTree);
                }
            }
            newTreeItem.FullyProcessed = true;
            return newTreeItem;
        }

        /// <summary>
        ///     Creates a new tree item in the tree dirctionary.
        /// </summary>
        /// <param name="database">The database the dependencies are needed from.</param>
        /// <param name="isParent">Whether the dependency to generate are parent or children if not true.</param>
        /// <param name="sqlObject">The object to use as the key.</param>
        /// <returns>The creatd tree.</returns>
        private static DependenciesTree CreateNewTreeItem(LiveDatabase database, bool isParent, ISqlObject sqlObject)
        {
            // The first tree created for an object wins the map slot. A later one is still
            // returned but cannot be found through the map.
            Dictionary<ISqlObject, DependenciesTree> findTreeHelper = GetFindTreeHelper(database, isParent);
            DependenciesTree dependenciesTree = new DependenciesTree(sqlObject);
            if (!findTreeHelper.ContainsKey(sqlObject))
            {
                findTreeHelper.Add(sqlObject, dependenciesTree);
            }
            return dependenciesTree;
        }

        /// <summary>
        ///     Flattens the tree of dependencies.
        /// </summary>
        /// <param name="unwrappedList">List to fill with the documenter friendly structure</param>
        /// <param name="parent">The parent of the tree with the dependencies to unwrap.</param>
        /// <param name="level">The current level in the tree.</param>
        private static void UnwrapTree(List<DependencyInfo> unwrappedList, DependenciesTree parent, int level)
        {
            // Recurses with no visited set. It relies on the tree being acyclic, which the cycle
            // checks above are meant to keep.
            foreach (DependenciesTree node in parent.Children)
            {
                DependencyInfo newDependency = new DependencyInfo(node.SqlObject, level);
                unwrappedList.Add(newDependency);
                UnwrapTree(unwrappedList, node, level + 1);
            }
        }

        #endregion
    }

    /// <summary>
    /// Tree node. A null SqlObject marks the synthetic per-database root. Children can be shared
    /// between several parents.
    /// </summary>
    public class DependenciesTree
    {
        public DependenciesTree(ISqlObject sqlObject)
            : this()
        {
            SqlObject = sqlObject;
        }
        /// <summary>
        /// Copies only SqlObject. Children start empty and FullyProcessed starts false.
        /// </summary>
        public DependenciesTree(DependenciesTree original)
            : this()
        {
            SqlObject = original.SqlObject;
        }
        public DependenciesTree()
        {
            Children = new List<DependenciesTree>();
        }
        public List<DependenciesTree> Children { get; }
        public bool FullyProcessed { get; set; }
        public ISqlObject SqlObject { get; }
    }

    /// <summary>
    /// Orders by level, then owner, then name. Calls to CompareTo throw if other or its SqlObject
    /// is null.
    /// </summary>
    public class DependencyInfo : IComparable<DependencyInfo>
    {
        public DependencyInfo(ISqlObject sqlObject, int level)
        {
            SqlObject = sqlObject;
            Level = level;
        }
        public int Level { get; set; }
        public ISqlObject SqlObject { get; set; }
        public int CompareTo(DependencyInfo other)
        {
            if (Level != other.Level)
            {
                return Level.CompareTo(other.Level);
            }
            if (SqlObject.Owner != other.SqlObject.Owner)
            {
                return SqlObject.Owner.CompareTo(other.SqlObject.Owner);
            }
            return SqlObject.Name.CompareTo(other.SqlObject.Name);
        }
    }
}
