/*
 * Maps the type strings shown for tree nodes onto two vocabularies: short canonical names, and the
 * ServerObjectType enum. Matching is exact and case-sensitive, so each accepted spelling is listed
 * separately. Strings not listed pass through unchanged or become Unknown.
 */
using SelsaRen.Common.Extensibility.Enums;

using System;

namespace SelsaRen.Common.Extensibility.Helpers
{
    /// <summary>
    /// Class for internal use, must not be used in user code
    /// </summary>
    public static class SQLNodeTypeHelper
    {
        /// <summary>
        /// Strings with no case, such as "Schema", "Index" or "Database", are returned as given; a
        /// null type also falls to the default and comes back null.
        /// </summary>
        internal static string ConvertType(string type)
        {
            switch (type)
            {
                // Only the upper-case spelling is rewritten; "Schema" is already in the target
                // form and reaches the default.
                case "SCHEMA":
                    return "Schema";
                case "Table":
                case "User table":
                case "System table":
                case "User Table":
                case "System Table":
                    return "Table";
                case "Column":
                case "Table column":
                    return "Column";
                case "Param":
                case "StoredProcedureParameter":
                case "FunctionParameter":
                case "Procedure parameter":
                case "Function parameter":
                    return "Parameter";
                case "UserDefinedFunction":
                case "User function":
                    return "Function";
                // Table-valued functions collapse to "Function" here as well, though GetSqlObjType
                // sends these two raw strings to StoredProcedure.
                case "Table function":
                case "Inline table function":
                case "Function":
                    return "Function";
                case "Procedure":
                case "StoredProcedure":
                    return "Procedure";
                // The result "Check" has no case in GetSqlObjType, so converting first and then
                // mapping gives Unknown, while the raw "CheckConstraint" maps directly.
                case "Check constraint":
                    return "Check";
                default:
                    return type;
            }
        }

        /// <summary>
        /// Accepts both raw strings and the outputs of ConvertType. "Parameter", "Function" and
        /// "Procedure" are matched, so "Procedure parameter", converted to "Parameter", still
        /// yields Param.
        /// </summary>
        internal static ServerObjectType GetSqlObjType(string type)
        {
            switch (type)
            {
                case "Database": return ServerObjectType.Database;
                case "Schema": return ServerObjectType.Schema;
                case "SCHEMA": return ServerObjectType.Schema;
                case "Table": return ServerObjectType.Table;
                case "User table": return ServerObjectType.Table;
                case "User Table": return ServerObjectType.Table;
                case "System Table": return ServerObjectType.Table;
                case "System table": return ServerObjectType.Table;
                case "Column": return ServerObjectType.Column;
                case "Table column": return ServerObjectType.Column;
                case "Index": return ServerObjectType.Index;
                case "Param": return ServerObjectType.Param;
                case "Parameter": return ServerObjectType.Param;
                case "StoredProcedureParameter": return ServerObjectType.Param;
                case "FunctionParameter": return ServerObjectType.Param;
                case "Procedure parameter": return ServerObjectType.Param;
                case "Function parameter": return ServerObjectType.Param;
                case "Object": return ServerObjectType.Object;
                // A function's column maps to the generic Object, unlike a view's column, which
                // has its own ViewColumn value.
                case "FunctionColumn": return ServerObjectType.Object;
                case "ViewColumn": return ServerObjectType.ViewColumn;
                case "Function": return ServerObjectType.UserDefinedFunction;
                case "UserDefinedFunction": return ServerObjectType.UserDefinedFunction;
                case "User function": return ServerObjectType.UserDefinedFunction;
                case "User defined function": return ServerObjectType.UserDefinedFunction;
                case "User Defined function": return ServerObjectType.UserDefinedFunction;
                case "User defined Function": return ServerObjectType.UserDefinedFunction;
                case "User Defined Function": return ServerObjectType.UserDefinedFunction;
                case "UserDefinedAggregate": return ServerObjectType.UserDefinedAggregate;
                // Trace: raw "Table function" gives StoredProcedure here, but after ConvertType it
                // is "Function" and gives UserDefinedFunction.
                case "Table function": return ServerObjectType.StoredProcedure;
                case "Inline table function": return ServerObjectType.StoredProcedure;
                case "Stored procedure": return ServerObjectType.StoredProcedure;
                case "Stored Procedure": return ServerObjectType.StoredProcedure;
                case "View": return ServerObjectType.View;
                case "Procedure": return ServerObjectType.StoredProcedure;
                case "StoredProcedure": return ServerObjectType.StoredProcedure;
                case "Trigger": return ServerObjectType.Trigger;
                case "Assembly": return ServerObjectType.Assembly;
                case "User": return ServerObjectType.User;
                // "DataType" maps to UserType, not to an enum value with a matching name.
                case "DataType": return ServerObjectType.UserType;
                case "DDLTrigger": return ServerObjectType.DDLTrigger;
                case "CheckConstraint": return ServerObjectType.CheckConstraint;
                default: break;
            }

            // Every unlisted string, and null, ends here.
            return ServerObjectType.Unknown;
        }
    }
}
