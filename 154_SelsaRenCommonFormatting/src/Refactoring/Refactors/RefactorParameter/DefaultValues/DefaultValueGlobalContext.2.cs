/*
 * Global refactor context that exposes one dictionary of parameter names and default-value text to
 * the loading refactor during a tree walk. It keeps a reference to the caller's dictionary, so
 * anything added through DefaultValues is visible to whoever built it.
 */
namespace SelsaRen.Common.Formatting.Refactoring.Refactors.RefactorParameter.DefaultValues
{
    using System.Collections.Generic;
    using Common.Refactoring.Refactors;

    internal class DefaultValueGlobalContext : GlobalRefactorContext
    {
        private readonly IDictionary<string, string> m_defaultValues;

        internal DefaultValueGlobalContext(IDictionary<string, string> defaultValues)
        {
            m_defaultValues = defaultValues;
        }

        internal IDictionary<string, string> DefaultValues
        {
            get { return m_defaultValues; }
        }
    }
}
