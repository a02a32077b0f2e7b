using System.Collections.Generic;
using SelsaRen.Common.Formatting.SyntaxHighlighting;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.Refactoring.Refactors.FindUnsedVariables;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.FindUnsedVariables
{
    /// <summary>
    /// Context for FindUnusedVariableInQuery
    /// </summary>
    internal class FindUnusedVariableContext : RefactorContext
    {
        /// <summary>
        /// Gets objects with info about variable's use
        /// </summary>
        public List<BaseVariableUsage> Variables
        {
            get
            {
                // This is the live list, not a copy; the helper sorts it in place later, so
                // insertion order does not decide processing order.
                return m_variables;
            }
        }

        /// <summary>
        /// Add info about variable's use
        /// </summary>
        /// <param name="usage">Variable's use</param>
        internal void AddVariableUsages(BaseVariableUsage usage)
        {
            m_variables.Add(usage);
        }

        /// <summary>
        /// Add info about start of variable's use
        /// </summary>
        /// <param name="location">Location of use</param>
        internal void StartVariableUsages(SelsaRen.Common.GrammarParser.Location location)
        {
            // Begin and end markers are converted to the highlighting location type so they sort
            // against the other usages.
            m_variables.Add(new BaseVariableUsage(new SelsaRen.Common.Formatting.SyntaxHighlighting.Location(location),
                VariableUsageType.BeginBlock));
        }

        /// <summary>
        /// Add info about end of variable's use
        /// </summary>
        /// <param name="location">Location of use</param>
        internal void FinishVariableUsages(SelsaRen.Common.GrammarParser.Location location)
        {
            // Every finish marker pops a scope when the results are processed, so each finish has
            // to be matched by an earlier start.
            m_variables.Add(new BaseVariableUsage(new SelsaRen.Common.Formatting.SyntaxHighlighting.Location(location),
                VariableUsageType.EndBlock));
        }

        private readonly List<BaseVariableUsage> m_variables = new List<BaseVariableUsage>();
    }
}
