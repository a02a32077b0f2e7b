/*
 * Renders a cell naming a server-level object that a caller-supplied delegate finds for the row in
 * a server context. The delegate returns a ServerObject and also sets fallback text through its
 * out parameter. A found object is shown by its qualified name, as a hyperlink or plain text
 * according to generateLink. With no object, the fallback text is written when it is non-empty. A
 * null delegate leaves the cell empty, and the overloads default the width to null and
 * generateLink to true.
 */
using System;
using SelsaRen.Common.Documenter.Contexts;
using SelsaRen.Common.Documenter.Helpers;

namespace SelsaRen.Common.Documenter.Internal.ColumnGenerators
{
    internal class TableColumnLinkServerGenerator<T> : TableColumnGenerator<ServerContext, T>
        where T : class
    {
        /// <summary>
        /// The out text is used only when the returned object is null; for a found object it is
        /// replaced by the qualified name.
        /// </summary>
        internal delegate ServerObject GetLinkedObject(ServerContext context, T obj, out string text);

        private readonly bool generateLink;
        private readonly GetLinkedObject getObject;

        public TableColumnLinkServerGenerator(GetLinkedObject method, string caption)
            : this(method, caption, null, true)
        {
        }
        
        public TableColumnLinkServerGenerator(GetLinkedObject method, string caption, WidthDescription width)
            : this(method, caption, width, true)
        {
        }

        public TableColumnLinkServerGenerator(GetLinkedObject method, string caption, WidthDescription width, bool generateLink) : base(caption, width)
        {
            getObject = method;
            this.generateLink = generateLink;
        }

        public TableColumnLinkServerGenerator(GetLinkedObject method, string caption, bool generateLink)
            : this(method, caption, null, generateLink)
        {
        }
        
        public override void InsertDataInCell(DocumentGenerator generator, ServerContext context, T obj)
        {
            if (generator == null)
            {
                throw new ArgumentNullException("generator");
            }
            if (getObject != null)
            {
                string strText;
                ServerObject sqlObject = getObject(context, obj, out strText);
                if (sqlObject != null)
                {
                    // Overwrites the text from the delegate, so the name shown for a found object
                    // comes from the object and the generator options.
                    strText = sqlObject.GetQualifiedName(generator.Options);
                    if (generateLink)
                    {
                        generator.InsertHyperlink(strText, context, sqlObject);
                    }
                    else
                    {
                        generator.Write(strText);
                    }
                }
                else if (!string.IsNullOrEmpty(strText))
                        {
                            // Fallback for a row with no object; an empty or null text leaves the
                            // cell blank.
                            generator.Write(strText);
                        }
            }
        }
    }
}
