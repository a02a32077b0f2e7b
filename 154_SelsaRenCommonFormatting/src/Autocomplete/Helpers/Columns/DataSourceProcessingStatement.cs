/*
 * Pairs a split-out statement with a flag saying whether hints should be generated for it; both
 * values are fixed at construction.
 */
using SelsaRen.Common.Formatting.Autocomplete.Helpers.SplitByStatement;

namespace SelsaRen.Common.Formatting.Autocomplete.Helpers.Columns
{
    internal class DataSourceProcessingStatement
    {
        internal DataSourceProcessingStatement(Statement statement, bool generateHints)
        {
            Statement = statement;
            GenerateHints = generateHints;
        }

        internal bool GenerateHints { get; }
        internal Statement Statement { get; }
    }
}
