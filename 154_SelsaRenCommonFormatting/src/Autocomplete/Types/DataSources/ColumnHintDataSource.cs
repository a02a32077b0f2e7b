/*
 * Supplies column hints for one named table or view, optionally led by a wildcard hint. The
 * columns come from live database metadata or from objects declared in the script.
 * ChangeDbDescription resolves the object against the database, and both ChangeMetadata overloads
 * resolve it against script metadata. All three call Update, which holds a mutex while it keeps or
 * rebuilds the hints and raises Deleted for the old list and Added for the new one. Hints built
 * from the script are never replaced by hints built from the database.
 */
using SelsaRen.Common.Formatting.Autocomplete.Helpers;
using SelsaRen.Common.Formatting.Autocomplete.Helpers.Metadata;
using SelsaRen.Common.Formatting.Autocomplete.Types.Hints;
using SelsaRen.Common.Formatting.Metadata;
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.Refactoring.Enums;
using SelsaRen.Common.Scripting;
using System;
using System.Collections.Generic;
using System.Threading;

namespace SelsaRen.Common.Formatting.Autocomplete.Types.DataSources
{
    internal class ColumnHintDataSource : HintDataSource, IScriptDataSource, IDisposable
    {
        #region Fields

        /// <summary>
        /// When true, AddNewHints puts a ColumnWildcardHint ahead of the column hints.
        /// </summary>
        readonly bool m_addAsterisk;
        /// <summary>
        /// Guards Hints during Update so two refreshes cannot interleave the check and the rebuild.
        /// </summary>
        readonly Mutex m_hintsMutex = new Mutex();
        readonly ObjectName m_tableName;

        #endregion

        #region Constructors

        internal ColumnHintDataSource(Autocomplete autoComplete, ObjectName tableName, bool addAsterisk)
        {
            AutoComplete = autoComplete;
            m_tableName = tableName;
            m_addAsterisk = addAsterisk;
        }

        #endregion

        #region Methods

        internal Autocomplete AutoComplete { get; }

        #endregion

        #region IDisposable

        /// <summary>
        /// Closes the mutex, drops the hint list without raising events and marks the source
        /// disposed.
        /// </summary>
        public void Dispose()
        {
            if (m_hintsMutex != null)
            {
                m_hintsMutex.Close();
            }

            Hints = null;

            GC.SuppressFinalize(this);
            IsDisposed = true;
        }

        #endregion

        #region IScriptDataSource

        /// <summary>
        /// Uses script metadata with fromScript true, so these hints can replace database-derived
        /// ones. A null scripting, or a name not found among objects with columns, leaves the hints
        /// untouched.
        /// </summary>
        public void ChangeMetadata(IScripting scripting)
        {
            if (scripting != null)
            {
                ObjectItem table = new MetadataHelper(scripting as Scripting.Scripting).FindObject(m_tableName.ConvertToRefactoringObjectName(), SqlTypes.ObjectWithColumns);

                if (table != null)
                {
                    DbDescription dbDescription = scripting.Description;
                    Update(dbDescription, table, true);
                }
            }
        }
        /// <summary>
        /// Same as the IScripting overload but reuses the helper the metadata source already built.
        /// A null Metadata yields no update.
        /// </summary>
        public void ChangeMetadata(IMetadataHintDataSource metadataHintDataSource)
        {
            MetadataHelper metadata = metadataHintDataSource.Metadata;
            ObjectItem table = metadata?.FindObject(m_tableName.ConvertToRefactoringObjectName(), SqlTypes.ObjectWithColumns);
            if (table != null)
            {
                Update(metadata.Description, table, true);
            }
        }

        #endregion

        #region HintDataSource

        public bool IsDisposed { get; private set; }
        /// <summary>
        /// Uses the database scripting with fromScript false, so script-derived hints already held
        /// for the table stay.
        /// </summary>
        public override WaitHandle ChangeDbDescription(DbDescription dbDescription)
        {
            Scripting.Scripting scripting = SqlObjectHelper.GetScripting(m_tableName, dbDescription, AutoComplete);

            if (scripting != null)
            {
                ObjectItem sqlObject = new MetadataHelper(scripting).FindObject(m_tableName.ConvertToRefactoringObjectName(), SqlTypes.ObjectWithColumns);

                if (sqlObject != null)
                {
                    Update(dbDescription, sqlObject, false);
                }
            }

            return null;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Fills Hints, which Update has just cleared. The wildcard receives the same columnHints
        /// list that is filled below, so it ends up covering every column hint of this call.
        /// </summary>
        void AddNewHints(DbDescription dbDescription, ObjectItem table, bool fromScript)
        {
            List<IHint> columnHints = new List<IHint>();
            ColumnWildcardHint wildcardHint = null;

            if (m_addAsterisk)
            {
                if (table.Obj == null)
                {
                    wildcardHint = new ColumnWildcardHint(this, null, m_tableName, dbDescription, columnHints, fromScript);
                }
                else
                {
                    ObjectHint objectHint = new ObjectHint(table.Obj, dbDescription);
                    wildcardHint = new ColumnWildcardHint(this, objectHint, m_tableName, dbDescription, columnHints, fromScript);
                }
            }

            // For script-declared objects, columns are loaded before being read, and all column
            // hints share one ScriptObjectHint.
            if (table is ScriptObjectItem scriptTable)
            {
                scriptTable.ScriptObject.LoadColumns();

                ScriptObjectHint tableHint = new ScriptObjectHint(scriptTable.ScriptObject as ScriptObject, this);

                foreach (BaseScriptObject.BaseColumn column in scriptTable.ScriptObject.Columns)
                {
                    columnHints.Add(new ScriptColumnHint(column, scriptTable.ScriptObject, this, tableHint));
                }
            }
            else
            {
                // Database objects need a description. Without one nothing is added, not even the
                // wildcard.
                if (dbDescription == null)
                {
                    return;
                }

                // The object script is loaded only when a scripting-object callback exists and
                // both the object and its scripting are known.
                if (AutoComplete.GetScriptingObject != null)
                {
                    var scriptObj = table.Obj;

                    if(scriptObj != null && table.Scripting != null)
                    {
                        ReloadOnDemandHelper.LoadObjectScript(scriptObj, table.Scripting);
                    }
                }

                foreach (ColumnItem column in table.Columns)
                {
                    columnHints.Add(new ColumnHint(column.SqlColumn, column.Scripting, dbDescription, this, new ObjectHint(table.Obj, dbDescription), fromScript, m_tableName));
                }
            }

            // The wildcard is added before the columns so it comes first.
            if (wildcardHint != null)
            {
                wildcardHint.ColumnsHints = columnHints;
                Hints.Add(wildcardHint);
            }

            Hints.AddRange(columnHints);
        }


        /// <summary>
        /// Collects the column and wildcard hints belonging to tableName. fromScript ends as the
        /// flag of the last matching column hint, and stays false when no column hint matches.
        /// </summary>
        List<IHint> FindColumnsFromSameTable(ObjectName tableName, out bool fromScript)
        {
            List<IHint> columnHints = new List<IHint>();
            fromScript = false;

            foreach (IHint hint in Hints)
            {
                if (hint is IColumnHint column)
                {
                    if (tableName.Equals(column.TableName))
                    {
                        columnHints.Add(column);
                        fromScript = column.FromScript;
                    }
                }
                else if (hint is ColumnWildcardHint wildcardHint && tableName.Equals(wildcardHint.ParentName))
                {
                    columnHints.Add(wildcardHint);
                }
            }

            return columnHints;
        }
        /// <summary>
        /// If hints for the table exist, they are kept when this update is not from script or when
        /// the old ones already were. For example, old database hints meeting a script update fall
        /// through and are replaced. Old script hints meeting a database update stay.
        /// </summary>
        void Update(DbDescription dbDescription, ObjectItem table, bool fromScript)
        {
            List<IHint> oldHints;

            try
            {
                m_hintsMutex.WaitOne();
                oldHints = new List<IHint>(Hints);
                bool oldFromScript;
                List<IHint> tableHints = FindColumnsFromSameTable(m_tableName, out oldFromScript);

                if (tableHints.Count > 0)
                {
                    if (!fromScript || oldFromScript)
                    {
                        // Kept hints are reported as Deleted and then Added. The return still
                        // releases the mutex through finally.
                        GenerateUpdateEvents(new System.Collections.Generic.List<IHint>(), oldHints, Hints);
                        return;
                    }

                    oldHints.AddRange(tableHints);
                }

                Hints.Clear();

                if (table != null)
                {
                    AddNewHints(dbDescription, table, fromScript);
                }
            }
            finally
            {
                m_hintsMutex.ReleaseMutex();
            }

            // Hints itself is passed as the added list, not a copy.
            GenerateUpdateEvents(new System.Collections.Generic.List<IHint>(), oldHints, Hints);
        }

        #endregion
    }
}
