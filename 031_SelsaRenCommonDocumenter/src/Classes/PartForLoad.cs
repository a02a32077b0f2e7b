/*
 * Identifies the parts to load, each with an explicit value from 0 to 60 in declaration order.
 * These are plain numbers, not flags, so they cannot be combined bitwise. Explicit numbers keep
 * the existing values stable when members are added.
 */
namespace SelsaRen.Common.Documenter.Classes
{
    public enum PartForLoad
    {
        Databases = 0,
        DbInfo = 1,
        DbSelection = 2,
        User = 3,
        Role = 4,
        Rule = 5,
        Default = 6,
        DataType = 7,
        Table = 8,
        View = 9,
        Trigger = 10,
        Procedure = 11,
        Function = 12,
        Assembly = 13,
        Contract = 14,
        DDLTrigger = 15,
        EventNotification = 16,
        FullTextCatalog = 17,
        FullTextStoplist = 18,
        Login = 19,
        MessageType = 20,
        ObjectTypes = 21,
        ServerObjectTypes = 22,
        SrvEngineObjectTypes = 23,
        PartitionFunction = 24,
        PartitionScheme = 25,
        Queue = 26,
        RemoteServiceBinding = 27,
        Route = 28,
        Schema = 29,
        ServerOptions = 30,
        Service = 31,
        Sequence = 32,
        Synonym = 33,
        AsymmetricKey = 34,
        SymmetricKey = 35,
        Certificate = 36,
        TagFiles = 37,
        XMLSchemaCollection = 38,
        ObjectSelection = 39,
        Options = 40,
        OutputNaming = 41,
        CustomText = 42,
        ExtendedProperties = 43,
        OptionalItems = 44,
        Style = 45,
        GraphicalDependencies = 46,
        PerfomanseIntensive = 47,
        SSIS = 48,
        SSAS = 49,
        Tableau = 50,
        SharePoint = 51,
        SharePointObjects = 52,
        SSRS = 53,
        All = 54,
        Copyright = 55,
        OutputHxS = 56,
        DatabaseInfo = 57,
        DependecyOptions = 58,
        SearchProperty = 59,
        /// <summary>
        /// OutputFormat holds the highest value, 60.
        /// </summary>
        OutputFormat = 60
    }
}
