/*
 * Turns report query markup into parameterised SQL and runs it through Generator's fetch
 * callbacks. PrepareQuery converts the markup to plain text, lets SqlParameterHandler substitute
 * the parameter references, and collects the resulting names and values into a dictionary.
 * FetchData and FetchDataAsDictionaries call it before fetching and wrap any failure together with
 * the query text. RemoveOrderBy and ToStringCells are standalone helpers for query strings and
 * fetched rows.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using SelsaRen.Monitor.Reporting.Expressions;
using SelsaRen.Monitor.Reporting.Model;

namespace SelsaRen.Monitor.Reporting.InputOutput
{
    public static class DataSourceHelper
    {
        public static void PrepareQuery(string ardlSqlQuery, Dictionary<string, object> reportParameters,
            out Dictionary<string, object> sqlParameters, out string sqlQuery)
        {
            ParameterExpression parameterExp =
                ComputeSqlParameterExpression(ardlSqlQuery, reportParameters);

            sqlQuery = parameterExp.EvaluatedString;

            sqlParameters = new Dictionary<string, object>();

            // IdDirect is copied first when the report has it, so a same-named replacement from
            // the query is skipped by the duplicate check below.
            if (reportParameters.ContainsKey("IdDirect"))
                sqlParameters.Add("IdDirect", reportParameters["IdDirect"]);

            // EntryTextReplacements and EvaluatedValues are read at the same index. A name that
            // occurs more than once keeps its first value.
            for (int i = 0; i < parameterExp.EvaluatedValues.Count; i++)
            {
                string name = parameterExp.EntryTextReplacements[i];

                if (!sqlParameters.ContainsKey(name))
                {
                    object value = parameterExp.EvaluatedValues[i];

                    sqlParameters.Add(name, value);
                }
            }
        }

        private static ParameterExpression ComputeSqlParameterExpression(string ardlSqlQuery, Dictionary<string, object> parameters)
        {
            ardlSqlQuery = ReadableXml.ToPlainText(ardlSqlQuery);
            return SqlParameterHandler.ConvertFull(ardlSqlQuery, parameters);
        }

        /// <summary>
        /// Remove the 'ORDER BY' unless there is a 'TOP' in the query
        /// </summary>
        public static string RemoveOrderBy(string sqlQuery)
        {
            // The query is returned unchanged when " TOP " appears anywhere in it, matched
            // case-insensitively.
            if (sqlQuery.IndexOf(" TOP ", StringComparison.InvariantCultureIgnoreCase) != -1) return sqlQuery;

            int orderIndex = sqlQuery.IndexOf("ORDER ", StringComparison.InvariantCultureIgnoreCase);

            if (orderIndex == -1) return sqlQuery;

            // Removes everything from ORDER up to the next newline but keeps the newline, so
            // "SELECT a\nORDER BY a\nGO" becomes "SELECT a\n\nGO". With no later newline,
            // everything from ORDER on is dropped.
            int nextLineIndex = sqlQuery.IndexOf('\n', orderIndex);

            if (nextLineIndex == -1) return sqlQuery.Remove(orderIndex); // last line

            return sqlQuery.Remove(orderIndex, nextLineIndex - orderIndex); // single line
        }

        public static List<object[]> FetchData( string ardlSqlQuery, Dictionary<string, object> reportParameters, bool addHeaderRow )
        {
            Dictionary<string, object> sqlParameters;
            string sqlQuery;

            PrepareQuery( ardlSqlQuery, reportParameters, out sqlParameters, out sqlQuery );

            try
            {
                return Generator.FetchDataCallback( sqlQuery, sqlParameters, addHeaderRow );
            }
            catch( Exception e )
            {
                // The message is "SQL error" followed directly by the SQL text, and the original
                // exception is kept as the inner exception.
                throw new ApplicationException( "SQL error" + sqlQuery, e );
            }
        }

        public static List<Dictionary<string, object>> FetchDataAsDictionaries( string ardlSqlQuery, Dictionary<string, object> reportParameters, bool addRowNumber )
        {
            Dictionary<string, object> sqlParameters;
            string sqlQuery;

            PrepareQuery( ardlSqlQuery, reportParameters, out sqlParameters, out sqlQuery );

            try
            {
                return Generator.FetchDataAsDictionariesCallback( sqlQuery, sqlParameters, addRowNumber );
            }
            catch( Exception e )
            {
                throw new ApplicationException( "SQL error" + sqlQuery, e );
            }
        }

        public static List<string[]> ToStringCells(List<object[]> cells)
        {
            var result = new List<string[]>( cells.Count );
            for( int rowIndex = 0; rowIndex < cells.Count; rowIndex++ )
            {
                // Each row array takes the first row's length.
                var row = new string[ cells[0].Length ];
                for( int cellIndex = 0; cellIndex < cells[rowIndex].Length; cellIndex++ )
                {
                    var cellObject = cells[rowIndex][cellIndex];
                    // Doubles and decimals are rounded to 4 places and printed in the invariant
                    // culture, so 3.14159 gives "3.1416". Any other value uses its own ToString.
                    if( cellObject is double || cellObject is decimal)
                        row[cellIndex] = Math.Round(Convert.ToDouble(cellObject), 4).ToString(CultureInfo.InvariantCulture);
                    else
                        row[cellIndex] = cellObject.ToString();
                }
                result.Add( row );
            }
            return result;
        }
    }
}
