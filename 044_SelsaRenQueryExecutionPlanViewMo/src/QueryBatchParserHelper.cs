using Microsoft.SqlServer.Management.SqlParser.Common;
using Microsoft.SqlServer.Management.SqlParser.Parser;
using Microsoft.SqlServer.Management.SqlParser.SqlCodeDom;
using System.Collections.Generic;
using System.Linq;

namespace SelsaRen.QueryExecutionPlan.ViewModel
{
    /// <summary>
    /// Allows split of the query batches using <see cref="Parser">parsed SQL
    /// statements</see>, and processing them in the future
    /// </summary>
    public class QueryBatchParserHelper
    {
        #region Fields

        /// <summary>
        /// SQL Server batch separator
        /// </summary>
        private const string GoKeyword = "GO";

        #endregion

        #region Methods

        /// <summary>
        /// Uses <see cref="Parser"> parser</see> to split
        /// given query into batches
        /// </summary>
        /// <returns>List of SQL query batches</returns>
        public static List<string> SplitToBatches(string query)
        {
            // Each script child is one batch between GO separators; empty or whitespace-only
            // batches, such as text after a trailing GO, are dropped, so an empty query gives an
            // empty list.
            return GetQueryParseResult(query)
                .Script
                .Children
                .Select(s => s.Sql)
                .Where(s => !string.IsNullOrEmpty(s) && !string.IsNullOrWhiteSpace(s))
                .ToList();
        }

        /// <summary>
        /// Uses <see cref="Parser"> parser</see> to parse given query 
        /// using <see cref="ParseOptions">parsing options</see>
        /// </summary>
        /// <returns>Parsed SQL query object</returns>
        public static ParseResult GetQueryParseResult(string query)
        {
            // GO is passed as the batch separator, so it splits batches instead of being parsed as
            // a statement.
            var parseOptions = new ParseOptions(GoKeyword)
            {
                // SQL Server 2017 is the highest version available
                CompatibilityLevel = DatabaseCompatibilityLevel.Version140,
                TransactSqlVersion = TransactSqlVersion.Version140
            };

            return Parser.Parse(query, parseOptions);
        }

        #endregion
    }
}
