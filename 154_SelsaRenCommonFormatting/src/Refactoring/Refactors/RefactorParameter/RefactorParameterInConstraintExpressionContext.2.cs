/*
 * Carries one rewritten expression text for a constraint or default from the processor back to its
 * caller.
 */
using SelsaRen.Common.Refactoring.Refactors;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.RefactorParameter
{
    /// <summary>
    /// Defines context for the expression of a constraint or default.
    /// </summary>
    internal class RefactorParameterInConstraintExpressionContext : RefactorContext
    {
        /// <summary>
        /// Stays null unless a processor detected a change and stored the new text.
        /// </summary>
        private string m_expression;

        internal RefactorParameterInConstraintExpressionContext()
        {
            m_expression = null;
        }

        internal string Expression
        {
            get
            {
                return m_expression;
            }
            set
            {
                m_expression = value;
            }
        }
    }
}
