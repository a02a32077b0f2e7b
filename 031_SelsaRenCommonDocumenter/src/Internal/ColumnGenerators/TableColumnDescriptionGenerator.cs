using SelsaRen.Common.Documenter.Contexts;
using SelsaRen.Common.Documenter.Generators;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.Internal.DataSources;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Documenter.Internal.ColumnGenerators
{
    /// <summary>
    /// Column generator for sql object descriptions
    /// </summary>
    internal class TableColumnDescriptionGenerator : TableColumnGenerator<IDatabaseContext<IDatabaseDatasource>, SqlObject>,
        ITableColumnGenerator<IDatabaseContext<IDatabaseDatasource>, SqlSubObject>, IBaseTableColumnGenerator,
        ITableColumnGenerator<IDatabaseContext<IDatabaseDatasource>, SqlParameter>, ITableColumnGenerator<IDatabaseContext<IDatabaseDatasource>, SqlColumn>
    {
        /// <summary>
        /// Initializes a new instance of the TableColumnDescriptionGenerator class
        /// </summary>
        public TableColumnDescriptionGenerator()
            : this("Description")
        {
        }

        /// <summary>
        /// Initializes a new instance of the TableColumnDescriptionGenerator class with given caption
        /// </summary>
        /// <param name="caption">Caption of this column</param>
        public TableColumnDescriptionGenerator(string caption) : this(caption, (WidthDescription)null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the TableColumnDescriptionGenerator class with given caption and width
        /// </summary>
        /// <param name="caption">Caption of column</param>
        /// <param name="width">Width of column</param>
        public TableColumnDescriptionGenerator(string caption, WidthDescription width) : base(caption, width)
        {
        }

        #region Implementation of ITableColumnGenerator<in IDatabaseContext<IDatabaseDatasource>,in SqlColumn>

        /// <summary>
        /// The method generates the column content based on a database table column.
        /// </summary>
        /// <param name="generator">The document generator instance</param>
        /// <param name="context">The database context</param>
        /// <param name="obj">The database table column instance</param>
        public void InsertDataInCell(DocumentGenerator generator, IDatabaseContext<IDatabaseDatasource> context, SqlColumn obj)
        {
            // A null generator is skipped quietly, unlike most other generators here, which throw.
            generator?.InsertHtmlExtProp(GeneralHelper.GetDescription(obj, generator.Options));
        }

        #endregion

        #region Implementation of ITableColumnGenerator<in IDatabaseContext<IDatabaseDatasource>,in SqlParameter>

        /// <summary>
        /// Inserts cell data
        /// </summary>
        /// <param name="generator">Document generator</param>
        /// <param name="context">Database context</param>
        /// <param name="obj">Sql object</param>
        public void InsertDataInCell(DocumentGenerator generator, IDatabaseContext<IDatabaseDatasource> context, SqlParameter obj)
        {
            generator?.InsertHtmlExtProp(GeneralHelper.GetDescription(obj, generator.Options));
        }

        #endregion

        /// <summary>
        /// Insert cell data
        /// </summary>
        /// <param name="generator">Document generator</param>
        /// <param name="context">Scripting context</param>
        /// <param name="obj">Sql object</param>
        public void InsertDataInCell(DocumentGenerator generator, IDatabaseContext<IDatabaseDatasource> context, SqlSubObject obj)
        {
            generator?.InsertHtmlExtProp(GeneralHelper.GetDescription(obj, generator.Options));
        }

        /// <summary>
        /// Inserts cell data
        /// </summary>
        /// <param name="generator">Document generator</param>
        /// <param name="context">Database context</param>
        /// <param name="obj">Sql object</param>
        public override void InsertDataInCell(DocumentGenerator generator, IDatabaseContext<IDatabaseDatasource> context, SqlObject obj)
        {
            // Same description insert as the column, parameter and sub-object overloads; which
            // overload runs is decided by the object's static type.
            generator?.InsertHtmlExtProp(GeneralHelper.GetDescription(obj, generator.Options));
        }
    }
}
