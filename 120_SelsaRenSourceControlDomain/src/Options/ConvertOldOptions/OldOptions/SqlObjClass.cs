namespace SelsaRen.SourceControl.Domain.Options.ConvertOldOptions.OldOptions
{
    /// <summary>
    /// Type of object defined in database
    /// </summary>
    public enum SqlObjClass : ulong
    {
        /// <summary>
        /// All object classes available on the instance
        /// </summary>
        All = 0,

        /// <summary>
        /// User defined function
        /// </summary>
        Function = 1,

        /// <summary>
        /// View 
        /// </summary>
        View = 1 << 2,

        /// <summary>
        /// Table
        /// </summary>
        Table = 1 << 3,

        /// <summary>
        /// Stored procedure
        /// </summary>
        Procedure = 1 << 4,

        /// <summary>
        /// Role
        /// </summary>
        Role = 1 << 5,

        /// <summary>
        /// Default 
        /// </summary>
        Default = 1 << 6,

        /// <summary>
        /// Rule 
        /// </summary>
        Rule = 1 << 7,

        /// <summary>
        /// DML trigger
        /// </summary>
        Trigger = 1 << 8,

        /// <summary>
        /// Application role
        /// </summary>
        AppRole = 1 << 9,

        /// <summary>
        /// CLR user-defined type
        /// </summary>
        DataType = 1 << 12,

        /// <summary>
        /// User 
        /// </summary>
        User = 1 << 13,

        /// <summary>
        /// Schema
        /// </summary>
        Schema = 1 << 14,

        /// <summary>
        /// XML schema collection
        /// </summary>
        XmlSchemaCollection = 1 << 15,

        /// <summary>
        /// Full-text catalog
        /// </summary>
        FulltextCatalog = 1 << 16,
        /// <summary>
        /// Synonym
        /// </summary>
        Synonym = 1 << 17,
        /// <summary>
        /// Credential 
        /// </summary>
        Credential = 1 << 18,

        /// <summary>
        /// DDL trigger
        /// </summary>
        DDLTrigger = 1 << 19,

        /// <summary>
        /// Partition function
        /// </summary>
        PartitionFunction = 1 << 20,

        /// <summary>
        /// Partition scheme
        /// </summary>
        PartitionScheme = 1 << 21,

        /// <summary>
        /// Service
        /// </summary>
        Service = 1 << 22,

        /// <summary>
        /// Route
        /// </summary>
        Route = 1 << 23,

        /// <summary>
        /// Queue
        /// </summary>
        Queue = 1 << 24,
        /// <summary>
        /// Message type
        /// </summary>
        MessageType = 1 << 25,

        /// <summary>
        /// Contract
        /// </summary>
        Contract = 1 << 26,

        /// <summary>
        /// CLR procedures, functions and triggers
        /// </summary>
        Assembly = 1 << 27,

        /// <summary>
        /// File group
        /// </summary>
        FileGroup = 1 << 28,

        /// <summary>
        /// Certificates 
        /// </summary>
        Certificate = 1 << 29,

        /// <summary>
        /// Event notification
        /// </summary>
        EventNotification = 1 << 30,

        /// <summary>
        /// Remote service binding
        /// </summary>
        RemoteServiceBinding = (ulong)1 << 31,

        /// <summary>
        /// Symmetric key
        /// </summary>
        SymmetricKey = (ulong)1 << 32,

        /// <summary>
        /// Asymmetric key
        /// </summary>
        AsymmetricKey = (ulong)1 << 33,

        /// <summary>
        /// Full-text stop list
        /// </summary>
        FulltextStopList = (ulong)1 << 34,

        /// <summary>
        /// Sequence
        /// </summary>
        Sequence = ((ulong)1 << 34) + 1,

        /// <summary>
        /// Full-text search property list 
        /// </summary>
        SearchPropertyList = ((ulong)1 << 34) + 2,

        /// <summary>
        /// External data source
        /// </summary>
        ExternalDataSource = ((ulong)1 << 34) + 3,

        /// <summary>
        /// External file format
        /// </summary>
        ExternalFileFormat = ((ulong)1 << 34) + 4,
    }
}
