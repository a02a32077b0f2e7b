using System;
using SelsaRen.Common.Dependency;
using SelsaRen.Common.Documenter.Contexts;
using SelsaRen.Common.Documenter.Generators;
using SelsaRen.Common.Documenter.Internal.DataSources;

namespace SelsaRen.Common.Documenter.Internal.ColumnGenerators
{
    /// <summary>
    /// Column generator for column dependent objects
    /// </summary>
    internal class TableColumnLinkColumnDependencyGenerator : TableColumnLinkDependencyObjectGenerator<ColumnDependencyData>
    {
        /// <summary>
        /// Initializes a new instance of the TableColumnLinkColumnDependencyGenerator class with dependency description and caption
        /// </summary>
        /// <param name="getLinkToDependency2Object">Method that returns link description of dependency base object</param>
        /// <param name="caption">Column caption</param>
        internal TableColumnLinkColumnDependencyGenerator(GetLinkToDependencyObject getLinkToDependency2Object, string caption) : base(getLinkToDependency2Object, caption)
        {
        }

        /// <summary>
        /// Generates a link based on data
        /// </summary>
        /// <param name="generator">Document generator</param>
        /// <param name="context">Database context</param>
        /// <param name="obj">Column dependency data</param>
        public override void InsertDataInCell(DocumentGenerator generator, IDatabaseContext<IDatabaseDatasource> context, ColumnDependencyData obj)
        {
            if (obj == null)
            {
                throw new ArgumentNullException(nameof(obj));
            }

            // Only the wrapped dependency object is linked; the rest of the column dependency data
            // is not shown in this cell.
            InsertLinkToDependencyObject(generator, context, obj.Object);
        }
    }
}
