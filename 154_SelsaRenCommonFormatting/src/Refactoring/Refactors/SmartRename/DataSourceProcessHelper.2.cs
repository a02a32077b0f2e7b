/*
 * Collects, while one select statement is parsed, each data source that refers to a renamed object
 * and the column tokens used through it, then hands them to the object and column callbacks. The
 * parser reports nesting through ProcessAddDsLevel and ProcessRemoveDsLevel, which build a tree of
 * LevelNode objects kept both as a flat list in opening order and as parent-child links. Data
 * sources and columns are recorded as the parser reports them. RefactorDataSources must run last,
 * because it walks the finished tree and empties m_dataSourceCollector as it goes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Refactors.ObjectFound;
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.SelectStatement;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Refactoring.Enums;
using SelsaRen.Common.Refactoring.Refactors;
using SelsaRen.Common.Scripting;
using SqlObject = SelsaRen.Common.Scripting.SqlObject;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.SmartRename
{
    internal class DataSourceProcessHelper
    {
        /// <summary>
        /// Every level ever opened, in opening order; nodes are never removed, so stored indexes
        /// into this list stay valid.
        /// </summary>
        private readonly List<LevelNode> m_levelCollector;
        /// <summary>
        /// Index of the open level in m_levelCollector, or -1 when none is open; -1 makes the next
        /// opened level a new root.
        /// </summary>
        private int m_indexCurrentNode = -1;

        private readonly MetadataHelper m_metadata;
        private readonly DataSourceComparer m_comparer;
        /// <summary>
        /// A data source matches when its object has the same ObjectClass as one of these and a Key
        /// equal under the metadata string comparison.
        /// </summary>
        private readonly List<SqlObject> m_renamedObjects;
        private readonly ObjectName m_newName;

        /// <summary>
        /// Registered data sources that match a renamed object and have no alias, each with the
        /// column tokens to rename through it; entries are removed once refactored.
        /// </summary>
        private readonly Dictionary<DataSource, List<Token>> m_dataSourceCollector;
        /// <summary>
        /// Column tokens reported for a matching data source before it was registered; they are
        /// merged into m_dataSourceCollector on registration, or used directly if no level was ever
        /// opened.
        /// </summary>
        private readonly Dictionary<DataSource, List<Token>> m_tempLevelColumns;
        private readonly SmartRenameContext m_context;
        internal delegate void ColumnProcessDelegate(NonterminalToken statement, Token columnName, SqlTypes objectType, string defaultSchema);
        internal delegate void ObjectProcessDelegate(NonterminalToken statement, Token objectName, SqlTypes objectType);

        /// <summary>
        /// Both callbacks are optional; when unset, ObjectProcess and ColumnProcess do nothing.
        /// </summary>
        private ObjectProcessDelegate m_objectProcessEvent;
        internal ObjectProcessDelegate ObjectProcessEvent
        {
            set { m_objectProcessEvent = value; }
        }
        private ColumnProcessDelegate m_columnProcessEvent;
        internal ColumnProcessDelegate ColumnProcessEvent
        {
            set { m_columnProcessEvent = value; }
        }

        private void ObjectProcess(NonterminalToken statement, Token objectName, SqlTypes objectType)
        {
            if (m_objectProcessEvent != null)
                m_objectProcessEvent(statement, objectName, objectType);
        }

        private void ColumnProcess(NonterminalToken statement, Token columnName, SqlTypes objectType, string defaultSchema)
        {
            if (m_columnProcessEvent != null)
                m_columnProcessEvent(statement, columnName, objectType, defaultSchema);
        }

        /// <summary>
        /// Overload for a single renamed object.
        /// </summary>
        internal DataSourceProcessHelper(MetadataHelper metadata, SqlObject renamedObject, ObjectName newName, GlobalRefactorContext context)
            : this(metadata, new [] { renamedObject }, newName, context)
        {
        }

        internal DataSourceProcessHelper(MetadataHelper metadata, IEnumerable<SqlObject> renamedObjects, ObjectName newName, GlobalRefactorContext context)
        {
            m_metadata = metadata;
            m_newName = newName;
            m_renamedObjects = new List<SqlObject>(renamedObjects);

            m_comparer = new DataSourceComparer(metadata);
            m_dataSourceCollector = new Dictionary<DataSource, List<Token>>(m_comparer);
            m_tempLevelColumns = new Dictionary<DataSource, List<Token>>(m_comparer);

            m_levelCollector = new List<LevelNode>();
            // Null when the context is not a SmartRenameContext; every context flag write in this
            // class is then skipped.
            m_context = context as SmartRenameContext;
        }

        private bool NeedGenerateAliasOldName
        {
            set
            {
                if (m_context != null)
                    m_context.NeedGenerateAliasOldName = value;
            }
        }

        private LevelNode CurrentLevelNode
        {
            get
            {
                if (m_indexCurrentNode >= 0)
                    return m_levelCollector[m_indexCurrentNode];
                return null;
            }
        }

        /// <summary>
        /// Every level is added to the flat list in opening order. A level opened while another is
        /// current becomes its child; any other level is a new root.
        /// </summary>
        internal void ProcessAddDsLevel(int levelNumber)
        {
            // Example: opening level 1 then level 2 gives the list [L1, L2], with L2 a child of L1
            // and the current index at 1.
            LevelNode curr = new LevelNode(levelNumber);
            m_levelCollector.Add(curr);
            // add to child
            if (m_indexCurrentNode >= 0)
                CurrentLevelNode.AddChildLevel(curr);

            m_indexCurrentNode = m_levelCollector.Count - 1;
        }

        internal void ProcessRemoveDsLevel(int levelNumber, List<DataSource> dataSources)
        {
            // Searches backward from the current index, so the innermost open node with this level
            // number is found rather than an earlier closed one.
            LevelNode curr = GetLastLevelNodeByLevel(levelNumber);
            if (curr == null)
                return;
            
            foreach (DataSource ds in dataSources)
            {
                ProcessRemoveDsFromLevel(ds, curr);
            }

            // Makes the nearest enclosing level current: closing level 2 in [L1, L2] searches for
            // level 1 and lands on index 0, while closing the outermost level finds nothing and
            // sets -1.
            m_indexCurrentNode = GetLastIndexLevelNodeByLevel(levelNumber - 1);
        }

        internal void ProcessTempDs(DataSource source)
        {
            int levelNumber = source.Level;

            // Prefers a node whose level matches the data source and falls back to the open level;
            // if no level is open, one is created with the data source's level number so the data
            // source still has a node.
            LevelNode curr = GetLastLevelNodeByLevel(levelNumber) ?? CurrentLevelNode;

            if (curr == null)
            {
                ProcessAddDsLevel(levelNumber);
                curr = CurrentLevelNode;
            }

            if (curr != null)
                ProcessRemoveDsFromLevel(source, curr);
        }

        private void ProcessRemoveDsFromLevel(DataSource source, LevelNode currentNode)
        {
            // Only a direct, non-alias reference to a renamed object is attached to the level; any
            // other data source can only mark the level when one of its aliases equals the new
            // name.
            if (!source.IsAliasSource && EqualsWithRenamedObj(source))
            {
                // Data sources with an alias get no column list, so only their object name is
                // processed later.
                if (source.Aliases.Count <= 0)
                {
                    List<Token> colTokens = AddDataSource(source);

                    // Null means this instance was already registered, and its buffered columns
                    // are then left in m_tempLevelColumns.
                    if (colTokens != null)
                        FinalLevelColumns(source, ref colTokens);
                }

                currentNode.DataSource = source;
            }
            else
            {
                if (EqualsWithNewName(source))
                    currentNode.HasNewNameAlias = true;
            }
        }

        internal void ProcessRemoveDs(DataSource dataSource, int levelNumber)
        {
            // Unlike ProcessTempDs, this prefers the open level over the level-number lookup and
            // does not check IsAliasSource.
            LevelNode curr = CurrentLevelNode ?? GetLastLevelNodeByLevel(levelNumber);
            if (curr == null)
                return;

            if (EqualsWithRenamedObj(dataSource))
            {
                if (dataSource.Aliases.Count <= 0)
                {
                    List<Token> colTokens = AddDataSource(dataSource);
                    if (colTokens != null)
                        FinalLevelColumns(dataSource, ref colTokens);
                }

                curr.DataSource = dataSource;
            }
            else
            {
                if (EqualsWithNewName(dataSource))
                    curr.HasNewNameAlias = true;
            }
        }

        internal void ProcessColumn(NonterminalToken statementToken, ParsedColumn column, DataSource ds)
        {
            // Columns of unrelated data sources are ignored; matching ones are buffered until the
            // data source itself is registered.
            if (!EqualsWithRenamedObj(ds))
                return;
            AddColumnIntoTempLevelColumns(ds, column.ColumnToken);
        }

        /// <summary>
        /// Begin refactor
        /// </summary>
        internal void RefactorDataSources()
        {
            // With no levels, only buffered columns can exist, and each of their data sources is
            // refactored without an old-name alias.
            if (m_levelCollector.Count == 0)
            {
                if (m_dataSourceCollector.Count == 0 && m_tempLevelColumns.Count > 0)
                {
                    foreach (var pair in m_tempLevelColumns)
                    {
                        m_dataSourceCollector.Add(pair.Key, pair.Value);
                    }

                    // Iterates a copy of the keys because RefactorDataSource removes entries from
                    // m_dataSourceCollector, which would break a live enumeration.
                    foreach (DataSource t in new List<DataSource>(m_dataSourceCollector.Keys))
                    {
                        RefactorDataSource(t, false);
                    }
                }
                return;
            }

            // Roots are nodes that appear in no other node's child list; the result is
            // materialized with ToList before processing.
            foreach (LevelNode root in m_levelCollector.Where(n => !m_levelCollector.Any(p => p.Childs.Contains(n))).ToList())
                RecursiveProcessLevels(root);

            // Resets the shared flag so it does not keep the value from the last data source.
            NeedGenerateAliasOldName = false;
        }

        /// <summary>
        /// Post-order walk: a level's flag becomes true when it or any nested level has an alias
        /// equal to the new name, and this combined flag is used for every data source of the
        /// level. Example: if only a level-2 subquery has such an alias, levels 2 and 1 both
        /// refactor with needAliasOldName true.
        /// </summary>
        private bool RecursiveProcessLevels(LevelNode parent)
        {
            bool resultHasNewNameAlias = parent.HasNewNameAlias;

            foreach (LevelNode levelNode in parent.Childs)
            {
                resultHasNewNameAlias |= RecursiveProcessLevels(levelNode);
            }

            parent.HasNewNameAlias = resultHasNewNameAlias;

            foreach (DataSource ds in parent.DataSources)
            {
                RefactorDataSource(ds, parent.HasNewNameAlias);
            }

            return resultHasNewNameAlias;
        }

        private void RefactorDataSource(DataSource ds, bool needAliasOldName)
        {
            if (ds == null || ds.NameToken == null)
                return;

            // Skips data sources whose name token is not inside one of the statement kinds listed
            // in SelectObjectRefactor.Statements.
            NonterminalToken statementDef = ParsedTreeHelper.FindUpperParent(ds.NameToken, SelectObjectRefactor.Statements) as NonterminalToken;

            if (statementDef == null)
                return;

            // A data source that already has an alias keeps it, so no old-name alias is generated
            // for it.
            if (ds.Aliases.Count > 0) 
                needAliasOldName = false;

            // Set before ObjectProcess so the object callback runs with this value already in the
            // context.
            NeedGenerateAliasOldName = needAliasOldName;

            ObjectProcess(statementDef, ds.NameToken, DetectDsType(ds));

            // Columns need a schema only when no old-name alias is generated.
            if (m_context != null)
                m_context.NeedSchemaForColumn = !needAliasOldName;

            IEnumerable<Token> columns = GetColumns(ds);

            // Null when the data source was never registered or was already refactored and
            // removed; then only the object name has been processed.
            if (columns == null)
                return;

            foreach (Token column in columns)
            {
                ColumnProcess(statementDef, column, DetectDsType(ds), ds.SchemaName);
            }

            // After removal, a later call for the same data source processes its object name but
            // finds no columns.
            m_dataSourceCollector.Remove(ds);
        }

        private static SqlTypes DetectDsType(DataSource ds)
        {
            SqlTypes ds_type;
            if (ds.ObjRef != null)
            {
                ds_type = ds.ObjRef.ObjectType;
            }
            else
            {
                // Data sources without an object reference are treated as synonyms.
                ds_type = SqlTypes.SynonymObjects;
            }
            return ds_type;
        }

        private bool EqualsWithNewName(DataSource ds)
        {
            if (m_newName == null)
                return false;

            foreach (string alias in ds.Aliases)
            {
                if (m_metadata.EqualsString(m_newName.Name, alias))
                    return true;
            }
            return false;
        }

        private bool EqualsWithRenamedObj(DataSource ds)
        {
            if (ds == null || ds.ObjRef == null || ds.ObjRef.Obj == null)
                return false;

            SqlObject sqlObj = ds.ObjRef.Obj;

            return IsEqualToRenamedObjects(sqlObj);
        }

        private bool IsEqualToRenamedObjects(ISqlObject sqlObj)
        {
            foreach (SqlObject renamedObject in m_renamedObjects)
            {
                if (sqlObj.ObjectClass.Equals(renamedObject.ObjectClass) && m_metadata.EqualsString(sqlObj.Key, renamedObject.Key))
                    return true;
            }
            return false;
        }

        private LevelNode GetLastLevelNodeByLevel(int level)
        {
            if (m_indexCurrentNode < 0)
                return null;

            for (int indexLevel = m_indexCurrentNode; indexLevel >= 0; indexLevel--)
            {
                if (m_levelCollector[indexLevel].Level.Equals(level))
                    return m_levelCollector[indexLevel];
            }
            return null;
        }

        private int GetLastIndexLevelNodeByLevel(int level)
        {
            if (m_indexCurrentNode < 0)
                return -1;

            for (int indexLevel = m_indexCurrentNode; indexLevel >= 0; indexLevel--)
            {
                if (m_levelCollector[indexLevel].Level.Equals(level))
                    return indexLevel;
            }
            return -1;
        }

        /// <summary>
        /// Returns a new empty list that is also the value stored in the dictionary, so filling it
        /// fills the entry; returns null when this same instance is already a key.
        /// </summary>
        private List<Token> AddDataSource(DataSource ds)
        {
            foreach (DataSource item in m_dataSourceCollector.Keys)
            {
                if (ReferenceEquals(item, ds))
                    return null;
            }
            List<Token> columns = new List<Token>();
            m_dataSourceCollector.Add(ds, columns);
            return columns;
        }

        private void AddColumnIntoTempLevelColumns(DataSource ds, Token columnToken)
        {
            List<Token> tempLevelColumns;
            if (m_tempLevelColumns.TryGetValue(ds, out tempLevelColumns))
            {
                AddColumn(tempLevelColumns, columnToken);
                return;
            }

            tempLevelColumns = new List<Token> { columnToken };
            m_tempLevelColumns.Add(ds, tempLevelColumns);
        }

        /// <summary>
        /// Duplicates are detected by reference, so two distinct tokens with the same text are both
        /// kept.
        /// </summary>
        private static void AddColumn(ICollection<Token> existColumns, Token column)
        {
            foreach (Token currentColumn in existColumns)
            {
                if (ReferenceEquals(column, currentColumn))
                    return;
            }

            existColumns.Add(column);
        }

        /// <summary>
        /// Appends into the list already stored in m_dataSourceCollector and drops the buffer, so
        /// the no-level path in RefactorDataSources cannot use these columns again.
        /// </summary>
        private void FinalLevelColumns(DataSource ds, ref List<Token> columnsToken)
        {
            List<Token> tempLevelColumns;
            if (m_tempLevelColumns.TryGetValue(ds, out tempLevelColumns))
            {
                columnsToken.AddRange(tempLevelColumns);
                m_tempLevelColumns.Remove(ds);
            }
        }

        private IEnumerable<Token> GetColumns(DataSource ds)
        {
            List<Token> columns;
            if (m_dataSourceCollector.TryGetValue(ds, out columns))
                return columns;
            return null;
        }

        /// <summary>
        /// Two data sources are equal only if they are the same instance, while the hash comes from
        /// the data source's metadata-aware hash; two nulls are not equal.
        /// </summary>
        class DataSourceComparer : IEqualityComparer<DataSource>
        {
            private readonly MetadataHelper m_metadata;

            public DataSourceComparer(MetadataHelper metadata)
            {
                m_metadata = metadata;
            }

            public bool Equals(DataSource x, DataSource y)
            {
                if (x == null || y == null)
                    return false;

                return ReferenceEquals(x, y);
            }

            public int GetHashCode(DataSource obj)
            {
                if (obj == null)
                    return 0;

                return obj.GetHashCode(m_metadata);
            }
        }

        /// <summary>
        /// One nesting level of the parsed statement: its level number, the matching data sources
        /// attached to it, its nested levels, and whether a new-name alias was seen in it.
        /// </summary>
        class LevelNode
        {
            internal LevelNode(int level)
            {
                this.level = level;
                hasNewNameAlias = false;
            }

            private readonly int level;

            internal int Level
            {
                get { return level; }
            }

            private bool hasNewNameAlias;

            internal bool HasNewNameAlias
            {
                get { return hasNewNameAlias; }
                set { hasNewNameAlias = value; }
            }

            private readonly List<DataSource> dataSources = new List<DataSource>();

            internal DataSource DataSource
            {
                set { AddDataSource(value); }
            }

            internal IEnumerable<DataSource> DataSources
            {
                get { return dataSources; }
            }

            private readonly List<LevelNode> childs = new List<LevelNode>();

            public IEnumerable<LevelNode> Childs
            {
                get { return childs; }
            }

            internal void AddChildLevel(LevelNode child)
            {
                childs.Add(child);
            }

            /// <summary>
            /// Ignores null and an instance already attached, so each data source is listed once
            /// per node.
            /// </summary>
            private void AddDataSource(DataSource ds)
            {
                if (ds == null)
                    return;

                foreach (DataSource item in dataSources)
                {
                    if (ReferenceEquals(item, ds))
                        return;
                }

                dataSources.Add(ds);
            }

            /// <summary>
            /// Only the hash is overridden; Equals stays by reference, so Childs.Contains in
            /// RefactorDataSources compares nodes by reference.
            /// </summary>
            public override int GetHashCode()
            {
                return level;
            }
        }
    }
}
