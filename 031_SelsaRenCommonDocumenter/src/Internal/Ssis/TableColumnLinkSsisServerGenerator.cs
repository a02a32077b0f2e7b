/*
 * Table column generator for SsisServerContext rows whose cells hold a hyperlink to an
 * SsisDataSource. The delegate supplied at construction picks the linked data source for each row
 * object. InsertDataInCell then writes that source's Name as the link text and passes the source
 * itself as the link target.
 */
using System;
using SelsaRen.Common.Documenter.Contexts;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.Internal.ColumnGenerators;
using SelsaRen.Common.Documenter.Internal.DataSources;

namespace SelsaRen.Common.Documenter.Internal.Ssis
{
    internal class TableColumnLinkSsisServerGenerator<T> : TableColumnGenerator<SsisServerContext, T> where T : class
    {
        /// <summary>
        /// Maps one row object to the data source its cell links to.
        /// </summary>
        internal delegate SsisDataSource GetLinkedSsisServer(T obj);

        private readonly GetLinkedSsisServer getObject;

        /// <summary>
        /// Chains to the full constructor with a null width.
        /// </summary>
        public TableColumnLinkSsisServerGenerator(GetLinkedSsisServer method, string caption)
            : this(method, caption, null)
        {
        }

        public TableColumnLinkSsisServerGenerator(GetLinkedSsisServer method, string caption,
            WidthDescription width)
            : base(caption, width)
        {
            getObject = method;
        }

        public override void InsertDataInCell(DocumentGenerator generator, SsisServerContext context, T obj)
        {
            if (generator == null)
            {
                throw new ArgumentNullException(nameof(generator));
            }

            // obj is passed to the delegate unchecked; a null return makes the Name access below
            // throw NullReferenceException.
            SsisDataSource ssisDataSource = getObject(obj);

            generator.InsertHyperlink(ssisDataSource.Name, ssisDataSource);
        }
    }
}
