/*
 * Collects, in one flat list, the markers that the detector refactors append while walking one
 * statement's parse tree. The block helpers convert a grammar location into the formatting
 * Location type and tag it EndBlock or BeginBlock, which later close and open scopes during
 * replay.
 */
using System.Collections.Generic;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.Refactoring.Refactors;
using SelsaRen.Common.Refactoring.Refactors.FindUnsedVariables;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.FindUnsedVariables
{
    internal class FindUnusedVariableContext : RefactorContext
    {
        public List<BaseVariableUsage> Variables { get; } = new List<BaseVariableUsage>();

        internal void AddVariableUsages(BaseVariableUsage usage)
        {
            Variables.Add(usage);
        }

        /// <summary>
        /// DetectNestedBlocksRefactor calls this and StartVariableUsages as a pair at each boundary
        /// of a nested statement.
        /// </summary>
        internal void FinishVariableUsages(Location location)
        {
            Variables.Add(new BaseVariableUsage(new SelsaRen.Common.Formatting.SyntaxHighlighting.Location(location),
                VariableUsageType.EndBlock));
        }

        internal void StartVariableUsages(Location location)
        {
            Variables.Add(new BaseVariableUsage(new SelsaRen.Common.Formatting.SyntaxHighlighting.Location(location),
                VariableUsageType.BeginBlock));
        }
    }
}
