/*
 * Reads reports in the 2005 layout by building the page from the root definition element. Header
 * and footer come from fresh empty elements passed to their factories, not from the page.
 */
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Report;
using SSRSLoader.Factories;
using SSRSLoader.Interfaces.CatalogItems;

namespace SSRSLoader.CatalogItemDetails.Report
{
	public class Definition2005 : Definition
	{
		// Constructors

		public Definition2005(Context context, IReport host)
			: base(context, host)
		{
		}

		// Protected Methods

		protected override Page GetPage()
		{
			return new Page(Context, Host, Definition);
		}

		protected override PageFooter GetPageFooter()
		{
			// The element is created here with no content, so the factory receives an empty
			// PageFooter.
			var definition = new XElement(DefinitionNamespace + "PageFooter");

			return ReportPageFooterDefinitionFactory.Construct(Context, Host as IReport, definition);
		}

		protected override PageHeader GetPageHeader()
		{
			var definition = new XElement(DefinitionNamespace + "PageHeader");

			return ReportPageHeaderDefinitionFactory.Construct(Context, Host as IReport, definition);
		}
	}
}
