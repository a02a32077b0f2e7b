/*
 * Decides whether a function call needs a metadata existence check. The constructor builds one
 * sorted, case-insensitive list of built-in names whose size grows with the server version. Check
 * then works through the function token in order. It skips internal functions and unqualified
 * names from the list. For "type::method" calls it checks the method against the data-type method
 * table. Whatever is left is queued on the highlighter as a deferred object-not-exists check,
 * carrying a prepared "can't find function" error.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Common.Formatting.Refactoring.Enums;
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.Metadata;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Refactoring.Helpers;
using DMO = SelsaRen.Common.Refactoring.Enums.SqlTypes;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.Function
{
    internal class FunctionChecker : Checker
    {
        /// <summary>
        /// Names that are never looked up in metadata when written without a schema. It is filled
        /// only in the constructor and then sorted, and Check relies on that order for its binary
        /// search.
        /// </summary>
        private readonly List<string> m_names = new List<string>();

        /// <summary>
        /// Version thresholds stack. For example, a version of 100 loads the 2000, 2005 and 2008
        /// lists but not the 2012 one, while 110 or above loads all four.
        /// </summary>
        public FunctionChecker(MetadataHelper helper)
        {
            AddNames2000();
            
            if (helper.Description.ServerVersion >= 90)
            {
                AddNames2005();
            }

            if (helper.Description.ServerVersion >= 100)
            {
                AddNames2008();
            }

            if (helper.Description.ServerVersion >= 110)
            {
                AddNames2012();
            }

            // The sort must use the same comparer as the BinarySearch in Check, or lookups can
            // miss. Entries added twice, such as USER, PATINDEX and GROUPING, only leave
            // duplicates, and a successful search needs any one of them.
            m_names.Sort(StringComparer.OrdinalIgnoreCase);
        }

        protected override void Check(
            Token token,
            CheckerContext context)
        {
            if (token == null)
            {
                throw new ArgumentNullException("token");
            }

            if (context == null)
            {
                throw new ArgumentNullException("context");
            }

            // Only a function token that is a direct child is examined; a token without one
            // produces no error and no metadata check.
            Token function = token.AsNonterminal.FindTokenNonRecursive(
                SqlParserObjectsIds.function);
            if (function != null)
            {
                ParsedColumn column = new ParsedColumn(
                    function, 
                    context.Highlighter.MetadataHelper);
                // Names the refactoring helper treats as internal functions end the check before
                // any other rule runs.
                if (RefactorHelper.IsInternalFunction(
                    column.ColumnName))
                {
                    return;
                }

                // The built-in list applies only to names without a schema. So LEN is skipped, but
                // a schema-qualified call such as dbo.LEN still goes on to the metadata check.
                // Case is ignored, so "len" matches "LEN".
                ObjectName name = ObjectName.GetObjectName(function);
                if ((string.IsNullOrEmpty(name.SchemaName))
                    && (m_names.BinarySearch(name.Name,
                        StringComparer.OrdinalIgnoreCase) >= 0))
                {
                    return;
                }

                // The data type is the text before the first "::" of the column token's first
                // non-comment token. For example, "geography::Point" gives "geography". A "::" at
                // position 0 gives index 0, which leaves the type empty.
                string text = column.ColumnToken.AsNonterminal.
                    FirstTokenNonComment.Text;
                string type = string.Empty;
                int index = text.IndexOf("::");
                if (index > 0)
                {
                    type = text.Substring(0, index);
                }

                if (!string.IsNullOrEmpty(type))
                {
                    Dictionary<string, Dictionary<ServerVersion, List<string>>>
                        dictionary = DataTypesMethods.Methods;
                    // TryGetValue leaves versions null for an unknown type. That case, like a
                    // missing last token or object name, falls through to the ordinary metadata
                    // check below.
                    dictionary.TryGetValue(
                        type,
                        out Dictionary<ServerVersion, List<string>> versions);

                    // The method name is taken from the function token's last non-comment token.
                    Token dataType = function.AsNonterminal.LastTokenNonComment;
                    if (dataType != null && versions != null)
                    {
                        ObjectName objectNameMethod =
                            ObjectName.GetObjectName(dataType);

                        if (objectNameMethod != null)
                        {
                            // Every server-version list for the type is searched, not only the one
                            // for the current server. List.Contains compares with default string
                            // equality, so the method name must match the table's case exactly.
                            foreach (List<string> names in versions.Values)
                            {
                                if (names.Contains(objectNameMethod.Name))
                                {
                                    return;
                                }
                            }

                            // A known type with an unknown method gets this error, reported on the
                            // whole token, naming both the method and the type.
                            context.Highlighter.AddError(
                                new SyntaxError(
                                    Properties.Resource.
                                        ERRORCANTFINDMETHODFORTYPE,
                                    objectNameMethod.Name,
                                    type,
                                    token));
                            // Returning here keeps a failed type-method call from also being
                            // queued as a missing function.
                            return;
                        }
                    }
                }

                // Nothing is reported here directly. The highlighter receives a metadata check
                // holding the prepared error on the function token, the tracker's base location,
                // the parsed name and the Function object kind.
                context.Highlighter.AddMetadataCheck(
                    new ObjectNotExistCheck(
                        new SyntaxError(
                            Properties.Resource.ERRORCANTFINDFUNCTION, 
                            name.GetText(), 
                            function),
                        context.Highlighter.ChangesTracker.BaseLocation,
                        name,
                        DMO.Function));
            }
        }

        /// <summary>
        /// Loaded for every server version. Besides built-in functions it holds a few keywords such
        /// as DEFAULT, CASE and USER. Calls written with these names are therefore never sent to
        /// metadata.
        /// </summary>
        private void AddNames2000()
        {
            // DEFAULT and the trim functions sit outside the grouped sections below but are loaded
            // the same way, for every version.
            m_names.Add("DEFAULT");

            m_names.Add("LTRIM");
            m_names.Add("RTRIM");
            m_names.Add("TRIM");

            // String Functions
            m_names.Add("ASCII");
            m_names.Add("NCHAR");
            m_names.Add("SOUNDEX");
            m_names.Add("CHAR");
            m_names.Add("PATINDEX");
            m_names.Add("SPACE");
            m_names.Add("CHARINDEX");
            m_names.Add("REPLACE");
            m_names.Add("STR");
            m_names.Add("DIFFERENCE");
            m_names.Add("QUOTENAME");
            m_names.Add("STUFF");
            m_names.Add("LEFT");
            m_names.Add("REPLICATE");
            m_names.Add("SUBSTRING");
            m_names.Add("LEN");
            m_names.Add("REVERSE");
            m_names.Add("UNICODE");
            m_names.Add("LOWER");
            m_names.Add("RIGHT");
            m_names.Add("UPPER");

            // Rowset Functions
            m_names.Add("OPENDATASOURCE");
            m_names.Add("OPENXML");
            m_names.Add("CONTAINSTABLE");
            m_names.Add("FREETEXTTABLE");
            m_names.Add("OPENQUERY");
            m_names.Add("OPENROWSET");

            // Aggregate Functions
            m_names.Add("BINARY_CHECKSUM");
            m_names.Add("CHECKSUM");
            m_names.Add("CHECKSUM_AGG");
            m_names.Add("COUNT_BIG");
            m_names.Add("GROUPING ");
            m_names.Add("VARP");
            m_names.Add("STDEVP");
            m_names.Add("AVG");
            m_names.Add("MAX");
            m_names.Add("MIN");
            m_names.Add("COUNT");
            m_names.Add("STDEV");
            m_names.Add("VAR");
            m_names.Add("SUM");

            // Cursor Functions
            m_names.Add("CURSOR_STATUS");

            // Date and Time Functions
            m_names.Add("DAY");
            m_names.Add("GETDATE");
            m_names.Add("GETUTCDATE");
            m_names.Add("MONTH");
            m_names.Add("YEAR");
            m_names.Add("DATEADD");
            m_names.Add("DATEDIFF");
            m_names.Add("DATENAME");
            m_names.Add("DATEPART");

            // Mathematical Functions
            m_names.Add("ABS");
            m_names.Add("DEGREES");
            m_names.Add("RAND");
            m_names.Add("ACOS");
            m_names.Add("EXP");
            m_names.Add("ROUND");
            m_names.Add("ASIN");
            m_names.Add("FLOOR");
            m_names.Add("SIGN");
            m_names.Add("ATAN");
            m_names.Add("LOG");
            m_names.Add("SIN");
            m_names.Add("ATN2");
            m_names.Add("LOG10");
            m_names.Add("SQUARE");
            m_names.Add("CEILING");
            m_names.Add("PI");
            m_names.Add("SQRT");
            m_names.Add("COS");
            m_names.Add("POWER");
            m_names.Add("TAN");
            m_names.Add("COT");
            m_names.Add("RADIANS");

            // Metadata Functions
            m_names.Add("COL_LENGTH");
            m_names.Add("COL_NAME");
            m_names.Add("FULLTEXTCATALOGPROPERTY");
            m_names.Add("COLUMNPROPERTY");
            m_names.Add("FULLTEXTSERVICEPROPERTY");
            m_names.Add("DATABASEPROPERTY");
            m_names.Add("INDEX_COL");
            m_names.Add("DATABASEPROPERTYEX");
            m_names.Add("INDEXKEY_PROPERTY");
            m_names.Add("DB_ID");
            m_names.Add("INDEXPROPERTY");
            m_names.Add("DB_NAME");
            m_names.Add("OBJECT_ID");
            m_names.Add("FILE_ID");
            m_names.Add("OBJECT_NAME");
            m_names.Add("FILE_NAME");
            m_names.Add("OBJECTPROPERTY");
            m_names.Add("FILEGROUP_ID");
            m_names.Add("FILEGROUP_NAME");
            m_names.Add("SQL_VARIANT_PROPERTY");
            m_names.Add("FILEGROUPPROPERTY");
            m_names.Add("TYPEPROPERTY");
            m_names.Add("FILEPROPERTY");

            // Security Functions
            m_names.Add("IS_SRVROLEMEMBER");
            m_names.Add("SUSER_SID");
            m_names.Add("SUSER_SNAME");
            m_names.Add("USER_ID");
            m_names.Add("HAS_DBACCESS");
            m_names.Add("USER");
            m_names.Add("IS_MEMBER");
            m_names.Add("SUSER_ID");
            m_names.Add("SUSER_NAME");

            // System Functions
            m_names.Add("APP_NAME");
            m_names.Add("CASE");
            m_names.Add("CAST");
            m_names.Add("CONVERT");
            m_names.Add("COALESCE");
            m_names.Add("COLLATIONPROPERTY");
            m_names.Add("CURRENT_TIMESTAMP");
            m_names.Add("CURRENT_USER");
            m_names.Add("DATALENGTH");
            m_names.Add("FORMATMESSAGE");
            m_names.Add("GETANSINULL");
            m_names.Add("HOST_ID");
            m_names.Add("HOST_NAME");
            m_names.Add("IDENT_CURRENT");
            m_names.Add("IDENT_INCR");
            m_names.Add("IDENT_SEED");
            m_names.Add("IDENTITY");
            m_names.Add("ISDATE");
            m_names.Add("ISNULL");
            m_names.Add("ISNUMERIC");
            m_names.Add("NEWID");
            m_names.Add("NULLIF");
            m_names.Add("PARSENAME");
            m_names.Add("PERMISSIONS");
            m_names.Add("ROWCOUNT_BIG");
            m_names.Add("SCOPE_IDENTITY");
            m_names.Add("SERVERPROPERTY");
            m_names.Add("SESSIONPROPERTY");
            m_names.Add("SESSION_USER");
            m_names.Add("STATS_DATE");
            m_names.Add("SYSTEM_USER");
            m_names.Add("USER_NAME");
            m_names.Add("USER");
            m_names.Add("SETUSER");
            m_names.Add("PATINDEX");
            m_names.Add("TEXTPTR");
            m_names.Add("TEXTVALID");
            m_names.Add("PWDENCRYPT");
            m_names.Add("PWDCOMPARE");
            m_names.Add("ENCRYPT");
            m_names.Add("DECRYPT");
            m_names.Add("GROUPING");
            // These data type names are in lower case, but the case-insensitive sort and search
            // still match them in any case.
            m_names.Add("char");
            m_names.Add("binary");
            m_names.Add("nchar");
            m_names.Add("nvarchar");
            m_names.Add("varbinary");
            m_names.Add("varchar");
            m_names.Add("decimal");
            m_names.Add("dec");
            m_names.Add("numeric");

            // CLR Trigger Functions
            m_names.Add("TRIGGER_NESTLEVEL");
        }

        /// <summary>
        /// Added only when the description's server version is 90 or more.
        /// </summary>
        private void AddNames2005()
        {

            // CLR Trigger Functions
            m_names.Add("EVENTDATA");

            // Metadata Functions
            m_names.Add("FILE_IDEX");
            m_names.Add("OBJECTPROPERTYEX");
            m_names.Add("TYPE_ID");
            m_names.Add("TYPE_NAME");

            // Security Functions
            m_names.Add("Has_perms_by_name");
            m_names.Add("SCHEMA_ID");
            m_names.Add("SCHEMA_NAME");
            m_names.Add("DATABASE_PRINCIPAL_ID");

            // System Functions
            m_names.Add("COLUMNS_UPDATED");
            m_names.Add("ERROR_LINE");
            m_names.Add("ERROR_MESSAGE");
            m_names.Add("ERROR_NUMBER");
            m_names.Add("ERROR_PROCEDURE");
            m_names.Add("ERROR_SEVERITY");
            m_names.Add("ERROR_STATE");
            m_names.Add("UPDATE");
            m_names.Add("XACT_STATE");

            // Ranking Functions  
            m_names.Add("ROW_NUMBER");
            m_names.Add("DENSE_RANK");
            m_names.Add("Rank");
            m_names.Add("NTILE");

            // Cryptographic Functions
            m_names.Add("EncryptByKey");
            m_names.Add("DecryptByKey");
            m_names.Add("EncryptByPassPhrase");
            m_names.Add("DecryptByPassPhrase");
            m_names.Add("Key_ID");
            m_names.Add("Key_GUID");
            m_names.Add("EncryptByAsymKey");
            m_names.Add("DecryptByAsymKey");
            m_names.Add("EncryptByCert");
            m_names.Add("DecryptByCert");
            m_names.Add("Cert_ID");
            m_names.Add("AsymKey_ID");
            m_names.Add("CertProperty");
            m_names.Add("SignByAsymKey");
            m_names.Add("VerifySignedByAsymKey");
            m_names.Add("SignByCert");
            m_names.Add("VerifySignedByCert");
            m_names.Add("DecryptByKeyAutoCert");

            // ASSEMBLYPROPERTY and the two names after it are loaded at the same 90 threshold as
            // the grouped entries.
            m_names.Add("ASSEMBLYPROPERTY");

            m_names.Add("PUBLISHINGSERVERNAME");
            m_names.Add("ORIGINAL_LOGIN");

        }

        /// <summary>
        /// Added only when the server version is 100 or more; the list mixes functions with
        /// statement keywords such as PRINT and RAISERROR.
        /// </summary>
        private void AddNames2008()
        {
            m_names.Add("APPLOCK_MODE");
            m_names.Add("APPLOCK_TEST");
            m_names.Add("CONNECTIONPROPERTY");
            m_names.Add("CONTEXT_INFO");
            m_names.Add("CURRENT_REQUEST_ID");
            m_names.Add("DecryptByKeyAutoAsymKey");
            m_names.Add("GET_FILESTREAM_TRANSACTION_CONTEXT");
            m_names.Add("GET_TRANSMISSION_STATUS");
            m_names.Add("GROUPING_ID");
            m_names.Add("HashBytes");
            m_names.Add("KILL");
            m_names.Add("LOGINPROPERTY");
            m_names.Add("MIN_ACTIVE_ROWVERSION");
            m_names.Add("NEWSEQUENTIALID");
            m_names.Add("OBJECT_DEFINITION");
            m_names.Add("OBJECT_SCHEMA_NAME");
            m_names.Add("ORIGINAL_DB_NAME");
            m_names.Add("PathName");
            m_names.Add("Predicate");
            m_names.Add("PRINT");
            m_names.Add("RAISERROR");
            m_names.Add("READTEXT");
            m_names.Add("RECEIVE");
            m_names.Add("RECONFIGURE");
            m_names.Add("SWITCHOFFSET");
            m_names.Add("SYSDATETIME");
            m_names.Add("SYSDATETIMEOFFSET");
            m_names.Add("SYSUTCDATETIME");
            m_names.Add("TERTIARY_WEIGHTS");
            m_names.Add("TODATETIMEOFFSET");
            m_names.Add("UPDATETEXT");
            m_names.Add("WITH XMLNAMESPACES");
            m_names.Add("WRITETEXT");
            m_names.Add("xml_schema_namespace");
        }

        /// <summary>
        /// Added for version 110 or above. This is the highest threshold, so every later version
        /// gets exactly this list as well.
        /// </summary>
        private void AddNames2012()
        {
            m_names.Add("PARSE");
            m_names.Add("TRY_CONVERT");
            m_names.Add("TRY_PARSE");
            m_names.Add("DATEFROMPARTS");
            m_names.Add("DATETIME2FROMPARTS");
            m_names.Add("DATETIMEFROMPARTS");
            m_names.Add("DATETIMEOFFSETFROMPARTS");
            m_names.Add("SMALLDATETIMEFROMPARTS");
            m_names.Add("TIMEFROMPARTS");
            m_names.Add("EOMONTH");
            m_names.Add("CHOOSE");
            m_names.Add("IIF");
            m_names.Add("CERTENCODED");
            m_names.Add("CERTPRIVATEKEY");
            m_names.Add("CONCAT");
            m_names.Add("FORMAT");
            m_names.Add("TRANSLATE");
            m_names.Add("STRING_AGG");
            m_names.Add("STRING_ESCAPE");
            m_names.Add("STRING_SPLIT");
            m_names.Add("CUME_DIST");
            m_names.Add("FIRST_VALUE");
            m_names.Add("LAG");
            m_names.Add("LAST_VALUE");
            m_names.Add("LEAD");
            m_names.Add("PERCENTILE_CONT");
            m_names.Add("PERCENTILE_DISC");
            m_names.Add("PERCENT_RANK");
            m_names.Add("OPENJSON");
            m_names.Add("ISJSON");
            m_names.Add("JSON_VALUE");
            m_names.Add("JSON_QUERY");
            m_names.Add("JSON_MODIFY");
            m_names.Add("CURRENT_TRANSACTION_ID");
            m_names.Add("DECOMPRESS");
            m_names.Add("COMPRESS");
            m_names.Add("SESSION_CONTEXT");
            m_names.Add("IS_ROLEMEMBER");
            m_names.Add("DATEDIFF_BIG");
            m_names.Add("CRYPT_GEN_RANDOM");
            m_names.Add("TRY_CAST");
            m_names.Add("CONCAT_WS");
        }
    }
}
