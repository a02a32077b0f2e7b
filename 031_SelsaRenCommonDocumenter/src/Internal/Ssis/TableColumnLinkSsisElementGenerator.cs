/*
 * Fills a documentation table cell with a hyperlink to an SSIS element. The caller's delegate
 * picks the element linked to a row object. The link text is the element's name, and the target
 * combines the context's server with that element.
 */
using System;
using SelsaRen.Common.Documenter.Contexts;
using SelsaRen.Common.Documenter.Helpers;

namespace SelsaRen.Common.Documenter.Internal.Ssis
{
    /// <summary>
    /// Class provides methods for generating table columns with hyperlink in table
    /// </summary>
    internal class TableColumnLinkSsisElementGenerator<T> : ColumnGenerators.TableColumnGenerator<SelsaRen.Common.Documenter.Contexts.SsisPackageContext, T>
        where T : class
    {
        internal delegate SsisElement GetLinkedSsisElement(T obj);

        private readonly GetLinkedSsisElement getObject;

        public TableColumnLinkSsisElementGenerator(GetLinkedSsisElement method, string caption) :
            this(method, caption, null)
        {
        }

        public TableColumnLinkSsisElementGenerator(GetLinkedSsisElement method, string caption, WidthDescription width) :
            base(caption, width)
        {
            getObject = method;
        }

        /// <summary>
        /// Throws ArgumentNullException for a null generator or context. The row object is passed
        /// to the delegate unchecked, and the delegate must return a non-null element.
        /// </summary>
        public override void InsertDataInCell(DocumentGenerator generator, SsisPackageContext context, T obj)
        {
            if (generator == null)
            {
                throw new ArgumentNullException("generator");
            }
            if (context == null)
            {
                throw new ArgumentNullException("context");
            }

            SsisElement ssisElement = getObject(obj);
            generator.InsertHyperlink(ssisElement.Name, context.Server, ssisElement);
        }
    }
}
