using System.Collections.Generic;
using SelsaRen.Common.Formatting.Refactoring.Refactors.RefactorTextObject;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.ChangeTableStructure
{
    /// <summary>
    /// Shared across one processed object: maps each computed column name to the column names its
    /// expression references.
    /// </summary>
    internal class ComputedColumnsDependenciesContext : RefactorTextObjectGlobalContext
    {
        /// <summary>
        /// Columns dependencies dictionary
        /// </summary>
        private readonly Dictionary<string, List<string>> m_columnsDependencies;

        /// <summary>
        /// Class constructor
        /// </summary>
        /// <param name="helper">Refactor text object helper</param>
        /// <param name="processedObject">Sql object</param>
        public ComputedColumnsDependenciesContext(RefactorTextObjectHelper helper, 
            SqlObject processedObject) : base(helper, processedObject)
        {
            // Uses the default comparer, so names differing only in case are separate keys.
            m_columnsDependencies = new Dictionary<string, List<string>>();
        }

        /// <summary>
        /// Gets the columns dependencies
        /// </summary>
        internal Dictionary<string, List<string>> ColumnsDependencies
        {
            get { return m_columnsDependencies; }
        }
    }
}
