/*
 * Describes how one operation type is classified: the categories and subcategory it belongs to,
 * whether it is server- or database-level, the trace event groups tied to it, the operations
 * listed in ExcludeOperationsCondition, and a set of flags. It is a serializable data holder with
 * no behavior beyond collecting these values.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;


namespace SelsaRen.Comply.Shared.Event
{
    [DataContract]
    [Serializable]
    public class OperationMap
    {
        public OperationMap(OperationType operation, IEnumerable<OperationCategory> categories, OperationSubCategory subCategory, bool isServerOperation = false, IEnumerable<TraceEventGroup> traceEventGroups = null, bool parse = false, IEnumerable<OperationType> excludeOperations = null, bool ignoreOthers = false, bool useOriginalTextData = false, bool defaultIfParseFails = false)
            : this()
        {
            this.Operation = operation;
            Categories.AddRange(categories);
            this.SubCategory = subCategory;
            this.IsServerOperation = isServerOperation;
            this.Parse = parse;
            this.IgnoreOthers = ignoreOthers;
            this.UseOriginalTextData = useOriginalTextData;
            this.DefaultIfParseFails = defaultIfParseFails;
            if (traceEventGroups != null)
            {
                this.TraceGroups.AddRange(traceEventGroups);
            }
            if (excludeOperations != null)
            {
                this.ExcludeOperationsCondition.AddRange(excludeOperations);
            }
        }

        /// <summary>
        /// Starting every list empty lets callers add to them without null checks.
        /// </summary>
        public OperationMap()
        {
            Categories = new List<OperationCategory>();
            ExcludeOperationsCondition = new List<OperationType>();
            TraceGroups = new List<TraceEventGroup>();
        }

        [DataMember]
        public OperationType Operation { get; set; }
        [DataMember]
        public List<OperationType> ExcludeOperationsCondition { get; set; }
        [DataMember]
        public List<OperationCategory> Categories { get; set; }
        [DataMember]
        public OperationSubCategory SubCategory { get; set; }
        [DataMember]
        public bool IsServerOperation { get; set; }
        /// <summary>
        /// Derived as the opposite of IsServerOperation and left out of serialization, so only the
        /// stored flag travels.
        /// </summary>
        [IgnoreDataMember]
        public bool IsDatabaseOperation { get { return !IsServerOperation; } }
        [DataMember]
        public List<TraceEventGroup> TraceGroups { get; set; }
        [DataMember]
        public bool Parse { get; set; }
        [DataMember]
        public bool DefaultIfParseFails { get; set; }
        [DataMember]
        public bool UseOriginalTextData { get; set; }
        [DataMember]
        public bool IgnoreOthers { get; set; }
    }
}
