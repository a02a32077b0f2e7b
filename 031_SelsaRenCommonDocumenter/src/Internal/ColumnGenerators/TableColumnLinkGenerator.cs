/*
 * Renders a cell naming a database object that a caller-supplied delegate resolves for the row.
 * The delegate receives the context's database data source and the generator options and returns
 * an ObjectLink. The link's qualified text becomes the cell text. If the link carries a SQL
 * object, the text is written as a hyperlink or as plain text according to the generateLink flag;
 * otherwise it is written only when it is non-empty. The overloads default the width to null and
 * generateLink to true.
 */
using SelsaRen.Common.Documenter.Contexts;
using SelsaRen.Common.Documenter.Internal.DataSources;
using SelsaRen.Common.Documenter.Internal.Options;
using System;

namespace SelsaRen.Common.Documenter.Internal.ColumnGenerators
{
    internal class TableColumnLinkGenerator<T> : TableColumnGenerator<IDatabaseContext<IDatabaseDatasource>, T> where T : class
    {
        internal delegate ObjectLink GetLinkedObject(IDatabaseDatasource scripting, DocOptions options, T obj);

        private readonly bool m_generateLink;
        private readonly GetLinkedObject m_getObject;

        public TableColumnLinkGenerator(GetLinkedObject method, string caption)
            : this(method, caption, null, true)
        {
        }

        public TableColumnLinkGenerator(GetLinkedObject method, string caption, Helpers.WidthDescription width)
            : this(method, caption, width, true)
        {
        }

        public TableColumnLinkGenerator(GetLinkedObject method, string caption, bool generateLink)
            : this(method, caption, null, generateLink)
        {
        }

        public TableColumnLinkGenerator(GetLinkedObject method, string caption, Helpers.WidthDescription width, bool generateLink) : base(caption, width)
        {
            m_getObject = method;
            m_generateLink = generateLink;
        }

        public override void InsertDataInCell(DocumentGenerator generator, IDatabaseContext<IDatabaseDatasource> context, T obj)
        {
            if (generator == null)
            {
                throw new ArgumentNullException("generator");
            }
            // A null delegate leaves the cell empty instead of throwing.
            if (m_getObject == null)
            {
                return;
            }

            // The qualified text is computed before SqlObject is checked, so the same text serves
            // as the link label and as the plain-text fallback.
            ObjectLink objLink = m_getObject(context.Database, generator.Options, obj);
            var qualifier = objLink.GetQualifiedText(generator.Options);

            // Only a link that resolved to a SQL object can become a hyperlink; the flag lets
            // callers show its name without a link.
            if (objLink.SqlObject != null)
            {
                if (m_generateLink)
                {
                    generator.InsertHyperlink(qualifier, context, objLink.SqlObject);
                }
                else
                {
                    generator.Write(qualifier);
                }
            }
            else if (!string.IsNullOrEmpty(qualifier))
                {
                    // An unresolved link still shows its text; an empty or null text leaves the
                    // cell blank.
                    generator.Write(qualifier);
                }
        }
    }
}
