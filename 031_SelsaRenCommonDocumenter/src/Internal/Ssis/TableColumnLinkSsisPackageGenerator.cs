/*
 * Fills a documentation table cell in an SSIS server context with a hyperlink to a package. A
 * caller-supplied delegate picks the package from the row object. The link text is the package
 * name, which is derived from its file name.
 */
using System;
using SelsaRen.Common.Documenter.Contexts;
using SelsaRen.Common.Documenter.Helpers;

namespace SelsaRen.Common.Documenter.Internal.Ssis
{
    /// <summary>
    /// Class provides methods for generating table columns with hyperlink in table
    /// </summary>
    internal class TableColumnLinkSsisPackageGenerator<T> : ColumnGenerators.TableColumnGenerator<SelsaRen.Common.Documenter.Contexts.SsisServerContext, T>
        where T : class
    {
        internal delegate SsisPackage GetLinkedSsisServer(T obj);

        private readonly GetLinkedSsisServer getObject;

        public TableColumnLinkSsisPackageGenerator(GetLinkedSsisServer method, string caption) :
            this(method, caption, null)
        {
        }

        public TableColumnLinkSsisPackageGenerator(GetLinkedSsisServer method, string caption, WidthDescription width) :
            base(caption, width)
        {
            getObject = method;
        }

        /// <summary>
        /// Throws ArgumentNullException for a null generator or context. The row object is not
        /// checked and goes straight to the delegate, which must return a package.
        /// </summary>
        public override void InsertDataInCell(DocumentGenerator generator, SsisServerContext context, T obj)
        {
            if (generator == null)
            {
                throw new ArgumentNullException("generator");
            }
            if (context == null)
            {
                throw new ArgumentNullException("context");
            }

            SsisPackage ssisElement = getObject(obj);
            generator.InsertHyperlink(ssisElement.Name, context.Server, ssisElement);
        }
    }
}
