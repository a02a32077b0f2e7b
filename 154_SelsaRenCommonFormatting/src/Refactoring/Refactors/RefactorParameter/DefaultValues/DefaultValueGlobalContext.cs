/*
 * Carries the parameter-name to default-value map through one loading pass, so
 * DefaultValueLoadingRefactor fills the dictionary that DefaultValueLoadingHelper.Load returns.
 */
using System.Collections.Generic;
using SelsaRen.Common.Refactoring.Refactors;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.RefactorParameter.DefaultValues
{
    internal class DefaultValueGlobalContext : GlobalRefactorContext
    {
        internal DefaultValueGlobalContext(IDictionary<string, string> defaultValues)
        {
            DefaultValues = defaultValues;
        }

        internal IDictionary<string, string> DefaultValues { get; }
    }
}
