/*
 * Collects the outputs of statement analysis: a trigger statement, the current nested statement
 * and a FROM statement. Each is null until set.
 */
using SelsaRen.Common.Formatting.Autocomplete.Helpers.SplitByStatement;


namespace SelsaRen.Common.Formatting.Autocomplete.Types
{
    internal class AnalyzeStatementsResult
    {
        public CreateAlterTriggerStatement CreateAlterTriggerStatement { get; set; }
        public Statement CurrentNestedStatement { get; set; }
        public Statement FromStatement { get; set; }
    }
}
