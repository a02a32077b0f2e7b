using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace SelsaRen.Monitor.Reporting.Expressions
{
    /// <summary>
    /// Converts tags like "{Parameter}" to SQL parameter references suitable for SQL statements' preparation.
    /// Helpful to achieve SQL injection prevention for SQL expressions that contain evaluation tags.
    /// </summary>
    public static class SqlParameterHandler
    {
        /// <summary>
        /// Makes a valid SQL Server parameter identifier from a given parameter entry
        /// </summary>
        /// <param name="entry">Parameter entry</param>
        /// <returns>SQL Server parameter identifier</returns>
        private static string ParameterEntryToSqlParameter(string entry)
        {
            // Example: "server.Id" becomes "@server_Id".
            return entry.Replace('.', '_').Insert(0, "@");
        }

        /// <summary>
        /// Converts a given parameter entry to SQL Server 'style', according to its type
        /// </summary>
        /// <param name="expression">Caller <see cref="ParameterExpression"/> object</param>
        /// <param name="parameterEntry">Attribute entry to output</param>
        /// <param name="evaluatedValue">Value to convert</param>
        /// <param name="openingIndex">Opening brace index</param>
        /// <param name="closingIndex">Closing brace index</param>
        /// <returns>String representation of a given parameter entry, suitable for use with SQL Server</returns>
        private static EvaluatedParameterEntry ConvertToSQLServerStyle(ParameterExpression expression,
            string parameterEntry, object evaluatedValue, int openingIndex, int closingIndex)
        {
            // Strings are checked before IEnumerable because a string is also a sequence of
            // characters and would otherwise be expanded into one parameter per character.
            if (evaluatedValue is string)
            {
                return new EvaluatedParameterEntry(evaluatedValue, ParameterEntryToSqlParameter(parameterEntry));
            }

            var enumerable = evaluatedValue as IEnumerable;
            if (enumerable != null)
            {
                List<object> values = enumerable.Cast<object>().ToList();

                // An empty list writes NULL and adds no parameters, so "IN ( {ids} )" becomes "IN
                // ( NULL )" and matches no rows.
                if (values.Count == 0)
                {
                    return new EvaluatedParameterEntry(values, new List<string>(), "NULL");
                }

                string prefix = ParameterEntryToSqlParameter(parameterEntry);
                // Example: three values for "ids" give "@ids0, @ids1, @ids2", suitable for an IN
                // list.
                List<string> textReplacements = values.Select((p, i) => $"{prefix}{i}")
                    .ToList();

                return new EvaluatedParameterEntry(values, textReplacements,
                    string.Join(", ", textReplacements));
            }

            return new EvaluatedParameterEntry(evaluatedValue, ParameterEntryToSqlParameter(parameterEntry));
        }

        /// <summary>
        /// Validates and converts SQL Server parameter expressions to string.
        /// Returns a <see cref="ParameterExpression"/> object with all output properties
        /// discovered during the processing phase.
        /// </summary>
        /// <param name="src">SQL expression to convert</param>
        /// <param name="parameters">Parameters available to the <paramref name="src"/> SQL expression</param>
        /// <returns>Processed parameter expression</returns>
        public static ParameterExpression ConvertFull(string src, Dictionary<string, object> parameters)
        {
            // Braces here must be separated from the surrounding SQL by whitespace, so text such
            // as "N'{x}'" is rejected.
            ParameterExpression expression = new ParameterExpression(src, parameters)
            { RequireWhitespaceAfterClosing = true, RequireWhitespaceBeforeOpening = true };
            ExpressionHandler.Process(expression, ConvertToSQLServerStyle);

            return expression;
        }

        /// <summary>
        /// Validates and converts SQL Server parameter expressions to string.
        /// </summary>
        /// <param name="src">SQL expression to convert</param>
        /// <param name="parameters">Parameters available to the <paramref name="src"/> SQL expression</param>
        /// <returns>parameterized SQL query string</returns>
        public static string ConvertString(string src, Dictionary<string, object> parameters)
        {
            return ConvertFull(src, parameters).EvaluatedString;
        }
    }
}
