/*
 * Static helpers that turn database object metadata and values into text for comparison keys,
 * on-screen display and generated T-SQL scripts. Keys join object class, owner and name; values
 * are formatted either plainly for display or as SQL literals; SqlObjClass values are mapped to
 * and from parseable names and readable labels; and script text is built from GO batch separators,
 * a SET-option header and error-handling fragments. The methods keep no state; what they share are
 * the constants at the end. Those error fragments depend on order: ErrorHandlingBegin creates the
 * #error_status temp table and ERRHNDL_HEADER opens the transaction before any block that inserts
 * into the table or checks @@TRANCOUNT.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlTypes;
using System.Globalization;
using System.Text;
using SelsaRen.Common.Scripting;
using SelsaRen.Diff.Common;

namespace SelsaRen.Diff.Engine.Helper
{
    public static partial class SqlHelper
    {
        /// <summary>
        /// Builds a "type.owner.name" key, writing the literal NULL for a null or empty owner; for
        /// example ("Table", null, "Orders") gives "Table.NULL.Orders". An empty or null name
        /// throws instead of producing a key.
        /// </summary>
        public static string BuildCollectionKey(string type, string owner, string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                throw new DiffApplicationException(Properties.strings.CollectionItemNeedToHaveName);
            }
            return type + "." + (!(string.IsNullOrEmpty(owner)) ? owner : "NULL") + "." + name;
        }

        /// <summary>
        /// Same key shape, but the class part is the enum member name produced by interpolation, so
        /// SqlObjClass.Table with "dbo" and "Orders" gives "Table.dbo.Orders". It matches the
        /// string overload only when the caller passes that same member name as the type.
        /// </summary>
        public static string BuildCollectionKey(SqlObjClass objectClass, string owner, string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                throw new DiffApplicationException(Properties.strings.CollectionItemNeedToHaveName);
            }
            return $"{objectClass}.{(!(string.IsNullOrEmpty(owner)) ? owner : "NULL")}.{name}";
        }

        /// <summary>
        /// Produces unquoted text for showing a value, tested type by type in this order. Booleans
        /// become 0/1, DateTime uses the compact ISO form with milliseconds, byte arrays become 0x
        /// plus uppercase hex, and floating and decimal values use the invariant culture so the
        /// separator is always ".".
        /// </summary>
        public static string FormatValueForDisplay(object val)
        {
            if (val == null || val is DBNull)
            {
                return "NULL";
            }
            if (val is string)
            {
                return (string)val;
            }
            if (val is bool)
            {
                if (!((bool)val))
                {
                    return "0";
                }
                return "1";
            }
            if (val is DateTime)
            {
                return ISOFormatedDateTime((DateTime)val, true, true);
            }
            if (val is Guid)
            {
                return val.ToString();
            }
            if (val is byte[])
            {
                return "0x" + Bytes2HEX((byte[])val);
            }
            if (val is double)
            {
                return ((double)val).ToString(CultureInfo.InvariantCulture);
            }
            if (val is float)
            {
                return ((float)val).ToString(CultureInfo.InvariantCulture);
            }
            if (val is short)
            {
                return ((short)val).ToString();
            }
            if (val is int)
            {
                return ((int)val).ToString();
            }
            if (val is long)
            {
                return ((long)val).ToString();
            }
            if (val is decimal)
            {
                return ((decimal)val).ToString(CultureInfo.InvariantCulture);
            }
            // Any other type falls back to Convert.ToString, which uses the current culture.
            return Convert.ToString(val);
        }
        
        /// <summary>
        /// Only string, SqlString and DateTime values are quoted. Everything else goes through
        /// Convert.ToString with the invariant culture, so a double always uses a "." separator.
        /// </summary>
        public static string GetFormatedValue(object val)
        {
            // IsNull covers both a null reference and DBNull.
            if (IsNull(val) || (val is SqlString && ((SqlString)val).IsNull))
            {
                return "NULL";
            }
            // A SqlString that holds NULL is caught above by its own IsNull property, since
            // Convert.IsDBNull does not report it.
            if (val is string || val is SqlString)
            {
                // SqlQuoted doubles embedded single quotes, so it's becomes 'it''s'.
                return SqlQuoted(val.ToString());
            }
            if (val is DateTime)
            {
                // Dates are written as a quoted literal in the compact yyyyMMdd form with time and
                // milliseconds.
                return SqlQuoted(ISOFormatedDateTime((DateTime)val, true, true));
            }
            return Convert.ToString(val, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Exact, case-sensitive matches keep the DDL and XML acronyms uppercase; the two XML
        /// spellings coming in with a capital first word are rewritten to that same form.
        /// Everything else is lowercased with the current culture, so "Data type" becomes "data
        /// type". A null objClass throws on the first Equals call.
        /// </summary>
        public static string GetObjectNameLowercase(string objClass)
        {
            if (objClass.Equals("DDL trigger") || objClass.Equals("XML schema collection"))
            {
                return objClass;
            }
            if (objClass.Equals("Xml Index"))
            {
                return "XML index";
            }
            if (objClass.Equals("Xml Schema Collection"))
            {
                return "XML schema collection";
            }
            return objClass.ToLower();
        }

        /// <summary>
        /// Case-sensitive parse of a class name. Every label here equals what SqlObjClassName
        /// returns for the matching member, so names it produces parse back to the same value.
        /// </summary>
        public static SqlObjClass SqlObjClassByName(string className)
        {
            switch (className)
            {
                case "Function":
                    return SqlObjClass.Function;
                case "View":
                    return SqlObjClass.View;
                case "Table":
                    return SqlObjClass.Table;
                case "DataType":
                    return SqlObjClass.DataType;
                case "Procedure":
                    return SqlObjClass.Procedure;
                case "Role":
                    return SqlObjClass.Role;
                case "Default":
                    return SqlObjClass.Default;
                case "Rule":
                    return SqlObjClass.Rule;
                case "Trigger":
                    return SqlObjClass.Trigger;
                case "AppRole":
                    return SqlObjClass.AppRole;
                case "User":
                    return SqlObjClass.User;
                case "Schema":
                    return SqlObjClass.Schema;
                case "XmlSchemaCollection":
                    return SqlObjClass.XmlSchemaCollection;
                case "FulltextCatalog":
                    return SqlObjClass.FulltextCatalog;
                case "Synonym":
                    return SqlObjClass.Synonym;
                case "Credential":
                    return SqlObjClass.Credential;
                case "DDLTrigger":
                    return SqlObjClass.DDLTrigger;
                case "PartitionFunction":
                    return SqlObjClass.PartitionFunction;
                case "PartitionScheme":
                    return SqlObjClass.PartitionScheme;
                case "Service":
                    return SqlObjClass.Service;
                case "Route":
                    return SqlObjClass.Route;
                case "Queue":
                    return SqlObjClass.Queue;
                case "MessageType":
                    return SqlObjClass.MessageType;
                case "Contract":
                    return SqlObjClass.Contract;
                case "Assembly":
                    return SqlObjClass.Assembly;
                case "Certificate":
                    return SqlObjClass.Certificate;
                case "EventNotification":
                    return SqlObjClass.EventNotification;
                case "RemoteServiceBinding":
                    return SqlObjClass.RemoteServiceBinding;
                case "FulltextStoplist":
                    return SqlObjClass.FulltextStopList;
                case "Sequence":
                    return SqlObjClass.Sequence;
                case "SearchPropertyList":
                    return SqlObjClass.SearchPropertyList;
                // Database extended properties have no member of their own and are carried as
                // Unknown.
                case "DatabaseExtendedProperties":
                    return SqlObjClass.Unknown;
                case "ExternalDataSource":
                    return SqlObjClass.ExternalDataSource;
                case "ExternalFileFormat":
                    return SqlObjClass.ExternalFileFormat;
                case "SecurityPolicy":
                    return SqlObjClass.SecurityPolicy;
                case "DatabaseScopedCredential":
                    return SqlObjClass.DatabaseScopedCredential;
                case "ExternalResourcePool":
                    return SqlObjClass.ExternalResourcePool;
                default:
                    // An unrecognised name gives the enum's zero value, which need not be Unknown.
                    return default(SqlObjClass);
            }
        }

        /// <summary>
        /// Readable singular labels with spaces, such as "Data type". Unknown is shown as database
        /// extended properties, and a member with no case, such as Certificate, falls back to its
        /// enum name. The "DDL trigger" and "XML schema collection" labels are exactly the strings
        /// GetObjectNameLowercase leaves unchanged.
        /// </summary>
        public static string SqlObjClassFullName(SqlObjClass objClass)
        {
            switch (objClass)
            {
                case SqlObjClass.Default:
                    return "Default";
                case SqlObjClass.Rule:
                    return "Rule";
                case SqlObjClass.Role:
                    return "Role";
                case SqlObjClass.Table:
                    return "Table";
                case SqlObjClass.Function:
                    return "Function";
                case SqlObjClass.Procedure:
                    return "Procedure";
                case SqlObjClass.View:
                    return "View";
                case SqlObjClass.Trigger:
                    return "Trigger";
                case SqlObjClass.User:
                    return "User";
                case SqlObjClass.DataType:
                    return "Data type";
                case SqlObjClass.Assembly:
                    return "Assembly";
                case SqlObjClass.FulltextCatalog:
                    return "Fulltext catalog";
                case SqlObjClass.AppRole:
                    return "Application role";
                case SqlObjClass.Contract:
                    return "Contract";
                case SqlObjClass.Credential:
                    return "Credential";
                case SqlObjClass.DDLTrigger:
                    return "DDL trigger";
                case SqlObjClass.EventNotification:
                    return "Event notification";
                case SqlObjClass.FulltextStopList:
                    return "Fulltext stoplist";
                case SqlObjClass.MessageType:
                    return "Message type";
                case SqlObjClass.PartitionFunction:
                    return "Partition function";
                case SqlObjClass.PartitionScheme:
                    return "Partition scheme";
                case SqlObjClass.Queue:
                    return "Queue";
                case SqlObjClass.RemoteServiceBinding:
                    return "Remote service binding";
                case SqlObjClass.Route:
                    return "Route";
                case SqlObjClass.Schema:
                    return "Schema";
                case SqlObjClass.SearchPropertyList:
                    return "Search property list";
                case SqlObjClass.Sequence:
                    return "Sequence";
                case SqlObjClass.Service:
                    return "Service";
                case SqlObjClass.Synonym:
                    return "Synonym";
                case SqlObjClass.XmlSchemaCollection:
                    return "XML schema collection";
                case SqlObjClass.Unknown:
                    return "Database extended properties";
                case SqlObjClass.ExternalDataSource:
                    return "External data source";
                case SqlObjClass.ExternalFileFormat:
                    return "External file format";
                case SqlObjClass.DatabaseScopedCredential:
                    return "Database scoped credential";
                case SqlObjClass.SecurityPolicy:
                    return "Security policy";
                case SqlObjClass.ExternalResourcePool:
                    return "External resource pool";
                default:
                    return objClass.ToString();
            }
        }

        /// <summary>
        /// Plural of the readable label, made by appending "s", so "Partition function" becomes
        /// "Partition functions". Assembly is spelled out, and Unknown keeps its label as it is.
        /// </summary>
        public static string SqlObjClassFullNameMultiple(SqlObjClass objClass)
        {
            if (objClass == SqlObjClass.Assembly)
            {
                return "Assemblies";
            }
            if (objClass == SqlObjClass.Unknown) 
            {
                return SqlObjClassFullName(objClass);
            }

            return SqlObjClassFullName(objClass) + "s";
        }

        /// <summary>
        /// Parseable name for a class, without spaces. Members with no case return their enum name.
        /// FulltextStopList and Unknown are given the spellings SqlObjClassByName expects.
        /// </summary>
        public static string SqlObjClassName(SqlObjClass objClass)
        {
            switch (objClass)
            {
                case SqlObjClass.Default:
                    return "Default";
                case SqlObjClass.Rule:
                    return "Rule";
                case SqlObjClass.Role:
                    return "Role";
                case SqlObjClass.Table:
                    return "Table";
                case SqlObjClass.Function:
                    return "Function";
                case SqlObjClass.Procedure:
                    return "Procedure";
                case SqlObjClass.View:
                    return "View";
                case SqlObjClass.Trigger:
                    return "Trigger";
                case SqlObjClass.User:
                    return "User";
                case SqlObjClass.DataType:
                    return "DataType";
                case SqlObjClass.AppRole:
                    return "AppRole";
                case SqlObjClass.FulltextStopList:
                    return "FulltextStoplist";
                case SqlObjClass.Unknown:
                    return "DatabaseExtendedProperties";
                case SqlObjClass.ExternalDataSource:
                    return "ExternalDataSource";
                case SqlObjClass.ExternalFileFormat:
                    return "ExternalFileFormat";
                case SqlObjClass.DatabaseScopedCredential:
                    return "DatabaseScopedCredential";
                case SqlObjClass.SecurityPolicy:
                    return "SecurityPolicy";
                case SqlObjClass.ExternalResourcePool:
                    return "ExternalResourcePool";
            }
            return objClass.ToString();
        }

        /// <summary>
        /// Makes sure a non-empty script ends with a GO batch separator on a line of its own.
        /// "SELECT 1" and "SELECT 1\r\n" both end up as "SELECT 1\r\nGO\r\n\r\n". An empty string
        /// is left as it is, and a null one throws on Length.
        /// </summary>
        internal static void AppendDelimiterIfNotEmpty(ref string sql)
        {
            if (sql.Length == 0)
            {
                return;
            }
            // Requiring \r or \n before GO means a script that already ends with a separator is
            // not given a second one, while text that merely ends in the letters GO still gets a
            // separator.
            if (sql.EndsWith("\rGO\r\n\r\n", StringComparison.Ordinal) ||
                sql.EndsWith("\nGO\r\n\r\n", StringComparison.Ordinal))
            {
                return;
            }
            if (sql.EndsWith("\n", StringComparison.Ordinal) || sql.EndsWith("\r", StringComparison.Ordinal))
            {
                // The text already ends on a line break, so only GO and a blank line are added,
                // not the leading CRLF of Delimiter.
                sql = sql + "GO\r\n\r\n";
                return;
            }
            sql = sql + Delimiter;
        }

        /// <summary>
        /// Brackets each part and joins them with a dot, omitting the schema when the owner is null
        /// or empty; ("dbo", "My]Table") gives "[dbo].[My]]Table]".
        /// </summary>
        internal static string BuildQualifiedName(string owner, string name)
        {
            return (!(string.IsNullOrEmpty(owner)) ? "" + SquareQuoted(owner) + "." : "") + SquareQuoted(name);
        }

        internal static string BuildQualifiedName(string name)
        {
            // Passing an empty owner yields just the bracketed name.
            return BuildQualifiedName("", name);
        }

        /// <summary>
        /// Appends precision, and scale where the type has one: ("decimal", 18, 2) gives
        /// "decimal(18, 2)", ("nvarchar", 50, 0) gives "nvarchar(50)" and "int" stays "int". Scale
        /// is only checked inside the length branch, so the temporal types that TypeHasScale
        /// accepts get no suffix here.
        /// </summary>
        internal static string BuildTypeStatement(string TypeName, int Prec, int Scale)
        {
            string str = TypeName;
            if (TypeHasLength(TypeName))
            {
                str = str + "(" + Prec.ToString();
                if (TypeHasScale(TypeName))
                {
                    str = str + ", " + Scale.ToString();
                }
                str += ")";
            }
            return str;
        }

        /// <summary>
        /// Converts the input in chunks of 1,000,000 bytes, then converts the remainder.
        /// BitConverter output looks like "AB-CD", so the dashes are stripped. For example,
        /// 2,500,000 bytes give two full chunks and a 500,000-byte tail.
        /// </summary>
        internal static string Bytes2HEX(byte[] data)
        {
            int chunkSize = 1000000;
            int chunkCount = data.Length / chunkSize;
            string hex = "";
            int chunkIndex;
            for (chunkIndex = 0; chunkIndex < chunkCount; chunkIndex++)
            {
                hex += BitConverter.ToString(data, chunkIndex * chunkSize, chunkSize).Replace("-", "");
            }
            hex += BitConverter.ToString(data, chunkIndex * chunkSize, data.Length - chunkIndex * chunkSize).Replace("-", "");
            return hex;
        }

        /// <summary>
        /// True only when every bit of the mask is set in the field: field 6 with mask 2 is true,
        /// but with mask 3 it is false because 6 AND 3 is 2. A mask of 0 is always true, and a
        /// negative value makes Convert.ToUInt64 throw.
        /// </summary>
        internal static bool CheckBit(object bitsfield, object bitsval)
        {
            ulong field = Convert.ToUInt64(bitsfield);
            ulong bits = Convert.ToUInt64(bitsval);
            return (field & bits) == bits;
        }

        /// <summary>
        /// Convert.IsDBNull also reports DBNull values, which a plain null check misses.
        /// </summary>
        internal static bool IsNull(object value)
        {
            return value == null || Convert.IsDBNull(value);
        }

        /// <summary>
        /// The date goes through a custom format with the separator between its parts. Time parts
        /// are padded by hand and taken from the 24-hour Hour property. With separator "-", 9 h 5
        /// min 7 s 45 ms gives "yyyy-MM-dd 09:05:07.045".
        /// </summary>
        internal static string ISOFormatedDateTime(DateTime dt, string DateSeparater, bool WithTime, bool WithMilliseconds)
        {
            string formatted = dt.ToString("yyyy" + DateSeparater + "MM" + DateSeparater + "dd");
            if (WithTime)
            {
                formatted = formatted + " " + ZeroFirst(dt.Hour) + ":" + ZeroFirst(dt.Minute) + ":" + ZeroFirst(dt.Second);
                if (WithMilliseconds)
                {
                    formatted = formatted + "." + TwoZeroFirst(dt.Millisecond);
                }
            }
            return formatted;
        }

        internal static string ISOFormatedDateTime(DateTime dt, bool WithTime, bool WithMilliseconds)
        {
            // An empty separator gives the compact yyyyMMdd date used for display and for SQL
            // literals.
            return ISOFormatedDateTime(dt, "", WithTime, WithMilliseconds);
        }

        /// <summary>
        /// The listed classes live outside any schema, so the answer is false for them. Every other
        /// class, including Unknown and any member not named here, gets true.
        /// </summary>
        internal static bool IsSqlObjClassSupportsSchema(SqlObjClass sqlClass)
        {
            switch (sqlClass)
            {
                case SqlObjClass.Role:
                case SqlObjClass.User:
                case SqlObjClass.Schema:
                case SqlObjClass.FulltextCatalog:
                case SqlObjClass.DDLTrigger:
                case SqlObjClass.PartitionFunction:
                case SqlObjClass.PartitionScheme:
                case SqlObjClass.Service:
                case SqlObjClass.Route:
                case SqlObjClass.MessageType:
                case SqlObjClass.Contract:
                case SqlObjClass.EventNotification:
                case SqlObjClass.RemoteServiceBinding:
                case SqlObjClass.FulltextStopList:
                case SqlObjClass.DatabaseScopedCredential:
                    return false;
                default:
                    return true;
            }
        }

        public static string SqlQuoted(string val)
        {
            // Doubling single quotes keeps the value inside one literal. A null value throws.
            return "'" + val.Replace("'", "''") + "'";
        }

        public static string SquareQuoted(string val)
        {
            // Only the closing bracket needs doubling: "a]b" becomes "[a]]b]".
            return "[" + val.Replace("]", "]]") + "]";
        }

        internal static string TSQLScriptHeader(CoreProject currentProject, string objectsList)
        {
            // The object list is added only when UseHeader is set, which places it between the
            // comment opened by the top part and the line that closes it. The SET block from the
            // bottom part is added whether or not UseHeader is set.
            return TSQLScriptHeaderTop(currentProject) + (currentProject.Options.ScriptHeader.UseHeader ? objectsList : "") + TSQLScriptHeaderBottom(currentProject);
        }

        internal static string TSQLScriptHeaderBottom(CoreProject currentProject)
        {
            var stringBuilder = new StringBuilder();
            if (currentProject.Options.ScriptHeader.UseHeader)
            {
                // Names the destination first, because the script changes the destination database
                // to match the source.
                stringBuilder.AppendFormat(
                    "     Make {0}.{1} equal {2}.{3}\r\n\r\n",
                    currentProject.DestinationDatabase.DatabaseInfo.ServerName,
                    currentProject.DestinationDatabase.DatabaseInfo.DatabaseName,
                    currentProject.SourceDatabase.DatabaseInfo.ServerName,
                    currentProject.SourceDatabase.DatabaseInfo.DatabaseName);
                if (currentProject.Options.ScriptHeader.UseAuthorHeader)
                {
                    stringBuilder.Append("   Author:\t" + currentProject.Options.ScriptHeader.AuthorHeader + CR);
                }
                if (currentProject.Options.ScriptHeader.UseDateTimeHeader)
                {
                    // DateTime.Now is written with the current culture's default format.
                    stringBuilder.Append("   Date and time:\t" + DateTime.Now + CR);
                }
                if (currentProject.Options.ScriptHeader.UseLegalHeader)
                {
                    stringBuilder.Append("   Legal:\t" + currentProject.Options.ScriptHeader.LegalHeader + CR);
                }
                // Closes the block comment opened by TSQLScriptHeaderTop, so the two must be
                // emitted together or the script is left with an unbalanced comment.
                stringBuilder.Append("   ------------------------------------------------------------ */\r\n\r\n");
            }

            // Always emitted. NOEXEC OFF clears a NOEXEC ON left behind by the error blocks in an
            // earlier run in the same session, and XACT_ABORT ON makes a runtime error roll back
            // the open transaction.
            stringBuilder.Append("SET NOEXEC OFF\r\n");
            stringBuilder.Append("SET ANSI_WARNINGS ON\r\n");
            stringBuilder.Append("SET XACT_ABORT ON\r\n");
            stringBuilder.Append("SET IMPLICIT_TRANSACTIONS OFF\r\n");
            stringBuilder.Append("SET ARITHABORT ON\r\n");
            stringBuilder.Append("SET NOCOUNT ON\r\n");
            stringBuilder.Append("SET QUOTED_IDENTIFIER ON\r\n");
            stringBuilder.Append("SET NUMERIC_ROUNDABORT OFF\r\n");
            stringBuilder.Append("SET CONCAT_NULL_YIELDS_NULL ON\r\n");
            stringBuilder.Append("SET ANSI_NULLS ON\r\n");
            stringBuilder.Append("SET ANSI_PADDING ON\r\n");
            stringBuilder.Append("GO\r\n");
            return stringBuilder.ToString();
        }

        internal static string TSQLScriptHeaderTop(CoreProject currentProject)
        {
            if (currentProject.Options.ScriptHeader.UseHeader)
            {
                return "/* ------------------------------------------------------------\r\n\r\n";
            }
            return string.Empty;
        }

        /// <summary>
        /// Brackets are stripped first, so "[nvarchar]" matches. The match is case-sensitive, so
        /// "NVARCHAR" returns false.
        /// </summary>
        internal static bool TypeHasLength(string TypeName)
        {
            switch (TypeName.Replace("[", "").Replace("]", ""))
            {
                case "decimal":
                case "numeric":
                case "varchar":
                case "char":
                case "nvarchar":
                case "nchar":
                case "binary":
                case "varbinary":
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Same bracket stripping and case-sensitive match as TypeHasLength, but the date and time
        /// types are also included.
        /// </summary>
        internal static bool TypeHasScale(string TypeName)
        {
            switch (TypeName.Replace("[", "").Replace("]", ""))
            {
                case "decimal":
                case "numeric":
                case "date":
                case "time":
                case "datetime2":
                case "smalldatetime":
                case "datetimeoffset":
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Pads to three digits for milliseconds: 7 becomes "007", 45 becomes "045" and 123 stays
        /// "123".
        /// </summary>
        private static string TwoZeroFirst(int val)
        {
            if (val < 10)
            {
                return "00" + val;
            }
            if (val < 100)
            {
                return "0" + val;
            }
            return val.ToString();
        }

        /// <summary>
        /// Pads to two digits: 5 becomes "05", and 10 or more is unchanged.
        /// </summary>
        private static string ZeroFirst(int val)
        {
            if (val >= 10)
            {
                return val.ToString();
            }
            return "0" + val;
        }

        public const string CR = "\r\n";
        public const string CR2 = "\r\n\r\n";
        /// <summary>
        /// Starts with CRLF so GO always lands on its own line, followed by a blank line.
        /// </summary>
        public const string Delimiter = "\r\nGO\r\n\r\n";
        /// <summary>
        /// Runs after each batch. If an error occurred or no transaction is open, for example
        /// because XACT_ABORT rolled it back, it rolls back whatever remains, records the failure
        /// in #error_status and sets NOEXEC ON so later batches are compiled but not run.
        /// </summary>
        internal const string ERRHNDL_BLOCK_WITH_RAISE = "IF @@ERROR<>0 OR @@TRANCOUNT=0 BEGIN\r\n\tIF @@TRANCOUNT>0\r\n\t\tROLLBACK\r\n\tINSERT INTO #error_status (has_error) VALUES (1)\r\n\tSET NOEXEC ON\r\nEND\r\nGO\r\n\r\n";
        /// <summary>
        /// Same logic as the multi-line block, written on one line.
        /// </summary>
        internal const string ERRHNDL_BLOCK_WITH_RAISE_SINGLE_LINE = "IF @@ERROR<>0 OR @@TRANCOUNT=0 BEGIN IF @@TRANCOUNT>0 ROLLBACK " + "INSERT INTO #error_status (has_error) VALUES (1) SET NOEXEC ON END\r\nGO\r\n";
        /// <summary>
        /// Rolls back and stops execution like the raise block, but records nothing in
        /// #error_status.
        /// </summary>
        internal const string ERRHNDL_BLOCK_WITHOUT_COMMENT = "IF @@ERROR<>0 OR @@TRANCOUNT=0 BEGIN\r\n\tIF @@TRANCOUNT>0\r\n\t\tROLLBACK\r\n\t\r\n\tSET NOEXEC ON\r\nEND\r\nGO\r\n\r\n";
        /// <summary>
        /// One-line form of the block that does not record the failure.
        /// </summary>
        internal const string ERRHNDL_BLOCK_WITHOUT_COMMENT_SINGLE_LINE = "IF @@ERROR<>0 OR @@TRANCOUNT=0 BEGIN IF @@TRANCOUNT>0 ROLLBACK " + "SET NOEXEC ON END\r\nGO\r\n";
        /// <summary>
        /// Commits unconditionally, then turns NOEXEC back off so statements after this point run
        /// again.
        /// </summary>
        internal const string ERRHNDL_FOOTER = "COMMIT\r\nGO\r\n\r\nSET NOEXEC OFF\r\nGO\r\n\r\n";
        internal const string ERRHNDL_HEADER = "\r\nBEGIN TRAN\r\nGO\r\n\r\n";
        /// <summary>
        /// Drops a #error_status left over from an earlier run in the same session before creating
        /// it again, so the insert statements have a table to write to.
        /// </summary>
        internal const string ErrorHandlingBegin = "\r\nIF EXISTS(SELECT * FROM tempdb..sysobjects WHERE id=OBJECT_ID('tempdb..#error_status'))\r\nBEGIN\r\n\tDROP TABLE #error_status\r\nEND\r\nGO" + "\r\nCREATE TABLE #error_status (has_error int)\r\nGO\r\n";
        /// <summary>
        /// Starts a conditional on any recorded failure; the statement it guards has to follow it
        /// directly.
        /// </summary>
        internal const string ErrorHandlingCheck = "IF EXISTS(SELECT * FROM #error_status)\r\n";
        internal const string ErrorHandlingEnd = "DROP TABLE #error_status\r\n";
        internal const string ErrorHandlingRaise = "INSERT INTO #error_status (has_error) VALUES (1)\r\n";
        internal const string ErrorHandlingRaiseSingleLine = "INSERT INTO #error_status (has_error) VALUES (1)";
        internal const string Go = "GO\r\n";

        /// <summary>
        /// Unlike ERRHNDL_FOOTER, commits only if a transaction is still open, so it does not fail
        /// after a rollback.
        /// </summary>
        internal static string ErrorFooter =>
                "\r\nIF @@TRANCOUNT>0\r\n\tCOMMIT\r\n\r\nSET NOEXEC OFF\r\nGO\r\n\r\n";

        internal static string ErrorHeader => ERRHNDL_HEADER;
    }
}
