using SelsaRen.Common.Refactoring.Types;

namespace SelsaRen.Common.Refactoring
{
    /// <summary>
    /// Provides parameters for Encapsulate refactoring action.
    /// </summary>
    public class EncapsulateRefactoringParameters
    {
        private string source;
        private string selectedTextFromQuery;
        private Location beginSelection;
        private Location endSelection;
        private string schema;
        private string name;
        private bool modifySource;

        /// <summary>
        /// Provides parameters for Encapsulate refactoring action.
        /// </summary>
        /// <param name="source">Query from which fragment should be encapsulated.</param>
        /// <param name="selectedTextFromQuery">Text of the query which should be encapsulated.</param>
        /// <param name="beginSelection">Selection begin location.</param>
        /// <param name="endSelection">Selection end location.</param>
        /// <param name="schema">Schema where view should be created.</param>
        /// <param name="name">View name.</param>
        /// <param name="modifySource">If set to true refactoring object replace selection with created view.</param>
        public EncapsulateRefactoringParameters(string source, string selectedTextFromQuery, Location beginSelection,
                                                Location endSelection, string schema, string name, bool modifySource)
        {
            // Only stores what it is given; nothing here checks that the selection lies inside
            // Source or that Schema and Name are non-empty.
            this.selectedTextFromQuery = selectedTextFromQuery;
            this.source = source;
            // Begin and end are kept as separate locations, so the caller decides whether the end
            // is inclusive; no order between them is enforced.
            this.beginSelection = beginSelection;
            this.endSelection = endSelection;
            this.schema = schema;
            this.name = name;
            // When false, the view is created but the source query text is left unchanged.
            this.modifySource = modifySource;
        }

        /// <summary>
        /// Gets or sets entire source query.
        /// </summary>
        /// <value>Entire source query.</value>
        public string Source { get { return source; } set { source = value; } }
        /// <summary>
        /// Gets or sets text of the query which should be encapsulated.
        /// </summary>
        /// <value>Text of the query which should be encapsulated.</value>
        public string SelectedTextFromQuery { get { return selectedTextFromQuery; } set { selectedTextFromQuery = value; } }
        /// <summary>
        /// Gets or sets location of selection begin.
        /// </summary>
        /// <value>Selection begin location.</value>
        public Location BeginSelection { get { return beginSelection; } set { beginSelection = value; } }
        /// <summary>
        /// Gets or sets location of selection end.
        /// </summary>
        /// <value>Selection end location.</value>
        public Location EndSelection { get { return endSelection; } set { endSelection = value; } }
        /// <summary>
        /// Gets or sets schema where view should be created.
        /// </summary>
        /// <value>Schema name.</value>
        public string Schema { get { return schema; } set { schema = value; } }
        /// <summary>
        /// Gets or sets view name.
        /// </summary>
        /// <value>View name.</value>
        public string Name { get { return name; } set { name = value; } }
        /// <summary>
        /// Gets or sets value indicating if source should be modified.
        /// If true it shouldbe replaced with created view.
        /// </summary>
        /// <value>True if source should be replaced; otherwise, false.</value>
        public bool ModifySource { get { return modifySource; } set { modifySource = value; } }
    }
}
