/*
 * Data types describing how an audited operation is classified. OperationMap ties an OperationType
 * to categories, a subcategory, a server or database scope, trace event groups, excluded
 * operations and parsing switches. TraceEventGroup names a trace event class and subclass and the
 * SQL object types it covers. The full constructor chains to the parameterless one, which creates
 * the empty lists first, so null trace groups or null exclusions leave those lists empty rather
 * than null.
 */
using System.Collections;
using System.Collections.Generic;
using SelsaRen.Common.Logging;

namespace SelsaRen.Audit.Shared.Event
{
	public static partial class Mappings
	{
	}

	public class OperationMap
	{


		public OperationMap(OperationType operation,
			IEnumerable<OperationCategory> categories,
			OperationSubCategory subCategory,
			bool isServerOperation = false,
			IEnumerable<TraceEventGroup> traceEventGroups = null,
			bool parse = false,
			IEnumerable<OperationType> excludeOperations = null,
			bool ignoreOthers = false,
			bool useOriginalTextData = false,
			bool defaultIfParseFails = false
			)
			: this()
		{

			Operation = operation;
			// Appends to the list created by the chained constructor.
			Categories.AddRange(categories);
			SubCategory = subCategory;
			IsServerOperation = isServerOperation;
			Parse = parse;
			IgnoreOthers = ignoreOthers;
			UseOriginalTextData = useOriginalTextData;
			DefaultIfParseFails = defaultIfParseFails;

			if (traceEventGroups != null)
				TraceGroups.AddRange(traceEventGroups);

			if (excludeOperations != null)
				ExcludeOperationsCondition.AddRange(excludeOperations);
		}

		public OperationMap()
		{
			Categories = new List<OperationCategory>();
			ExcludeOperationsCondition = new List<OperationType>();
			TraceGroups = new List<TraceEventGroup>();
		}


		public List<OperationCategory> Categories { get; set; }
		public bool DefaultIfParseFails { get; set; }
		public List<OperationType> ExcludeOperationsCondition { get; set; }
		public bool IgnoreOthers { get; set; }

		public bool IsDatabaseOperation
		{
			get
			{
				// Derived, not stored: every map is either a server operation or a database
				// operation.
				return !IsServerOperation;
			}
		}
		public bool IsServerOperation { get; set; }
		public OperationType Operation { get; set; }
		public bool Parse { get; set; }
		public OperationSubCategory SubCategory { get; set; }
		public List<TraceEventGroup> TraceGroups { get; set; }
		public bool UseOriginalTextData { get; set; }
	}

	public class TraceEventGroup
	{
		public TraceEventGroup()
		{
			TraceObjects = new List<SqlObjectType>();
		}

		public TraceEventId TraceEventClass { get; set; }
		public int TraceEventSubclass { get; set; }
		public List<SqlObjectType> TraceObjects { get; set; }

		public TraceEventGroup Clone()
		{
			// Copies the object type list into a new list so edits to the clone's list leave the
			// original untouched; the class and subclass are copied by value.
			return new TraceEventGroup()
			{
				TraceEventClass = this.TraceEventClass,
				TraceEventSubclass = this.TraceEventSubclass,
				TraceObjects = new List<SqlObjectType>(TraceObjects)
			};
		}
	}
}
