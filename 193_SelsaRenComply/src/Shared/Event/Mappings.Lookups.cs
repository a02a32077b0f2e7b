using System.Collections.Generic;

namespace SelsaRen.Comply.Shared.Event
{
    public static partial class Mappings
    {
        /// <summary>
        /// The object type of a trace's ObjectType column; None when the value is missing or unknown.
        /// </summary>
        public static SqlObjectType GetObjectType(int? traceObjectType)
        {
            SqlObjectType objectType;
            if (traceObjectType.HasValue && TraceObjectTypeToObjectType != null && TraceObjectTypeToObjectType.TryGetValue(traceObjectType.Value, out objectType))
            {
                return objectType;
            }
            return SqlObjectType.None;
        }

        public static bool IsServerOperation(OperationType operation)
        {
            return ServerOperationTypes != null && ServerOperationTypes.Contains(operation);
        }

        public static bool IsDatabaseOperation(OperationType operation)
        {
            return DatabaseOperationTypes != null && DatabaseOperationTypes.Contains(operation);
        }
    }
}
