// Stand-in for the SSRS 2005 web-service proxy (generated from a report server's WSDL, not served by any
// registry): the types and calls the SSRS loader uses. Every call throws, since no report server is here.
using System;
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace SSRSLoader.SoapSvc2005
{
    public class Property
    {
        public string Name { get; set; }

        public string Value { get; set; }
    }

    public class ValidValue
    {
        public string Label { get; set; }

        public string Value { get; set; }
    }

    public class ParameterValue
    {
    }

    public class DataSourceCredentials
    {
    }

    public class DataSourceDefinitionOrReference
    {
    }

    public class DataSourceReference : DataSourceDefinitionOrReference
    {
        public string Reference { get; set; }
    }

    public enum CredentialRetrievalEnum
    {
        Prompt,
        Store,
        Integrated,
        None
    }

    public class DataSourceDefinition : DataSourceDefinitionOrReference
    {
        public string Extension { get; set; }

        public string ConnectString { get; set; }

        public bool UseOriginalConnectString { get; set; }

        public bool OriginalConnectStringExpressionBased { get; set; }

        public CredentialRetrievalEnum CredentialRetrieval { get; set; }

        public bool WindowsCredentials { get; set; }

        public bool ImpersonateUser { get; set; }

        public bool ImpersonateUserSpecified { get; set; }

        public string Prompt { get; set; }

        public string UserName { get; set; }

        public string Password { get; set; }
    }

    public class DataSource
    {
        public string Name { get; set; }

        public DataSourceDefinitionOrReference Item { get; set; }
    }

    public enum ParameterTypeEnum
    {
        Boolean,
        DateTime,
        Integer,
        Float,
        String
    }

    public enum ParameterStateEnum
    {
        HasValidValue,
        MissingValidValue,
        HasOutstandingDependencies,
        DynamicValuesUnavailable
    }

    public class ReportParameter
    {
        public string Name { get; set; }

        public string ErrorMessage { get; set; }

        public string Prompt { get; set; }

        public string[] DefaultValues { get; set; }

        public string[] Dependencies { get; set; }

        public ValidValue[] ValidValues { get; set; }

        public bool Nullable { get; set; }

        public bool NullableSpecified { get; set; }

        public bool AllowBlank { get; set; }

        public bool AllowBlankSpecified { get; set; }

        public bool DefaultValuesQueryBased { get; set; }

        public bool DefaultValuesQueryBasedSpecified { get; set; }

        public bool MultiValue { get; set; }

        public bool MultiValueSpecified { get; set; }

        public bool PromptUser { get; set; }

        public bool PromptUserSpecified { get; set; }

        public bool QueryParameter { get; set; }

        public bool QueryParameterSpecified { get; set; }

        public bool ValidValuesQueryBased { get; set; }

        public bool ValidValuesQueryBasedSpecified { get; set; }

        public ParameterTypeEnum Type { get; set; }

        public ParameterStateEnum State { get; set; }
    }

    public enum ItemTypeEnum
    {
        Unknown,
        Folder,
        Report,
        Resource,
        LinkedReport,
        DataSource,
        Model
    }

    public class ItemNamespaceHeader
    {
    }

    public class CatalogItem
    {
        public string ID { get; set; }

        public string Name { get; set; }

        public string Path { get; set; }

        public string VirtualPath { get; set; }

        public string Description { get; set; }

        public int Size { get; set; }

        public bool SizeSpecified { get; set; }

        public DateTime CreationDate { get; set; }

        public bool CreationDateSpecified { get; set; }

        public DateTime ModifiedDate { get; set; }

        public bool ModifiedDateSpecified { get; set; }

        public string CreatedBy { get; set; }

        public string ModifiedBy { get; set; }

        public bool Hidden { get; set; }

        public bool HiddenSpecified { get; set; }

        public ItemTypeEnum Type { get; set; }

        public string MimeType { get; set; }
    }

    [ServiceContract(Namespace = "http://schemas.microsoft.com/sqlserver/2005/06/30/reporting/reportingservices")]
    public interface ReportingService2005Soap
    {
    }

    /// <summary>
    /// The web-service client. It is built and given credentials as the real one is, but every
    /// call refuses: there is no report server behind it.
    /// </summary>
    public class ReportingService2005SoapClient : ClientBase<ReportingService2005Soap>
    {
        public ReportingService2005SoapClient()
        {
        }

        public ReportingService2005SoapClient(string endpointConfigurationName)
            : base(endpointConfigurationName)
        {
        }

        public ReportingService2005SoapClient(string endpointConfigurationName, EndpointAddress remoteAddress)
            : base(endpointConfigurationName, remoteAddress)
        {
        }

        public ReportingService2005SoapClient(Binding binding, EndpointAddress remoteAddress)
            : base(binding, remoteAddress)
        {
        }

        public void ListChildren(string Item, bool Recursive, out CatalogItem[] CatalogItems)
        {
            throw NoReportServer();
        }

        public void GetReportDefinition(string Report, out byte[] Definition)
        {
            throw NoReportServer();
        }

        public void GetItemDataSources(string Item, out DataSource[] DataSources)
        {
            throw NoReportServer();
        }

        public void GetDataSourceContents(string DataSource, out DataSourceDefinition Definition)
        {
            throw NoReportServer();
        }

        public void GetReportParameters(string Report, string HistoryID, bool ForRendering, ParameterValue[] Values, DataSourceCredentials[] Credentials, out ReportParameter[] Parameters)
        {
            throw NoReportServer();
        }

        public void GetProperties(ItemNamespaceHeader ItemNamespaceHeader, string Item, Property[] Properties, out Property[] Values)
        {
            throw NoReportServer();
        }

        private Exception NoReportServer()
        {
            return new EndpointNotFoundException("No report server: the SSRS web service (" + Endpoint.Address + ") is a stand-in here and answers no call.");
        }
    }
}
