/*
 * Narrows the generic yes/no column generator to database documentation by fixing its context type
 * to IDatabaseContext<IDatabaseDatasource>, so callers supply only the reference-type row type T.
 */
using SelsaRen.Common.Documenter.Contexts;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.Internal.DataSources;

namespace SelsaRen.Common.Documenter.Internal.ColumnGenerators
{
	internal class TableColumnYesNoGenerator<T> : TableColumnYesNoGenerator<IDatabaseContext<IDatabaseDatasource>, T> where T : class
	{
		public TableColumnYesNoGenerator(GetBooleanValue method, string caption) : base(method, caption)
		{
		}

		public TableColumnYesNoGenerator(GetBooleanValue method, string caption, WidthDescription width)
			: base(method, caption, width)
		{
		}

		public TableColumnYesNoGenerator(GetBooleanValue method, string caption, StyleTypes styleTypes)
			: base(method, caption, styleTypes)
		{
		}

        /// <summary>
        /// None of the four constructors adds logic; each passes method, caption and any style or
        /// width unchanged to the base constructor with the same parameters.
        /// </summary>
        public TableColumnYesNoGenerator(GetBooleanValue method, string caption, StyleTypes styleTypes,WidthDescription width) : base(method, caption, styleTypes,width)
        {
        }
    }
}
