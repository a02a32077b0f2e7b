/*
 * Adds report sections, built lazily from ReportSections like the other lists. Page and body come
 * from the first section, and the root Width wins only when it has text, otherwise the section's
 * width is used.
 */
using System.Collections.Generic;
using System.Linq;
using SSRSLoader.CatalogItemDefinitions.Report;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItemDefinitions.Report;
using SSRSLoader.Interfaces.CatalogItems;

namespace SSRSLoader.CatalogItemDetails.Report
{
	public class Definition2010 : Definition2008
	{
		// Locals

		public readonly System.Lazy<List<ReportSection>> m_reportSections;

		// Constructors

		public Definition2010(Context context, IReport host)
			: base(context, host)
		{
			// This runs after the base constructors, which only create their Lazy fields and never
			// read Page.
			m_reportSections = new System.Lazy<List<ReportSection>>(GetReportSections);
		}

		// Publics

		public override IPage Page => ReportSection.Page;

		public override IPageBody PageBody => ReportSection.PageBody;

		/// <summary>
		/// First throws InvalidOperationException when there are no sections, so Page, PageBody,
		/// the header and footer, and the Width fallback all fail then.
		/// </summary>
		public IReportSection ReportSection => ReportSections.First();

		public IEnumerable<IReportSection> ReportSections => m_reportSections.Value;

		public override string Width
		{
			get
			{
				var width = base.Width;
				if (width.IsNullOrWhiteSpace())
				{
					width = ReportSection.Width;
				}

				return width;
			}
		}

		// Private Methods

		private List<ReportSection> GetReportSections()
		{
			return Definition.ElementModelsSafe(
				DefinitionNamespace + "ReportSections",
				DefinitionNamespace + "ReportSection",
				x => new ReportSection(Context, Host, x));
		}
	}
}
