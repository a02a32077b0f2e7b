/*
 * Holds the parse results produced for one parser version, exposed as an enumeration over the
 * internal list.
 */
using SelsaRen.Common.SyncScriptBuilder.Properties;
using SelsaRen.Common.SyncScriptBuilder.Sql;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SelsaRen.Common.SyncScriptBuilder.Source
{
    public class ParseResultCollection
    {
        private readonly List<ParseResult> m_results = new List<ParseResult>();

        public IEnumerable<ParseResult> Results
        {
            get { return m_results; }
        }

        public SqlServerVersion ParserVersion { get; private set; }

        /// <summary>
        /// Leaves the list empty and ParserVersion at its default value.
        /// </summary>
        internal ParseResultCollection()
        {
            
        }

        /// <summary>
        /// params lets callers pass results inline; passing none gives an empty collection.
        /// </summary>
        internal ParseResultCollection(SqlServerVersion parserVersion, params ParseResult[] parseResults)
        {
            ParserVersion = parserVersion;
            AddRange(m_results, parseResults);
        }

        /// <summary>
        /// Validates the whole array before adding anything, so a null array or any null element
        /// throws and the list stays unchanged.
        /// </summary>
        private static void AddRange(List<ParseResult> results, params ParseResult[] expressions)
        {
            if (expressions == null)
                throw new ArgumentNullException("expressions");

            if (expressions.Any(source => source == null))
                throw new ArgumentNullException("expressions", Resources.Expressions_can_not_contain_null_values);

            results.AddRange(expressions);
        }
    }
}
