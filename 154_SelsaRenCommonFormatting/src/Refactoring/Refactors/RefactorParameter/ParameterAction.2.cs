/*
 * Base for the actions that the parameter refactors call. One method handles the arguments of a
 * call, one the parameter list of a function header, and one a single variable token in a body.
 * The call and header refactors mark the context modified when their method returns true. The
 * metadata helper passed in is kept for subclasses.
 */
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.RefactorParameter
{
	internal abstract class ParameterAction
	{
		private readonly MetadataHelper m_metadataHelper;

		internal abstract bool ProcessExecParameters(ExecutedParameters parameters,
			NonterminalToken statement, NonterminalToken parameterListToken, bool isQualifiedFunction);
		
		internal abstract bool ProcessDeclareParameters(ExecutedParameters parameters,
			 NonterminalToken statement, NonterminalToken parameterListToken, bool isFunction);
        
		internal abstract bool ProcessUsageParameter(TerminalToken variable);

		internal ParameterAction(MetadataHelper metadataHelper)
		{
			m_metadataHelper = metadataHelper;
		}

		protected internal MetadataHelper MetadataHelper
		{
			get { return m_metadataHelper; }
		}

	}
}
