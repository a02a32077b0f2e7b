/*
 * Renders the name column for sub-objects of any type derived from SqlSubObject. When generateLink
 * is set, the cell holds a hyperlink labelled by GeneralHelper.GetSubObjectName and targeted at
 * the parent and the sub-object. Otherwise it holds the bare Name. The constructors default the
 * caption to the resource name caption, the width to null and the link flag to true.
 */
using System;
using SelsaRen.Common.Documenter.Contexts;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.Internal.DataSources;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Documenter.Internal.ColumnGenerators
{
    /// <summary>
    /// The SqlSubObject constraint gives direct access to Parent and Name without casts.
    /// </summary>
    internal class TableColumnSubObjectNameGenerator<T> : TableColumnGenerator<IDatabaseContext<IDatabaseDatasource>, T>
        where T : SqlSubObject
    {
        private readonly bool m_generateLink;

        public TableColumnSubObjectNameGenerator(bool generateLink)
            : this(Resources.NAME_COLUMN_CAPTION, null, generateLink)
        {
        }

        public TableColumnSubObjectNameGenerator(string caption, bool generateLink) : this(caption,null, generateLink)
        {
        }

        public TableColumnSubObjectNameGenerator(string caption) : this(caption, null, true)
        {
        }

        public TableColumnSubObjectNameGenerator(string caption, WidthDescription width, bool generateLink) : base(caption, width)
        {
            m_generateLink = generateLink;
        }

        public override void InsertDataInCell(DocumentGenerator generator, IDatabaseContext<IDatabaseDatasource> context, T obj)
        {
            if (generator == null)
            {
                throw new ArgumentNullException("generator");
            }
            if (m_generateLink)
            {
                generator.InsertHyperlink(GeneralHelper.GetSubObjectName(obj, generator.Options), context, obj.Parent, obj);
            }
            else
            {
                // Plain mode writes Name as it is, without the option-driven formatting that the
                // link label gets.
                generator.Write(obj.Name);
            }
        }
    }
}
