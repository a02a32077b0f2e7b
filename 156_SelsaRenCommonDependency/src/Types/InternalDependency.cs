/*
 * A dependency for an internal object that is never looked up in the database, since loading only
 * marks it as loaded. It keeps a sorted list of fail columns and a list of data sources. Column
 * checks consult the fail list, where "*" means the data sources' own columns count. Columns added
 * to it are forwarded to the data sources instead of staying here.
 */
using SelsaRen.Common.Scripting;
using System.Collections.Generic;

namespace SelsaRen.Common.Dependency.Types
{
    internal class InternalDependency : Dependency
    {
        public InternalDependency(ObjectRef objRef, DependencyType dependencyType, ItemClass itemClass, ISqlObject sqlObject = null)
            : base(objRef, dependencyType, itemClass, sqlObject)
        {
            // Every column added to Columns is routed through AddColumnDelegate.
            this.Columns.OnAddColumn = AddColumnDelegate;
            TemporaryObjectType = TemporaryType.InternalObject;
        }

        protected override void FindObjectInDB()
        {
            this.IsLoaded = true;
        }

        internal void AddDataSource(Dependency ds)
        {
            datasources.Add(ds);
        }

        /// <summary>
        /// The name is unquoted first and duplicates are ignored. The list is re-sorted with
        /// m_dbInfo.IdComparator after each insert because ExistFailColumn binary-searches it with
        /// that comparer.
        /// </summary>
        internal void AddFailColumn(string column)
        {
            UnqouteString(ref column);
            if (!ExistFailColumn(column))
            {
                failColumns.Add(column);
                failColumns.Sort(this.m_dbInfo.IdComparator);
            }
        }

        /// <summary>
        /// Requires both the base check and either the column's name or "*" in the fail list.
        /// </summary>
        internal override bool AllowColumn(ObjectRef column)
        {
            if (!base.AllowColumn(column))
                return false;

            return ExistFailColumn(column.ColumnName) || ExistFailColumn("*");
        }

        internal void ClearFailColumns()
        {
            failColumns.Clear();
        }

        /// <summary>
        /// "*" itself is never reported as existing. A name in the fail list counts directly. With
        /// "*" listed, any data source that reports the name also counts: for example, fail list
        /// {"*"} and a source with "id" gives true for "id".
        /// </summary>
        internal override bool ExistsColumn(string columnName)
        {
            if (columnName != "*")
            {
                if (ExistFailColumn(columnName))
                    return true;
                if (ExistFailColumn("*"))
                {
                    foreach (Dependency dependency in datasources)
                    {
                        if (dependency.ExistsColumn(columnName))
                            return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Skips "*" and names in the fail list. A single data source receives the column
        /// unconditionally. With several, each source reporting the name receives it, so the column
        /// may go to none or to several.
        /// </summary>
        private void AddColumnDelegate(ColumnDependency column)
        {
            if (column.Name == "*" || ExistFailColumn(column.Name))
            {
                return;
            }
            if (datasources.Count == 1)
            {
                datasources[0].Columns.Add(column);
                return;
            }
            foreach (Dependency objRef in datasources)
            {
                if (objRef.ExistsColumn(column.Name))
                {
                    objRef.Columns.Add(column);
                }
            }
        }

        /// <summary>
        /// Valid only because AddFailColumn keeps the list sorted with the same comparer.
        /// </summary>
        private bool ExistFailColumn(string column)
        {
            return (failColumns.BinarySearch(column, this.m_dbInfo.IdComparator) >= 0);
        }

        private readonly List<Dependency> datasources = new List<Dependency>();
        private readonly List<string> failColumns = new List<string>();
    }
}
