/*
 * Builds a data source definition from a 2006 SOAP DataSourceDefinition. The static Convert runs
 * first, inside the constructor chain, and turns the SOAP object into an unqualified RptDataSource
 * element for the base class. The constructor body then copies the credential and connect-string
 * settings onto properties, reading the kernel directly.
 */
using System;
using System.Xml.Linq;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;
using SSRSLoader.SoapSvc2006;

namespace SSRSLoader.CatalogItemDetails.DataSource
{
    public class DefinitionSoap2006 : Definition
    {
        protected DefinitionSoap2006(Context context, ICatalogItem host, XElement definition)
            : base(context, host, definition)
        {
        }

        /// <summary>
        /// Convert runs before the base constructor, so kernel must be non-null by then. It is
        /// dereferenced there and again in this body.
        /// </summary>
        public DefinitionSoap2006(Context context, ICatalogItem host, DataSourceDefinition kernel, string name)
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

        private static XElement Convert(DataSourceDefinition kernel, string name)
        {
            var connectionProperties = new XElement("ConnectionProperties",
                new XElement("Extension", kernel.Extension),
                new XElement("ConnectString",
                    kernel.ConnectString));

            // Only added when WindowsCredentials is true, so the written value is always "true".
            if (kernel.WindowsCredentials)
            {
                connectionProperties.Add(new XElement("IntegratedSecurity",
                    kernel.WindowsCredentials.ToString().ToLower()));
            }

            if (kernel.Prompt.IsNullOrEmpty() is false)
            {
                connectionProperties.Add(new XElement("Prompt",
                    kernel.Prompt));
            }

            // Here the name is a child element, and every child is created without a namespace.
            var result = new XElement("RptDataSource",
                new XElement("Name", name),
                connectionProperties,
                new XElement("DataSourceID", Guid.NewGuid()));

            return result;
        }
    }
}
