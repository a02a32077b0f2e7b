/*
 * Collects the data sources and column tokens that refer to any object being renamed while a
 * walker visits parsed statements, grouped into a tree of nesting levels. Afterwards it replays
 * them as object and column callbacks. The walker opens levels with ProcessAddDsLevel, reports
 * columns with ProcessColumn, and closes sources and levels with ProcessRemoveDs,
 * ProcessRemoveDsLevel or ProcessTempDs. Columns wait in m_tempLevelColumns until their unaliased
 * source is registered in m_dataSourceCollector. RefactorDataSources must come last: it walks each
 * level tree child-first, raising both events, and sets alias and schema flags on a
 * SmartRenameContext when one was passed.
 */
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Refactors.ObjectFound;
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.SelectStatement;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Refactoring.Enums;
using SelsaRen.Common.Refactoring.Refactors;
using SelsaRen.Common.Scripting;
using System.Collections.Generic;
using System.Linq;
using DataSource = SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.SelectStatement.DataSource;
using SelectAST = SelsaRen.Common.Formatting.Refactoring.Refactors.ObjectFound.SelectObjectRefactor;
using ObjectName = SelsaRen.Common.Formatting.Refactoring.Types.ObjectName;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.SmartRename
{
    internal class DataSourceProcessHelper
    {
        /// <summary>
        /// Matches data sources with DataSource's == operator and hashes them with MetadataHelper;
        /// both dictionaries below key on it.
        /// </summary>
        private readonly DataSourceComparer m_comparer;
        private readonly SmartRenameContext m_context;
        /// <summary>
        /// Unaliased data sources that are a renamed object, each with the column tokens to rename.
        /// An entry is removed once RefactorDataSource has raised its column events.
        /// </summary>
        private readonly Dictionary<DataSource, List<Token>> m_dataSourceCollector;
        /// <summary>
        /// Every level ever opened, in creation order. Tree links live in each node's Childs, and
        /// m_indexCurrentNode points into this list, or is -1 when no level is current.
        /// </summary>
        private readonly List<LevelNode> m_levelCollector;
        private readonly MetadataHelper m_metadata;
        private readonly ObjectName m_newName;
        private readonly List<SqlObject> m_renamedObjects;
        /// <summary>
        /// Column tokens seen for a renamed-object data source before that source was registered in
        /// m_dataSourceCollector.
        /// </summary>
        private readonly Dictionary<DataSource, List<Token>> m_tempLevelColumns;
        private ColumnProcessDelegate m_columnProcessEvent;
        private ObjectProcessDelegate m_objectProcessEvent;
        private int m_indexCurrentNode = -1;

        internal DataSourceProcessHelper(
            MetadataHelper metadata,
            SqlObject renamedObject,
            ObjectName newName,
            Common.Refactoring.Refactors.GlobalRefactorContext context)
            : this(metadata, new SqlObject[] { renamedObject }, newName, context) { }

        internal DataSourceProcessHelper(
            MetadataHelper metadata,
            IEnumerable<SqlObject> renamedObjects,
            ObjectName newName,
            Common.Refactoring.Refactors.GlobalRefactorContext context)
        {
            m_metadata = metadata;
            m_newName = newName;
            m_renamedObjects = new List<SqlObject>(renamedObjects);
            m_comparer = new DataSourceComparer(metadata);
            m_dataSourceCollector = new Dictionary<DataSource, List<Token>>(m_comparer);
            m_tempLevelColumns = new Dictionary<DataSource, List<Token>>(m_comparer);
            m_levelCollector = new List<LevelNode>();
            // m_context is null when the given context is not a SmartRenameContext, and the alias
            // and schema flags are then never set.
            m_context = context as SmartRenameContext;
        }

        /// <summary>
        /// Must be set before RefactorDataSources; when it is unset, column callbacks are skipped.
        /// </summary>
        internal ColumnProcessDelegate ColumnProcessEvent
        {
            set { m_columnProcessEvent = value; }
        }

        private LevelNode CurrentLevelNode
        {
            get
            {
                if (m_indexCurrentNode >= 0)
                {
                    return m_levelCollector[m_indexCurrentNode];
                }
                else
                {
                    return null;
                }
            }
        }

        private bool NeedGenerateAliasOldName
        {
            set
            {
                if (m_context != null)
                {
                    m_context.NeedGenerateAliasOldName = value;
                }
            }
        }

        internal ObjectProcessDelegate ObjectProcessEvent
        {
            set { m_objectProcessEvent = value; }
        }

        /// <summary>
        /// Every level stays in m_levelCollector, and a new level becomes a child of the current
        /// one; with no current level it is a new root.
        /// </summary>
        internal void ProcessAddDsLevel(int levelNumber)
        {
            var level = new LevelNode(levelNumber);
            m_levelCollector.Add(level);
            if (m_indexCurrentNode >= 0)
            {
                CurrentLevelNode.AddChildLevel(level);
            }
            // Example: adding level 0 and then level 1 gives indexes 0 and 1; node 1 becomes a
            // child of node 0 and is now current.
            m_indexCurrentNode = m_levelCollector.Count - 1;
        }

        /// <summary>
        /// Only columns whose data source is a renamed object are kept. They are parked in
        /// m_tempLevelColumns until the source itself is registered.
        /// </summary>
        internal void ProcessColumn(
            NonterminalToken statementToken,
            ParsedColumn column,
            DataSource ds)
        {
            if (!EqualsWithRenamedObj(ds))
            {
                return;
            }
            AddColumnIntoTempLevelColumns(ds, column.ColumnToken);
        }

        /// <summary>
        /// Closes one data source into the current level node, or into the last node with
        /// levelNumber; returns when there is no such node.
        /// </summary>
        internal void ProcessRemoveDs(DataSource dataSource, int levelNumber)
        {
            LevelNode currentNode = CurrentLevelNode ?? GetLastLevelNodeByLevel(levelNumber);
            if (currentNode == null)
            {
                return;
            }

            if (EqualsWithRenamedObj(dataSource))
            {
                // Only unaliased sources collect columns. The first registration receives the
                // parked columns; a repeated one gets null back and takes nothing.
                if (dataSource.Aliases.Count <= 0)
                {
                    List<Token> columns = AddDataSource(dataSource);
                    if (columns != null)
                    {
                        FinalLevelColumns(dataSource, ref columns);
                    }
                }
                // The source is attached to the node even when aliased, so RefactorDataSource can
                // still raise its object event.
                currentNode.DataSource = dataSource;
            }
            else if (EqualsWithNewName(dataSource))
            {
                // The new name is already used as an alias here, so the node is flagged.
                // RecursiveProcessLevels passes the flag on to the data sources of this level and
                // of its ancestors.
                currentNode.HasNewNameAlias = true;
            }
        }

        /// <summary>
        /// Closes a level: its data sources go into the last node with levelNumber. The current
        /// node then becomes the last node at levelNumber - 1 at or before the current index, or
        /// there is none.
        /// </summary>
        internal void ProcessRemoveDsLevel(int levelNumber, List<DataSource> dataSources)
        {
            LevelNode currentNode = GetLastLevelNodeByLevel(levelNumber);
            if (currentNode == null)
            {
                return;
            }

            foreach (DataSource source in dataSources)
            {
                ProcessRemoveDsFromLevel(source, currentNode);
            }

            // Example: with nodes for level 0 (index 0) and level 1 (index 1) and node 1 current,
            // closing level 1 makes node 0 current. Closing level 0 then searches for level -1 and
            // sets the index to -1, so the next opened level is a new root.
            m_indexCurrentNode = GetLastIndexLevelNodeByLevel(levelNumber - 1);
        }

        /// <summary>
        /// Handles a source outside the normal open/close sequence. Its Level picks the node,
        /// falling back to the current node, and a new level is opened when neither exists.
        /// </summary>
        internal void ProcessTempDs(DataSource source)
        {
            int level = (int)source.Level;
            LevelNode currentNode = GetLastLevelNodeByLevel(level) ?? CurrentLevelNode;
            if (currentNode == null)
            {
                ProcessAddDsLevel(level);
                currentNode = CurrentLevelNode;
            }
            if (currentNode != null)
            {
                ProcessRemoveDsFromLevel(source, currentNode);
            }
        }

        /// <summary>
        /// Final pass, to be called after all Process calls; it raises the object and column events
        /// and consumes m_dataSourceCollector.
        /// </summary>
        internal void RefactorDataSources()
        {
            if (m_levelCollector.Count == 0)
            {
                //For scripts without tables
                if (m_dataSourceCollector.Count == 0 &&
                    m_tempLevelColumns.Count > 0)
                {
                    // Parked columns are promoted to registered sources only when nothing was
                    // registered, and they are processed without an old-name alias request.
                    foreach (var dsCol in m_tempLevelColumns)
                    {
                        m_dataSourceCollector.Add(dsCol.Key, dsCol.Value);
                    }
                    // The keys are copied because RefactorDataSource removes entries from
                    // m_dataSourceCollector while this loop runs.
                    var keys = new List<DataSource>(m_dataSourceCollector.Keys);
                    foreach (DataSource ds in keys)
                    {
                        RefactorDataSource(ds, false);
                    }
                }
                return;
            }

            // Roots are the nodes that no other node lists as a child; the list is materialized
            // before any processing starts.
            foreach (LevelNode root in m_levelCollector.Where(n => !m_levelCollector.Any(p => p.Childs.Contains(n))).ToList())
            {
                root.HasNewNameAlias = RecursiveProcessLevels(root);
            }
            NeedGenerateAliasOldName = false;
        }

        /// <summary>
        /// Uses reference equality, so the same token is never stored twice, while two distinct
        /// tokens with equal text are both stored.
        /// </summary>
        private static void AddColumn(ICollection<Token> existColumns, Token column)
        {
            foreach (Token existColumn in existColumns)
            {
                if (ReferenceEquals(column, existColumn))
                {
                    return;
                }
            }
            existColumns.Add(column);
        }

        private void AddColumnIntoTempLevelColumns(DataSource ds, Token columnToken)
        {
            List<Token> columns;
            if (m_tempLevelColumns.TryGetValue(ds, out columns))
            {
                AddColumn(columns, columnToken);
            }
            else
            {
                columns = new List<Token>();
                columns.Add(columnToken);
                m_tempLevelColumns.Add(ds, columns);
            }
        }

        /// <summary>
        /// Returns the new, empty column list stored for ds, or null when ds is already a key under
        /// DataSource's == operator.
        /// </summary>
        private List<Token> AddDataSource(DataSource ds)
        {
            foreach (var source in m_dataSourceCollector.Keys)
            {
                if (source == ds)
                {
                    return null;
                }
            }

            var tokens = new List<Token>();
            m_dataSourceCollector.Add(ds, tokens);
            return tokens;
        }

        private void ColumnProcess(NonterminalToken statement, Token columnName, SqlTypes objectType, string defaultSchema)
        {
            m_columnProcessEvent?.Invoke(statement, columnName, objectType, defaultSchema);
        }

        private static SqlTypes DetectDsType(DataSource ds)
        {
            SqlTypes type;
            if (ds.ObjRef != null)
            {
                type = ds.ObjRef.ObjectType;
            }
            else
            {
                type = SqlTypes.SynonymObjects;
            }

            return type;
        }

        /// <summary>
        /// True when any alias of the source matches m_newName.Name under
        /// MetadataHelper.EqualsString; always false without a new name.
        /// </summary>
        private bool EqualsWithNewName(DataSource ds)
        {
            if (m_newName == null)
            {
                return false;
            }

            foreach (string dsName in ds.Aliases)
            {
                if (m_metadata.EqualsString(m_newName.Name, dsName))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// False for a null source or a source without a resolved object; otherwise the object is
        /// checked against every renamed object.
        /// </summary>
        private bool EqualsWithRenamedObj(DataSource ds)
        {
            if (ds == null || ds.ObjRef == null || ds.ObjRef.Obj == null)
            {
                return false;
            }

            var sqlObj = ds.ObjRef.Obj;
            return IsEqualToRenamedObjects(sqlObj);
        }

        /// <summary>
        /// columnsToken is the list stored in m_dataSourceCollector, so appending here fills that
        /// entry; the parked list is then dropped.
        /// </summary>
        private void FinalLevelColumns(DataSource ds, ref List<Token> columnsToken)
        {
            List<Token> columns;
            if (m_tempLevelColumns.TryGetValue(ds, out columns))
            {
                columnsToken.AddRange(columns);
                m_tempLevelColumns.Remove(ds);
            }
        }

        private IEnumerable<Token> GetColumns(DataSource ds)
        {
            List<Token> columns;
            if (m_dataSourceCollector.TryGetValue(ds, out columns))
            {
                return columns;
            }
            return null;
        }

        /// <summary>
        /// Searches backward from the current index only, so nodes created after the current one
        /// are never found. Returns -1 when nothing matches or no node is current.
        /// </summary>
        private int GetLastIndexLevelNodeByLevel(int level)
        {
            if (m_indexCurrentNode < 0)
            {
                return -1;
            }

            for (int i = m_indexCurrentNode; i >= 0; i--)
            {
                if (m_levelCollector[i].Level.Equals(level))
                {
                    return i;
                }
            }

            return -1;
        }

        private LevelNode GetLastLevelNodeByLevel(int level)
        {
            if (m_indexCurrentNode < 0)
            {
                return null;
            }

            for (int i = m_indexCurrentNode; i >= 0; i--)
            {
                if (m_levelCollector[i].Level.Equals(level))
                {
                    return m_levelCollector[i];
                }
            }

            return null;
        }

        /// <summary>
        /// A match needs the same ObjectClass and keys that are equal under
        /// MetadataHelper.EqualsString.
        /// </summary>
        private bool IsEqualToRenamedObjects(ISqlObject sqlObj)
        {
            foreach (SqlObject renamedObject in m_renamedObjects)
            {
                if (sqlObj.ObjectClass.Equals(renamedObject.ObjectClass)
                    &&
                    m_metadata.EqualsString(sqlObj.Key, renamedObject.Key))
                {
                    return true;
                }
            }
            return false;
        }

        private void ObjectProcess(NonterminalToken statement, Token objectName, SqlTypes objectType)
        {
            m_objectProcessEvent?.Invoke(statement, objectName, objectType);
        }

        /// <summary>
        /// Works like ProcessRemoveDs but for a known node. Sources marked IsAliasSource never
        /// count as the renamed object, though they can still flag the node through their aliases.
        /// </summary>
        private void ProcessRemoveDsFromLevel(DataSource source, LevelNode currentNode)
        {
            if (!source.IsAliasSource && EqualsWithRenamedObj(source))
            {
                if (source.Aliases.Count <= 0)
                {
                    List<Token> columns = AddDataSource(source);
                    if (columns != null)
                    {
                        FinalLevelColumns(source, ref columns);
                    }
                }
                currentNode.DataSource = source;
            }
            else if (EqualsWithNewName(source))
            {
                currentNode.HasNewNameAlias = true;
            }
        }

        /// <summary>
        /// Post-order: each child subtree is handled first and its flag ORed in, so a new-name
        /// alias anywhere below makes every ancestor's sources run with needAliasOldName true.
        /// Example: a root holds renamed table T and a child level aliases a source with the new
        /// name, so T is processed with true.
        /// </summary>
        private bool RecursiveProcessLevels(LevelNode parent)
        {
            var hasNewAlias = parent.HasNewNameAlias;
            foreach (LevelNode levelChild in parent.Childs)
            {
                hasNewAlias |= RecursiveProcessLevels(levelChild);
            }
            parent.HasNewNameAlias = hasNewAlias;
            foreach (DataSource source in parent.DataSources)
            {
                RefactorDataSource(source, parent.HasNewNameAlias);
            }

            return hasNewAlias;
        }

        /// <summary>
        /// Raises the object event, then one column event per collected column, for a source inside
        /// a statement found by ParsedTreeHelper.FindUpperParent. Sources without a name token or
        /// an enclosing statement are skipped.
        /// </summary>
        private void RefactorDataSource(DataSource ds, bool needAliasOldName)
        {
            if (ds == null ||
                ds.NameToken == null)
            {
                return;
            }

            NonterminalToken statement = ParsedTreeHelper.FindUpperParent(ds.NameToken, SelectAST.Statements) as NonterminalToken;
            if (statement == null)
            {
                return;
            }

            // A source that already has an alias never needs the old-name alias.
            if (ds.Aliases.Count > 0)
            {
                needAliasOldName = false;
            }
            // Set before the object event so that its handler sees the value for this source.
            NeedGenerateAliasOldName = needAliasOldName;

            ObjectProcess(statement, ds.NameToken, DetectDsType(ds));
            if (m_context != null)
            {
                // Set after the object event but before the column events, as the inverse of the
                // alias request.
                m_context.NeedSchemaForColumn = !needAliasOldName;
            }

            IEnumerable<Token> columns = GetColumns(ds);
            // Aliased sources were never registered, so they get only the object event. A later
            // call for a source whose columns were already processed also stops here.
            if (columns == null)
            {
                return;
            }
            foreach (Token columnNameToken in columns)
            {
                ColumnProcess(statement, columnNameToken, DetectDsType(ds), ds.SchemaName);
            }

            //Process ds only once
            m_dataSourceCollector.Remove(ds);
        }

        internal delegate void ColumnProcessDelegate(
            NonterminalToken statement,
            Token columnName,
            SqlTypes objectType,
            string defaultSchema);

        internal delegate void ObjectProcessDelegate(
            NonterminalToken statement,
            Token objectName,
            SqlTypes objectType);

        /// <summary>
        /// Equality defers to DataSource's == operator, while hashing uses DataSource.GetHashCode
        /// with MetadataHelper. Null never equals anything, not even null.
        /// </summary>
        private class DataSourceComparer : IEqualityComparer<DataSource>
        {
            private readonly MetadataHelper m_metadata;

            public DataSourceComparer(MetadataHelper metadata)
            {
                m_metadata = metadata;
            }

            public bool Equals(DataSource x, DataSource y)
            {
                if (x == null ||
                    y == null)
                {
                    return false;
                }
                return (x == y);
            }

            public int GetHashCode(DataSource obj)
            {
                if (obj == null)
                {
                    return 0;
                }
                return obj.GetHashCode(m_metadata);
            }
        }

        /// <summary>
        /// One nesting level: its number, its child levels and the distinct renamed-object sources
        /// closed into it. It also records whether a new-name alias was seen in it or, after
        /// RecursiveProcessLevels, anywhere below it.
        /// </summary>
        private class LevelNode
        {
            private readonly List<LevelNode> childs = new List<LevelNode>();
            private readonly List<DataSource> dataSources = new List<DataSource>();
            internal LevelNode(int level)
            {
                Level = level;
                HasNewNameAlias = false;
            }

            public IEnumerable<LevelNode> Childs
            {
                get
                {
                    return childs;
                }
            }

            /// <summary>
            /// Write-only: assigning adds the source, ignoring null and any source already present
            /// under ==.
            /// </summary>
            internal DataSource DataSource
            {
                set
                {
                    AddDataSource(value);
                }
            }

            internal IEnumerable<DataSource> DataSources
            {
                get
                {
                    return dataSources;
                }
            }

            internal bool HasNewNameAlias { get; set; }

            internal int Level { get; }

            public override int GetHashCode()
            {
                return Level;
            }

            internal void AddChildLevel(LevelNode child)
            {
                childs.Add(child);
            }

            private void AddDataSource(DataSource ds)
            {
                if (ds == null)
                {
                    return;
                }

                foreach (var source in dataSources)
                {
                    if (source == ds)
                    {
                        return;
                    }
                }
                dataSources.Add(ds);
            }
        }
    }
}
