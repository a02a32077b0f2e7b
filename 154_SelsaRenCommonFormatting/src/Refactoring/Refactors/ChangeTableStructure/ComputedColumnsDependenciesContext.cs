/*
 * Holds the shared computed-column dependency map, from a computed column's name to the names of
 * the columns its expression uses.
 */
using System.Collections.Generic;
using SelsaRen.Common.Formatting.Refactoring.Refactors.RefactorTextObject;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.ChangeTableStructure
{
    internal class ComputedColumnsDependenciesContext : RefactorTextObjectGlobalContext
    {
        public ComputedColumnsDependenciesContext(RefactorTextObjectHelper helper, SqlObject processedObject) : base(helper, processedObject)
        {
            // Built with the default string comparer, so key lookups are case-sensitive and
            // ordinal.
            ColumnsDependencies = new Dictionary<string, List<string>>();
        }

        internal Dictionary<string, List<string>> ColumnsDependencies { get; }
    }
}
