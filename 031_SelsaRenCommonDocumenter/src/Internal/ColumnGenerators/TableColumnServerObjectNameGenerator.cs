/*
 * Renders the name column for server-level objects in a server context. Each object's qualified
 * name, computed with the generator options, is written either as a hyperlink to the object or as
 * plain text. The parameterless and flag-only constructors use the resource name caption and a
 * null width, and generateLink defaults to true.
 */
using System;
using SelsaRen.Common.Documenter.Contexts;
using SelsaRen.Common.Documenter.Helpers;

namespace SelsaRen.Common.Documenter.Internal.ColumnGenerators
{
    internal class TableColumnServerObjectNameGenerator : TableColumnGenerator<ServerContext, ServerObject>
    {
        private readonly bool m_generateLink;

        public TableColumnServerObjectNameGenerator(bool generateLink)
            : this(Resources.NAME_COLUMN_CAPTION, null, generateLink)
        {
        }

        public TableColumnServerObjectNameGenerator()
            : this(Resources.NAME_COLUMN_CAPTION, null, true)
        {
        }

        public TableColumnServerObjectNameGenerator(string caption, WidthDescription width, bool generateLink)
            : base(caption, width)
        {
            m_generateLink = generateLink;
        }
        
        public override void InsertDataInCell(DocumentGenerator generator, ServerContext context, ServerObject obj)
        {
            if (generator == null)
            {
                throw new ArgumentNullException("generator");
            }
            // Both branches read the object's qualified name, so a null row is rejected up front
            // with ArgumentNullException.
            if (obj == null)
            {
                throw new ArgumentNullException("obj");
            }
            if (m_generateLink)
            {
                generator.InsertHyperlink(obj.GetQualifiedName(generator.Options), context, obj);
            }
            else
            {
                generator.Write(obj.GetQualifiedName(generator.Options));
            }
        }
    }
}
