namespace SSRSLoader.SoapSvc2006 {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices", ConfigurationName="SoapSvc2006.ReportingService2006Soap")]
    internal  interface ReportingService2006Soap {
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices/ListSe" +
            "cureMethods", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DataSourceDefinitionOrReference))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ExpirationDefinition))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RecurrencePattern))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ScheduleDefinitionOrReference))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        ListSecureMethodsResponse ListSecureMethods(ListSecureMethodsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices/ListSe" +
            "cureMethods", ReplyAction="*")]
        System.Threading.Tasks.Task<ListSecureMethodsResponse> ListSecureMethodsAsync(ListSecureMethodsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices/GetSy" +
            "stemProperties", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DataSourceDefinitionOrReference))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ExpirationDefinition))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RecurrencePattern))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ScheduleDefinitionOrReference))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        GetSystemPropertiesResponse GetSystemProperties(GetSystemPropertiesRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices/GetSy" +
            "stemProperties", ReplyAction="*")]
        System.Threading.Tasks.Task<GetSystemPropertiesResponse> GetSystemPropertiesAsync(GetSystemPropertiesRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices/SetSy" +
            "stemProperties", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DataSourceDefinitionOrReference))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ExpirationDefinition))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RecurrencePattern))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ScheduleDefinitionOrReference))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        SetSystemPropertiesResponse SetSystemProperties(SetSystemPropertiesRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices/SetSy" +
            "stemProperties", ReplyAction="*")]
        System.Threading.Tasks.Task<SetSystemPropertiesResponse> SetSystemPropertiesAsync(SetSystemPropertiesRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices/Delet" +
            "eItem", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DataSourceDefinitionOrReference))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ExpirationDefinition))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RecurrencePattern))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ScheduleDefinitionOrReference))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        DeleteItemResponse DeleteItem(DeleteItemRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices/Delet" +
            "eItem", ReplyAction="*")]
        System.Threading.Tasks.Task<DeleteItemResponse> DeleteItemAsync(DeleteItemRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices/MoveIt" +
            "em", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DataSourceDefinitionOrReference))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ExpirationDefinition))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RecurrencePattern))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ScheduleDefinitionOrReference))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        MoveItemResponse MoveItem(MoveItemRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices/MoveIt" +
            "em", ReplyAction="*")]
        System.Threading.Tasks.Task<MoveItemResponse> MoveItemAsync(MoveItemRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices/ListCh" +
            "ildren", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DataSourceDefinitionOrReference))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ExpirationDefinition))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RecurrencePattern))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ScheduleDefinitionOrReference))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        ListChildrenResponse ListChildren(ListChildrenRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices/ListCh" +
            "ildren", ReplyAction="*")]
        System.Threading.Tasks.Task<ListChildrenResponse> ListChildrenAsync(ListChildrenRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices/ListPa" +
            "rents", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DataSourceDefinitionOrReference))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ExpirationDefinition))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RecurrencePattern))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ScheduleDefinitionOrReference))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        ListParentsResponse ListParents(ListParentsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices/ListPa" +
            "rents", ReplyAction="*")]
        System.Threading.Tasks.Task<ListParentsResponse> ListParentsAsync(ListParentsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices/ListDe" +
            "pendentItems", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DataSourceDefinitionOrReference))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ExpirationDefinition))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RecurrencePattern))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ScheduleDefinitionOrReference))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        ListDependentItemsResponse ListDependentItems(ListDependentItemsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices/ListDe" +
            "pendentItems", ReplyAction="*")]
        System.Threading.Tasks.Task<ListDependentItemsResponse> ListDependentItemsAsync(ListDependentItemsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices/GetPr" +
            "operties", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DataSourceDefinitionOrReference))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ExpirationDefinition))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RecurrencePattern))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ScheduleDefinitionOrReference))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        GetPropertiesResponse GetProperties(GetPropertiesRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices/GetPr" +
            "operties", ReplyAction="*")]
        System.Threading.Tasks.Task<GetPropertiesResponse> GetPropertiesAsync(GetPropertiesRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices/SetPr" +
            "operties", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DataSourceDefinitionOrReference))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ExpirationDefinition))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RecurrencePattern))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ScheduleDefinitionOrReference))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        SetPropertiesResponse SetProperties(SetPropertiesRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices/SetPr" +
            "operties", ReplyAction="*")]
        System.Threading.Tasks.Task<SetPropertiesResponse> SetPropertiesAsync(SetPropertiesRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices/GetIt" +
            "emType", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DataSourceDefinitionOrReference))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ExpirationDefinition))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RecurrencePattern))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ScheduleDefinitionOrReference))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        GetItemTypeResponse GetItemType(GetItemTypeRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices/GetIt" +
            "emType", ReplyAction="*")]
        System.Threading.Tasks.Task<GetItemTypeResponse> GetItemTypeAsync(GetItemTypeRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices/Creat" +
            "eFolder", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DataSourceDefinitionOrReference))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ExpirationDefinition))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RecurrencePattern))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ScheduleDefinitionOrReference))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        CreateFolderResponse CreateFolder(CreateFolderRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices/Creat" +
            "eFolder", ReplyAction="*")]
        System.Threading.Tasks.Task<CreateFolderResponse> CreateFolderAsync(CreateFolderRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices/Creat" +
            "eReport", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DataSourceDefinitionOrReference))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ExpirationDefinition))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RecurrencePattern))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ScheduleDefinitionOrReference))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        CreateReportResponse CreateReport(CreateReportRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices/Creat" +
            "eReport", ReplyAction="*")]
        System.Threading.Tasks.Task<CreateReportResponse> CreateReportAsync(CreateReportRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices/GetRe" +
            "portDefinition", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DataSourceDefinitionOrReference))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ExpirationDefinition))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RecurrencePattern))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ScheduleDefinitionOrReference))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        GetReportDefinitionResponse GetReportDefinition(GetReportDefinitionRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices/GetRe" +
            "portDefinition", ReplyAction="*")]
        System.Threading.Tasks.Task<GetReportDefinitionResponse> GetReportDefinitionAsync(GetReportDefinitionRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices/SetRe" +
            "portDefinition", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DataSourceDefinitionOrReference))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ExpirationDefinition))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RecurrencePattern))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ScheduleDefinitionOrReference))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        SetReportDefinitionResponse SetReportDefinition(SetReportDefinitionRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices/SetRe" +
            "portDefinition", ReplyAction="*")]
        System.Threading.Tasks.Task<SetReportDefinitionResponse> SetReportDefinitionAsync(SetReportDefinitionRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices/Creat" +
            "eResource", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DataSourceDefinitionOrReference))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ExpirationDefinition))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RecurrencePattern))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ScheduleDefinitionOrReference))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        CreateResourceResponse CreateResource(CreateResourceRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices/Creat" +
            "eResource", ReplyAction="*")]
        System.Threading.Tasks.Task<CreateResourceResponse> CreateResourceAsync(CreateResourceRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices/SetRe" +
            "sourceContents", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DataSourceDefinitionOrReference))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ExpirationDefinition))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RecurrencePattern))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ScheduleDefinitionOrReference))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        SetResourceContentsResponse SetResourceContents(SetResourceContentsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices/SetRe" +
            "sourceContents", ReplyAction="*")]
        System.Threading.Tasks.Task<SetResourceContentsResponse> SetResourceContentsAsync(SetResourceContentsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices/GetRe" +
            "sourceContents", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DataSourceDefinitionOrReference))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ExpirationDefinition))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RecurrencePattern))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ScheduleDefinitionOrReference))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        GetResourceContentsResponse GetResourceContents(GetResourceContentsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices/GetRe" +
            "sourceContents", ReplyAction="*")]
        System.Threading.Tasks.Task<GetResourceContentsResponse> GetResourceContentsAsync(GetResourceContentsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices/GetRe" +
            "portParameters", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DataSourceDefinitionOrReference))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ExpirationDefinition))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RecurrencePattern))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ScheduleDefinitionOrReference))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        GetReportParametersResponse GetReportParameters(GetReportParametersRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices/GetRe" +
            "portParameters", ReplyAction="*")]
        System.Threading.Tasks.Task<GetReportParametersResponse> GetReportParametersAsync(GetReportParametersRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices/SetRe" +
            "portParameters", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DataSourceDefinitionOrReference))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ExpirationDefinition))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RecurrencePattern))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ScheduleDefinitionOrReference))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        SetReportParametersResponse SetReportParameters(SetReportParametersRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices/SetRe" +
            "portParameters", ReplyAction="*")]
        System.Threading.Tasks.Task<SetReportParametersResponse> SetReportParametersAsync(SetReportParametersRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices/SetEx" +
            "ecutionOptions", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DataSourceDefinitionOrReference))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ExpirationDefinition))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RecurrencePattern))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ScheduleDefinitionOrReference))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        SetExecutionOptionsResponse SetExecutionOptions(SetExecutionOptionsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices/SetEx" +
            "ecutionOptions", ReplyAction="*")]
        System.Threading.Tasks.Task<SetExecutionOptionsResponse> SetExecutionOptionsAsync(SetExecutionOptionsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices/GetEx" +
            "ecutionOptions", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DataSourceDefinitionOrReference))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ExpirationDefinition))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RecurrencePattern))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ScheduleDefinitionOrReference))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        GetExecutionOptionsResponse GetExecutionOptions(GetExecutionOptionsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices/GetEx" +
            "ecutionOptions", ReplyAction="*")]
        System.Threading.Tasks.Task<GetExecutionOptionsResponse> GetExecutionOptionsAsync(GetExecutionOptionsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices/SetCa" +
            "cheOptions", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DataSourceDefinitionOrReference))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ExpirationDefinition))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RecurrencePattern))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ScheduleDefinitionOrReference))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        SetCacheOptionsResponse SetCacheOptions(SetCacheOptionsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices/SetCa" +
            "cheOptions", ReplyAction="*")]
        System.Threading.Tasks.Task<SetCacheOptionsResponse> SetCacheOptionsAsync(SetCacheOptionsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices/GetCa" +
            "cheOptions", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DataSourceDefinitionOrReference))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ExpirationDefinition))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RecurrencePattern))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ScheduleDefinitionOrReference))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        GetCacheOptionsResponse GetCacheOptions(GetCacheOptionsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices/GetCa" +
            "cheOptions", ReplyAction="*")]
        System.Threading.Tasks.Task<GetCacheOptionsResponse> GetCacheOptionsAsync(GetCacheOptionsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices/Updat" +
            "eReportExecutionSnapshot", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DataSourceDefinitionOrReference))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ExpirationDefinition))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RecurrencePattern))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ScheduleDefinitionOrReference))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        UpdateReportExecutionSnapshotResponse UpdateReportExecutionSnapshot(UpdateReportExecutionSnapshotRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices/Updat" +
            "eReportExecutionSnapshot", ReplyAction="*")]
        System.Threading.Tasks.Task<UpdateReportExecutionSnapshotResponse> UpdateReportExecutionSnapshotAsync(UpdateReportExecutionSnapshotRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices/Flush" +
            "Cache", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DataSourceDefinitionOrReference))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ExpirationDefinition))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RecurrencePattern))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ScheduleDefinitionOrReference))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        FlushCacheResponse FlushCache(FlushCacheRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices/Flush" +
            "Cache", ReplyAction="*")]
        System.Threading.Tasks.Task<FlushCacheResponse> FlushCacheAsync(FlushCacheRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices/ListJo" +
            "bs", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DataSourceDefinitionOrReference))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ExpirationDefinition))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RecurrencePattern))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ScheduleDefinitionOrReference))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        ListJobsResponse ListJobs(ListJobsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices/ListJo" +
            "bs", ReplyAction="*")]
        System.Threading.Tasks.Task<ListJobsResponse> ListJobsAsync(ListJobsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices/Cance" +
            "lJob", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DataSourceDefinitionOrReference))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ExpirationDefinition))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RecurrencePattern))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ScheduleDefinitionOrReference))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        CancelJobResponse CancelJob(CancelJobRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices/Cance" +
            "lJob", ReplyAction="*")]
        System.Threading.Tasks.Task<CancelJobResponse> CancelJobAsync(CancelJobRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices/Creat" +
            "eDataSource", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DataSourceDefinitionOrReference))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ExpirationDefinition))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RecurrencePattern))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ScheduleDefinitionOrReference))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        CreateDataSourceResponse CreateDataSource(CreateDataSourceRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices/Creat" +
            "eDataSource", ReplyAction="*")]
        System.Threading.Tasks.Task<CreateDataSourceResponse> CreateDataSourceAsync(CreateDataSourceRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices/GetDa" +
            "taSourceContents", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DataSourceDefinitionOrReference))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ExpirationDefinition))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RecurrencePattern))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ScheduleDefinitionOrReference))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        GetDataSourceContentsResponse GetDataSourceContents(GetDataSourceContentsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices/GetDa" +
            "taSourceContents", ReplyAction="*")]
        System.Threading.Tasks.Task<GetDataSourceContentsResponse> GetDataSourceContentsAsync(GetDataSourceContentsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices/SetDa" +
            "taSourceContents", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DataSourceDefinitionOrReference))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ExpirationDefinition))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RecurrencePattern))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ScheduleDefinitionOrReference))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        SetDataSourceContentsResponse SetDataSourceContents(SetDataSourceContentsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices/SetDa" +
            "taSourceContents", ReplyAction="*")]
        System.Threading.Tasks.Task<SetDataSourceContentsResponse> SetDataSourceContentsAsync(SetDataSourceContentsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices/Enabl" +
            "eDataSource", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DataSourceDefinitionOrReference))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ExpirationDefinition))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RecurrencePattern))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ScheduleDefinitionOrReference))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        EnableDataSourceResponse EnableDataSource(EnableDataSourceRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices/Enabl" +
            "eDataSource", ReplyAction="*")]
        System.Threading.Tasks.Task<EnableDataSourceResponse> EnableDataSourceAsync(EnableDataSourceRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices/Disab" +
            "leDataSource", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DataSourceDefinitionOrReference))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ExpirationDefinition))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RecurrencePattern))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ScheduleDefinitionOrReference))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        DisableDataSourceResponse DisableDataSource(DisableDataSourceRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices/Disab" +
            "leDataSource", ReplyAction="*")]
        System.Threading.Tasks.Task<DisableDataSourceResponse> DisableDataSourceAsync(DisableDataSourceRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices/SetIt" +
            "emDataSources", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DataSourceDefinitionOrReference))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ExpirationDefinition))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RecurrencePattern))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ScheduleDefinitionOrReference))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        SetItemDataSourcesResponse SetItemDataSources(SetItemDataSourcesRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices/SetIt" +
            "emDataSources", ReplyAction="*")]
        System.Threading.Tasks.Task<SetItemDataSourcesResponse> SetItemDataSourcesAsync(SetItemDataSourcesRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices/GetIt" +
            "emDataSources", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DataSourceDefinitionOrReference))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ExpirationDefinition))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RecurrencePattern))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ScheduleDefinitionOrReference))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        GetItemDataSourcesResponse GetItemDataSources(GetItemDataSourcesRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices/GetIt" +
            "emDataSources", ReplyAction="*")]
        System.Threading.Tasks.Task<GetItemDataSourcesResponse> GetItemDataSourcesAsync(GetItemDataSourcesRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices/GetIt" +
            "emDataSourcePrompts", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DataSourceDefinitionOrReference))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ExpirationDefinition))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RecurrencePattern))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ScheduleDefinitionOrReference))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        GetItemDataSourcePromptsResponse GetItemDataSourcePrompts(GetItemDataSourcePromptsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices/GetIt" +
            "emDataSourcePrompts", ReplyAction="*")]
        System.Threading.Tasks.Task<GetItemDataSourcePromptsResponse> GetItemDataSourcePromptsAsync(GetItemDataSourcePromptsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices/Creat" +
            "eReportHistorySnapshot", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DataSourceDefinitionOrReference))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ExpirationDefinition))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RecurrencePattern))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ScheduleDefinitionOrReference))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        CreateReportHistorySnapshotResponse CreateReportHistorySnapshot(CreateReportHistorySnapshotRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices/Creat" +
            "eReportHistorySnapshot", ReplyAction="*")]
        System.Threading.Tasks.Task<CreateReportHistorySnapshotResponse> CreateReportHistorySnapshotAsync(CreateReportHistorySnapshotRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices/SetRe" +
            "portHistoryOptions", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DataSourceDefinitionOrReference))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ExpirationDefinition))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RecurrencePattern))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ScheduleDefinitionOrReference))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        SetReportHistoryOptionsResponse SetReportHistoryOptions(SetReportHistoryOptionsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices/SetRe" +
            "portHistoryOptions", ReplyAction="*")]
        System.Threading.Tasks.Task<SetReportHistoryOptionsResponse> SetReportHistoryOptionsAsync(SetReportHistoryOptionsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices/GetRe" +
            "portHistoryOptions", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DataSourceDefinitionOrReference))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ExpirationDefinition))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RecurrencePattern))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ScheduleDefinitionOrReference))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        GetReportHistoryOptionsResponse GetReportHistoryOptions(GetReportHistoryOptionsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices/GetRe" +
            "portHistoryOptions", ReplyAction="*")]
        System.Threading.Tasks.Task<GetReportHistoryOptionsResponse> GetReportHistoryOptionsAsync(GetReportHistoryOptionsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices/SetRe" +
            "portHistoryLimit", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DataSourceDefinitionOrReference))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ExpirationDefinition))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RecurrencePattern))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ScheduleDefinitionOrReference))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        SetReportHistoryLimitResponse SetReportHistoryLimit(SetReportHistoryLimitRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices/SetRe" +
            "portHistoryLimit", ReplyAction="*")]
        System.Threading.Tasks.Task<SetReportHistoryLimitResponse> SetReportHistoryLimitAsync(SetReportHistoryLimitRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices/GetRe" +
            "portHistoryLimit", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DataSourceDefinitionOrReference))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ExpirationDefinition))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RecurrencePattern))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ScheduleDefinitionOrReference))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        GetReportHistoryLimitResponse GetReportHistoryLimit(GetReportHistoryLimitRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices/GetRe" +
            "portHistoryLimit", ReplyAction="*")]
        System.Threading.Tasks.Task<GetReportHistoryLimitResponse> GetReportHistoryLimitAsync(GetReportHistoryLimitRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices/ListRe" +
            "portHistory", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DataSourceDefinitionOrReference))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ExpirationDefinition))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RecurrencePattern))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ScheduleDefinitionOrReference))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        ListReportHistoryResponse ListReportHistory(ListReportHistoryRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices/ListRe" +
            "portHistory", ReplyAction="*")]
        System.Threading.Tasks.Task<ListReportHistoryResponse> ListReportHistoryAsync(ListReportHistoryRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices/Delet" +
            "eReportHistorySnapshot", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DataSourceDefinitionOrReference))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ExpirationDefinition))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RecurrencePattern))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ScheduleDefinitionOrReference))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        DeleteReportHistorySnapshotResponse DeleteReportHistorySnapshot(DeleteReportHistorySnapshotRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices/Delet" +
            "eReportHistorySnapshot", ReplyAction="*")]
        System.Threading.Tasks.Task<DeleteReportHistorySnapshotResponse> DeleteReportHistorySnapshotAsync(DeleteReportHistorySnapshotRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices/Creat" +
            "eSchedule", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DataSourceDefinitionOrReference))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ExpirationDefinition))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RecurrencePattern))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ScheduleDefinitionOrReference))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        CreateScheduleResponse CreateSchedule(CreateScheduleRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices/Creat" +
            "eSchedule", ReplyAction="*")]
        System.Threading.Tasks.Task<CreateScheduleResponse> CreateScheduleAsync(CreateScheduleRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices/Delet" +
            "eSchedule", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DataSourceDefinitionOrReference))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ExpirationDefinition))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RecurrencePattern))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ScheduleDefinitionOrReference))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        DeleteScheduleResponse DeleteSchedule(DeleteScheduleRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices/Delet" +
            "eSchedule", ReplyAction="*")]
        System.Threading.Tasks.Task<DeleteScheduleResponse> DeleteScheduleAsync(DeleteScheduleRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices/SetSc" +
            "heduleProperties", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DataSourceDefinitionOrReference))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ExpirationDefinition))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RecurrencePattern))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ScheduleDefinitionOrReference))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        SetSchedulePropertiesResponse SetScheduleProperties(SetSchedulePropertiesRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices/SetSc" +
            "heduleProperties", ReplyAction="*")]
        System.Threading.Tasks.Task<SetSchedulePropertiesResponse> SetSchedulePropertiesAsync(SetSchedulePropertiesRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices/GetSc" +
            "heduleProperties", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DataSourceDefinitionOrReference))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ExpirationDefinition))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RecurrencePattern))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ScheduleDefinitionOrReference))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        GetSchedulePropertiesResponse GetScheduleProperties(GetSchedulePropertiesRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices/GetSc" +
            "heduleProperties", ReplyAction="*")]
        System.Threading.Tasks.Task<GetSchedulePropertiesResponse> GetSchedulePropertiesAsync(GetSchedulePropertiesRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices/ListSc" +
            "heduledReports", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DataSourceDefinitionOrReference))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ExpirationDefinition))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RecurrencePattern))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ScheduleDefinitionOrReference))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        ListScheduledReportsResponse ListScheduledReports(ListScheduledReportsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices/ListSc" +
            "heduledReports", ReplyAction="*")]
        System.Threading.Tasks.Task<ListScheduledReportsResponse> ListScheduledReportsAsync(ListScheduledReportsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices/ListSc" +
            "hedules", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DataSourceDefinitionOrReference))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ExpirationDefinition))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RecurrencePattern))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ScheduleDefinitionOrReference))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        ListSchedulesResponse ListSchedules(ListSchedulesRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices/ListSc" +
            "hedules", ReplyAction="*")]
        System.Threading.Tasks.Task<ListSchedulesResponse> ListSchedulesAsync(ListSchedulesRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices/Pause" +
            "Schedule", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DataSourceDefinitionOrReference))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ExpirationDefinition))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RecurrencePattern))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ScheduleDefinitionOrReference))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        PauseScheduleResponse PauseSchedule(PauseScheduleRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices/Pause" +
            "Schedule", ReplyAction="*")]
        System.Threading.Tasks.Task<PauseScheduleResponse> PauseScheduleAsync(PauseScheduleRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices/Resum" +
            "eSchedule", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DataSourceDefinitionOrReference))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ExpirationDefinition))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RecurrencePattern))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ScheduleDefinitionOrReference))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        ResumeScheduleResponse ResumeSchedule(ResumeScheduleRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices/Resum" +
            "eSchedule", ReplyAction="*")]
        System.Threading.Tasks.Task<ResumeScheduleResponse> ResumeScheduleAsync(ResumeScheduleRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices/Creat" +
            "eSubscription", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DataSourceDefinitionOrReference))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ExpirationDefinition))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RecurrencePattern))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ScheduleDefinitionOrReference))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        CreateSubscriptionResponse CreateSubscription(CreateSubscriptionRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices/Creat" +
            "eSubscription", ReplyAction="*")]
        System.Threading.Tasks.Task<CreateSubscriptionResponse> CreateSubscriptionAsync(CreateSubscriptionRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices/Creat" +
            "eDataDrivenSubscription", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DataSourceDefinitionOrReference))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ExpirationDefinition))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RecurrencePattern))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ScheduleDefinitionOrReference))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        CreateDataDrivenSubscriptionResponse CreateDataDrivenSubscription(CreateDataDrivenSubscriptionRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices/Creat" +
            "eDataDrivenSubscription", ReplyAction="*")]
        System.Threading.Tasks.Task<CreateDataDrivenSubscriptionResponse> CreateDataDrivenSubscriptionAsync(CreateDataDrivenSubscriptionRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices/SetSu" +
            "bscriptionProperties", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DataSourceDefinitionOrReference))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ExpirationDefinition))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RecurrencePattern))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ScheduleDefinitionOrReference))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        SetSubscriptionPropertiesResponse SetSubscriptionProperties(SetSubscriptionPropertiesRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices/SetSu" +
            "bscriptionProperties", ReplyAction="*")]
        System.Threading.Tasks.Task<SetSubscriptionPropertiesResponse> SetSubscriptionPropertiesAsync(SetSubscriptionPropertiesRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices/SetDa" +
            "taDrivenSubscriptionProperties", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DataSourceDefinitionOrReference))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ExpirationDefinition))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RecurrencePattern))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ScheduleDefinitionOrReference))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        SetDataDrivenSubscriptionPropertiesResponse SetDataDrivenSubscriptionProperties(SetDataDrivenSubscriptionPropertiesRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices/SetDa" +
            "taDrivenSubscriptionProperties", ReplyAction="*")]
        System.Threading.Tasks.Task<SetDataDrivenSubscriptionPropertiesResponse> SetDataDrivenSubscriptionPropertiesAsync(SetDataDrivenSubscriptionPropertiesRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices/GetSu" +
            "bscriptionProperties", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DataSourceDefinitionOrReference))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ExpirationDefinition))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RecurrencePattern))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ScheduleDefinitionOrReference))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        GetSubscriptionPropertiesResponse GetSubscriptionProperties(GetSubscriptionPropertiesRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices/GetSu" +
            "bscriptionProperties", ReplyAction="*")]
        System.Threading.Tasks.Task<GetSubscriptionPropertiesResponse> GetSubscriptionPropertiesAsync(GetSubscriptionPropertiesRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices/GetDa" +
            "taDrivenSubscriptionProperties", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DataSourceDefinitionOrReference))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ExpirationDefinition))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RecurrencePattern))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ScheduleDefinitionOrReference))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        GetDataDrivenSubscriptionPropertiesResponse GetDataDrivenSubscriptionProperties(GetDataDrivenSubscriptionPropertiesRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices/GetDa" +
            "taDrivenSubscriptionProperties", ReplyAction="*")]
        System.Threading.Tasks.Task<GetDataDrivenSubscriptionPropertiesResponse> GetDataDrivenSubscriptionPropertiesAsync(GetDataDrivenSubscriptionPropertiesRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices/Delet" +
            "eSubscription", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DataSourceDefinitionOrReference))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ExpirationDefinition))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RecurrencePattern))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ScheduleDefinitionOrReference))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        DeleteSubscriptionResponse DeleteSubscription(DeleteSubscriptionRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices/Delet" +
            "eSubscription", ReplyAction="*")]
        System.Threading.Tasks.Task<DeleteSubscriptionResponse> DeleteSubscriptionAsync(DeleteSubscriptionRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices/Prepa" +
            "reQuery", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DataSourceDefinitionOrReference))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ExpirationDefinition))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RecurrencePattern))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ScheduleDefinitionOrReference))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        PrepareQueryResponse PrepareQuery(PrepareQueryRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices/Prepa" +
            "reQuery", ReplyAction="*")]
        System.Threading.Tasks.Task<PrepareQueryResponse> PrepareQueryAsync(PrepareQueryRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices/GetEx" +
            "tensionSettings", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DataSourceDefinitionOrReference))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ExpirationDefinition))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RecurrencePattern))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ScheduleDefinitionOrReference))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        GetExtensionSettingsResponse GetExtensionSettings(GetExtensionSettingsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices/GetEx" +
            "tensionSettings", ReplyAction="*")]
        System.Threading.Tasks.Task<GetExtensionSettingsResponse> GetExtensionSettingsAsync(GetExtensionSettingsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices/Valid" +
            "ateExtensionSettings", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DataSourceDefinitionOrReference))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ExpirationDefinition))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RecurrencePattern))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ScheduleDefinitionOrReference))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        ValidateExtensionSettingsResponse ValidateExtensionSettings(ValidateExtensionSettingsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices/Valid" +
            "ateExtensionSettings", ReplyAction="*")]
        System.Threading.Tasks.Task<ValidateExtensionSettingsResponse> ValidateExtensionSettingsAsync(ValidateExtensionSettingsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices/ListAl" +
            "lSubscriptions", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DataSourceDefinitionOrReference))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ExpirationDefinition))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RecurrencePattern))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ScheduleDefinitionOrReference))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        ListAllSubscriptionsResponse ListAllSubscriptions(ListAllSubscriptionsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices/ListAl" +
            "lSubscriptions", ReplyAction="*")]
        System.Threading.Tasks.Task<ListAllSubscriptionsResponse> ListAllSubscriptionsAsync(ListAllSubscriptionsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices/ListMy" +
            "Subscriptions", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DataSourceDefinitionOrReference))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ExpirationDefinition))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RecurrencePattern))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ScheduleDefinitionOrReference))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        ListMySubscriptionsResponse ListMySubscriptions(ListMySubscriptionsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices/ListMy" +
            "Subscriptions", ReplyAction="*")]
        System.Threading.Tasks.Task<ListMySubscriptionsResponse> ListMySubscriptionsAsync(ListMySubscriptionsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices/ListRe" +
            "portSubscriptions", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DataSourceDefinitionOrReference))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ExpirationDefinition))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RecurrencePattern))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ScheduleDefinitionOrReference))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        ListReportSubscriptionsResponse ListReportSubscriptions(ListReportSubscriptionsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices/ListRe" +
            "portSubscriptions", ReplyAction="*")]
        System.Threading.Tasks.Task<ListReportSubscriptionsResponse> ListReportSubscriptionsAsync(ListReportSubscriptionsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices/ListEx" +
            "tensions", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DataSourceDefinitionOrReference))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ExpirationDefinition))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RecurrencePattern))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ScheduleDefinitionOrReference))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        ListExtensionsResponse ListExtensions(ListExtensionsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices/ListEx" +
            "tensions", ReplyAction="*")]
        System.Threading.Tasks.Task<ListExtensionsResponse> ListExtensionsAsync(ListExtensionsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices/ListEv" +
            "ents", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DataSourceDefinitionOrReference))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ExpirationDefinition))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RecurrencePattern))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ScheduleDefinitionOrReference))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        ListEventsResponse ListEvents(ListEventsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices/ListEv" +
            "ents", ReplyAction="*")]
        System.Threading.Tasks.Task<ListEventsResponse> ListEventsAsync(ListEventsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices/FireE" +
            "vent", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DataSourceDefinitionOrReference))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ExpirationDefinition))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RecurrencePattern))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ScheduleDefinitionOrReference))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        FireEventResponse FireEvent(FireEventRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices/FireE" +
            "vent", ReplyAction="*")]
        System.Threading.Tasks.Task<FireEventResponse> FireEventAsync(FireEventRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices/ListTa" +
            "sks", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DataSourceDefinitionOrReference))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ExpirationDefinition))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RecurrencePattern))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ScheduleDefinitionOrReference))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        ListTasksResponse ListTasks(ListTasksRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices/ListTa" +
            "sks", ReplyAction="*")]
        System.Threading.Tasks.Task<ListTasksResponse> ListTasksAsync(ListTasksRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices/ListRo" +
            "les", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DataSourceDefinitionOrReference))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ExpirationDefinition))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RecurrencePattern))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ScheduleDefinitionOrReference))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        ListRolesResponse ListRoles(ListRolesRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices/ListRo" +
            "les", ReplyAction="*")]
        System.Threading.Tasks.Task<ListRolesResponse> ListRolesAsync(ListRolesRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices/GetRo" +
            "leProperties", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DataSourceDefinitionOrReference))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ExpirationDefinition))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RecurrencePattern))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ScheduleDefinitionOrReference))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        GetRolePropertiesResponse GetRoleProperties(GetRolePropertiesRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices/GetRo" +
            "leProperties", ReplyAction="*")]
        System.Threading.Tasks.Task<GetRolePropertiesResponse> GetRolePropertiesAsync(GetRolePropertiesRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices/GetPo" +
            "licies", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DataSourceDefinitionOrReference))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ExpirationDefinition))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RecurrencePattern))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ScheduleDefinitionOrReference))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        GetPoliciesResponse GetPolicies(GetPoliciesRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices/GetPo" +
            "licies", ReplyAction="*")]
        System.Threading.Tasks.Task<GetPoliciesResponse> GetPoliciesAsync(GetPoliciesRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices/SetPo" +
            "licies", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DataSourceDefinitionOrReference))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ExpirationDefinition))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RecurrencePattern))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ScheduleDefinitionOrReference))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        SetPoliciesResponse SetPolicies(SetPoliciesRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices/SetPo" +
            "licies", ReplyAction="*")]
        System.Threading.Tasks.Task<SetPoliciesResponse> SetPoliciesAsync(SetPoliciesRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices/Inher" +
            "itParentSecurity", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DataSourceDefinitionOrReference))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ExpirationDefinition))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RecurrencePattern))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ScheduleDefinitionOrReference))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        InheritParentSecurityResponse InheritParentSecurity(InheritParentSecurityRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices/Inher" +
            "itParentSecurity", ReplyAction="*")]
        System.Threading.Tasks.Task<InheritParentSecurityResponse> InheritParentSecurityAsync(InheritParentSecurityRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices/GetPe" +
            "rmissions", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DataSourceDefinitionOrReference))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ExpirationDefinition))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RecurrencePattern))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ScheduleDefinitionOrReference))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        GetPermissionsResponse GetPermissions(GetPermissionsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices/GetPe" +
            "rmissions", ReplyAction="*")]
        System.Threading.Tasks.Task<GetPermissionsResponse> GetPermissionsAsync(GetPermissionsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices/Creat" +
            "eModel", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DataSourceDefinitionOrReference))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ExpirationDefinition))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RecurrencePattern))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ScheduleDefinitionOrReference))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        CreateModelResponse CreateModel(CreateModelRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices/Creat" +
            "eModel", ReplyAction="*")]
        System.Threading.Tasks.Task<CreateModelResponse> CreateModelAsync(CreateModelRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices/GetMo" +
            "delDefinition", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DataSourceDefinitionOrReference))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ExpirationDefinition))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RecurrencePattern))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ScheduleDefinitionOrReference))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        GetModelDefinitionResponse GetModelDefinition(GetModelDefinitionRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices/GetMo" +
            "delDefinition", ReplyAction="*")]
        System.Threading.Tasks.Task<GetModelDefinitionResponse> GetModelDefinitionAsync(GetModelDefinitionRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices/SetMo" +
            "delDefinition", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DataSourceDefinitionOrReference))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ExpirationDefinition))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RecurrencePattern))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ScheduleDefinitionOrReference))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        SetModelDefinitionResponse SetModelDefinition(SetModelDefinitionRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices/SetMo" +
            "delDefinition", ReplyAction="*")]
        System.Threading.Tasks.Task<SetModelDefinitionResponse> SetModelDefinitionAsync(SetModelDefinitionRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices/ListMo" +
            "delPerspectives", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DataSourceDefinitionOrReference))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ExpirationDefinition))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RecurrencePattern))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ScheduleDefinitionOrReference))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        ListModelPerspectivesResponse ListModelPerspectives(ListModelPerspectivesRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices/ListMo" +
            "delPerspectives", ReplyAction="*")]
        System.Threading.Tasks.Task<ListModelPerspectivesResponse> ListModelPerspectivesAsync(ListModelPerspectivesRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices/GetUs" +
            "erModel", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DataSourceDefinitionOrReference))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ExpirationDefinition))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RecurrencePattern))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ScheduleDefinitionOrReference))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        GetUserModelResponse GetUserModel(GetUserModelRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices/GetUs" +
            "erModel", ReplyAction="*")]
        System.Threading.Tasks.Task<GetUserModelResponse> GetUserModelAsync(GetUserModelRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices/ListMo" +
            "delItemChildren", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DataSourceDefinitionOrReference))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ExpirationDefinition))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RecurrencePattern))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ScheduleDefinitionOrReference))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        ListModelItemChildrenResponse ListModelItemChildren(ListModelItemChildrenRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices/ListMo" +
            "delItemChildren", ReplyAction="*")]
        System.Threading.Tasks.Task<ListModelItemChildrenResponse> ListModelItemChildrenAsync(ListModelItemChildrenRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices/GetMo" +
            "delItemPermissions", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DataSourceDefinitionOrReference))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ExpirationDefinition))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RecurrencePattern))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ScheduleDefinitionOrReference))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        GetModelItemPermissionsResponse GetModelItemPermissions(GetModelItemPermissionsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices/GetMo" +
            "delItemPermissions", ReplyAction="*")]
        System.Threading.Tasks.Task<GetModelItemPermissionsResponse> GetModelItemPermissionsAsync(GetModelItemPermissionsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices/GetMo" +
            "delItemPolicies", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DataSourceDefinitionOrReference))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ExpirationDefinition))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RecurrencePattern))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ScheduleDefinitionOrReference))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        GetModelItemPoliciesResponse GetModelItemPolicies(GetModelItemPoliciesRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices/GetMo" +
            "delItemPolicies", ReplyAction="*")]
        System.Threading.Tasks.Task<GetModelItemPoliciesResponse> GetModelItemPoliciesAsync(GetModelItemPoliciesRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices/SetMo" +
            "delItemPolicies", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DataSourceDefinitionOrReference))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ExpirationDefinition))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RecurrencePattern))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ScheduleDefinitionOrReference))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        SetModelItemPoliciesResponse SetModelItemPolicies(SetModelItemPoliciesRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices/SetMo" +
            "delItemPolicies", ReplyAction="*")]
        System.Threading.Tasks.Task<SetModelItemPoliciesResponse> SetModelItemPoliciesAsync(SetModelItemPoliciesRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices/Inher" +
            "itModelItemParentSecurity", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DataSourceDefinitionOrReference))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ExpirationDefinition))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RecurrencePattern))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ScheduleDefinitionOrReference))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        InheritModelItemParentSecurityResponse InheritModelItemParentSecurity(InheritModelItemParentSecurityRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices/Inher" +
            "itModelItemParentSecurity", ReplyAction="*")]
        System.Threading.Tasks.Task<InheritModelItemParentSecurityResponse> InheritModelItemParentSecurityAsync(InheritModelItemParentSecurityRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices/Remov" +
            "eAllModelItemPolicies", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DataSourceDefinitionOrReference))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ExpirationDefinition))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RecurrencePattern))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ScheduleDefinitionOrReference))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        RemoveAllModelItemPoliciesResponse RemoveAllModelItemPolicies(RemoveAllModelItemPoliciesRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices/Remov" +
            "eAllModelItemPolicies", ReplyAction="*")]
        System.Threading.Tasks.Task<RemoveAllModelItemPoliciesResponse> RemoveAllModelItemPoliciesAsync(RemoveAllModelItemPoliciesRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices/SetMo" +
            "delDrillthroughReports", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DataSourceDefinitionOrReference))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ExpirationDefinition))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RecurrencePattern))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ScheduleDefinitionOrReference))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        SetModelDrillthroughReportsResponse SetModelDrillthroughReports(SetModelDrillthroughReportsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices/SetMo" +
            "delDrillthroughReports", ReplyAction="*")]
        System.Threading.Tasks.Task<SetModelDrillthroughReportsResponse> SetModelDrillthroughReportsAsync(SetModelDrillthroughReportsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices/ListMo" +
            "delDrillthroughReports", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DataSourceDefinitionOrReference))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ExpirationDefinition))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RecurrencePattern))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ScheduleDefinitionOrReference))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        ListModelDrillthroughReportsResponse ListModelDrillthroughReports(ListModelDrillthroughReportsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices/ListMo" +
            "delDrillthroughReports", ReplyAction="*")]
        System.Threading.Tasks.Task<ListModelDrillthroughReportsResponse> ListModelDrillthroughReportsAsync(ListModelDrillthroughReportsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices/Gener" +
            "ateModel", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DataSourceDefinitionOrReference))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ExpirationDefinition))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RecurrencePattern))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ScheduleDefinitionOrReference))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        GenerateModelResponse GenerateModel(GenerateModelRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices/Gener" +
            "ateModel", ReplyAction="*")]
        System.Threading.Tasks.Task<GenerateModelResponse> GenerateModelAsync(GenerateModelRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices/Regen" +
            "erateModel", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DataSourceDefinitionOrReference))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ExpirationDefinition))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RecurrencePattern))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ScheduleDefinitionOrReference))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        RegenerateModelResponse RegenerateModel(RegenerateModelRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices/Regen" +
            "erateModel", ReplyAction="*")]
        System.Threading.Tasks.Task<RegenerateModelResponse> RegenerateModelAsync(RegenerateModelRequest request);
    }
}
