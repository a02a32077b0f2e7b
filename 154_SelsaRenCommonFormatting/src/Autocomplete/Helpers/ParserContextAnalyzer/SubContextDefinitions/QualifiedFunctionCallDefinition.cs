/*
 * Object name definition that also carries the nonterminal token holding the parameters. The token
 * may be null when the analyzer found no such token.
 */
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Formatting.Autocomplete.Types;
using SelsaRen.Common.Formatting.Autocomplete.Helpers;

namespace SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer.SubContextDefinitions
{
    internal class QualifiedFunctionCallDefinition : ObjectNameSubContextDefinition
    {
        #region Constructors

        internal QualifiedFunctionCallDefinition(string name, NonterminalToken parameters)
            : base(name)
        {
            ParametersToken = parameters;
        }

        #endregion

        #region Properties

        internal NonterminalToken ParametersToken { get; }

        #endregion
    }
}
