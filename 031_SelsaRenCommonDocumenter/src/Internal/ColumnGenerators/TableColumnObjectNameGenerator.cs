/*
 * Renders the name column for both database objects and their sub-objects. It inherits the
 * SqlObject cell method and also implements the SqlSubObject variant of the column interface, so
 * one instance can serve either kind of table. When generateLink is set, names are written as
 * hyperlinks with GeneralHelper labels; otherwise they are written as plain text. The
 * parameterless and flag-only constructors use the resource name caption and a null width.
 */
using SelsaRen.Common.Documenter.Contexts;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.Internal.DataSources;
using SelsaRen.Common.Scripting;
using System;

namespace SelsaRen.Common.Documenter.Internal.ColumnGenerators
{
    internal class TableColumnObjectNameGenerator : TableColumnGenerator<IDatabaseContext<IDatabaseDatasource>, SqlObject>, ITableColumnGenerator<IDatabaseContext<IDatabaseDatasource>, SqlSubObject>
    {

        private readonly bool generateLink;

        public TableColumnObjectNameGenerator(bool generateLink) : this(Resources.NAME_COLUMN_CAPTION, null, generateLink)
        {
          }

        public TableColumnObjectNameGenerator() : this(Resources.NAME_COLUMN_CAPTION, null, true)
        {
        }

        public TableColumnObjectNameGenerator(string caption, bool generateLink)
            : this(caption, null, generateLink)
        {
        }

        public TableColumnObjectNameGenerator(string caption, WidthDescription width, bool generateLink) : base(caption, width)
        {
            this.generateLink = generateLink;
        }

        /// <summary>
        /// Sub-object variant. The link label comes from GetSubObjectName, and the link targets the
        /// parent object together with the sub-object.
        /// </summary>
        public void InsertDataInCell(DocumentGenerator generator, IDatabaseContext<IDatabaseDatasource> context, SqlSubObject obj)
        {
            if (generator == null)
            {
                throw new ArgumentNullException("generator");
            }
            if (generateLink)
            {
                // The 'as' cast passes a parent of any other type on as null.
                var o = obj.Parent as SqlObject;
                generator.InsertHyperlink(GeneralHelper.GetSubObjectName(obj, generator.Options), context, o, obj);
            }
            else
            {
                generator.Write(GeneralHelper.GetObjectName(obj, generator.Options));
            }
        }

        /// <summary>
        /// Object variant. The link targets the object itself and is labelled by GetObjectName.
        /// </summary>
        public override void InsertDataInCell(DocumentGenerator generator, IDatabaseContext<IDatabaseDatasource> context, SqlObject obj)
        {
            if (generateLink)
            {
                generator.InsertHyperlink(GeneralHelper.GetObjectName(obj, generator.Options), context, obj);
            }
            else
            {
                generator.Write(GeneralHelper.GetObjectName(obj, generator.Options));
            }
        }
    }
}
