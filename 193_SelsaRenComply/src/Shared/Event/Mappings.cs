using System.Collections.Generic;

namespace SelsaRen.Comply.Shared.Event
{
	public static partial class Mappings
	{
		#region Fields

		/// <summary>
		/// Lookup tables shared across the application; the fields are public, static and mutable,
		/// so any caller can reassign or change them, and a table is null until something assigns
		/// it.
		/// </summary>
		public static HashSet<SqlObjectType> AllObjectTypes;
		public static HashSet<OperationType> AllOperationTypes;
		public static HashSet<OperationType> ServerOperationTypes;
		public static HashSet<OperationType> DatabaseOperationTypes;
		public static Dictionary<OperationType, string> OperationTypeFriendlyName;
		public static Dictionary<OperationCategory, string> OperationCategoryFriendlyName;
		public static Dictionary<OperationCategory, HashSet<OperationType>> OperationTypePerCategory;
		public static Dictionary<OperationSubCategory, HashSet<OperationType>> OperationTypePerSubCategory;
		public static Dictionary<OperationType, OperationSubCategory> SubCategoryPerOperationType; 
		/// <summary>
		/// One operation can be captured by several trace events, so each maps to an array.
		/// </summary>
		public static Dictionary<OperationType, TraceEventId[]> TraceEventIdByOperationType;
		/// <summary>
		/// Keys are the type codes as strings; ordinary Dictionary lookup is case-sensitive.
		/// </summary>
		public static Dictionary<string, SqlObjectType> SysObjectTypeToObjectType;
		public static Dictionary<int, SqlObjectType> TraceObjectTypeToObjectType;

		public static List<OperationMap> OperationMapList;

		#endregion // Fields
	}
}
