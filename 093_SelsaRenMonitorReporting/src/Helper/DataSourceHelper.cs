/*
 * Turns a report's template query into a parameterized SQL statement plus its parameter
 * dictionary, and forwards finished statements to the data-fetch callbacks on ReportGenerator.
 * PrepareQuery restores comparison signs with ReadableXml.ToPlainText, lets
 * SqlParameterHandler.ConvertFull replace each brace entry with @-prefixed names while collecting
 * their values, then pairs names with values by position.
 */
using System.Collections.Generic;
using SelsaRen.Monitor.Reporting.Expressions;
using SelsaRen.Monitor.Reporting.InputOutput;
using SelsaRen.Monitor.Reporting.Model.ReportParams;

namespace SelsaRen.Monitor.Reporting.Helper
{
    public static class DataSourceHelper
    {
        public static void PrepareQuery(string ardlSqlQuery, Dictionary<string, object> reportParameters,
            out Dictionary<string, object> sqlParameters, out string sqlQuery)
        {
            ParameterExpression parameterDataSource = ComputeSqlParameterExpression(ardlSqlQuery, reportParameters);

            sqlQuery = parameterDataSource.EvaluatedString;
            sqlParameters = new Dictionary<string, object>();

            // A "server" entry adds DirectServerId, which is Guid.Empty when the value is null or
            // not a SelectedInstance; this key has no "@" prefix, so it cannot clash with the
            // generated names.
            if (reportParameters.ContainsKey("server"))
            {
                SelectedInstance selectedInstance = reportParameters["server"] as SelectedInstance;
                sqlParameters.Add(
                    "DirectServerId",
                    selectedInstance?.Id ?? System.Guid.Empty
                );
            }

            // Both lists grow in step, one name per value, so index i pairs them; a list entry
            // such as {ids} holding 3 and 7 yields @ids0 and @ids1, and an entry repeated in the
            // query keeps its first value.
            for (int i = 0; i < parameterDataSource.EvaluatedValues.Count; i++)
            {
                string param = parameterDataSource.EntryTextReplacements[i];
                if (!sqlParameters.ContainsKey(param))
                {
                    object paramValue = parameterDataSource.EvaluatedValues[i];
                    sqlParameters.Add(param, paramValue);
                }
            }
        }

        private static ParameterExpression ComputeSqlParameterExpression(
            string ardlSqlQuery, Dictionary<string, object> parameters)
        {
            ardlSqlQuery = ReadableXml.ToPlainText(ardlSqlQuery);
            ParameterExpression parameterDataSource =
                SqlParameterHandler.ConvertFull(ardlSqlQuery, parameters);
            return parameterDataSource;
        }

        public static List<object[]> FetchData(
            string sqlQuery, Dictionary<string, object> sqlParameters, bool addHeaderRow)
        {
            return ReportGenerator.FetchDataCallback.Invoke(sqlQuery, sqlParameters, addHeaderRow);
        }

        public static List<Dictionary<string, object>> FetchDataAsDictionaries(string sqlQuery, Dictionary<string, object> sqlParameters, bool addRowNumber = false)
        {
            return ReportGenerator.FetchDataAsDictionariesCallback.Invoke(sqlQuery, sqlParameters, addRowNumber);
        }
    }
}
