using SelsaRen.Common.Dependency;
using SelsaRen.Common.Documenter.Contexts;
using SelsaRen.Common.Documenter.Generators;
using SelsaRen.Common.Documenter.Internal.DataSources;

namespace SelsaRen.Common.Documenter.Internal.ColumnGenerators
{
    /// <summary>
    /// Cell generator that links a Dependency2 directly, since it already is the dependency the
    /// base class links to.
    /// </summary>
    internal class TableColumnLinkDependency2Generator : TableColumnLinkDependencyObjectGenerator<Dependency2>
    {
        /// <summary>
        /// Initializes a new instance with dependency description and caption
        /// </summary>
        /// <param name="getLinkToDependency2Object">Method that returns description of link</param>
        /// <param name="caption">Column caption</param>
        internal TableColumnLinkDependency2Generator(GetLinkToDependencyObject getLinkToDependency2Object, string caption) : base(getLinkToDependency2Object, caption)
        {
		}

        /// <summary>
        /// Generates a column content
        /// </summary>
        /// <param name="generator">Document generator</param>
        /// <param name="context">Database context</param>
        /// <param name="obj">Dependency data</param>
        public override void InsertDataInCell(DocumentGenerator generator, IDatabaseContext<IDatabaseDatasource> context, Dependency2 obj)
        {
            // No null check here; the base method throws ArgumentNullException for a null
            // dependency.
            InsertLinkToDependencyObject(generator, context, obj);
        }
    }
}
