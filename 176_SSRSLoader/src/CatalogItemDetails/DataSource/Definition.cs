/*
 * Exposes a data source definition held as XML. Connection string, extension, prompt, name and the
 * integrated security flag are read from the XML on every access. Credentials and connection flags
 * are settable only by subclasses that fill them from other sources.
 */
using System.Xml.Linq;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItemDetails.DataSource;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDetails.DataSource
{
	public abstract class Definition : Base.DefinitionBase, IDefinition, Interfaces.CatalogItemDetails.Common.IDefinition
	{
		// Constructor

		protected Definition(Context context, ICatalogItem host, XElement definition)
			: base(context, host, definition)
		{
			// IsEnabled is assigned only here, so every definition reports itself enabled.
			IsEnabled = true;
		}

		// Publics

		public string ConnectionMethod { get; protected set; }

		public string ConnectionString => Definition.DescendantValueRawSafe(DefinitionNamespace + "ConnectString");

		public string DataSourceType => Definition.DescendantValueRawSafe(DefinitionNamespace + "Extension");

		public bool IsEnabled { get; }

		public bool IsImpersonatingUser { get; protected set; }

		public bool IsOriginalConnectStringExpressionBased { get; protected set; }

		public bool IsUsesOriginalConnectString { get; protected set; }

		/// <summary>
		/// The IntegratedSecurity text goes through bool.Parse, with false passed as the fallback
		/// for when the element is absent.
		/// </summary>
		public bool IsWindowsCredentials => Definition.DescendantValueSafe(DefinitionNamespace + "IntegratedSecurity", bool.Parse, false);

		/// <summary>
		/// Name reads a direct child, while the other values search all descendants, so they are
		/// found inside nested ConnectionProperties.
		/// </summary>
		public virtual string Name => Definition.ElementValueRawSafe(DefinitionNamespace + "Name");

		public string Password { get; protected set; }

		public string Prompt => Definition.DescendantValueRawSafe(DefinitionNamespace + "Prompt");

		public string UserName { get; protected set; }
	}
}
