using System;
using System.Data.SqlTypes;
using System.Globalization;
using System.Text;

using SelsaRen.Common.DdlAuditing.Operations;
using SelsaRen.Common.Db;
using SelsaRen.Common.Logging;
using SelsaRen.Engine;

using SelsaRen.Log.Exports.Properties;
using SelsaRen.LogCore;
using System.Collections.Generic;

namespace SelsaRen.Log.Exports
{
    /// <summary>
    /// The ExportVisitorHelpers class exposes static members that may be
    /// reused by the various classes that make up the Export visitor.
    /// </summary>
    public static class ExportVisitorHelpers
    {
        #region private members

        // Delegate for ConvertCharacterSet method
        private delegate char ConvertCharEventHandler(short c);

        #endregion

        internal const string UNKNOWN_NAME = "UNKNOWN";
        internal const string NULL_STRING = "NULL";
        internal const string BINARY_DATA_PREFIX = "0x";
        internal const string BIT_FALSE = "0";
        internal const string BIT_TRUE = "1";
        internal const string NA_STRING = "N/A";
        /// <summary>
        /// Gives the NULL marker wrapped in double quotes, for output where every value is quoted.
        /// </summary>
        internal const string DOUBLE_QUOTED_NULL_STRING = "\"" + NULL_STRING + "\"";

        internal const string SQL_TEXT_OUTPUT_FORMAT_ASCII = "'{0}'";

        internal const string TAB = "\t";
        internal const string PIPE = "|";

        private const char QUESTION_MARK = '?';

        private const string SINGLE_SINGLE_QUOTE = "'";
        private const string DOUBLE_SINGLE_QUOTES = "''";
        private const string SINGLE_DOUBLE_QUOTE = "\"";
        private const string DOUBLE_DOUBLE_QUOTES = "\"\"";

        private const string INSERT_OPERATION_NAME = "INSERT";
        private const string UPDATE_OPERATION_NAME = "UPDATE";
        private const string DELETE_OPERATION_NAME = "DELETE";
        private const string ABORTED_TRANSACTION_STATE_NAME = "ABORTED";
        private const string COMMITTED_TRANSACTION_STATE_NAME = "COMMITTED";
        private const string RUNNING_TRANSACTION_STATE_NAME = "RUNNING";

        /// <summary>
        /// Both formats keep milliseconds; the SQL form drops the dashes, for example 2020-03-05
        /// 14:07:09.123 becomes 20200305 14:07:09.123.
        /// </summary>
        private const string DATE_TIME_FORMAT = "yyyy-MM-dd HH:mm:ss.fff";
        private const string DATE_TIME_SQL_FORMAT = "yyyyMMdd HH:mm:ss.fff";

        #region properties

        /// <summary>
        /// Gets the export DDL.
        /// </summary>
        /// <value>The export DDL.</value>
        public static string ExportDdl
        {
            get { return Resources.SELSAREN_EXPORT; }
        }

        /// <summary>
        /// Gets the before/after DDL.
        /// </summary>
        /// <value>The before/after DDL.</value>
        public static string BeforeAfterDdl
        {
            get { return Resources.SELSAREN_BEFORE_AFTER; }
        }

        #endregion
        
        #region static methods
        
        /// <summary>
        /// Converts from bool to string 0 - for false, or 1 - for true.
        /// </summary>
        /// <param name="value">true/false.</param>
        /// <returns>String containing 1 if value is true, 0 otherwise.</returns>
        public static string BoolToBit(bool value)
        {
            return value ? BIT_TRUE : BIT_FALSE;
        }

       /// <summary>
        /// Converts from DateTime to SQL formatted string type.
        /// </summary>
        /// <param name="date">DateTime instance.</param>
        /// <returns>Formatted string.</returns>
        public static string DateToSqlString(DateTime date)
        {
            // Invariant culture keeps the separators and digits unchanged whatever the machine's
            // regional settings are.
            return date.ToString(DATE_TIME_SQL_FORMAT, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Converts from DateTime to string type.
        /// </summary>
        /// <param name="date">DateTime instance.</param>
        /// <returns>yyyy-MM-dd HH:mm:ss.fff.</returns>
        public static string DateToString(DateTime date)
        {
            return date.ToString(DATE_TIME_FORMAT, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Converts from Double to string type using InvariantCulture.
        /// </summary>
        /// <param name="value">Double value.</param>
        /// <returns>Formatted string.</returns>
        public static string DoubleToString(double value)
        {
            // Invariant culture always writes a dot as the decimal separator, so 1.5 never comes
            // out as 1,5.
            return value.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Gets the encoding method for the column.
        /// </summary>
        /// <returns>UNICODE for Ntext, Nchar and Nvarchar or ANSI code page based on collation id.</returns>
        public static Decoder GetDecoderForCollation(IColumn column)
        {
            Decoder decoder;
            // N-types are stored as UTF-16, so they decode as Unicode whatever their collation;
            // every other type uses the code page of its collation.
            switch (column.Type)
            {
                case DatabaseFieldType.NText:
                case DatabaseFieldType.NChar:
                case DatabaseFieldType.NVarChar:
                    decoder = Encoding.Unicode.GetDecoder();
                    break;
                default:
                    decoder = GetEncoding(column.CollationId).GetDecoder();
                    break;
            }
            // Clears any leftover state so a partial multi-byte sequence from earlier input cannot
            // join the next bytes.
            decoder.Reset();
            return decoder;
        }

        /// <summary>
        /// Gets the operation name from the log operation.
        /// </summary>
        /// <value>Operation name.</value>
        public static string GetOperationTypeName(ILogOperation operation)
        {
            DmlLogOperation dmlOperation = operation as DmlLogOperation;
            if (dmlOperation != null)
            {
                return GetOperationTypeName(dmlOperation.OperationType);
            }
            DdlLogOperation ddlOperation = operation as DdlLogOperation;
            if (ddlOperation != null)
            {
                return ddlOperation.Name;
            }
            //Should never happen!
            Logger.Error("Unknown operation type {0}", operation.GetType());
            // Neither DML nor DDL: the error is logged and the UNKNOWN placeholder is written so
            // the export keeps going.
            return UNKNOWN_NAME;
        }

        /// <summary>
        /// Gets the operation name from the operation type.
        /// </summary>
        /// <param name="type">Operation type.</param>
        /// <value>Operation name.</value>
        public static string GetOperationTypeName(DmlOperationType type)
        {
            switch (type)
            {
                case DmlOperationType.Insert:
                    return INSERT_OPERATION_NAME;
                case DmlOperationType.Update:
                    return UPDATE_OPERATION_NAME;
                case DmlOperationType.Delete:
                    return DELETE_OPERATION_NAME;
                default:
                    //Should never happen!
                    Logger.Error("Unknown operation type {0}", type);
                    return UNKNOWN_NAME;
            }
        }


        /// <summary>
        /// Gets the name of the transaction state from the state value.
        /// </summary>
        /// <param name="state">The transaction state.</param>
        /// <returns>The name of the transaction state.</returns>
        public static string GetTransactionStateName(TransactionState state)
        {
            switch (state)
            {
                case TransactionState.Committed:
                    return COMMITTED_TRANSACTION_STATE_NAME;
                case TransactionState.Aborted:
                    return ABORTED_TRANSACTION_STATE_NAME;
                case TransactionState.Running:
                    return RUNNING_TRANSACTION_STATE_NAME;
                default:
                    //Should never happen!
                    Logger.Error("Unknown transaction state {0}", state);
                    return UNKNOWN_NAME;
            }
        }

        /// <summary>
        /// Determine if column is binary (blob) data type.
        /// </summary>
        /// <param name="type">Type of column.</param>
        /// <param name="xtype">System type of column.</param>
        public static bool IsBinaryColumn(DatabaseFieldType type, int xtype)
        {
            DatabaseFieldType baseType = type;
            switch (type)
            {
                case DatabaseFieldType.Xml:
                case DatabaseFieldType.SysName:
                    break;
                default:
                    // Type codes of 240 and up stand for CLR or alias types, so the underlying
                    // system type in xtype decides; XML and SYSNAME skip this step because they
                    // always count as text.
                    if ((int)type >= 240)
                    {
                        baseType = (DatabaseFieldType)xtype;  //For CLR and alias type
                    }
                    break;
            }

            switch (baseType)
            {
                case DatabaseFieldType.Xml:
                case DatabaseFieldType.SysName:
                    return false;
                case DatabaseFieldType.Image:
                case DatabaseFieldType.VarBinary:
                case DatabaseFieldType.Binary:
                    return true;
                default:
                    // Any other base type above 240 is taken as binary, such as a CLR type whose
                    // xtype is still above 240.
                    return (int)baseType > 240;
            }
        }

        #endregion

        #region Formatting methods

        /// <summary>
        /// Converts from DateTime to string type
        /// </summary>
        /// <param name="date">DateTime instance (allows nulls).</param>
        /// <returns>Original string or "NULL" if the date is null.</returns>
        public static string DateToString(DateTime? date)
        {
            // Writes the NULL marker instead of throwing on a missing date.
            if (date == null)
                return NULL_STRING;

            return DateToString(date.Value);
        }
        
        /// <summary>
        /// Replaces all double quotes with two double quotes
        /// </summary>
        /// <param name="value">Original string</param>
        /// <returns>New string eligible for serialization</returns>
        public static string FixDoubleQuotes(string value)
        {
            // When serialized to text with quotes as delimiters, single double
            // quote is seen as the closing empty string. As the result next
            // characters get outside of the closing quote. 
            return value.Replace(SINGLE_DOUBLE_QUOTE, DOUBLE_DOUBLE_QUOTES);
        }

        /// <summary>
        /// Replaces all Invalid characters for Xml format with question mark.
        /// </summary>
        /// <param name="value">Original string</param>
        /// <returns>New string eligible for Xml serialization.</returns>
        public static string FixInvalidXmlChars(string value)
        {
            // Control characters below 0x20 except tab, LF and CR, plus DEL, are not allowed in
            // XML 1.0 text and become '?'.
            return ConvertCharacterSet(value, s_xmlInvalidCharSet,
                delegate { return QUESTION_MARK; });
        }
        
        /// <summary>
        /// Replaces all non-printable characters with question mark.
        /// </summary>
        /// <param name="value">Original string</param>
        /// <returns>New string eligible for serialization</returns>
        /// <remarks>
        /// ASCII characters with codes lower than 32 are non-printable.
        /// </remarks>
        public static string FixNonPrintChars(string value)
        {
            return ConvertCharacterSet(value, s_nonPrintCharSet,
                delegate { return QUESTION_MARK; });
        }

        /// <summary>
        /// Replaces all non-printable characters,
        /// except 'tab' character (09), with question mark.
        /// </summary>
        /// <param name="value">Original string.</param>
        /// <returns>New string with fixed non-printable characters.</returns>
        public static string FixNonPrintCharsExceptTab(string value)
        {
            // Keeps tabs, so text written between tab-separated columns can still contain them.
            return ConvertCharacterSet(value, s_nonPrintCharSetExceptTab,
                delegate { return QUESTION_MARK; });
        }
        
        /// <summary>
        /// Gets the ID key for given row.
        /// </summary>
        /// <param name="table">The table.</param>
        /// <param name="row">The row.</param>
        /// <returns>key value</returns>
        public static string GetIdKey(ITable table, Row row, Row clusteredIndexRow)
        {
            //If we don't have info or row is empty, we'll return NULL,
            //which is obviously some code for nobody concerned value
            if (table == null || row == null && clusteredIndexRow == null)
            {
                return NULL_STRING;
            }

            if (table.HasClusteredIndex)
            {
                // The clustered index row comes first; the clustered key of the record row is used
                // only when that row is missing or not valid.
                if( clusteredIndexRow != null && clusteredIndexRow.IsValid)
                {
                    return GetIdKeyString(clusteredIndexRow);
                }
                
                if (row != null && row.IsValid)
                {
                    return GetIdKeyString(row.ClusteredKey);
                }
                return NULL_STRING;
            }
            // The primary key counts only when there is no clustered index, because the clustered
            // index check returns before reaching here.
            if (table.HasPrimaryKey)
            {
                if (row != null && row.IsValid)
                {
                    return GetIdKeyString(row.PrimaryKey);
                }
                return NULL_STRING;
            }

            //If there is no clustered index and primary key, we'll return
            //default empty string, 
            return String.Empty;
        }


        /// <summary>
        /// Get concatenated fields from row to string.
        /// </summary>
        /// <param name="row">Row instance.</param>
        /// <returns>Concatenated string of fields separated by pipe.</returns>
        public static string GetIdKeyString(Row row)
        {
            StringBuilder keyStr = new StringBuilder();
            bool firstField = true;
            // Joins the key fields with pipes, writing NULL for a missing value: for example 5,
            // null and "x" give 5|NULL|x. A row with no fields gives an empty string.
            foreach (Field field in row)
            {
                if (firstField)
                {
                    firstField = false;
                }
                else
                {
                    keyStr.Append(PIPE);
                }
                if (field == null || field.IsNull || field.GetValue() == null)
                {
                    keyStr.Append(NULL_STRING);
                }
                else
                {
                    keyStr.Append(field.GetValue().ToString());
                }
            }

            return keyStr.ToString();
        }

        /// <summary>
        /// Get all fields as list from row.
        /// </summary>
        /// <param name="row">Row instance.</param>
        /// <returns>List of fields of the row.</returns>
        public static List<Field> GetFields(Row row)
        {
            List<Field> fields = new List<Field>();
            foreach (Field field in row)
            {
                fields.Add(field);
            }

            return fields;
        }
        
        /// <summary>
        /// Gets the binary data prefix, if applicable, from given data parameters.
        /// </summary>
        /// <param name="type">Column type.</param>
        /// <param name="xtype">Extended type.</param>
        public static string GetPrefixOnlyIfBinaryColumn(DatabaseFieldType type, int xtype)
        {
            if (IsBinaryColumn(type, xtype))
            {
                return BINARY_DATA_PREFIX;
            }

            return String.Empty;
        }
        
        /// <summary>
        /// Replaces all characters from character set with a chosen character.
        /// </summary>
        /// <param name="str">Original string.</param>
        /// <param name="characterSet">Set of characters to be replaced.</param>
        /// <param name="handler">Function to replace character.</param>
        /// <returns>New string with replaced characters.</returns>
        private static string ConvertCharacterSet(string str,
            char[] characterSet, ConvertCharEventHandler handler)
        {
            // Returns the same instance when nothing matches, so the common case allocates
            // nothing.
            int pos = str.IndexOfAny(characterSet, 0);
            // Return original string whether nothing was found.
            if (pos < 0)
                return str;

            StringBuilder newString = new StringBuilder();

            int prevPos = 0;
            while (pos >= 0)
            {
                // Copies the clean run between the previous match and this one, then the
                // replacement character; with "a\0b" this gives "a?b".
                string substring = str.Substring(prevPos, pos - prevPos);
                newString.Append(substring);
                newString.Append(handler((short)str[pos]));

                prevPos = pos + 1;
                pos = str.IndexOfAny(characterSet, prevPos);
            }
            // Appends the rest after the last match, which is empty when the string ends with a
            // matched character.
            newString.Append(str.Substring(prevPos, str.Length - prevPos));
            return newString.ToString();
        }

        /// <summary>
        /// Gets the encoding for provided collation id. 
        /// </summary>
        /// <param name="collationId">Collation identifier.</param>
        /// <returns>Encoding class based on collation id.</returns>
        private static Encoding GetEncoding(int collationId)
        {
            // The code page comes from the collation, so an unsupported code page throws from
            // Encoding.GetEncoding.
            return Encoding.GetEncoding(SystemProperties.Instance().GetCollationCodePage(collationId));
        }

        #endregion

        #region static members

        /// <summary>
        /// Contains all non-printable ASCII characters.
        /// </summary>
        private static readonly char[] s_nonPrintCharSet =
        {
            '\0', '\x01', '\x02', '\x03', '\x04', '\x05', '\x06', '\x07',
            '\x08', '\x09', '\x0a', '\x0b', '\x0c', '\x0d', '\x0e', '\x0f',
            '\x10', '\x11', '\x12', '\x13', '\x14', '\x15', '\x16', '\x17',
            '\x18', '\x19', '\x1a', '\x1b', '\x1c', '\x1d', '\x1e', '\x1f'
        };

        /// <summary>
        /// Contains all non-printable ASCII characters except tab.
        /// </summary>
        private static readonly char[] s_nonPrintCharSetExceptTab =
        {
            '\0', '\x01', '\x02', '\x03', '\x04', '\x05', '\x06', '\x07',
            '\x08', '\x0a', '\x0b', '\x0c', '\x0d', '\x0e', '\x0f',
            '\x10', '\x11', '\x12', '\x13', '\x14', '\x15', '\x16', '\x17',
            '\x18', '\x19', '\x1a', '\x1b', '\x1c', '\x1d', '\x1e', '\x1f'
        };

        /// <summary>
        /// Contains all Invalid characters for XML format 
        /// </summary>
        private static readonly char[] s_xmlInvalidCharSet =
        {
            '\0', '\x01', '\x02', '\x03', '\x04', '\x05', '\x06', '\x07',
            '\x08', '\x0b', '\x0c', '\x0e', '\x0f',
            '\x10', '\x11', '\x12', '\x13', '\x14', '\x15', '\x16', '\x17',
            '\x18', '\x19', '\x1a', '\x1b', '\x1c', '\x1d', '\x1e', '\x1f', '\x7F'
        };

        #endregion

        /// <summary>
        /// Common GUI format singleton.
        /// </summary>
        public sealed class GuiFormatter : WriterAdapter.Formatter
        {
            #region Members
            ulong m_valueSizeOutputLimit;
            #endregion

            /// <summary>
            /// Initializes a new instance of the <see cref="GuiFormatter"/> class.
            /// </summary>
            public GuiFormatter(ulong valueSizeOutputLimit)
            {
                m_valueSizeOutputLimit = valueSizeOutputLimit;
            }

            public override ulong ValueSizeOutputLimit
            {
                get { return m_valueSizeOutputLimit; }
            }

            public override string FormatToRaw(Field value)
            {
                //Bit is handled in a bit different way.
                return (value.Column.Type == DatabaseFieldType.Bit) ?
                    BoolToBit((bool)value.GetValue()) :
                    value.ToString();
            }
            public override string GetRawBlobPrefix(DatabaseFieldType type, int xtype)
            {
                return GetPrefixOnlyIfBinaryColumn(type, xtype);
            }

        }
    }
}
