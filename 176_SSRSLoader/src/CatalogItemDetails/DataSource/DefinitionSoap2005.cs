/*
 * Adapts a 2005 SOAP data source definition to the XML-backed base by building an RptDataSource
 * element from it. It then copies the credentials and connection flags that this XML does not
 * carry into the base's settable properties.
 */
using System;
using System.Xml.Linq;
using SSRSLoader.Extensions;
using SSRSLoader.SoapSvc2005;

namespace SSRSLoader.CatalogItemDetails.DataSource
{
	public class DefinitionSoap2005 : Definition
	{
		// Constructor

		protected DefinitionSoap2005(Context context, Interfaces.CatalogItems.Base.ICatalogItem host, XElement definition)
			: base(context, host, definition)
		{
		}

		public DefinitionSoap2005(Context context, Interfaces.CatalogItems.Base.ICatalogItem host, DataSourceDefinition kernel, string name)
			: this(context, host, Convert(kernel, name))
		{
			UserName = kernel.UserName;
			Password = kernel.Password;
			ConnectionMethod = kernel.CredentialRetrieval.ToString();
			IsOriginalConnectStringExpressionBased = kernel.OriginalConnectStringExpressionBased;
			IsUsesOriginalConnectString = kernel.UseOriginalConnectString;
			// When the service omits ImpersonateUser, this defaults to true, not false.
			IsImpersonatingUser = kernel.ImpersonateUserSpecified ? kernel.ImpersonateUser : true;
		}

		// Private Methods

		private static XElement Convert(DataSourceDefinition kernel, string name)
		{
			var collection = new XElement("ConnectionProperties",
				new XElement("Extension", kernel.Extension),
				new XElement("ConnectString", kernel.ConnectString));
			// IntegratedSecurity is written only when true, as "true". Its absence then reads back
			// as false through the base property.
			if (kernel.WindowsCredentials)
			{
				collection.Add(new XElement("IntegratedSecurity", kernel.WindowsCredentials.ToString().ToLower()));
			}

			if (kernel.Prompt.IsNullOrEmpty() == false)
			{
				collection.Add(new XElement("Prompt", kernel.Prompt));
			}

			// A new GUID is generated per conversion, so two wrappers of the same kernel carry
			// different DataSourceID values.
			return new XElement("RptDataSource",
				new XElement("Name", name),
				collection,
				new XElement("DataSourceID", Guid.NewGuid()));
		}
	}
}
