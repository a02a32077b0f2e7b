using System;
using System.Collections.Generic;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Dependency.Types
{
    /// <summary>
    /// Calculation of the internal dependency object
    /// </summary>
    internal class InternalDependency : Dependency
    {
        private readonly List<string> failColumns = new List<string>();
        private readonly List<Dependency> datasources = new List<Dependency>();

        #region Methodes for working with  InternalDependency
        #region InternalDependency Initialize
        /// <summary>
        /// Constructor
        /// </summary>
        public InternalDependency(ObjectRef objRef, DependencyType dependencyType, ItemClass itemClass, ISqlObject sqlObject)
            : base(objRef, dependencyType, itemClass, sqlObject)
        {
            // From here on, every column added to Columns is forwarded to the data sources.
            Columns.OnAddColumn = AddColumnDelegate;
            TemporaryObjectType = TemporaryType.InternalObject;
        }
        #endregion

        #region method ClearFailColumns, AddFailColumn, ExistFailColumn
        /// <summary>
        /// Clear all columns of FailColumns
        /// </summary>
        internal void ClearFailColumns()
        {
            failColumns.Clear();
        }

        /// <summary>
        /// Add column in FailColumn
        /// </summary>
        /// <param name="column">Add column object</param>
        internal void AddFailColumn(string column)
        {
            // Store names unquoted so that lookups with plain column names match.
            ObjectRef.UnqouteString(ref column);
            if (!ExistFailColumn(column))
            {
                failColumns.Add(column);
                // Re-sort after every insert so the list stays ordered by IdComparator, which the
                // BinarySearch in ExistFailColumn needs; both calls must use the same comparer.
                failColumns.Sort((IComparer<string>)m_dbInfo.IdComparator);
            }
        }

        /// <summary>
        /// Check for columnName in FailColumns
        /// </summary>
        private bool ExistFailColumn(string column)
        {
            return failColumns.BinarySearch(column, (IComparer<string>)m_dbInfo.IdComparator) >= 0;
        }

        /// <summary>
        /// Add Datasource object 
        /// </summary>
        internal void AddDataSource(Dependency ds)
        {
            datasources.Add(ds);
        }

        #endregion 

        #region method ExistsColumn
        /// <summary>
        /// Check the existence of columns in columnName failed when the method of execution Analyze or columns * and columnName is columns at least one of the data movement
        /// </summary>
        internal override bool ExistsColumn(string columnName)
        {
            // "*" itself always returns false.
            if (columnName != "*")
            {
                if (ExistFailColumn(columnName))
                {
                    return true;
                }
                // A "*" entry means any column some data source has counts as existing.
                if (ExistFailColumn("*"))
                {
                    foreach (Dependency d in datasources)
                    {
                        if (d.ExistsColumn(columnName))
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }
        #endregion

        /// <summary>
        /// Internal objects have no database object to look up, so this only marks them as loaded.
        /// </summary>
        protected override void FindObjectInDB()
        {
            IsLoaded = true;
        }

        #region method AllowColumn
        /// <summary>
        /// Check whether the column is allowed and listed in FailColumns
        /// </summary>
        internal override bool AllowColumn(ObjectRef column)
        {
            if (!base.AllowColumn(column))
            {
                return false;
            }
            // The base check runs first; after it, a "*" entry allows every column.
            return ExistFailColumn(column.ColumnName) || ExistFailColumn("*");
        }
        #endregion 

        #region AddColumnDelegate
        /// <summary>
        /// Add column object in Columns of the data sources
        /// </summary>
        private void AddColumnDelegate(ColumnDependency column)
        {
            // "*" and names already listed in failColumns are never forwarded to a data source.
            if (column.Name == "*" || ExistFailColumn(column.Name))
            {
                return;
            }
            // With exactly one source, the column goes there without any existence check.
            if (datasources.Count == 1)
            {
                datasources[0].Columns.Add(column);
            }
            else
            {
                // With several sources, the column is added to every source that reports it, so it
                // may be added more than once or not at all.
                foreach (Dependency d in datasources)
                {
                    if (d.ExistsColumn(column.Name))
                    {
                        d.Columns.Add(column);
                    }
                }
            }
        }
        #endregion 
        #endregion 
    }
}
