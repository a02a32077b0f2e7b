/*
 * Base for table column generators. It stores the column caption and width description and exposes
 * them read-only. SetFormat and RestoreFormat are no-op hooks, and subclasses must write one
 * cell's content for a context and row object through InsertDataInCell.
 */
using SelsaRen.Common.Documenter.Contexts;
using SelsaRen.Common.Documenter.Helpers;

namespace SelsaRen.Common.Documenter.Internal.ColumnGenerators
{
    internal abstract class TableColumnGenerator<ContextType, T> : ITableColumnGenerator<ContextType, T>, IBaseTableColumnGenerator
        where ContextType: class
        where T : class
    {
        /// <summary>
        /// Protected and not readonly so a subclass can replace the caption after construction, as
        /// the owner column does.
        /// </summary>
        protected string caption ;
        protected WidthDescription width;

        internal TableColumnGenerator(string caption, WidthDescription width)
        {
            this.caption = caption;
            this.width = width;
        }

        public string Caption { get { return caption; } }

        /// <summary>
        /// Does nothing by default; image columns override this pair to save and restore the
        /// generator style around a cell.
        /// </summary>
        public virtual void RestoreFormat(DocumentGenerator generator)
        {
        }

        public virtual void SetFormat(DocumentGenerator generator)
        {
        }

        public WidthDescription Width
        {
            get { return width; }
        }

        public abstract void InsertDataInCell(DocumentGenerator generator, ContextType context, T obj);
    }
}
