/*
 * Checks how many arguments a function call in the parsed tree carries and records syntax errors
 * on the highlighter. Check takes the call's expression_list and function name from the token and
 * counts the expression tokens in the list. For an unqualified name found in a built-in table, it
 * tests that count against the name's FunctionSignature. Any other name is handed to the
 * highlighter as a FunctionParametersCountCheck, to be resolved later against metadata. The table
 * is a static case-insensitive dictionary, built on first access and then shared by every
 * instance; a negative minimum in a signature marks a function whose call may not carry
 * parentheses.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Formatting.Properties;
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.Metadata;
using SelsaRen.Common.GrammarParser.Tokens;
using System.Linq;


namespace SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.ParameterChecker
{
    ///<summary>
    /// SystemFunction argument checker 
    ///</summary>
    internal class FunctionParametersCountChecker : Checker
    {
        
        /// <summary>
        /// Checks the argument count of a system function call against the system functions dictionary; functions not found there are passed on to a metadata check
        /// </summary>
        /// <param name="token">Token representing batch statement</param>
        /// <param name="context">Context data for error and post batch check population</param>
        protected override void Check(Token token, CheckerContext context)
        {
            // Both inputs are required; a null token or context throws before any tree search is
            // done.
            if (null == token)
            {
                throw new ArgumentNullException("token");
            }
            if (null == context)
            {
                throw new ArgumentNullException("context");
            }

            // Starts at zero and stays zero when the call token has no expression_list child, so a
            // call without that child is checked as a zero-argument call.
            int numberOfArguments = 0;
            // Searches only the direct children of the call token, so an expression_list nested
            // deeper inside an argument is not taken as this call's list.
            Token allCommaInFunction = token.AsNonterminal.FindTokenNonRecursive((int)SqlParserTokenType.expression_list);
            // Collects the text of every terminal FindTerminals returns under the list, commas
            // included; the list is used only to test whether a "," terminal is present, and is
            // empty when there is no expression_list.
            List<string> strList = allCommaInFunction != null
                ? allCommaInFunction.AsNonterminal.FindTerminals().Select(parameter => parameter.Text).ToList()
                : new List<string>();
            // The argument count is the number of expression tokens FindTokens returns from the
            // list, searched with expression_in_parentheses and expression_list as its second type
            // set and null as the third argument.
            if (allCommaInFunction != null)
            {
                numberOfArguments = allCommaInFunction.AsNonterminal.FindTokens(
                    new[] { (int)SqlParserTokenType.expression },
                    new[] { (int)SqlParserTokenType.expression_in_parentheses, (int)SqlParserTokenType.expression_list },
                    null).Count;
            }
            // Without a function_name_medium child there is nothing to look up, so the method
            // returns silently: no error is added and no metadata check is queued, even though the
            // arguments were already counted.
            Token nameToken = token.AsNonterminal.FindTokenNonRecursive((int)SqlParserTokenType.function_name_medium);
            if (null == nameToken)
            {
                return;
            }
            // Splits the name token into its server, database, schema and object name parts, which
            // decide below whether the built-in table applies.
            ObjectName function = ObjectName.GetObjectName(nameToken);
            FunctionSignature syntaxFunction;
            // Only a bare name is looked up, so LEN(x) is checked here while dbo.LEN(x) goes to
            // the metadata check. The lookup ignores case through the dictionary's comparer, so
            // "len" finds the "LEN" entry.
            if ((string.IsNullOrEmpty(function.ServerName)) && (string.IsNullOrEmpty(function.DatabaseName))
                 && (string.IsNullOrEmpty(function.SchemaName)) && (SystemFunctions.TryGetValue(function.Name, out syntaxFunction)))
            {
                // Several expressions counted with no comma terminal among them is reported with
                // the signature's count message. This test does not depend on the range test
                // below, so the same name token can receive two errors.
                if (strList.Contains(",") == false && numberOfArguments > 1)
                {
                    // The message names the function by its full dotted name from
                    // GetLongObjectName and states the count the signature expects.
                    context.Highlighter.AddError(new SyntaxError(syntaxFunction.GetErrorString(ParsedTreeHelper.GetLongObjectName(nameToken)), nameToken));
                }

                //some functions can not have any parameters at all, for them the opening parenthesis is reported
                if (syntaxFunction.NotAllowedParameters())
                {
                    // Added whatever the argument count, so for such an entry any call that
                    // reaches this point is reported, with "(" as the offending text and the name
                    // token as the location.
                    context.Highlighter.AddError(new SyntaxError(Resource.ERRORINCORRECTSYNTAX, new object[] { "(" }, nameToken));
                }
                else
                {
                    //validate the count of parameter for function
                    if (!syntaxFunction.AllowParameterCount(numberOfArguments))
                    {
                        // For example, CHARINDEX has the range 2 to 3, so a count of 4 fails and
                        // the message reports the interval 2 to 3; LEFT has the fixed count 2, so
                        // 1 or 3 fails with the single-count message.
                        context.Highlighter.AddError(new SyntaxError(syntaxFunction.GetErrorString(ParsedTreeHelper.GetLongObjectName(nameToken)), nameToken));
                    }
                }
            }
            else
            {
                // Names the table doesn't cover, including every qualified name, are queued with
                // the name token, the tracker's base location and the counted arguments, so the
                // highlighter can check them once metadata is available; no error is raised here.
                context.Highlighter.AddMetadataCheck(new FunctionParametersCountCheck(nameToken, context.Highlighter.ChangesTracker.BaseLocation, numberOfArguments));
            }
        }

        /// <summary>
        /// Equality comparer for the function table that delegates both Equals and GetHashCode to
        /// one case-insensitive StringComparer, so equal names always hash alike.
        /// </summary>
        class StringCaseInsensitiveComparer : IEqualityComparer<string>
        {
            /// <summary>
            /// Names that differ only in letter case compare equal, for example "Rank" and "RANK".
            /// </summary>
            public bool Equals(string x, string y)
            {
                return m_comparer.Equals(x, y);
            }
            /// <summary>
            /// Hashes through the same comparer as Equals, which the dictionary needs so that
            /// differently cased names land in the same bucket.
            /// </summary>
            public int GetHashCode(string obj)
            {
                return m_comparer.GetHashCode(obj);
            }
            /// <summary>
            /// StringComparer.Create captures CurrentCulture when the comparer is built, so case
            /// folding follows the culture in effect when the table is first built, not the culture
            /// at lookup time.
            /// </summary>
            readonly StringComparer m_comparer = StringComparer.Create(CultureInfo.CurrentCulture, true);
        }

        /// <summary>
        /// Inclusive range of accepted argument counts for one table entry. A negative minimum
        /// marks a function that takes no parameter list at all.
        /// </summary>
        class FunctionSignature
        {
            /// <summary>
            /// A single count is stored as both minimum and maximum; for example,
            /// FunctionSignature(3) accepts exactly 3 arguments.
            /// </summary>
            internal FunctionSignature(int count)
                : this(count, count)
            { }
            /// <summary>
            /// The values are kept as given, with no check that minCount is at most maxCount; the
            /// table only ever passes ordered pairs.
            /// </summary>
            internal FunctionSignature(int minCount, int maxCount)
            {
                m_minCount = minCount;
                m_maxCount = maxCount;
            }
            /// <summary>
            /// Both bounds are inclusive: for the range 1 to 3, counts 1, 2 and 3 pass and 0 and 4
            /// fail. With a minimum of -1, no count the checker produces can pass.
            /// </summary>
            internal bool AllowParameterCount(int count)
            {
                return m_minCount <= count && count <= m_maxCount;
            }

            /// <summary>
            /// Picks the message by the shape of the range and formats it with the invariant
            /// culture, so the numbers never take culture-specific digits.
            /// </summary>
            internal string GetErrorString(string functionName)
            {
                // With equal bounds, only the single count is passed to the message; for LEFT this
                // gives the function name and 2.
                if (m_minCount == m_maxCount)
                {
                    return string.Format(CultureInfo.InvariantCulture, Resource.ERRORFUNCTIONREQUIREARGUMENTCOUNT, functionName, m_minCount);
                }
                // With distinct bounds, both ends are passed; for STR this gives the function
                // name, 1 and 3.
                return string.Format(CultureInfo.InvariantCulture, Resource.ERRORFUNCTIONREQUIRESINTERVALARGUMENTS, functionName, m_minCount, m_maxCount);
            }

            /// <summary>
            /// Check tests this before the range, so a negative-minimum entry always gets the
            /// parenthesis error and never the count message.
            /// </summary>
            internal bool NotAllowedParameters()
            {
                return m_minCount < 0;
            }

            /// <summary>
            /// Set only by the constructors and never changed afterwards, so one signature can be
            /// shared by every lookup of its name.
            /// </summary>
            readonly int m_maxCount;
            readonly int m_minCount;

        }
        //On the table is key function name, in the Value is function type with allow arguments count
        static Dictionary<string, FunctionParametersCountChecker.FunctionSignature> s_systemFunctions;
        /// <summary>
        /// Built on first access and kept in a static field, so every checker instance reads the
        /// same dictionary. The keys use the case-insensitive comparer, and Add throws if a name is
        /// entered twice under that comparer, so a duplicate entry would break the first lookup.
        /// </summary>
        static Dictionary<string, FunctionParametersCountChecker.FunctionSignature> SystemFunctions
        {
            get
            {
                // The dictionary is filled only once; later calls return the already built
                // instance without re-adding entries.
                if (null == s_systemFunctions)
                {
                    s_systemFunctions = new Dictionary<string, FunctionParametersCountChecker.FunctionSignature>(new StringCaseInsensitiveComparer());

                    // Each entry maps a bare function name to its accepted range. A single number
                    // fixes the count, and a pair gives an inclusive minimum and maximum.
                    s_systemFunctions.Add("LTRIM", new FunctionParametersCountChecker.FunctionSignature(1));
                    s_systemFunctions.Add("RTRIM", new FunctionParametersCountChecker.FunctionSignature(1));
                    s_systemFunctions.Add("ASCII", new FunctionParametersCountChecker.FunctionSignature(1));
                    s_systemFunctions.Add("NCHAR", new FunctionParametersCountChecker.FunctionSignature(1));
                    s_systemFunctions.Add("SOUNDEX", new FunctionParametersCountChecker.FunctionSignature(1));
                    s_systemFunctions.Add("CHAR", new FunctionParametersCountChecker.FunctionSignature(1));
                    s_systemFunctions.Add("PATINDEX", new FunctionParametersCountChecker.FunctionSignature(2));
                    s_systemFunctions.Add("SPACE", new FunctionParametersCountChecker.FunctionSignature(1));
                    // A two-value entry such as (2, 3) accepts either count, and the error message
                    // for it reports the interval rather than a single number.
                    s_systemFunctions.Add("CHARINDEX", new FunctionParametersCountChecker.FunctionSignature(2, 3));
                    // Upper bounds such as 254 here, or 21 and 10 further on, are the limits this
                    // checker enforces; a call with more arguments than the bound is reported.
                    s_systemFunctions.Add("CONCAT", new FunctionParametersCountChecker.FunctionSignature(2, 254));
                    s_systemFunctions.Add("REPLACE", new FunctionParametersCountChecker.FunctionSignature(3));
                    s_systemFunctions.Add("STR", new FunctionParametersCountChecker.FunctionSignature(1, 3));
                    s_systemFunctions.Add("DIFFERENCE", new FunctionParametersCountChecker.FunctionSignature(2));
                    s_systemFunctions.Add("QUOTENAME", new FunctionParametersCountChecker.FunctionSignature(1, 2));
                    s_systemFunctions.Add("STUFF", new FunctionParametersCountChecker.FunctionSignature(4));
                    s_systemFunctions.Add("LEFT", new FunctionParametersCountChecker.FunctionSignature(2));
                    s_systemFunctions.Add("REPLICATE", new FunctionParametersCountChecker.FunctionSignature(2));
                    s_systemFunctions.Add("SUBSTRING", new FunctionParametersCountChecker.FunctionSignature(3));
                    s_systemFunctions.Add("LEN", new FunctionParametersCountChecker.FunctionSignature(1));
                    s_systemFunctions.Add("REVERSE", new FunctionParametersCountChecker.FunctionSignature(1));
                    s_systemFunctions.Add("UNICODE", new FunctionParametersCountChecker.FunctionSignature(1));
                    s_systemFunctions.Add("LOWER", new FunctionParametersCountChecker.FunctionSignature(1));
                    s_systemFunctions.Add("RIGHT", new FunctionParametersCountChecker.FunctionSignature(2));
                    s_systemFunctions.Add("UPPER", new FunctionParametersCountChecker.FunctionSignature(1));
                    s_systemFunctions.Add("OPENDATASOURCE", new FunctionParametersCountChecker.FunctionSignature(2));
                    s_systemFunctions.Add("OPENQUERY", new FunctionParametersCountChecker.FunctionSignature(2));
                    s_systemFunctions.Add("BINARY_CHECKSUM", new FunctionParametersCountChecker.FunctionSignature(1, 21));
                    s_systemFunctions.Add("CHECKSUM", new FunctionParametersCountChecker.FunctionSignature(1, 21));
                    s_systemFunctions.Add("CHECKSUM_AGG", new FunctionParametersCountChecker.FunctionSignature(1));
                    s_systemFunctions.Add("COUNT_BIG", new FunctionParametersCountChecker.FunctionSignature(1));
                    s_systemFunctions.Add("GROUPING", new FunctionParametersCountChecker.FunctionSignature(1));
                    s_systemFunctions.Add("VARP", new FunctionParametersCountChecker.FunctionSignature(1));
                    s_systemFunctions.Add("STDEVP", new FunctionParametersCountChecker.FunctionSignature(1));
                    s_systemFunctions.Add("AVG", new FunctionParametersCountChecker.FunctionSignature(1));
                    s_systemFunctions.Add("MAX", new FunctionParametersCountChecker.FunctionSignature(1));
                    s_systemFunctions.Add("MIN", new FunctionParametersCountChecker.FunctionSignature(1));
                    s_systemFunctions.Add("COUNT", new FunctionParametersCountChecker.FunctionSignature(1));
                    s_systemFunctions.Add("STDEV", new FunctionParametersCountChecker.FunctionSignature(1));
                    s_systemFunctions.Add("VAR", new FunctionParametersCountChecker.FunctionSignature(1));
                    s_systemFunctions.Add("SUM", new FunctionParametersCountChecker.FunctionSignature(1));
                    s_systemFunctions.Add("CURSOR_STATUS", new FunctionParametersCountChecker.FunctionSignature(2));
                    s_systemFunctions.Add("DAY", new FunctionParametersCountChecker.FunctionSignature(1));
                    // A zero entry accepts only a call whose counted arguments are 0, so any
                    // argument passed to this name is reported.
                    s_systemFunctions.Add("GETDATE", new FunctionParametersCountChecker.FunctionSignature(0));
                    s_systemFunctions.Add("GETUTCDATE", new FunctionParametersCountChecker.FunctionSignature(0));
                    s_systemFunctions.Add("MONTH", new FunctionParametersCountChecker.FunctionSignature(1));
                    s_systemFunctions.Add("YEAR", new FunctionParametersCountChecker.FunctionSignature(1));
                    s_systemFunctions.Add("DATEADD", new FunctionParametersCountChecker.FunctionSignature(3));
                    s_systemFunctions.Add("DATEDIFF", new FunctionParametersCountChecker.FunctionSignature(3));
                    s_systemFunctions.Add("DATENAME", new FunctionParametersCountChecker.FunctionSignature(2));
                    s_systemFunctions.Add("DATEPART", new FunctionParametersCountChecker.FunctionSignature(2));
                    s_systemFunctions.Add("ABS", new FunctionParametersCountChecker.FunctionSignature(1));
                    s_systemFunctions.Add("DEGREES", new FunctionParametersCountChecker.FunctionSignature(1));
                    // A (0, 1) entry accepts a call with or without a single argument.
                    s_systemFunctions.Add("RAND", new FunctionParametersCountChecker.FunctionSignature(0, 1));
                    s_systemFunctions.Add("ACOS", new FunctionParametersCountChecker.FunctionSignature(1));
                    s_systemFunctions.Add("EXP", new FunctionParametersCountChecker.FunctionSignature(1));
                    s_systemFunctions.Add("ROUND", new FunctionParametersCountChecker.FunctionSignature(2, 3));
                    s_systemFunctions.Add("ASIN", new FunctionParametersCountChecker.FunctionSignature(1));
                    s_systemFunctions.Add("FLOOR", new FunctionParametersCountChecker.FunctionSignature(1));
                    s_systemFunctions.Add("SIGN", new FunctionParametersCountChecker.FunctionSignature(1));
                    s_systemFunctions.Add("ATAN", new FunctionParametersCountChecker.FunctionSignature(1));
                    s_systemFunctions.Add("LOG", new FunctionParametersCountChecker.FunctionSignature(1, 2));
                    s_systemFunctions.Add("SIN", new FunctionParametersCountChecker.FunctionSignature(1));
                    s_systemFunctions.Add("ATN2", new FunctionParametersCountChecker.FunctionSignature(2));
                    s_systemFunctions.Add("LOG10", new FunctionParametersCountChecker.FunctionSignature(1));
                    s_systemFunctions.Add("SQUARE", new FunctionParametersCountChecker.FunctionSignature(1));
                    s_systemFunctions.Add("CEILING", new FunctionParametersCountChecker.FunctionSignature(1));
                    s_systemFunctions.Add("PI", new FunctionParametersCountChecker.FunctionSignature(0));
                    s_systemFunctions.Add("SQRT", new FunctionParametersCountChecker.FunctionSignature(1));
                    s_systemFunctions.Add("COS", new FunctionParametersCountChecker.FunctionSignature(1));
                    s_systemFunctions.Add("POWER", new FunctionParametersCountChecker.FunctionSignature(2));
                    s_systemFunctions.Add("TAN", new FunctionParametersCountChecker.FunctionSignature(1));
                    s_systemFunctions.Add("COT", new FunctionParametersCountChecker.FunctionSignature(1));
                    s_systemFunctions.Add("RADIANS", new FunctionParametersCountChecker.FunctionSignature(1));
                    s_systemFunctions.Add("COL_LENGTH", new FunctionParametersCountChecker.FunctionSignature(2));
                    s_systemFunctions.Add("COL_NAME", new FunctionParametersCountChecker.FunctionSignature(2));
                    s_systemFunctions.Add("FULLTEXTCATALOGPROPERTY", new FunctionParametersCountChecker.FunctionSignature(2));
                    s_systemFunctions.Add("COLUMNPROPERTY", new FunctionParametersCountChecker.FunctionSignature(3));
                    s_systemFunctions.Add("FULLTEXTSERVICEPROPERTY", new FunctionParametersCountChecker.FunctionSignature(1));
                    s_systemFunctions.Add("DATABASEPROPERTY", new FunctionParametersCountChecker.FunctionSignature(2));
                    s_systemFunctions.Add("INDEX_COL", new FunctionParametersCountChecker.FunctionSignature(3));
                    s_systemFunctions.Add("DATABASEPROPERTYEX", new FunctionParametersCountChecker.FunctionSignature(2));
                    s_systemFunctions.Add("INDEXKEY_PROPERTY", new FunctionParametersCountChecker.FunctionSignature(4));
                    s_systemFunctions.Add("DB_ID", new FunctionParametersCountChecker.FunctionSignature(0, 1));
                    s_systemFunctions.Add("INDEXPROPERTY", new FunctionParametersCountChecker.FunctionSignature(3));
                    s_systemFunctions.Add("DB_NAME", new FunctionParametersCountChecker.FunctionSignature(0, 1));
                    s_systemFunctions.Add("OBJECT_ID", new FunctionParametersCountChecker.FunctionSignature(1, 2));
                    s_systemFunctions.Add("FILE_ID", new FunctionParametersCountChecker.FunctionSignature(1));
                    s_systemFunctions.Add("OBJECT_NAME", new FunctionParametersCountChecker.FunctionSignature(1, 2));
                    s_systemFunctions.Add("FILE_NAME", new FunctionParametersCountChecker.FunctionSignature(1));
                    s_systemFunctions.Add("OBJECTPROPERTY", new FunctionParametersCountChecker.FunctionSignature(2));
                    s_systemFunctions.Add("FILEGROUP_ID", new FunctionParametersCountChecker.FunctionSignature(1));
                    s_systemFunctions.Add("FILEGROUP_NAME", new FunctionParametersCountChecker.FunctionSignature(1));
                    s_systemFunctions.Add("SQL_VARIANT_PROPERTY", new FunctionParametersCountChecker.FunctionSignature(2));
                    s_systemFunctions.Add("FILEGROUPPROPERTY", new FunctionParametersCountChecker.FunctionSignature(2));
                    s_systemFunctions.Add("TYPEPROPERTY", new FunctionParametersCountChecker.FunctionSignature(2));
                    s_systemFunctions.Add("FILEPROPERTY", new FunctionParametersCountChecker.FunctionSignature(2));
                    s_systemFunctions.Add("IS_SRVROLEMEMBER", new FunctionParametersCountChecker.FunctionSignature(1, 2));
                    s_systemFunctions.Add("SUSER_SID", new FunctionParametersCountChecker.FunctionSignature(0, 1));
                    s_systemFunctions.Add("SUSER_SNAME", new FunctionParametersCountChecker.FunctionSignature(0, 1));
                    s_systemFunctions.Add("USER_ID", new FunctionParametersCountChecker.FunctionSignature(0, 1));
                    s_systemFunctions.Add("HAS_DBACCESS", new FunctionParametersCountChecker.FunctionSignature(1));
                    s_systemFunctions.Add("IS_MEMBER", new FunctionParametersCountChecker.FunctionSignature(1));
                    s_systemFunctions.Add("SUSER_ID", new FunctionParametersCountChecker.FunctionSignature(0, 1));
                    s_systemFunctions.Add("SUSER_NAME", new FunctionParametersCountChecker.FunctionSignature(0, 1));
                    s_systemFunctions.Add("APP_NAME", new FunctionParametersCountChecker.FunctionSignature(0));
                    s_systemFunctions.Add("COALESCE", new FunctionParametersCountChecker.FunctionSignature(1, 21));
                    s_systemFunctions.Add("COLLATIONPROPERTY", new FunctionParametersCountChecker.FunctionSignature(2));
                    s_systemFunctions.Add("DATALENGTH", new FunctionParametersCountChecker.FunctionSignature(1));
                    s_systemFunctions.Add("FORMATMESSAGE", new FunctionParametersCountChecker.FunctionSignature(1, 21));
                    s_systemFunctions.Add("GETANSINULL", new FunctionParametersCountChecker.FunctionSignature(0, 1));
                    s_systemFunctions.Add("HOST_ID", new FunctionParametersCountChecker.FunctionSignature(0));
                    s_systemFunctions.Add("HOST_NAME", new FunctionParametersCountChecker.FunctionSignature(0));
                    s_systemFunctions.Add("IDENT_CURRENT", new FunctionParametersCountChecker.FunctionSignature(1));
                    s_systemFunctions.Add("IDENT_INCR", new FunctionParametersCountChecker.FunctionSignature(1));
                    s_systemFunctions.Add("IDENT_SEED", new FunctionParametersCountChecker.FunctionSignature(1));
                    s_systemFunctions.Add("IDENTITY", new FunctionParametersCountChecker.FunctionSignature(1, 3));
                    s_systemFunctions.Add("ISDATE", new FunctionParametersCountChecker.FunctionSignature(1));
                    s_systemFunctions.Add("ISNULL", new FunctionParametersCountChecker.FunctionSignature(2));
                    s_systemFunctions.Add("ISNUMERIC", new FunctionParametersCountChecker.FunctionSignature(1));
                    s_systemFunctions.Add("NEWID", new FunctionParametersCountChecker.FunctionSignature(0));
                    s_systemFunctions.Add("NULLIF", new FunctionParametersCountChecker.FunctionSignature(2));
                    s_systemFunctions.Add("PARSENAME", new FunctionParametersCountChecker.FunctionSignature(2));
                    s_systemFunctions.Add("PERMISSIONS", new FunctionParametersCountChecker.FunctionSignature(0, 2));
                    s_systemFunctions.Add("ROWCOUNT_BIG", new FunctionParametersCountChecker.FunctionSignature(0));
                    s_systemFunctions.Add("SCOPE_IDENTITY", new FunctionParametersCountChecker.FunctionSignature(0));
                    s_systemFunctions.Add("SERVERPROPERTY", new FunctionParametersCountChecker.FunctionSignature(1));
                    s_systemFunctions.Add("SESSIONPROPERTY", new FunctionParametersCountChecker.FunctionSignature(1));
                    s_systemFunctions.Add("STATS_DATE", new FunctionParametersCountChecker.FunctionSignature(2));
                    s_systemFunctions.Add("USER_NAME", new FunctionParametersCountChecker.FunctionSignature(0, 1));
                    s_systemFunctions.Add("TEXTPTR", new FunctionParametersCountChecker.FunctionSignature(1));
                    s_systemFunctions.Add("TEXTVALID", new FunctionParametersCountChecker.FunctionSignature(2));
                    // Keys are written in mixed case in places, but the comparer makes lookups
                    // ignore case, so "binary", "Has_perms_by_name" and "Rank" match whatever
                    // casing the source uses.
                    s_systemFunctions.Add("binary", new FunctionParametersCountChecker.FunctionSignature(1));
                    s_systemFunctions.Add("nvarchar", new FunctionParametersCountChecker.FunctionSignature(1));
                    s_systemFunctions.Add("varbinary", new FunctionParametersCountChecker.FunctionSignature(1));
                    s_systemFunctions.Add("varchar", new FunctionParametersCountChecker.FunctionSignature(1));
                    s_systemFunctions.Add("decimal", new FunctionParametersCountChecker.FunctionSignature(1));
                    s_systemFunctions.Add("dec", new FunctionParametersCountChecker.FunctionSignature(1));
                    s_systemFunctions.Add("numeric", new FunctionParametersCountChecker.FunctionSignature(1));
                    s_systemFunctions.Add("TRIGGER_NESTLEVEL", new FunctionParametersCountChecker.FunctionSignature(0, 3));
                    s_systemFunctions.Add("TRIM", new FunctionParametersCountChecker.FunctionSignature(1));
                    s_systemFunctions.Add("EVENTDATA", new FunctionParametersCountChecker.FunctionSignature(0));
                    s_systemFunctions.Add("FILE_IDEX", new FunctionParametersCountChecker.FunctionSignature(1));
                    s_systemFunctions.Add("OBJECTPROPERTYEX", new FunctionParametersCountChecker.FunctionSignature(2));
                    s_systemFunctions.Add("TYPE_ID", new FunctionParametersCountChecker.FunctionSignature(1));
                    s_systemFunctions.Add("TYPE_NAME", new FunctionParametersCountChecker.FunctionSignature(1));
                    s_systemFunctions.Add("Has_perms_by_name", new FunctionParametersCountChecker.FunctionSignature(3, 5));
                    s_systemFunctions.Add("SCHEMA_ID", new FunctionParametersCountChecker.FunctionSignature(0, 1));
                    s_systemFunctions.Add("SCHEMA_NAME", new FunctionParametersCountChecker.FunctionSignature(0, 1));
                    s_systemFunctions.Add("DATABASE_PRINCIPAL_ID", new FunctionParametersCountChecker.FunctionSignature(1));
                    s_systemFunctions.Add("COLUMNS_UPDATED", new FunctionParametersCountChecker.FunctionSignature(0));
                    s_systemFunctions.Add("ERROR_LINE", new FunctionParametersCountChecker.FunctionSignature(0));
                    s_systemFunctions.Add("ERROR_MESSAGE", new FunctionParametersCountChecker.FunctionSignature(0));
                    s_systemFunctions.Add("ERROR_NUMBER", new FunctionParametersCountChecker.FunctionSignature(0));
                    s_systemFunctions.Add("ERROR_PROCEDURE", new FunctionParametersCountChecker.FunctionSignature(0));
                    s_systemFunctions.Add("ERROR_SEVERITY", new FunctionParametersCountChecker.FunctionSignature(0));
                    s_systemFunctions.Add("ERROR_STATE", new FunctionParametersCountChecker.FunctionSignature(0));
                    // A name is found here only when it reaches the function_name_medium token of
                    // a call, so this entry applies only where the parser shapes the text as a
                    // function call.
                    s_systemFunctions.Add("UPDATE", new FunctionParametersCountChecker.FunctionSignature(1));
                    s_systemFunctions.Add("XACT_STATE", new FunctionParametersCountChecker.FunctionSignature(0));
                    s_systemFunctions.Add("ROW_NUMBER", new FunctionParametersCountChecker.FunctionSignature(0));
                    s_systemFunctions.Add("DENSE_RANK", new FunctionParametersCountChecker.FunctionSignature(0));
                    s_systemFunctions.Add("Rank", new FunctionParametersCountChecker.FunctionSignature(0));
                    s_systemFunctions.Add("NTILE", new FunctionParametersCountChecker.FunctionSignature(1));
                    s_systemFunctions.Add("EncryptByKey", new FunctionParametersCountChecker.FunctionSignature(2, 4));
                    s_systemFunctions.Add("DecryptByKey", new FunctionParametersCountChecker.FunctionSignature(1, 3));
                    s_systemFunctions.Add("EncryptByPassPhrase", new FunctionParametersCountChecker.FunctionSignature(2, 4));
                    s_systemFunctions.Add("DecryptByPassPhrase", new FunctionParametersCountChecker.FunctionSignature(2, 4));
                    s_systemFunctions.Add("Key_ID", new FunctionParametersCountChecker.FunctionSignature(1));
                    s_systemFunctions.Add("Key_GUID", new FunctionParametersCountChecker.FunctionSignature(1));
                    s_systemFunctions.Add("EncryptByAsymKey", new FunctionParametersCountChecker.FunctionSignature(2));
                    s_systemFunctions.Add("DecryptByAsymKey", new FunctionParametersCountChecker.FunctionSignature(2, 3));
                    s_systemFunctions.Add("EncryptByCert", new FunctionParametersCountChecker.FunctionSignature(2));
                    s_systemFunctions.Add("DecryptByCert", new FunctionParametersCountChecker.FunctionSignature(2, 3));
                    s_systemFunctions.Add("Cert_ID", new FunctionParametersCountChecker.FunctionSignature(1));
                    s_systemFunctions.Add("AsymKey_ID", new FunctionParametersCountChecker.FunctionSignature(1));
                    s_systemFunctions.Add("CertProperty", new FunctionParametersCountChecker.FunctionSignature(2));
                    s_systemFunctions.Add("SignByAsymKey", new FunctionParametersCountChecker.FunctionSignature(2, 3));
                    s_systemFunctions.Add("VerifySignedByAsymKey", new FunctionParametersCountChecker.FunctionSignature(3));
                    s_systemFunctions.Add("SignByCert", new FunctionParametersCountChecker.FunctionSignature(2, 3));
                    s_systemFunctions.Add("VerifySignedByCert", new FunctionParametersCountChecker.FunctionSignature(3));
                    s_systemFunctions.Add("DecryptByKeyAutoCert", new FunctionParametersCountChecker.FunctionSignature(3, 5));
                    s_systemFunctions.Add("ASSEMBLYPROPERTY", new FunctionParametersCountChecker.FunctionSignature(2));
                    s_systemFunctions.Add("PUBLISHINGSERVERNAME", new FunctionParametersCountChecker.FunctionSignature(0));
                    s_systemFunctions.Add("ORIGINAL_LOGIN", new FunctionParametersCountChecker.FunctionSignature(0));
                    s_systemFunctions.Add("APPLOCK_MODE", new FunctionParametersCountChecker.FunctionSignature(3));
                    s_systemFunctions.Add("APPLOCK_TEST", new FunctionParametersCountChecker.FunctionSignature(4));
                    s_systemFunctions.Add("CONNECTIONPROPERTY", new FunctionParametersCountChecker.FunctionSignature(1));
                    s_systemFunctions.Add("CONTEXT_INFO", new FunctionParametersCountChecker.FunctionSignature(0));
                    s_systemFunctions.Add("CURRENT_REQUEST_ID", new FunctionParametersCountChecker.FunctionSignature(0));
                    s_systemFunctions.Add("DecryptByKeyAutoAsymKey", new FunctionParametersCountChecker.FunctionSignature(3, 5));
                    s_systemFunctions.Add("GET_FILESTREAM_TRANSACTION_CONTEXT", new FunctionParametersCountChecker.FunctionSignature(0));
                    s_systemFunctions.Add("GET_TRANSMISSION_STATUS", new FunctionParametersCountChecker.FunctionSignature(1));
                    s_systemFunctions.Add("GROUPING_ID", new FunctionParametersCountChecker.FunctionSignature(1, 21));
                    s_systemFunctions.Add("HashBytes", new FunctionParametersCountChecker.FunctionSignature(2));
                    s_systemFunctions.Add("LOGINPROPERTY", new FunctionParametersCountChecker.FunctionSignature(2));
                    s_systemFunctions.Add("NEWSEQUENTIALID", new FunctionParametersCountChecker.FunctionSignature(0));
                    s_systemFunctions.Add("OBJECT_DEFINITION", new FunctionParametersCountChecker.FunctionSignature(1));
                    s_systemFunctions.Add("OBJECT_SCHEMA_NAME", new FunctionParametersCountChecker.FunctionSignature(1, 2));
                    s_systemFunctions.Add("ORIGINAL_DB_NAME", new FunctionParametersCountChecker.FunctionSignature(0));
                    s_systemFunctions.Add("SWITCHOFFSET", new FunctionParametersCountChecker.FunctionSignature(2));
                    s_systemFunctions.Add("SYSDATETIME", new FunctionParametersCountChecker.FunctionSignature(0));
                    s_systemFunctions.Add("SYSDATETIMEOFFSET", new FunctionParametersCountChecker.FunctionSignature(0));
                    s_systemFunctions.Add("SYSUTCDATETIME", new FunctionParametersCountChecker.FunctionSignature(0));
                    s_systemFunctions.Add("TERTIARY_WEIGHTS", new FunctionParametersCountChecker.FunctionSignature(1));
                    s_systemFunctions.Add("TODATETIMEOFFSET", new FunctionParametersCountChecker.FunctionSignature(2));
                    s_systemFunctions.Add("xml_schema_namespace", new FunctionParametersCountChecker.FunctionSignature(2, 3));
                    // The only entry with a negative count, giving a minimum and maximum of -1;
                    // NotAllowedParameters is true for it, so Check reports the opening
                    // parenthesis instead of checking a count.
                    s_systemFunctions.Add("SYSTEM_USER", new FunctionParametersCountChecker.FunctionSignature(-1));

                    // Entries are not ordered in any way the lookup depends on; a new name can be
                    // added anywhere, as long as it is not already present under case-insensitive
                    // comparison.
                    s_systemFunctions.Add("TRANSLATE", new FunctionParametersCountChecker.FunctionSignature(3));
                    s_systemFunctions.Add("STRING_AGG", new FunctionParametersCountChecker.FunctionSignature(2));
                    s_systemFunctions.Add("CURRENT_TRANSACTION_ID", new FunctionParametersCountChecker.FunctionSignature(0));
                    s_systemFunctions.Add("DECOMPRESS", new FunctionParametersCountChecker.FunctionSignature(1));
                    s_systemFunctions.Add("COMPRESS", new FunctionParametersCountChecker.FunctionSignature(1));
                    s_systemFunctions.Add("SESSION_CONTEXT", new FunctionParametersCountChecker.FunctionSignature(1));
                    s_systemFunctions.Add("STRING_ESCAPE", new FunctionParametersCountChecker.FunctionSignature(2));
                    s_systemFunctions.Add("STRING_SPLIT", new FunctionParametersCountChecker.FunctionSignature(2));
                    s_systemFunctions.Add("CERTENCODED", new FunctionParametersCountChecker.FunctionSignature(1));
                    s_systemFunctions.Add("CERTPRIVATEKEY", new FunctionParametersCountChecker.FunctionSignature(2, 3));
                    s_systemFunctions.Add("IS_ROLEMEMBER", new FunctionParametersCountChecker.FunctionSignature(1, 2));
                    s_systemFunctions.Add("OPENJSON", new FunctionParametersCountChecker.FunctionSignature(1, 2));
                    // The range 1 to 10 means a call with 11 or more counted arguments is reported
                    // with the interval message for 1 to 10.
                    s_systemFunctions.Add("CHOOSE", new FunctionParametersCountChecker.FunctionSignature(1,10));
                    s_systemFunctions.Add("ISJSON", new FunctionParametersCountChecker.FunctionSignature(1));
                    s_systemFunctions.Add("JSON_VALUE", new FunctionParametersCountChecker.FunctionSignature(2));
                    s_systemFunctions.Add("JSON_QUERY", new FunctionParametersCountChecker.FunctionSignature(1,2));
                    s_systemFunctions.Add("JSON_MODIFY", new FunctionParametersCountChecker.FunctionSignature(3));
                    s_systemFunctions.Add("DATEDIFF_BIG", new FunctionParametersCountChecker.FunctionSignature(3));
                    s_systemFunctions.Add("CRYPT_GEN_RANDOM", new FunctionParametersCountChecker.FunctionSignature(1, 2));
                    // The fixed count of 1 is tested against the number of expression tokens found
                    // under the list, not against any other part of the call's syntax.
                    s_systemFunctions.Add("TRY_CAST", new FunctionParametersCountChecker.FunctionSignature(1));
                    s_systemFunctions.Add("CUME_DIST", new FunctionParametersCountChecker.FunctionSignature(0));
                    // Accepts 0 or 1 counted arguments, so both a bare call and a single-argument
                    // call pass this check.
                    s_systemFunctions.Add("FIRST_VALUE", new FunctionParametersCountChecker.FunctionSignature(0,1));
                    s_systemFunctions.Add("LAG", new FunctionParametersCountChecker.FunctionSignature(1, 3));
                    s_systemFunctions.Add("LAST_VALUE", new FunctionParametersCountChecker.FunctionSignature(0,1));
                    s_systemFunctions.Add("LEAD", new FunctionParametersCountChecker.FunctionSignature(1, 3));
                    s_systemFunctions.Add("PERCENT_RANK", new FunctionParametersCountChecker.FunctionSignature(0));
                    // The last entry; a count of 11 or more is reported with the interval 2 to 10,
                    // and so is a single argument.
                    s_systemFunctions.Add("CONCAT_WS", new FunctionParametersCountChecker.FunctionSignature(2, 10));

                }
                // Returns the shared dictionary, which is fully populated on every call after the
                // first.
                return s_systemFunctions;
            }
        }
    }
}
