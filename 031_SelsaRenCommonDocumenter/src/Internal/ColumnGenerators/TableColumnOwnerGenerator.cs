/*
 * Renders an owner or schema column for database objects. The caption does not come from the
 * caller: it is computed at construction from the data source's internal scripting and replaces
 * the empty caption passed to the base. Each cell resolves the row object's owner or schema
 * through GeneralHelper and links to it when found. Otherwise it falls back to the object's Owner
 * text.
 */
using SelsaRen.Common.Documenter.Contexts;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.Internal.DataSources;
using SelsaRen.Common.Scripting;
using System;

namespace SelsaRen.Common.Documenter.Internal.ColumnGenerators
{
    internal class TableColumnOwnerGenerator : TableColumnGenerator<IDatabaseContext<IDatabaseDatasource>, SqlObject>
    {
        public TableColumnOwnerGenerator(IDatabaseDatasource scripting) : this( scripting, null)
        {
        }
        public TableColumnOwnerGenerator(IDatabaseDatasource scripting, WidthDescription width)
            : base(string.Empty, width)
        {
            // Reads scripting.InternalScripting, so the data source argument must not be null.
            caption = GeneralHelper.GetOwnerColumnName(scripting.InternalScripting);
        }

        public override void InsertDataInCell(DocumentGenerator generator, IDatabaseContext<IDatabaseDatasource> context, SqlObject obj)
        {
            if (generator == null)
            {
                throw new ArgumentNullException("generator");
            }
            if (context == null)
            {
                throw new ArgumentNullException("context");
            }
            if (obj == null)
            {
                throw new ArgumentNullException("obj");
            }
            // A null result leaves nothing to link to, so the plain Owner string of the row object
            // is written instead.
            SqlObject schema = GeneralHelper.GetOwnerOrSchema(context.Database, obj);
            if (schema != null)
            {
                generator.InsertHyperlink(GeneralHelper.GetObjectName(schema, generator.Options), context, schema);
            }
            else
            {
                generator.Write(obj.Owner);
            }
        }
    }
}
