/*
 * Fills a column with a running row number, ignoring the context and the row object. Each
 * InsertDataInCell call writes the counter and then advances it. The numbers therefore depend on
 * how many calls reach the same instance and in what order.
 */
using System;
using SelsaRen.Common.Documenter.Contexts;
using SelsaRen.Common.Documenter.Helpers;

namespace SelsaRen.Common.Documenter.Internal.ColumnGenerators
{
    internal class TableColumnIncrementGenerator<ContextType, ObjectType> : TableColumnGenerator<ContextType, ObjectType>
        where ContextType: class
        where ObjectType : class
    {
        /// <summary>
        /// Starts at 1 and is never reset. An instance reused for a second table continues from
        /// where the first stopped, for example at 4 after three rows.
        /// </summary>
        private int i = 1;

        public TableColumnIncrementGenerator(WidthDescription width)
            : base(string.Empty, width)
        {
        }
        
        public TableColumnIncrementGenerator(string caption) : base(caption, null)
        {
        }

        public TableColumnIncrementGenerator()
            : base(string.Empty, null)
        {
        }

        public TableColumnIncrementGenerator(string caption, WidthDescription width)
            : base(caption, width)
        {
        }

        public override void InsertDataInCell(DocumentGenerator generator, ContextType context, ObjectType obj)
        {
            if (generator == null)
            {
                throw new ArgumentNullException("generator");
            }
            // The value is written before it is incremented, so the first cell shows 1 and the
            // next shows 2.
            generator.Write(i);
            i += 1;
        }
    }
}
