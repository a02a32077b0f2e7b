/*
 * Holds the filter data for an entity set: one column comparison with its value, and a From/To
 * range with a report flag. The column's SQL type decides whether the comparison may be made
 * case-insensitive.
 */
using System;
using System.Data;
using System.Linq.Expressions;
using SelsaRen.Comply.Crd.Api.Mappings;

namespace SelsaRen.Comply.Crd.Api.FluentApi
{
    public class EntitySetColumnFilter
    {
        public EntitySetFilterConstants FilterConstant { get; private set; }
        public object Value { get; private set; }
        public ComplyColumn Column { get; private set; }

        public EntitySetColumnFilter(ComplyColumn column, EntitySetFilterConstants filterConstant, object value)
        {
            Column = column;
            FilterConstant = filterConstant;
            Value = value;
        }

        /// <summary>
        /// True only for the six character and text SQL types. NVarChar is the column default, so a
        /// column whose type was never set also qualifies.
        /// </summary>
        internal bool CanBeCaseSensitive()
        {
            return
                Column.SqlType == SqlDbType.VarChar ||
                Column.SqlType == SqlDbType.NVarChar ||
                Column.SqlType == SqlDbType.Char ||
                Column.SqlType == SqlDbType.NChar ||
                Column.SqlType == SqlDbType.Text ||
                Column.SqlType == SqlDbType.NText;
        }
    }

    public class EntitySetTableFilter
    {
        public int From { get; set; }
        public int To { get; set; }
        public bool IsReportMode { get; set; }    
    }
}
