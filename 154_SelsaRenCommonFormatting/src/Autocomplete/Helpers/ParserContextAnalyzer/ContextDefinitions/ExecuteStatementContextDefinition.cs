/*
 * Context definition for EXECUTE statements holding the name of the procedure called;
 * ProcedureName stays null until assigned, and ExactMatch is false unless exactContext is passed.
 */
using SelsaRen.Common.Formatting.Autocomplete.Types;

namespace SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer.ContextDefinitions
{
    internal class ExecuteStatementContextDefinition : ContextDefinition
    {
        internal ExecuteStatementContextDefinition(ParserContext contextType)
            : base(contextType)
        {
        }

        internal ExecuteStatementContextDefinition(ParserContext contextType, bool exactContext)
            : base(contextType, exactContext)
        {
        }

        public ObjectName ProcedureName { get; set; }
    }
}
