/*
 * Carries one statement to analyse, the star column token to look for, and the options that steer
 * processing. The two-argument constructor, as LoadColumnsHelper uses it, leaves the other options
 * at their defaults: false, null and level 0. All values are read-only after construction.
 */
using SelsaRen.Common.Formatting.Autocomplete.Types;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.Autocomplete.Helpers.Columns
{
    internal class ProcessingItem
    {
        /// <summary>
        /// LoadColumnsHelper uses this constructor for the synthetic trees it builds.
        /// </summary>
        internal ProcessingItem(NonterminalToken statement, Token starColumnToken)
        {
            Statement = statement;
            StarColumnToken = starColumnToken;
        }

        internal ProcessingItem(NonterminalToken statement, Token starColumnToken, ObjectName indefiniteDs,
            bool useWithAliases, bool generateOnlyDestinationDs, bool generateHints, int queryLevel)
        {
            Statement = statement;
            StarColumnToken = starColumnToken;
            IndefiniteDs = indefiniteDs;
            UseWithAliases = useWithAliases;
            GenerateOnlyDestinationDs = generateOnlyDestinationDs;
            GenerateHints = generateHints;
            QueryLevel = queryLevel;
        }

        internal bool GenerateHints { get; }
        internal bool GenerateOnlyDestinationDs { get; }
        internal ObjectName IndefiniteDs { get; }
        internal int QueryLevel { get; }
        internal Token StarColumnToken { get; }
        internal NonterminalToken Statement { get; }
        internal bool UseWithAliases { get; }
    }
}
