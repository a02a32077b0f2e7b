/*
 * Extension helpers that turn filter constants into SQL operator text and map a CLR value to a
 * SqlDbType. GetSqlOperator returns the comparison token, optionally preceded by a
 * case-insensitive COLLATE clause. SqlType picks a parameter type from a value's exact runtime
 * type and returns null when nothing matches.
 */
using System;
using System.Data;

namespace SelsaRen.Audit.Crd.Api.Mappings
{
    public static class Mappings
    {
        public const string DEFAULT_CASE_INSENSITIVE_COLLATION = "SQL_Latin1_General_CP1_CI_AS";

        /// <summary>
        /// Returns the collation text followed by the operator, each padded with spaces so the
        /// result can sit between a column and a parameter. For example, Like with caseSensitive
        /// false gives " COLLATE SQL_Latin1_General_CP1_CI_AS LIKE ", while null or true gives just
        /// " LIKE ".
        /// </summary>
        public static string GetSqlOperator(this EntitySetFilterConstants filterConstant, bool? caseSensitive)
        {
            string collation = String.Empty;

            // Only an explicit false adds the collation; null leaves the column's own collation in
            // force.
            if (caseSensitive.HasValue && !caseSensitive.Value)
                collation = " COLLATE " + DEFAULT_CASE_INSENSITIVE_COLLATION;

            string result = null;

            switch (filterConstant)
            {
                case EntitySetFilterConstants.Equal:
                    result = " = ";
                    break;
                case EntitySetFilterConstants.GreaterThanOrEqual:
                    result = " >= ";
                    break;
                case EntitySetFilterConstants.GreaterThan:
                    result = " > ";
                    break;
                case EntitySetFilterConstants.LessThan:
                    result = " < ";
                    break;
                case EntitySetFilterConstants.LessThanOrEqual:
                    result = " <= ";
                    break;
                case EntitySetFilterConstants.NotEqual:
                    result = " <> ";
                    break;
                case EntitySetFilterConstants.Like:
                    result = " LIKE ";
                    break;
            }

            // A constant with no case above leaves result null and is rejected instead of
            // producing SQL without an operator.
            if (result == null)
                throw new Exception("Some enumeration is missed in Mappings.GetSqlOperator method, please fix it.");

            return collation + result;

        }

        /// <summary>
        /// Tests the argument's runtime type for exact equality in the order below, and the first
        /// match wins; an unlisted type, such as short or double, returns null.
        /// </summary>
        public static SqlDbType? SqlType(this object type)
        {
            if (type.GetType() == typeof(long))
                return SqlDbType.BigInt;
            if (type.GetType() == typeof(bool))
                return SqlDbType.Bit;
            if (type.GetType() == typeof(DateTime))
                return SqlDbType.DateTime;
            if (type.GetType() == typeof(decimal))
                return SqlDbType.Decimal;
            if (type.GetType() == typeof(float))
                return SqlDbType.Float;
            if (type.GetType() == typeof(int))
                return SqlDbType.Int;
            if (type.GetType() == typeof(char))
                return SqlDbType.NChar;
            if (type.GetType() == typeof(string))
                return SqlDbType.NVarChar;
            if (type.GetType() == typeof(Guid))
                return SqlDbType.UniqueIdentifier;
            if (type.GetType() == typeof(DateTime))
                return SqlDbType.SmallDateTime;
            if (type.GetType() == typeof(byte))
                return SqlDbType.TinyInt;
            if (type.GetType() == typeof(byte[]))
                return SqlDbType.VarBinary;
            if (type.GetType() == typeof(String))
                return SqlDbType.Xml;
            if (type.GetType() == typeof(DateTimeOffset))
                return SqlDbType.DateTimeOffset;

            return null;
        }
    }
}
