/*
 * Renders a cell that lists several database objects related to the row object, each as a
 * hyperlink, separated by commas. A caller-supplied delegate returns a non-generic collection from
 * the context's database data source and the row. Elements are cast to SqlObject as they are
 * enumerated, and null elements are skipped.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using SelsaRen.Common.Documenter.Contexts;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.Internal.DataSources;

namespace SelsaRen.Common.Documenter.Internal.ColumnGenerators
{
    internal class TableColumnLinksGenerator : TableColumnGenerator<IDatabaseContext<IDatabaseDatasource>, SqlObject>
    {
        /// <summary>
        /// Each element of the returned collection must be a SqlObject or null, because the foreach
        /// casts every element to SqlObject.
        /// </summary>
        internal delegate ICollection GetLinkedObject(IDatabaseDatasource scripting, SqlObject obj);

        private readonly GetLinkedObject getObjects;

        public TableColumnLinksGenerator(GetLinkedObject method, string caption)
            : this(method, caption, null)
        {
            getObjects = method;
        }

        public TableColumnLinksGenerator(GetLinkedObject method, string caption, WidthDescription width) : base(caption, width)
        {
            getObjects = method;
        }

        public override void InsertDataInCell(DocumentGenerator generator, IDatabaseContext<IDatabaseDatasource> context, SqlObject obj)
        {
            if (generator == null)
            {
                throw new ArgumentNullException("generator");
            }
            if (getObjects != null)
            {
                // Stays true until the first link is written, so separators go only between links.
                // For example, objects A, null and B yield "A, B" with no leading or doubled
                // comma.
                var needed = true;
                foreach (SqlObject sqlObject in getObjects(context.Database, obj))
                {
                    if (sqlObject != null)
                    {
                        if (!needed)
                            generator.Write(", ");

                        // Each link is labelled with GeneralHelper.GetObjectName under the current
                        // options and targets the object itself.
                        generator.InsertHyperlink(GeneralHelper.GetObjectName(sqlObject, generator.Options), context, sqlObject);
                        needed = false;
                    }
                }
            }
        }
    }
}
