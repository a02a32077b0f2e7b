/*
 * Holds one SQL trace filter: the column it applies to, numeric codes for the comparison and
 * logical operators, and a value of any type.
 */
using SelsaRen.Common.SharePointLoader.Code.Core;
using Microsoft.SharePoint;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Diagnostics
{
    public class SqlTraceFilter : BaseMetadata
    {
        #region Constructor
        internal SqlTraceFilter(object spObject) : base(spObject)
        { }
        #endregion

        #region Properties
        
        public SqlTraceColums ColumnId { get; internal set; }


        public int ComparisonOperator { get; internal set; }


        public int LogicalOperator { get; internal set; }


        /// <summary>
        /// Typed as object, so the stored value may be of any type, or null.
        /// </summary>
        public object Value { get; internal set; }
        #endregion

    }
}
