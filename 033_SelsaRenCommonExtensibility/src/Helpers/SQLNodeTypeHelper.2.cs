/*
 * Normalizes the type labels that SQL node objects report. ConvertType folds variant spellings
 * into one short type string and leaves unmatched labels unchanged, while GetSqlObjType maps
 * labels onto ServerObjectType values and falls back to Unknown. The two methods are independent
 * and neither calls the other. The strings ConvertType can return are all labels GetSqlObjType
 * recognizes, except "Check".
 */
using SelsaRen.Common.Extensibility.Enums;

namespace SelsaRen.Common.Extensibility.Helpers
{
    /// <summary>
    ///     Helper class with static methods, which minimize code in Wrapper.cs
    /// </summary>
    public static class SQLNodeTypeHelper
    {
        /// <summary>
        ///     Converts object types to be strict except case "Param" that should fall into Funtion Param or Procedure Param
        /// </summary>
        /// <param name="type">SQLNodeInfo type</param>
        /// <returns>Type</returns>
        internal static string ConvertType(string type)
        {
            // A C# string switch compares ordinally and is case-sensitive, so each capitalization
            // variant needs its own case label. A null type matches no case and falls through to
            // the final return, so null is returned as null.
            switch (type)
            {
                case "SCHEMA":
                {
                    // Schema (Class) names are in all-caps
                    return "Schema";
                }
                // User and system tables are not told apart here; all five spellings collapse to
                // "Table".
                case "Table":
                case "User table":
                case "System table":
                case "User Table":
                case "System Table":
                {
                    return "Table";
                }
                case "Column":
                case "Table column":
                {
                    return "Column";
                }
                // "Param" alone does not say whether it belongs to a function or a procedure, so
                // every parameter label maps to the single "Parameter" value.
                case "Param":
                case "StoredProcedureParameter":
                case "FunctionParameter":
                case "Procedure parameter":
                case "Function parameter":
                {
                    return "Parameter";
                }
                case "UserDefinedFunction":
                case "User function":
                {
                    return "Function";
                }
                // Table-valued and inline table functions become "Function" here, which is the
                // same result as the user-defined function labels above.
                case "Table function":
                case "Inline table function":
                case "Function":
                {
                    return "Function";
                }
                case "Procedure":
                case "StoredProcedure":
                {
                    return "Procedure";
                }
                // Only this exact label maps to "Check". The spelling "CheckConstraint" is passed
                // through unchanged by the default return.
                case "Check constraint":
                {
                    return "Check";
                }
            }

            // Unmatched labels come back as they were passed. For example, "View" and "Trigger"
            // are returned unchanged because no case here lists them.
            return type;
        }

        /// <summary>
        ///     Convert string type to SelsaRen ServerObjectType
        /// </summary>
        /// <param name="type">String from UIConnectionInfo</param>
        /// <returns>Enum specific value</returns>
        internal static ServerObjectType GetSqlObjType(string type)
        {
            // NOTE: these are english strings returned for any language file in SQL Server
            // so it's safe to use them as a switch statement

            switch (type)
            {
                // metadata
                case "Database":
                {
                    return ServerObjectType.Database;
                }
                case "Schema":
                case "SCHEMA":
                {
                    return ServerObjectType.Schema;
                }
                // "Table" and "Schema" are listed, so outputs of ConvertType such as "Table",
                // "Schema" and "Parameter" resolve here as well.
                case "Table":
                case "User table":
                case "User Table":
                case "System Table":
                case "System table":
                {
                    return ServerObjectType.Table;
                }
                case "Column":
                case "Table column":
                {
                    return ServerObjectType.Column;
                }
                case "Index":
                {
                    return ServerObjectType.Index;
                }

                // there is not enum for function parameter
                case "Param":
                // Both raw parameter labels and ConvertType's "Parameter" map to
                // ServerObjectType.Param for functions and procedures alike.
                case "Parameter":
                case "StoredProcedureParameter":
                case "FunctionParameter":
                case "Procedure parameter":
                case "Function parameter":
                {
                    return ServerObjectType.Param;
                }
                case "Object":
                case "FunctionColumn":
                {
                    return ServerObjectType.Object;
                }
                case "ViewColumn":
                {
                    return ServerObjectType.ViewColumn;
                }
                // Lists several capitalizations of "user defined function", because the
                // case-sensitive match would otherwise send them to Unknown.
                case "Function":
                case "UserDefinedFunction":
                case "User function":
                case "User defined function":
                case "User Defined function":
                case "User defined Function":
                case "User Defined Function":
                {
                    return ServerObjectType.UserDefinedFunction;
                }
                case "UserDefinedAggregate":
                {
                    return ServerObjectType.UserDefinedAggregate;
                }
                // Unlike ConvertType, which yields "Function" for these two labels, table and
                // inline table functions map to StoredProcedure here.
                case "Table function":
                case "Inline table function":
                case "Stored procedure":
                case "Stored Procedure":
                {
                    return ServerObjectType.StoredProcedure;
                }
                case "View":
                {
                    return ServerObjectType.View;
                }
                case "Procedure":
                case "StoredProcedure":
                {
                    return ServerObjectType.StoredProcedure;
                }
                case "Trigger":
                {
                    return ServerObjectType.Trigger;
                }
                case "Assembly":
                {
                    return ServerObjectType.Assembly;
                }
                case "User":
                {
                    return ServerObjectType.User;
                }
                // The "DataType" label maps to the UserType value, not to a value named after the
                // label.
                case "DataType":
                {
                    return ServerObjectType.UserType;
                }
                case "DDLTrigger":
                {
                    return ServerObjectType.DDLTrigger;
                }
                case "CheckConstraint":
                {
                    return ServerObjectType.CheckConstraint;
                }
            }

            // Any label not listed, including null or empty, gives Unknown, so callers never
            // receive an exception for an unrecognized type.
            return ServerObjectType.Unknown;
        }
    }
}
