/*
 * Carries a single list of column names alongside the base global context for a processed SQL
 * object.
 */
using System.Collections.Generic;
using SelsaRen.Common.Formatting.Refactoring.Refactors.RefactorTextObject;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.ChangeTableStructure
{
    internal class DmlTriggerColumnDependenciesContext : RefactorTextObjectGlobalContext
    {
        /// <summary>
        /// DML trigger columns dependency
        /// </summary>
        private readonly List<string> m_columnsDependencies;

        /// <summary>
        /// The list is created once here and the field is readonly, so the property always returns
        /// this same instance. Callers add to it directly, and no copy is made.
        /// </summary>
        public DmlTriggerColumnDependenciesContext(RefactorTextObjectHelper helper, SqlObject processedObject)
            :base(helper, processedObject)
        {
            m_columnsDependencies = new List<string>();
        }

        /// <summary>
        /// Gets the column dependencies.
        /// </summary>
        /// <value>The column dependencies.</value>
        internal List<string> ColumnsDependencies
        {
            get { return m_columnsDependencies; }
        }
    }
}
