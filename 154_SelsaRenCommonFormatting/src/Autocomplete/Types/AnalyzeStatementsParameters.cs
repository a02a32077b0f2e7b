/*
 * Bundles what statement analysis needs into one read-only object: the script split by GO, the
 * script split into statements, a list of statement strings and two statement lists.
 */
using SelsaRen.Common.Formatting.Autocomplete.Helpers.SplitByStatement;
using System.Collections.Generic;


namespace SelsaRen.Common.Formatting.Autocomplete.Types
{
    internal class AnalyzeStatementsParameters
    {
        /// <summary>
        /// Only the references are stored, so the lists stay shared with the caller.
        /// </summary>
        internal AnalyzeStatementsParameters(
            SplitByGoResult splitByGoResult, 
            SplitByStatementResult splitByStatementResult, 
            List<string> tryStatements, 
            List<Statement> statementsForAnalyze, 
            List<Statement> statementsForAliases)
        {
            this.SplitByGoResult = splitByGoResult;
            this.SplitByStatementResult = splitByStatementResult;
            this.TryStatements = tryStatements;
            this.StatementsForAnalyze = statementsForAnalyze;
            this.StatementsForAliases = statementsForAliases;
        }

        public SplitByGoResult SplitByGoResult { get; }
        public SplitByStatementResult SplitByStatementResult { get; }
        public List<Statement> StatementsForAliases { get; }
        public List<Statement> StatementsForAnalyze { get; }
        public List<string> TryStatements { get; }
    }
}
