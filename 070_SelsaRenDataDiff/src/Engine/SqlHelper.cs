/*
 * Builds pieces of T-SQL script text, and formats and compares column values for a data comparison
 * engine. Identifiers and literals are escaped by SquareQuoted and SqlQuoted, type declarations
 * are built from name, precision and scale, and values are rendered with the invariant culture
 * either as display text or as SQL literals. The constants are parts of a transaction and
 * error-handling script: ErrorHandlingBegin creates the #error_status temp table that the
 * "WITH_RAISE" blocks insert into, so it has to run before them. ValuesBinCompare orders two boxed
 * values by type-specific rules, and ValuesEqual wraps it. The class holds no mutable state; every
 * member is static or const.
 */
using SelsaRen.Common.Scripting;
using SelsaRen.DataDiff.Common;
using SelsaRen.DataDiff.Engine.Data;
using System;
using System.Data;
using System.Data.SqlTypes;
using System.Globalization;
using System.Text;

namespace SelsaRen.DataDiff.Engine
{
    /// <summary>
    /// This class helps build T-SQL scripts
    /// </summary>
    public static class SqlHelper
    {
        #region Constants
        
        /// <summary>
        /// Ticks in one day (24 * 3600 * 10,000,000). CompareTime and ISOFormattedTime take a
        /// TimeSpan's ticks modulo this value, so only the time of day is kept and whole days are
        /// dropped.
        /// </summary>
        private const long a100nanosecInDay = 864000000000L;
        public const string CR = "\r\n";
        internal const string CR2 = CR + CR;
        /// <summary>
        /// Batch separator: GO alone on its own line, followed by a blank line.
        /// </summary>
        public const string Delimiter = CR + "GO" + CR + CR;

        /// <summary>
        /// Runs after a batch. When that batch failed or no transaction is open any more, it rolls
        /// back any open transaction, records the failure as a row in #error_status, and turns on
        /// SET NOEXEC so later batches are compiled but not run. It needs #error_status to exist
        /// already, which ErrorHandlingBegin provides.
        /// </summary>
        internal const string ERRHNDL_BLOCK_WITH_RAISE = "IF @@ERROR<>0 OR @@TRANCOUNT=0 BEGIN" + CR +
                                                         "\tIF @@TRANCOUNT>0" + CR +
                                                         "\t\tROLLBACK" + CR +
                                                         "\tINSERT INTO #error_status (has_error) VALUES (1)" + CR +
                                                         "\tSET NOEXEC ON" + CR +
                                                         "END" + CR +
                                                         "GO" + CR2;

        /// <summary>
        /// The same logic as ERRHNDL_BLOCK_WITH_RAISE, but with the IF block kept on one line,
        /// followed by GO and a single line break.
        /// </summary>
        internal const string ERRHNDL_BLOCK_WITH_RAISE_SINGLE_LINE = "IF @@ERROR<>0 OR @@TRANCOUNT=0 BEGIN "
                                                                     + "IF @@TRANCOUNT>0 ROLLBACK "
                                                                     + "INSERT INTO #error_status (has_error) VALUES (1) "
                                                                     + "SET NOEXEC ON "
                                                                     + "END" + CR
                                                                     + "GO" + CR;

        /// <summary>
        /// Multi-line block that rolls back and sets NOEXEC ON without writing to #error_status.
        /// This makes it usable when ErrorHandlingBegin was never emitted.
        /// </summary>
        internal const string ERRHNDL_BLOCK_WITHOUT_COMMENT = "IF @@ERROR<>0 OR @@TRANCOUNT=0 BEGIN" + CR +
                                                              "\tIF @@TRANCOUNT>0" + CR +
                                                              "\t\tROLLBACK" + CR +
                                                              "\t" + CR +
                                                              "\tSET NOEXEC ON" + CR +
                                                              "END" + CR +
                                                              "GO" + CR2;

        /// <summary>
        /// VBScriptWriter.RawVBScriptFromTSQLBatch searches each batch for this exact IF ... END
        /// text and replaces the whole batch with its own ERR_HANDLING_BLOCK constant. Changing the
        /// wording or spacing here stops that match.
        /// </summary>
        internal const string ERRHNDL_BLOCK_WITHOUT_COMMENT_SINGLE_LINE = "IF @@ERROR<>0 OR @@TRANCOUNT=0 BEGIN "
                                                                          + "IF @@TRANCOUNT>0 ROLLBACK "
                                                                          + "SET NOEXEC ON "
                                                                          + "END" + CR
                                                                          + "GO" + CR;

        /// <summary>
        /// Closes what ERRHNDL_HEADER opened with COMMIT. It then sets NOEXEC OFF so the connection
        /// runs statements again after an error block has switched it on.
        /// </summary>
        internal const string ERRHNDL_FOOTER = "COMMIT" + CR +
                                               "GO" + CR2 +
                                               "SET NOEXEC OFF" + CR +
                                               "GO" + CR2;

        internal const string ERRHNDL_HEADER = CR +
                                               "BEGIN TRAN" + CR +
                                               "GO" + CR2;

        /// <summary>
        /// Drops any #error_status left on the session, then recreates it empty. The two steps are
        /// in separate GO batches, so CREATE TABLE does not collide with the old table in one
        /// batch.
        /// </summary>
        internal const string ErrorHandlingBegin = CR +
                                                   "IF EXISTS(SELECT * FROM tempdb..sysobjects WHERE id=OBJECT_ID('tempdb..#error_status'))" + CR +
                                                   "BEGIN" + CR +
                                                   "\tDROP TABLE #error_status" + CR +
                                                   "END" + CR +
                                                   "GO" + CR +
                                                   "CREATE TABLE #error_status (has_error int)" + CR +
                                                   "GO" + CR;

        /// <summary>
        /// Small parts for scripts built elsewhere: a test for any recorded error, dropping the
        /// table, recording an error with or without a trailing line break, and a bare GO line.
        /// </summary>
        internal const string ErrorHandlingCheck = "IF EXISTS(SELECT * FROM #error_status)" + CR;
        internal const string ErrorHandlingEnd = "DROP TABLE #error_status" + CR;
        internal const string ErrorHandlingRaise = "INSERT INTO #error_status (has_error) VALUES (1)" + CR;
        internal const string ErrorHandlingRaiseSingleLine = "INSERT INTO #error_status (has_error) VALUES (1)";
        internal const string Go = "GO" + CR;

        #endregion

        /// <summary>
        /// This function builds a prototype of 
        /// object from column collection.
        /// </summary>
        /// <param name="type"></param>
        /// <param name="owner"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        public static string BuildCollectionKey(string type, string owner, string name)
        {
            // The key needs a name; an owner without length is written as the literal NULL. For
            // example, ("Table", "", "Orders") gives "Table.NULL.Orders".
            if (!name.HasLength())
            {
                throw new ApplicationException("Collection item need to have name");
            }

            return string.Format(CultureInfo.InvariantCulture, "{0}.{1}.{2}", type, owner.HasLength() ? owner : "NULL", name);
        }

        /// <summary>
        /// This function is overload 
        /// and builds a prototype of 
        /// object from column collection.
        /// </summary>
        /// <param name="objectClass"></param>
        /// <param name="owner"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        public static string BuildCollectionKey(SqlObjClass objectClass, string owner, string name)
        {
            // The same rule as the string overload. The enum value is formatted with
            // string.Format, which gives its member name. For example, (SqlObjClass.View, "dbo",
            // "v1") gives "View.dbo.v1".
            if (!name.HasLength())
            {
                throw new ApplicationException("Collection item need to have name");
            }

            return string.Format(CultureInfo.InvariantCulture, "{0}.{1}.{2}", objectClass, owner.HasLength() ? owner : "NULL", name);
        }

        /// <summary>
        /// This function close an object and his owner with second type of bracket in string identifier.
        /// </summary>
        /// <param name="owner"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        public static string BuildQualifiedName(string owner, string name)
        {
            // A null or empty owner gives only the bracketed name. Closing brackets are doubled,
            // so ("dbo", "a]b") gives "[dbo].[a]]b]".
            return (string.IsNullOrEmpty(owner) ? string.Empty : SquareQuoted(owner) + ".") + SquareQuoted(name);
        }

        public static int CompareTime(TimeSpan ts1, TimeSpan ts2)
        {
            // Only the time of day counts, and its sign is dropped. For example, 1 day 02:00 and
            // 02:00 compare as equal (0), and -03:00 is compared as 03:00.
            long l1 = ts1.Ticks % a100nanosecInDay;
            if (l1 < 0)
            {
                l1 = -l1;
            }
            long l2 = ts2.Ticks % a100nanosecInDay;
            if (l2 < 0)
            {
                l2 = -l2;
            }
            return l1.CompareTo(l2);
        }

        public static string ErrorHandlerBlock(ICoreProject currentProject)
        {
            // Picks one of four blocks. The multi-line option chooses the layout. The structure
            // backup option chooses between the variant that records failures in #error_status and
            // the one that does not. Each result is prefixed with the "TRANSACTION HANDLING"
            // comment from CommentsHelper.
            if (currentProject.Options.UseMultiLineTransactionStatement)
            {
                if (currentProject.Options.StructureSynchronizationBackup.Backup)
                {
                    return CommentsHelper.GetComment(currentProject.Options, "TRANSACTION HANDLING") + ERRHNDL_BLOCK_WITH_RAISE;
                }
                else
                {
                    return CommentsHelper.GetComment(currentProject.Options, "TRANSACTION HANDLING") + ERRHNDL_BLOCK_WITHOUT_COMMENT;
                }
            }
            if (currentProject.Options.StructureSynchronizationBackup.Backup)
            {
                return CommentsHelper.GetComment(currentProject.Options, "TRANSACTION HANDLING") + ERRHNDL_BLOCK_WITH_RAISE_SINGLE_LINE;
            }
            else
            {
                return CommentsHelper.GetComment(currentProject.Options, "TRANSACTION HANDLING") + ERRHNDL_BLOCK_WITHOUT_COMMENT_SINGLE_LINE;
            }
        }

        /// <summary>
        /// This function is converting 
        /// values in resultable range
        /// for data display.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static string FormatValueForDisplay(object value)
        {
            // Both null and DBNull display as NULL. The checks run in order, so the first type
            // that matches decides the output.
            if (value == null || value == DBNull.Value)
            {
                return "NULL";
            }
            else
            {
                string s = value as string;
                if (s != null)
                {
                    return s;
                }

                if (value is bool)
                {
                    // Booleans display as SQL bit values 1 and 0, not True and False.
                    return ((bool)value) ? "1" : "0";
                }

                if (value is DateTime)
                {
                    DateTime dt = (DateTime)value;
                    // Gives the compact form from ISOFormatedDateTime: yyyyMMdd HH:mm:ss, plus any
                    // fraction of a second.
                    return ISOFormatedDateTime(dt, true, true);
                }

                if (value is TimeSpan)
                {
                    TimeSpan ts = (TimeSpan)value;
                    return ISOFormattedTime(ts);
                }

                if (value is DateTimeOffset)
                {
                    return FormatDateTimeOffsetForDisplay((DateTimeOffset)value);
                }

                if (value is Guid)
                {
                    return value.ToString();
                }

                if (value is byte[])
                {
                    // Binary values display as an uppercase hex literal; for example, {0x0A, 0xFF}
                    // gives "0x0AFF".
                    return "0x" + Bytes2HEX((byte[])value);
                }
                else
                {
                    SpatialCLRType spatialCLR = value as SpatialCLRType;
                    if (spatialCLR != null)
                    {
                        // A spatial value with text shows that text followed by its SRID. Without
                        // text, it falls back to its DisplayData.
                        return !string.IsNullOrEmpty(spatialCLR.Text) ? spatialCLR.Text + " SRID=" + spatialCLR.SRID.ToString(CultureInfo.InvariantCulture) : spatialCLR.DisplayData;
                    }
                    else
                    {
                        CLR clr = value as CLR;
                        if (clr != null)
                        {
                            return clr.HasText ? clr.Text : clr.DisplayData;
                        }
                    }
                }

                if (value is double)
                {
                    // The "R" round-trip format keeps enough digits to read the same double or
                    // float back.
                    return ((double)value).ToString("R", CultureInfo.InvariantCulture);
                }

                if (value is float)
                {
                    return ((float)value).ToString("R", CultureInfo.InvariantCulture);
                }

                if (value is short)
                {
                    return ((short)value).ToString(CultureInfo.InvariantCulture);
                }

                if (value is int)
                {
                    return ((int)value).ToString(CultureInfo.InvariantCulture);
                }

                if (value is long)
                {
                    return ((long)value).ToString(CultureInfo.InvariantCulture);
                }

                if (value is decimal)
                {
                    return ((decimal)value).ToString(CultureInfo.InvariantCulture);
                }

                // Any other type is converted with the invariant culture.
                return Convert.ToString(value, CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Strings and dates are quoted as SQL literals. Every other non-null value is emitted unquoted.
        /// </summary>
        public static string GetFormatedValue(object value)
        {
            // An SqlString holding null is checked here, before the quoting branch below.
            if (IsNull(value) || (value is SqlString && ((SqlString)value).IsNull))
            {
                return "NULL";
            }

            if (value is string || value is SqlString)
            {
                return SqlQuoted(value.ToString());
            }

            if (value is DateTime)
            {
                return SqlQuoted(ISOFormatedDateTime((DateTime)value, true, true));
            }

            // Numbers and bools come out unquoted. Convert.ToString turns a bool into True or
            // False, not 1 or 0.
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        public static string SqlObjClassName(SqlObjClass objClass)
        {
            // Known classes get fixed names; any other value uses the enum's own ToString.
            switch (objClass)
            {
                case SqlObjClass.AppRole:
                    return "AppRole";
                case SqlObjClass.DataType:
                    return "DataType";
                case SqlObjClass.Default:
                    return "Default";
                case SqlObjClass.Function:
                    return "Function";
                case SqlObjClass.Procedure:
                    return "Procedure";
                case SqlObjClass.Role:
                    return "Role";
                case SqlObjClass.Rule:
                    return "Rule";
                case SqlObjClass.Table:
                    return "Table";
                case SqlObjClass.Trigger:
                    return "Trigger";
                case SqlObjClass.User:
                    return "User";
                case SqlObjClass.View:
                    return "View";
                default:
                    return objClass.ToString();
            }
        }

        /// <summary>
        /// This function checking equality 
        /// of two values.
        /// </summary>
        /// <param name="value1"></param>
        /// <param name="value2"></param>
        /// <param name="currentProject"></param>
        /// <returns></returns>
        public static bool ValuesEqual(object value1, object value2, ICoreProject currentProject)
        {
            // Any exception from the comparison, such as one for incompatible types, counts as not
            // equal.
            try
            {
                return ValuesBinCompare(value1, value2, currentProject) == 0;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// A name with no owner, for example "t" gives "[t]".
        /// </summary>
        internal static string BuildQualifiedName(string name)
        {
            return BuildQualifiedName(string.Empty, name);
        }

        internal static string BuildTypeStatement(string typeName, int prec, int scale)
        {
            // Precision is appended only for the types listed in TypeHasLength, and scale only for
            // decimal and numeric. For example, ("decimal", 18, 2) gives "decimal(18, 2)",
            // ("nvarchar", 50, 0) gives "nvarchar(50)", and ("int", 10, 0) gives "int".
            string s = typeName;
            if (TypeHasLength(typeName))
            {
                s += "(" + prec.ToString(CultureInfo.InvariantCulture);
                if (TypeHasScale(typeName))
                {
                    s += ", " + scale.ToString(CultureInfo.InvariantCulture);
                }

                s += ")";
            }

            return s;
        }

        /// <summary>
        /// Convert byte[] into hex string
        /// </summary>
        internal static string Bytes2HEX(Byte[] data)
        {
            // Two uppercase hex digits per byte, with no prefix; an empty array gives an empty
            // string.
            StringBuilder sb = new StringBuilder();

            foreach (byte b in data)
            {
                sb.AppendFormat("{0:X2}", b);
            }

            return sb.ToString();
        }

        /// <summary>
        /// Binary comparison of byte[]'s
        /// </summary>
        /// <param name="arr1"></param>
        /// <param name="arr2"></param>
        /// <returns></returns>
        internal static int BytesArraysBinCompare(byte[] arr1, byte[] arr2)
        {
            // Compares byte by byte up to the shorter length, so the first byte that differs
            // decides. If one array is a prefix of the other, the shorter one sorts first: {1,2}
            // against {1,2,0} gives -1.
            for (int i = 0; i < (arr1.Length < arr2.Length ? arr1.Length : arr2.Length); i++)
            {
                byte b1 = arr1[i];
                byte b2 = arr2[i];

                if (b1 != b2)
                {
                    return b1 < b2 ? -1 : 1;
                }
            }

            return arr1.Length == arr2.Length ? 0 : (arr1.Length < arr2.Length ? -1 : 1);
        }

        /// <summary>
        /// Binary comparison of byte[]'s
        /// </summary>
        /// <param name="arr1"></param>
        /// <param name="arr2"></param>
        /// <param name="reverse1"></param>
        /// <param name="reverse2"></param>
        /// <returns></returns>
        internal static int BytesArraysBinCompare2(byte[] arr1, byte[] arr2, bool reverse1, bool reverse2)
        {
            int i;
            // A reversed array is read from its last byte. Math.Abs(x - i) steps backwards from x
            // when x is Length-1, and equals i when x is 0.
            int x = reverse1 ? arr1.Length-1 : 0;
            int y = reverse2 ? arr2.Length-1 : 0;

            for (i = 0; i < (arr1.Length < arr2.Length ? arr1.Length : arr2.Length); i++)
            {
                byte b1 = arr1[Math.Abs(x - i)];
                byte b2 = arr2[Math.Abs(y - i)];

                if (b1 != b2)
                {
                    return b1 < b2 ? -1 : 1;
                }
            }

            // Extra bytes in the longer array count only when they are non-zero. So {1,2} against
            // {1,2,0} gives 0, while against {1,2,5} it gives -1. With reverse set, the extra
            // bytes read are the array's leading ones.
            if (arr1.Length < arr2.Length)
            {
                for (int iEx2 = i; iEx2 < arr2.Length; iEx2++)
                {
                    if (arr2[Math.Abs(y - iEx2)] != 0)
                    {
                        return -1;
                    }
                }
            }

            if (arr1.Length > arr2.Length)
            {
                for (int iEx1 = i; iEx1 < arr1.Length; iEx1++)
                {
                    if (arr1[Math.Abs(x - iEx1)] != 0)
                    {
                        return 1;
                    }
                }
            }

            return 0;
        }

        internal static string FormatDateTimeOffsetForDisplay(DateTimeOffset dto)
        {
            // The offset sign comes from the whole offset, and Hours and Minutes are made
            // absolute. For example, an offset of -05:30 has Hours -5 and Minutes -30, and prints
            // as "-05:30".
            string s = string.Format(CultureInfo.InvariantCulture, "{0} {1}{2:00}:{3:00}",
                                         dto.DateTime.ToString("yyyy-MM-dd HH:mm:ss.FFFFFFF", CultureInfo.InvariantCulture),
                                         dto.Offset < TimeSpan.Zero ? "-" : "+",
                                         Math.Abs(dto.Offset.Hours),
                                         Math.Abs(dto.Offset.Minutes));
            return s;
        }

        internal static bool IsNull(object value)
        {
            return value == null || Convert.IsDBNull(value);
        }

        /// <summary>
        /// dateSeparater goes between year, month and day; an empty separator gives yyyyMMdd. The
        /// time part is padded by ZeroFirst. "FFFFFFF" drops trailing zeros and gives an empty
        /// string for a whole second, so no dot is added then. For example, 14:05:09.5 gives "
        /// 14:05:09.5".
        /// </summary>
        internal static string ISOFormatedDateTime(DateTime dt, string dateSeparater, bool withTime, bool WithMilliseconds)
        {
            string res = dt.ToString("yyyy" + dateSeparater + "MM" + dateSeparater + "dd", CultureInfo.InvariantCulture);
            if (withTime)
            {
                res += String.Format(CultureInfo.InvariantCulture, " {0}:{1}:{2}",
                    ZeroFirst(dt.Hour), ZeroFirst(dt.Minute), ZeroFirst(dt.Second));
                if (WithMilliseconds)
                {
                    string ms = dt.ToString("FFFFFFF", CultureInfo.InvariantCulture);
                    if (!String.IsNullOrEmpty(ms))
                    {
                        res += "." + ms;
                    }
                }
            }

            return res;
        }

        internal static string ISOFormatedDateTime(DateTime dt, bool withTime, bool withMilliseconds)
        {
            return ISOFormatedDateTime(dt, string.Empty, withTime, withMilliseconds);
        }

        internal static string ISOFormatedDateTimeOffset(DateTimeOffset dto)
        {
            // Same as FormatDateTimeOffsetForDisplay, but with a "T" between date and time and no
            // space before the offset.
            string s = string.Format(CultureInfo.InvariantCulture, "{0}{1}{2:00}:{3:00}", 
                dto.DateTime.ToString("yyyy-MM-ddTHH:mm:ss.FFFFFFF", CultureInfo.InvariantCulture), 
                dto.Offset < TimeSpan.Zero ? "-" : "+", 
                Math.Abs(dto.Offset.Hours),  
                Math.Abs(dto.Offset.Minutes));
            
            return s;
        }

        internal static string ISOFormattedTime(TimeSpan ts)
        {
            StringBuilder sb = new StringBuilder();

            long nano = ts.Ticks;
            // Whole days are removed first. Hours, minutes and seconds come from tick divisions,
            // and the remaining ticks form a seven-digit fraction. For example, 1 day 01:02:03.5
            // gives "01:02:03.5000000".
            long time = nano % a100nanosecInDay;

            sb.AppendFormat("{0:00}:", (int)((time / 36000000000L) % 24));
            sb.AppendFormat("{0:00}:", (int)((time / 600000000L) % 60));
            sb.AppendFormat("{0:00}", (int)(((time / 10000000L) % 60)));
            int ns = (int)(time % 10000000L);
            sb.AppendFormat(".{0:0000000}", ns);

            return sb.ToString();
        }

        internal static string SqlQuoted(string value)
        {
            // Single quotes are doubled inside the literal, so "it's" becomes 'it''s'.
            return "'" + value.Replace("'", "''") + "'";
        }

        internal static string SquareQuoted(string value)
        {
            return "[" + value.Replace("]", "]]") + "]";
        }

        /// <summary>
        /// This function returns an string value representing manually 
        /// written T-SQL script header from project settings.
        /// </summary>
        /// <param name="currentProject">The current project.</param>
        /// <returns>String value representing header of T-SQL script</returns>
        internal static string TSQLScriptHeaderBottom(ICoreProject currentProject, bool isRollback = false)
        {
            StringBuilder sb = new StringBuilder();
            // The header text closes the comment that TSQLScriptHeaderTop opens. Both are guarded
            // by SuppressScriptHeader, so the comment stays balanced. A rollback script leaves out
            // the "Make destination equal to source" line.
            if (!currentProject.Options.SuppressScriptHeader)
            {
                if (!isRollback)
                {
                    sb.AppendFormat("     Make {0} equal to {1}{2}{2}", currentProject.DestinationDatabase.DataSourceNameForScript, currentProject.SourceDatabase.DataSourceNameForScript, CR);
                }

                if(currentProject.Options.CommonOutputScript.UseAuthorHeader)
                    sb.Append("   Author:" + "\t" + Options.Author + CR2);
                if (currentProject.Options.CommonOutputScript.HeaderDateTime)
                    sb.Append("   Date:" + "\t" + DateTime.Now + CR2);
                if (currentProject.Options.CommonOutputScript.UseLegalHeader)
                    sb.Append("   Legal:" + "\t" + Options.Legal + CR2);
                
                sb.Append("   ------------------------------------------------------------ */" + CR + CR);

            }
            

            // The SET options are written even when the header is suppressed. They end with GO, so
            // they run as their own batch before the script body.
            if (currentProject.Options.ScriptDatabaseSetStatements)
            {
                sb.Append("SET NOEXEC OFF" + CR);
                sb.Append("SET ANSI_WARNINGS ON" + CR);
                sb.Append("SET XACT_ABORT ON" + CR);
                sb.Append("SET IMPLICIT_TRANSACTIONS OFF" + CR);
                sb.Append("SET ARITHABORT ON" + CR);
                sb.Append("SET NOCOUNT ON" + CR);
                sb.Append("SET QUOTED_IDENTIFIER ON" + CR);
                sb.Append("SET NUMERIC_ROUNDABORT OFF" + CR);
                sb.Append("SET CONCAT_NULL_YIELDS_NULL ON" + CR);
                sb.Append("SET ANSI_NULLS ON" + CR);
                sb.Append("SET ANSI_PADDING ON" + CR);
                sb.Append(Go);
            }

            return sb.ToString();
        }

        /// <summary>
        /// This function is header for 
        /// generated T-SQL scripts.
        /// </summary>
        /// <returns></returns>
        internal static string TSQLScriptHeaderTop(ICoreProject currentProject)
        {
            if (!currentProject.Options.SuppressScriptHeader)
            {
                // Opens a block comment; the matching close is written by TSQLScriptHeaderBottom.
                return "/* ------------------------------------------------------------" + CR + CR;
            }
            return string.Empty;
        }

        internal static bool TypeHasLength(string typeName)
        {
            // Square brackets are removed before the match, so "[varchar]" counts; the match is
            // case-sensitive, so "VARCHAR" does not.
            switch (typeName.Replace("[", string.Empty).Replace("]", string.Empty))
            {
                case "decimal":
                    return true;
                case "numeric":
                    return true;
                case "varchar":
                    return true;
                case "char":
                    return true;
                case "nvarchar":
                    return true;
                case "nchar":
                    return true;
                case "binary":
                    return true;
                case "varbinary":
                    return true;
                default:
                    return false;
            }
        }

        internal static bool TypeHasScale(string typeName)
        {
            // Only decimal and numeric take a second number, the scale, inside the parentheses.
            switch (typeName.Replace("[", string.Empty).Replace("]", string.Empty))
            {
                case "decimal":
                    return true;
                case "numeric":
                    return true;
                default:
                    return false;
            }
        }

        internal static int ValuesBinCompare(object obj1, object obj2, ICoreProject currentProject)
        {
            // NULLs are always less
            // Nulls are always equal
            if (obj1 == null && obj2 == null)
            {
                return 0;
            }
            else if (obj1 == null && obj2 != null)
            {
                return -1;
            }
            else if (obj1 != null && obj2 == null)
            {
                return 1;
            }

            // DBNull follows the same rules as null: two of them are equal, and it sorts below any
            // value.
            if (obj1 is DBNull && obj2 is DBNull)
            {
                return 0;
            }
            else if (obj1 is DBNull && !(obj2 is DBNull))
            {
                return -1;
            }
            else if (!(obj1 is DBNull) && obj2 is DBNull)
            {
                return 1;
            }

            if (obj1 is string && obj2 is string)
            {
                string s1;
                string s2;
                if (currentProject.Options.DataComparison.IgnoreTrailingSpaces)
                {
                    s1 = ((string)obj1).TrimEnd();
                    s2 = ((string)obj2).TrimEnd();
                }
                else
                {
                    s1 = (string)obj1;
                    s2 = (string)obj2;
                }
                // string.Compare can return any magnitude, so the result is reduced to its sign;
                // for example, -7 becomes -1. The project options decide whether trailing spaces
                // and letter case are ignored.
                int rez = string.Compare(s1, s2, currentProject.Options.DataComparison.IgnoreCaseInText);
                return rez != 0 ? rez / Math.Abs(rez) : rez;
            }

            if (obj1 is byte[] && obj2 is byte[])
            {
                return BytesArraysBinCompare((byte[])obj1, (byte[])obj2);
            }

            if (obj1 is DateTime && obj2 is DateTime)
            {
                DateTime dt1 = (DateTime)obj1;
                DateTime dt2 = (DateTime)obj2;
                return dt1 == dt2 ? 0 : (dt1 < dt2 ? -1 : 1);
            }

            if (obj1 is TimeSpan && obj2 is TimeSpan)
            {
                // Only the time of day is compared, as CompareTime does.
                return SqlHelper.CompareTime((TimeSpan)obj1, (TimeSpan)obj2);
            }

            if (obj1 is DateTimeOffset && obj2 is DateTimeOffset)
            {
                DateTimeOffset datetimeoffset1 = (DateTimeOffset)obj1;
                DateTimeOffset datetimeoffset2 = (DateTimeOffset)obj2;
                // DateTimeOffset.CompareTo compares the UTC instants, so equal moments with
                // different offsets are equal.
                return datetimeoffset1.CompareTo(datetimeoffset2);
            }

            if (obj1 is SqlDate && obj2 is SqlDate)
            {
                SqlDate date1 = (SqlDate)obj1;
                return date1.CompareTo(obj2);
            }

            if (obj1 is bool && obj2 is bool)
            {
                bool b1 = (bool)obj1;
                bool b2 = (bool)obj2;
                // false sorts before true.
                return b1 == b2 ? 0 : (b1 ? 1 : -1);
            }

            // Both values fit in an int, so a bool and an int can compare: true against 1 gives 0.
            if ((obj1 is bool || obj1 is byte || obj1 is short || obj1 is int)
                && (obj2 is bool || obj2 is byte || obj2 is short || obj2 is int))
            {
                int i1 = Convert.ToInt32(obj1, CultureInfo.InvariantCulture);
                int i2 = Convert.ToInt32(obj2, CultureInfo.InvariantCulture);
                return i1 != i2 ? (i1 < i2 ? -1 : 1) : 0;
            }

            if (obj1 is double && obj2 is double)
            {
                double double1 = (double)obj1;
                double double2 = (double)obj2;
                return double1 != double2 ? (double1 < double2 ? -1 : 1) : 0;
            }

            // If either side is a Single, both are compared as invariant strings, so the order is
            // textual: "10" sorts before "9".
            if (obj1 is Single || obj2 is Single)
            {
                string s1 = Convert.ToString(obj1, CultureInfo.InvariantCulture);
                string s2 = Convert.ToString(obj2, CultureInfo.InvariantCulture);
                return string.Compare(s1, s2);
            }

            // Wider integers and decimals are compared as decimal, so a long and a decimal with
            // the same value are equal.
            if ((obj1 is bool || obj1 is byte || obj1 is short || obj1 is int || obj1 is long || obj1 is decimal)
                && (obj2 is bool || obj2 is byte || obj2 is short || obj2 is int || obj2 is long || obj2 is decimal))
            {
                decimal i1 = Convert.ToDecimal(obj1, CultureInfo.InvariantCulture);
                decimal i2 = Convert.ToDecimal(obj2, CultureInfo.InvariantCulture);
                return i1 != i2 ? (i1 < i2 ? -1 : 1) : 0;
            }

            if (obj1 is Guid && obj2 is Guid)
            {
                // Guids are ordered by the bytes that ToByteArray returns.
                byte[] b1 = ((Guid)obj1).ToByteArray();
                byte[] b2 = ((Guid)obj2).ToByteArray();
                return BytesArraysBinCompare(b1, b2);
            }

            try
            {
                // Fallback for mixed types. For example, int 5 against double 5.0 matches no
                // branch above; both convert to decimal 5, and the recursive call returns 0 from
                // the decimal branch.
                return ValuesBinCompare(Convert.ToDecimal(obj1, CultureInfo.InvariantCulture), Convert.ToDecimal(obj2, CultureInfo.InvariantCulture), currentProject);
            }
            catch
            {
                try
                {
                    // If decimal conversion throws, both values are compared as strings, with
                    // DateTime in the compact ISO form. Only a failure here ends in the exception
                    // naming both types.
                    string s1 = obj1 is DateTime ? ISOFormatedDateTime((DateTime)obj1, true, true) : Convert.ToString(obj1, CultureInfo.InvariantCulture);
                    string s2 = obj2 is DateTime ? ISOFormatedDateTime((DateTime)obj2, true, true) : Convert.ToString(obj2, CultureInfo.InvariantCulture);
                    return ValuesBinCompare(s1, s2, currentProject);
                }
                catch
                {
                    throw new ApplicationException("Unrecognized or incompatible types " + obj1.GetType() + "/" + obj2.GetType());
                }
            }
        }

        private static string ZeroFirst(int val)
        {
            // Pads to two digits for the time part: 7 gives "07" and 12 gives "12".
            if (val < 10)
            {
                return "0" + val.ToString(CultureInfo.InvariantCulture);
            }
            else
            {
                return val.ToString(CultureInfo.InvariantCulture);
            }
        }
    }
}
