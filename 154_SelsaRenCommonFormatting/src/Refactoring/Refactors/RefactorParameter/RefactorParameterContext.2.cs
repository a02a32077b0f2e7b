/*
 * Extends the text-object refactor context with the ParameterAction that the parameter refactors
 * fetch from it, so one context instance carries the helper, the processed object and that action.
 */
using SelsaRen.Common.Formatting.Refactoring.Refactors.RefactorTextObject;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.RefactorParameter
{
   internal class RefactorParameterContext :  RefactorTextObjectGlobalContext
    {
        private readonly ParameterAction m_parameterAction;

        public RefactorParameterContext(ParameterAction parameterAction, RefactorParameterHelper helper, 
            SqlObject processedObject) : base(helper, processedObject)
        {
            m_parameterAction = parameterAction;
        }

        public ParameterAction ParameterAction
        {
        	get { return m_parameterAction; }
        }
    }
}
