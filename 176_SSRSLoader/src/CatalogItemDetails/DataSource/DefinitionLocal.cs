/*
 * Reads a data source definition from local XML. Its name falls back to the element's Name
 * attribute when no Name child element has text.
 */
using System.Xml.Linq;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItemDetails.DataSource;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDetails.DataSource
{
	public class DefinitionLocal : Definition
	{
		// Constructor

		public DefinitionLocal(Context context, ICatalogItem host, XElement definition)
			: base(context, host, definition)
		{
		}

		// Publics

		public override string Name
		{
			get
			{
				var name = base.Name;
				if (name.IsNullOrWhiteSpace())
				{
					name = Definition.Attribute("Name").Value;
				}

				return name;
			}
		}
	}
}
