/*
 * Column generators whose cells render the delegate's string as a SQL script fragment. They reuse
 * TableColumnDataGenerator's constructors, which wrap the one-argument delegate so that the
 * inherited method field always takes context and object. InsertDataInCell calls that delegate and
 * passes the result with the document generator to InsertSqlScriptFragment.
 */
using SelsaRen.Common.Documenter.Contexts;
using SelsaRen.Common.Documenter.Generators;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.Internal.DataSources;

namespace SelsaRen.Common.Documenter.Internal.ColumnGenerators
{
    internal class TableColumnSqlScriptGenerator<TContextType, T> : TableColumnDataGenerator<TContextType, T>
        where TContextType : class where T : class
    {
        #region Construction

        public TableColumnSqlScriptGenerator(GetStringData method, string caption)
            : base(method, caption)
        {
        }

        public TableColumnSqlScriptGenerator(GetStringData method, string caption, WidthDescription width)
            : base(method, caption, width)
        {
        }

        /// <summary>
        /// The base class stores this delegate and sets method to a wrapper that calls it without
        /// the context.
        /// </summary>
        public TableColumnSqlScriptGenerator(GetStringDataSimple method, string caption)
            : base(method, caption)
        {
        }

        public TableColumnSqlScriptGenerator(GetStringDataSimple method, string caption, WidthDescription width)
            : base(method, caption, width)
        {
        }

        #endregion

        #region TableColumnGenerator<object> implementation

        /// <summary>
        /// Inserts the data in cell.
        /// </summary>
        /// <param name="generator">The generator which work with writing document.</param>
        /// <param name="context">The context.</param>
        /// <param name="obj">The table column object.</param>
        public override void InsertDataInCell(DocumentGenerator generator, TContextType context, T obj)
        {
            // Replaces the base behaviour entirely, so the extended-property check there does not
            // apply and every value goes out as script.
            string data = method(context, obj);

            Generator.InsertSqlScriptFragment(generator, data);
        }

        #endregion
    }
    /// <summary>
    /// Fixes the context type to the database context used by most table columns, so callers give
    /// only the row type.
    /// </summary>
    internal class TableColumnSqlScriptGenerator<T> : TableColumnSqlScriptGenerator<IDatabaseContext<IDatabaseDatasource>, T> where T : class
    {
        #region Construction

        internal TableColumnSqlScriptGenerator(GetStringData method, string caption)
            : base(method, caption)
        {
        }

        internal TableColumnSqlScriptGenerator(GetStringData method, string caption, WidthDescription width)
            : base(method, caption, width)
        {
        }

        internal TableColumnSqlScriptGenerator(GetStringDataSimple method, string caption)
            : base(method, caption)
        {
        }

        internal TableColumnSqlScriptGenerator(GetStringDataSimple method, string caption, WidthDescription width)
            : base(method, caption, width)
        {
        }

        #endregion
    }
}
