/*
 * Table column that writes a SQL object's creation date, as formatted by DelegateHelper, into each
 * cell. The caption defaults to a resource string and the width to none.
 */
using System;
using SelsaRen.Common.Documenter.Contexts;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.Internal.DataSources;

namespace SelsaRen.Common.Documenter.Internal
{
    internal class TableColumnCreationDateGenerator : ColumnGenerators.TableColumnGenerator<IDatabaseContext<IDatabaseDatasource>, Scripting.SqlObject>
    {
        public TableColumnCreationDateGenerator()
            : this(Resources.COLUMN_CREATION_DATE)
        { }

        public TableColumnCreationDateGenerator(string caption)
            : this(caption, null)
        { }

        public TableColumnCreationDateGenerator(string caption, WidthDescription width)
            : base(caption, width)
        {
        }

        /// <summary>
        /// Only the generator is null-checked. The context is not used.
        /// </summary>
        public override void InsertDataInCell(DocumentGenerator generator, IDatabaseContext<IDatabaseDatasource> context, Scripting.SqlObject obj)
        {
            if (generator == null)
            {
                throw new ArgumentNullException("generator");
            }

            generator.Write(DelegateHelper.GetCreationDate(obj));
        }
    }
}
