/*
 * Supplies column hints for one named table or view, optionally preceded by a wildcard hint that
 * shares the same column list. Three entry points feed one Update method. ChangeDbDescription
 * resolves the object through scripting for a database description, while the two ChangeMetadata
 * overloads take it from a script's scripting or from a metadata data source and mark the result
 * as coming from script. Update holds m_hintsMutex while it reads and replaces the hint list.
 * Dispose closes that mutex and drops the list, after which IsDisposed reports true.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using SelsaRen.Common.Formatting.Autocomplete.Enums;
using SelsaRen.Common.Formatting.Autocomplete.Helpers;
using SelsaRen.Common.Formatting.Autocomplete.Helpers.Metadata;
using SelsaRen.Common.Formatting.Autocomplete.Types.Hints;
using SelsaRen.Common.Formatting.Metadata;
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.Refactoring.Enums;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Formatting.Autocomplete.Types.DataSources
{
    internal class ColumnHintDataSource : HintDataSource, IScriptDataSource
    {
        #region Fields

        private readonly Autocomplete m_autoComplete;
        private readonly ObjectName m_tableName;
        private readonly bool m_addAsterisk;
        /// <summary>
        /// Held by Update around the snapshot, the same-table check and the rebuild of Hints.
        /// </summary>
        private readonly Mutex m_hintsMutex = new Mutex();
        private bool m_isDisposed;

        #endregion
        #region Ctor

        internal ColumnHintDataSource(Autocomplete autoComplete, ObjectName tableName, bool addAsterisk = false)
        {
            m_autoComplete = autoComplete;
            m_tableName = tableName;
            m_addAsterisk = addAsterisk;
        }

        #endregion
        #region Properties

        public bool IsDisposed => m_isDisposed;

        internal Autocomplete AutoComplete => m_autoComplete;

        #endregion
        #region HintDataSource Members

        /// <summary>
        /// When no scripting or no object with columns is found, the hints are left untouched and
        /// no event is raised; returns null because the work is done before returning.
        /// </summary>
        public override WaitHandle ChangeDbDescription(DbDescription dbDescription)
        {
            Scripting.Scripting scripting = SqlObjectHelper.GetScripting(m_tableName, dbDescription, m_autoComplete);
            if (null != scripting)
            {
                MetadataHelper metadataHelper = new MetadataHelper(scripting);

                ObjectItem objectItem =
                    metadataHelper.FindObject(m_tableName.ConvertToRefactoringObjectName(), SqlTypes.ObjectWithColumns);

                if (null != objectItem)
                    Update(dbDescription, objectItem, /*fromScript:*/ false);
            }
            return null;
        }

        #endregion
        #region Implementation of IScriptDataSource

        public void ChangeMetadata(IScripting scripting)
        {
            if (null != scripting)
            {
                // Only a Scripting.Scripting instance survives the cast; any other IScripting
                // implementation reaches MetadataHelper as null.
                MetadataHelper metadataHelper = new MetadataHelper(scripting as Scripting.Scripting);
                ObjectItem objectItem =
                    metadataHelper.FindObject(m_tableName.ConvertToRefactoringObjectName(), SqlTypes.ObjectWithColumns);

                if (null != objectItem)
                {
                    // The description comes from the scripting itself, not from an earlier
                    // ChangeDbDescription call.
                    DbDescription dbDescription = scripting.Description;
                    Update(dbDescription, objectItem, /*fromScript:*/ true);
                }

            }
        }

        #endregion
        #region Methods

        /// <summary>
        /// Takes an already built MetadataHelper and uses its Description; like the interface
        /// overload, the resulting hints are marked as coming from script.
        /// </summary>
        public void ChangeMetadata(IMetadataHintDataSource metadataHintDataSource)
        {
            MetadataHelper metadataHelper = metadataHintDataSource.Metadata;
            if (null != metadataHelper)
            {
                ObjectItem objectItem =
                    metadataHelper.FindObject(m_tableName.ConvertToRefactoringObjectName(), SqlTypes.ObjectWithColumns);
                if (null != objectItem)
                    Update(metadataHelper.Description, objectItem, /*fromScript:*/ true);
            }
        }
        /// <summary>
        /// Hints is set to null here, and IsDisposed turns true only after the mutex has been
        /// closed.
        /// </summary>
        public void Dispose()
        {
            if (m_hintsMutex != null)
                m_hintsMutex.Close();

            Hints = null;
            GC.SuppressFinalize(this);
            
            m_isDisposed = true;
        }

        private void Update(DbDescription dbDescription, ObjectItem table, bool fromScript)
        {
            // The snapshot is taken once the mutex is acquired.
            List<IHint> oldHints;
            try
            {
                m_hintsMutex.WaitOne();
                oldHints = new List<IHint>(Hints);
                bool parentIsScriptObject;
                // parentIsScriptObject ends up as the FromScript flag of the last matching column
                // hint; wildcard hints do not change it.
                List<IHint> columnHints = FindColumnsFromSameTable(m_tableName, out parentIsScriptObject);
                if (columnHints.Count > 0)
                {
                    // Existing hints for this table are kept unless script data arrives while they
                    // came from the database. E.g. when the hints were built from a script, a
                    // later ChangeDbDescription leaves them in place and only raises an event that
                    // lists the current hints as both removed and added.
                    if (!fromScript || parentIsScriptObject)
                    {
                        GenerateUpdateEvents(new List<IHint>(), oldHints, Hints);
                        return;
                    }
                    // Reached only when script data replaces database-built hints; the matched
                    // hints are appended to the removed list, which already holds the full
                    // snapshot, before the list is rebuilt.
                    oldHints.AddRange(columnHints);
                }
                Hints.Clear();
                if (null != table)
                    AddNewHints(dbDescription, table, fromScript);
            }
            finally
            {
                m_hintsMutex.ReleaseMutex();
            }
            
            // The event is raised after the mutex is released, and Hints is passed directly rather
            // than as a copy.
            GenerateUpdateEvents(new List<IHint>(), oldHints, Hints);
        }

        /// <summary>
        /// Builds column hints either from a script object's loaded columns or from the database
        /// columns of the item, then puts the wildcard hint, if any, in front of them.
        /// </summary>
        private void AddNewHints(DbDescription dbDescription, ObjectItem table, bool fromScript)
        {
            List<IHint> columnHints = new List<IHint>();

            // The wildcard hint receives the columnHints list while it is still empty; the list is
            // filled below and is assigned again through ColumnsHints at the end.
            ColumnWildcardHint columnWildcardHint = null;
            if (m_addAsterisk)
            {
                // When the item has no SqlObject, the wildcard hint gets no parent object hint.
                if (null == table.Obj)
                {
                    columnWildcardHint = new ColumnWildcardHint(this, null, m_tableName, dbDescription, columnHints,
                                                                fromScript);
                }
                else
                {
                    columnWildcardHint = new ColumnWildcardHint(this, new ObjectHint(table.Obj, dbDescription,
                                                                                     /*hintDataSource:*/ null,
                                                                                        /*bigHintValue:*/ null),
                        m_tableName, dbDescription, columnHints,
                                 fromScript);
                }
            }
            
            // Script objects are handled first: their columns are loaded and each is wrapped in a
            // ScriptColumnHint under one shared ScriptObjectHint parent.
            ScriptObjectItem scriptTable = table as ScriptObjectItem;
            if (scriptTable != null)
            {
                scriptTable.ScriptObject.LoadColumns();
                IHint parentHint = new ScriptObjectHint(scriptTable.ScriptObject as ScriptObject, this,
                                                        /*bigHintValue:*/ null);
                foreach (BaseScriptObject.BaseColumn column in scriptTable.ScriptObject.Columns)
                {
                    columnHints.Add(new ScriptColumnHint(column, scriptTable.ScriptObject, this, parentHint));
                }
            }
            else
            {
                // For database items a missing description stops here, so Hints stays empty after
                // the clear in Update, without even a wildcard hint.
                if (dbDescription == null)
                    return;

                // The object's script is reloaded on demand only when the autocomplete has a
                // GetScriptingObject value and the item has both an object and a scripting.
                if (m_autoComplete.GetScriptingObject != null)
                {
                    SqlObject tableObject = table.Obj;
                    if (tableObject != null && table.Scripting != null)
                        ReloadOnDemandHelper.LoadObjectScript(tableObject, table.Scripting);
                }
                foreach (ColumnItem columnItem in table.Columns)
                {
                    // Each column gets its own new parent ObjectHint, and it carries fromScript
                    // and m_tableName, which FindColumnsFromSameTable later uses to match it.
                    columnHints.Add(
                        new ColumnHint(columnItem.SqlColumn, columnItem.Scripting, dbDescription, this,
                                        new ObjectHint(
                                            table.Obj, dbDescription,
                                            /*hintDataSource:*/ null,
                                            /*bigHintValue:*/ null), fromScript, m_tableName));
                }
            }

            // The resulting order in Hints is the wildcard hint first, then the columns in the
            // order the source lists them.
            if (null != columnWildcardHint)
            {
                columnWildcardHint.ColumnsHints = columnHints;
                Hints.Add(columnWildcardHint);
            }
            Hints.AddRange(columnHints);
        }

        /// <summary>
        /// Collects the current hints that belong to tableName: column hints whose TableName equals
        /// it and wildcard hints whose ParentName equals it; the result is empty when none match.
        /// </summary>
        private List<IHint> FindColumnsFromSameTable(ObjectName tableName, out bool fromScript)
        {
            List<IHint> columnHints = new List<IHint>();
            fromScript = false;
            foreach (IHint hint in Hints)
            {
                IColumnHint columnHint = hint as IColumnHint;
                if (columnHint != null)
                {
                    if (tableName.Equals(columnHint.TableName))
                    {
                        columnHints.Add(columnHint);
                        fromScript = columnHint.FromScript;
                    }
                }
                else
                {
                    ColumnWildcardHint columnWildcardHint = hint as ColumnWildcardHint;
                    if (columnWildcardHint != null && tableName.Equals(columnWildcardHint.ParentName))
                        columnHints.Add(columnWildcardHint);
                }
            }

            return columnHints;
        }

        #endregion
    }
}
