using System.Collections.Generic;

namespace SelsaRen.Comply.Shared.Event
{
    /// <summary>
    /// Map between a SQL trace operation and a category/subcategory
    /// </summary>
    public class OperationMap
    {
        /// <summary>
        /// Categories must not be null; its items are appended to the list created by the chained
        /// parameterless constructor. A null trace group or exclude list leaves the matching list
        /// empty.
        /// </summary>
        public OperationMap(
            OperationType operation,
            IEnumerable<OperationCategory> categories,
            OperationSubCategory subCategory,
            bool isServerOperation = false,
            IEnumerable<TraceEventGroup> traceEventGroups = null,
            bool parse = false,
            IEnumerable<OperationType> excludeOperations = null,
            bool ignoreOthers = false
            ) : this()
        {
            Operation = operation;
            Categories.AddRange(categories);
            SubCategory = subCategory;
            IsServerOperation = isServerOperation;
            Parse = parse;
            IgnoreOthers = ignoreOthers;

            if (traceEventGroups != null)
            {
                TraceGroups.AddRange(traceEventGroups);
            }

            if (excludeOperations != null)
            {
                ExcludeOperationsCondition.AddRange(excludeOperations);
            }
        }

        /// <summary>
        /// Starts every list empty, so callers and the other constructor can append without null
        /// checks.
        /// </summary>
        public OperationMap()
        {
            Categories = new List<OperationCategory>();
            ExcludeOperationsCondition = new List<OperationType>();
            TraceGroups = new List<TraceEventGroup>();
        }

        /// <summary>
        /// What operation this map entry maps
        /// </summary>
        public OperationType Operation { get; set; }

        /// <summary>
        /// Ignore this map if any of the specified operations are in the audit log
        /// </summary>
        public List<OperationType> ExcludeOperationsCondition { get; set; }

        /// <summary>
        /// The map has multiple categories (e.g. a write field is actually two categories: security and data prior auditing)
        /// </summary>
        public List<OperationCategory> Categories { get; set; }

        /// <summary>
        /// The map entry only has one subcategory
        /// </summary>
        public OperationSubCategory SubCategory { get; set; }

        /// <summary>
        /// The operation has scope defined at the server or at the database level, but we are only tracking a single database.
        /// AuditEventType.CreateDatabase is a is a good example of such an operation
        /// </summary>
        public bool IsServerOperation { get; set; }

        /// <summary>
        /// The operation has scope defined at the database level.
        /// <see cref="IsServerOperation"/>
        /// </summary>
        public bool IsDatabaseOperation { get { return !IsServerOperation; } }

        /// <summary>
        /// List of trace events which map to an operation
        /// </summary>
        public List<TraceEventGroup> TraceGroups { get; set; }

        /// <summary>
        /// Whether to rely on the sql parser to extract the operation type from the event text
        /// </summary>
        public bool Parse { get; set; }

        // only for SQL Server
        // true if we want trace log parsing to ignore other operations which fall inside the event range of this operation:
        // e.g. AuditEventType.UpdateComputedColumn also triggers AuditEventType.UpdateColumn and AuditEventType.UpdateRow.
        //      We want an AuditEventType.UpdateComputedColumn to be logged, not the other two operations
        public bool IgnoreOthers { get; set; }

        /// <summary>
        /// Falls back to the enum's ToString, so an undefined numeric value prints as its number.
        /// </summary>
        public string OperationFormatted { get { return Operation.ToString(); } }
    }
}
