/*
 * Builds a data source definition from a 2010 SOAP DataSourceDefinition, in the same way as the
 * 2006 variant. Convert builds an unqualified RptDataSource element before the base constructor
 * runs, and the constructor body copies the credential settings. Unlike the 2006 variant, the name
 * is stored as an attribute, and Name is overridden to read it back from there.
 */
using System;
using System.Xml.Linq;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;
using SSRSLoader.SoapSvc2010;

namespace SSRSLoader.CatalogItemDetails.DataSource
{
    public class DefinitionSoap2010 : Definition
    {
        protected DefinitionSoap2010(Context context, ICatalogItem host, XElement definition)
            : base(context, host, definition)
        {
        }

        public DefinitionSoap2010(Context context, ICatalogItem host, DataSourceDefinition kernel, string name)
            : this(context, host, Convert(kernel, name))
        {
            UserName = kernel.UserName;
            Password = kernel.Password;

            ConnectionMethod = kernel.CredentialRetrieval.ToString();
            IsOriginalConnectStringExpressionBased = kernel.OriginalConnectStringExpressionBased;
            IsUsesOriginalConnectString = kernel.UseOriginalConnectString;

            // ImpersonateUser counts only when ImpersonateUserSpecified is set. Otherwise
            // impersonation is treated as true.
            IsImpersonatingUser = kernel.ImpersonateUserSpecified
                ? kernel.ImpersonateUser
                : true;
        }

        /// <summary>
        /// Convert writes Name as an attribute with no namespace. With the base resolution, an
        /// unqualified element yields XNamespace.None, so adding DefinitionNamespace still matches
        /// the plain Name attribute.
        /// </summary>
        public override string Name => Definition.Attribute(DefinitionNamespace + "Name").Value;

        private static XElement Convert(DataSourceDefinition kernel, string name)
        {
            var connectionProperties = new XElement("ConnectionProperties",
                new XElement("Extension", kernel.Extension),
                new XElement("ConnectString",
                    kernel.ConnectString));

            // Only added when WindowsCredentials is true, so the written text is always "true".
            if (kernel.WindowsCredentials)
            {
                connectionProperties.Add(new XElement("IntegratedSecurity",
                    kernel.WindowsCredentials.ToString().ToLower()));
            }

            // Prompt is written only when it is not null or empty.
            if (kernel.Prompt.IsNullOrEmpty() is false)
            {
                connectionProperties.Add(new XElement("Prompt",
                    kernel.Prompt));
            }

            // A fresh Guid is generated on each conversion, so every conversion gets a new
            // DataSourceID.
            var result = new XElement("RptDataSource",
                new XAttribute("Name", name),
                connectionProperties,
                new XElement("DataSourceID", Guid.NewGuid()));

            return result;
        }

    }
}
