/*
 * The global context for a parameter refactoring: the text-object global context plus the
 * ParameterAction to run. The processors above also read and reset its Modified flag.
 */
using SelsaRen.Common.Formatting.Refactoring.Refactors.RefactorTextObject;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.RefactorParameter
{
    internal class RefactorParameterContext : RefactorTextObjectGlobalContext
    {
        public RefactorParameterContext(ParameterAction parameterAction, RefactorParameterHelper helper, SqlObject processedObject)
            : base(helper, processedObject)
        {
            ParameterAction = parameterAction;
        }

        public ParameterAction ParameterAction { get; }
    }
}
