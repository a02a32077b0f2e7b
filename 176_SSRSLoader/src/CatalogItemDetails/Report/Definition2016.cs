/*
 * Reads reports exactly as the 2010 definition does, adding no members of its own.
 */
using SSRSLoader.Interfaces.CatalogItems;

namespace SSRSLoader.CatalogItemDetails.Report
{
	public class Definition2016 : Definition2010
	{
		// Constructors

		public Definition2016(Context context, IReport host)
			: base(context, host)
		{
		}
	}
}
