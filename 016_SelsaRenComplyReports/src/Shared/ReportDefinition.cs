using SelsaRen.Comply.Reports.Custom.Filtering;
using SelsaRen.Comply.Reports.Shared.Columns;
using SelsaRen.Comply.Shared.Event;
using SelsaRen.Comply.Shared.Types.Entities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Xml.Serialization;

namespace SelsaRen.Comply.Reports.Shared
{
    /// <summary>
    /// Filter and visibility definitions for report
    /// </summary>
    [Serializable]
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
	[XmlInclude(typeof(SelsaRen.Comply.Shared.Alerts.SqlParameterProxy))]
    [XmlInclude(typeof(Common.Period))]
    public class ReportDefinition
    {
        /// <summary>
        /// Object representation of reports with their filters
        /// </summary>
        public Node Filter { get; set; }
        /// <summary>
        /// [0][x] - define which columns are enabled
        /// [1][x] - all column/event names used in filter to load event data
        /// [2][x] - columns sorting in report      
        /// </summary>
        public OutputColumn[][] DisplayColumns { get; set; }
        /// <summary>
        /// Sort order applied to the report rows.
        /// </summary>
        public OrderByColumn[] OrderBy { get; set; }

        #region **********METHODS**********
        /// <summary>
        /// Get columns which should be included in select sql query or in report output
        /// </summary>
        internal IEnumerable<Expression<Func<EventView, object>>> GetDisplayColumns()
        {
            // Only the first row of DisplayColumns, the enabled columns, is used; an empty
            // DisplayColumns array throws here.
            IEnumerable<Expression<Func<EventView, object>>>  result = DisplayColumns[0].Select(c => c.Column.SourceExpression);
            // EventSource and Operation are always added when not chosen, so the query always
            // returns them; Union also drops repeated expressions by reference.
            if (!DisplayColumns[0].Any(c => c.ColumnType == ColumnType.EventSource))
                result = result.Union(new[] { (Expression<Func<EventView, object>>)(p => p.EventSource) });
            if(!DisplayColumns[0].Any(c => c.ColumnType == ColumnType.Operation))
                result = result.Union(new[] { (Expression<Func<EventView, object>>)(p => p.Operation) });
            return result;
        }
        #endregion **********METHODS**********  
    }
}
