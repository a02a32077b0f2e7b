/*
 * Abstract base for the operations a parameter refactoring runs, carrying the MetadataHelper it
 * needs. Subclasses implement three hooks: one for a declared parameter list, one for a call's
 * argument list wrapped in ExecutedParameters, and one for a single variable usage.
 */
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.RefactorParameter
{
    internal abstract class ParameterAction
    {
        internal ParameterAction(MetadataHelper metadataHelper)
        {
            MetadataHelper = metadataHelper;
        }

        protected internal MetadataHelper MetadataHelper { get; }

        internal abstract bool ProcessDeclareParameters(ExecutedParameters parameters, NonterminalToken statement, NonterminalToken parameterListToken, bool isFunction);
        internal abstract bool ProcessExecParameters(ExecutedParameters parameters, NonterminalToken statement, NonterminalToken parameterListToken, bool isQualifiedFunction);
        internal abstract bool ProcessUsageParameter(TerminalToken variable);
    }
}
