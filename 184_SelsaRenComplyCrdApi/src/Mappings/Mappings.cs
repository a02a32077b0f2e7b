/*
 * Turns filter enums into SQL operator text and runtime values into SqlDbType values.
 * GetSqlOperator can put a case-insensitive collation clause in front of the operator. SqlType
 * picks a type from the exact runtime type of a value and returns null when no type matches.
 */
using SelsaRen.Comply.Crd.Api.FluentApi;
using System;
using System.Data;

namespace SelsaRen.Comply.Crd.Api.Mappings
{
    /// <summary>
    /// Various mappings about SQL, FluentAPI and other
    /// </summary>
    public static class Mappings
    {
        /// <summary>
        /// SQL Case insensitive collation
        /// </summary>
        public const string DEFAULT_CASE_INSENSITIVE_COLLATION = "SQL_Latin1_General_CP1_CI_AS";

        /// <summary>
        /// Return string representation of enum's operatore.
        /// </summary>
        public static string GetSqlOperator(this EntitySetFilterConstants filterConstant, bool? caseSensitive)
        {
            // The collation is added only when caseSensitive is false; null and true both leave it
            // empty.
            string addOperator = string.Empty;
            if (caseSensitive.HasValue && !caseSensitive.Value)
            {
                addOperator = " COLLATE SQL_Latin1_General_CP1_CI_AS";
            }

            // Stays null only if the switch has no case for the value, and the check below turns
            // that into an exception.
            string constantOperator = null;
            switch (filterConstant)
            {
                case EntitySetFilterConstants.Equal:
                    constantOperator = " = ";
                    break;
                case EntitySetFilterConstants.GreaterThanOrEqual:
                    constantOperator = " >= ";
                    break;
                case EntitySetFilterConstants.GreaterThan:
                    constantOperator = " > ";
                    break;
                case EntitySetFilterConstants.LessThan:
                    constantOperator = " < ";
                    break;
                case EntitySetFilterConstants.LessThanOrEqual:
                    constantOperator = " <= ";
                    break;
                case EntitySetFilterConstants.NotEqual:
                    constantOperator = " <> ";
                    break;
                case EntitySetFilterConstants.Like:
                    constantOperator = " LIKE ";
                    break;
            }

            if (constantOperator == null)
            {
                //if we missed some constant this will give noticeability to the Developer
                throw new Exception("Some enumeration is missed in Mappings.GetSqlOperator method, please fix it.");
            }

            // The collation comes before the operator: Equal with caseSensitive false gives "
            // COLLATE SQL_Latin1_General_CP1_CI_AS = ", and Equal with null gives " = ".
            return addOperator + constantOperator;
        }

        /// <summary>
        /// Map type to the SqlDbType.
        /// </summary>
        public static SqlDbType? SqlType(this object type)
        {
            // Matches by exact runtime type, so a boxed 5L maps to BigInt and a boxed 5 maps to
            // Int. Types not listed, such as Int16 or Double, fall through to null.
            if (type.GetType() == typeof(Int64))
                return SqlDbType.BigInt;

            if (type.GetType() == typeof(bool))
                return SqlDbType.Bit;

            if (type.GetType() == typeof(DateTime))
                return SqlDbType.DateTime;
        
            if (type.GetType() == typeof(Decimal))
                return SqlDbType.Decimal;
        
            // Single, not Double, is the type mapped to Float here.
            if (type.GetType() == typeof(Single))
                return SqlDbType.Float;
        
            if (type.GetType() == typeof(Int32))
                return SqlDbType.Int;
        
            if (type.GetType() == typeof(Char))
                return SqlDbType.NChar;
        
            if (type.GetType() == typeof(String))
                return SqlDbType.NVarChar;

            if (type.GetType() == typeof(Guid))
                return SqlDbType.UniqueIdentifier;
        
            if (type.GetType() == typeof(Byte))
                return SqlDbType.TinyInt;
        
            // Only a byte array matches; arrays of any other element type fall through.
            if (type.GetType() == typeof(Byte[]))
                return SqlDbType.VarBinary;

            if (type.GetType() == typeof(DateTimeOffset))
                return SqlDbType.DateTimeOffset;

            // Null tells the caller that no mapping exists for the value's type.
            return null;
        }
    }
}
