/*
 * Undoes the 2005 overrides it inherits. The page comes from the Page child element again, and
 * header and footer are taken from that page.
 */
using SSRSLoader.CatalogItemDefinitions.Report;
using SSRSLoader.Interfaces.CatalogItems;

namespace SSRSLoader.CatalogItemDetails.Report
{
	public class Definition2008 : Definition2005
	{
		// Constructors

		public Definition2008(Context context, IReport host)
			: base(context, host)
		{
		}

		// Protected Methods

		protected override Page GetPage()
		{
			var definition = Definition.Element(DefinitionNamespace + "Page");

			return new Page(Context, Host, definition);
		}

		protected override PageFooter GetPageFooter()
		{
			return (Page as Page).Footer;
		}

		protected override PageHeader GetPageHeader()
		{
			return (Page as Page).Header;
		}
	}
}
