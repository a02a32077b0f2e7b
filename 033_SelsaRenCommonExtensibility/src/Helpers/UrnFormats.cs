/*
 * Holds, for each kind of database object, the path templates under which such an object can
 * appear. Each template runs from a root node through a database to its folder chain, with
 * backslash-separated segments and composite format items for the variable parts. Each property
 * returns its private array when it is called, so the fields being declared after the properties
 * does not matter. In every non-null array, the entries below a user database come first and those
 * below "System Databases" follow, often with a nested system-object folder beside each plain one.
 * Two kinds have null arrays instead of templates, so callers receive null for them.
 */
using System;
using System.Collections.Generic;

#nullable enable

namespace SelsaRen.Common.Extensibility.Helpers
{
    /// <summary>
    /// The format items follow one pattern: {0} is the segment before "Databases", {1} is the
    /// database name, {2} is the object's own name, and {3}, in child-object templates, is the name
    /// of the owning table, view, procedure or function. Formatting the first Table template with
    /// "S", "db" and "t" gives S\Databases\db\Tables\t.
    /// </summary>
    internal static class UrnFormats
    {
        /// <summary>
        /// Each getter hands out the shared array itself rather than a copy, so writing into an
        /// element changes what every later caller sees.
        /// </summary>
        internal static string[] Assembly => s_assemblyUrnFormats;
        internal static string[] AsymmeticKey => s_asymmetricKeyUrnFormats;
        internal static string[] Certificate => s_certificateUrnFormats;
        internal static string[] Column => s_columnUrnFormats;
        internal static string[] Contract => s_contractUrnFormats;
        /// <summary>
        /// Returns null, because s_credentialUrnFormats holds no array; enumerating or indexing the
        /// result without a null check throws.
        /// </summary>
        internal static string[] Credential => s_credentialUrnFormats;
        internal static string[] DdlTrigger => s_ddlTriggerUrnFormats;
        internal static string[] Default => s_defaultUrnFormats;
        /// <summary>
        /// Returns null in the same way, through s_eventNotificationUrnFormats.
        /// </summary>
        internal static string[] EventNotification => s_eventNotificationUrnFormats;
        internal static string[] FullTextCatalog => s_fullTextCatalogUrnFormats;
        internal static string[] Index => s_indexUrnFormats;
        internal static string[] MessageType => s_messageTypeUrnFormats;
        internal static string[] Parameter => s_parameterUrnFormats;
        internal static string[] PartitionFunction => s_partitionFunctionUrnFormats;
        internal static string[] PartitionSchema => s_partitionSchemaUrnFormats;
        internal static string[] Queue => s_queueUrnFormats;
        internal static string[] RemoteServiceBinding => s_remoteServiceBindingUrnFormats;
        internal static string[] Role => s_roleUrnFormats;
        internal static string[] Route => s_routeUrnFormats;
        internal static string[] Rule => s_ruleUrnFormats;
        internal static string[] Scheme => s_schemeUrnFormats;
        internal static string[] Service => s_serviceUrnFormats;
        internal static string[] StoredProcedure => s_storedProcedureUrnFormats;
        internal static string[] SymmetricKey => s_symmetricKeyUrnFormats;
        internal static string[] Synonym => s_synonymKeyUrnFormats;
        internal static string[] Table => s_tableUrnFormats;
        internal static string[] Trigger => s_triggerUrnFormats;
        internal static string[] UserDefinedDataType => s_userDefinedDataTypeUrnFormats;
        internal static string[] UserFunction => s_userFunctionUrnFormats;
        internal static string[] View => s_viewUrnFormats;
        internal static string[] XmlSchemaCollection => s_xmlSchemaCollectionUrnFormats;
        internal static string[] User => s_userUrnFormats;
        internal static string[] FulltextStoplist => s_fullTextStoplistUrnFormats;
        internal static string[] Sequence => s_sequenceUrnFormats;
        internal static string[] SearchPropertyList => s_searchPropertyListUrnFormats;

        /// <summary>
        /// The declared length in each "new string[N]" must equal the number of initializer entries
        /// or the compiler rejects the field, so adding a template means raising N as well. Both
        /// entries here take the same three arguments; the second only inserts "System Databases"
        /// before {1}.
        /// </summary>
        private static readonly string[] s_assemblyUrnFormats = new string[2]
        {
            "{0}\\Databases\\{1}\\Programmability\\Assemblies\\{2}",
            "{0}\\Databases\\System Databases\\{1}\\Programmability\\Assemblies\\{2}"
        };
        private static readonly string[] s_asymmetricKeyUrnFormats = new string[2]
        {
            "{0}\\Databases\\{1}\\Security\\Asymmetric Keys\\{2}",
            "{0}\\Databases\\System Databases\\{1}\\Security\\Asymmetric Keys\\{2}"
        };
        private static readonly string[] s_certificateUrnFormats = new string[2]
        {
            "{0}\\Databases\\{1}\\Security\\Certificates\\{2}",
            "{0}\\Databases\\System Databases\\{1}\\Security\\Certificates\\{2}"
        };
        /// <summary>
        /// Column templates take four arguments, and {3} appears before {2} in the text: argument 2
        /// is the column and argument 3 is the table or view. With "S", "db", "c" and "T", the
        /// first entry gives S\Databases\db\Tables\T\Columns\c. The eight entries cover every
        /// combination of user or system database, table or view, and plain or system-object
        /// folder.
        /// </summary>
        private static readonly string[] s_columnUrnFormats = new string[8]
        {
            "{0}\\Databases\\{1}\\Tables\\{3}\\Columns\\{2}",
            "{0}\\Databases\\{1}\\Tables\\System Tables\\{3}\\Columns\\{2}",
            "{0}\\Databases\\{1}\\Views\\{3}\\Columns\\{2}",
            "{0}\\Databases\\{1}\\Views\\System Views\\{3}\\Columns\\{2}",
            "{0}\\Databases\\System Databases\\{1}\\Tables\\{3}\\Columns\\{2}",
            "{0}\\Databases\\System Databases\\{1}\\Tables\\System Tables\\{3}\\Columns\\{2}",
            "{0}\\Databases\\System Databases\\{1}\\Views\\{3}\\Columns\\{2}",
            "{0}\\Databases\\System Databases\\{1}\\Views\\System Views\\{3}\\Columns\\{2}"
        };
        /// <summary>
        /// The second and fourth entries nest a "System Contracts" folder below Contracts, covering
        /// built-in contracts in both user and system databases.
        /// </summary>
        private static readonly string[] s_contractUrnFormats = new string[4]
        {
            "{0}\\Databases\\{1}\\Service Broker\\Contracts\\{2}",
            "{0}\\Databases\\{1}\\Service Broker\\Contracts\\System Contracts\\{2}",
            "{0}\\Databases\\System Databases\\{1}\\Service Broker\\Contracts\\{2}",
            "{0}\\Databases\\System Databases\\{1}\\Service Broker\\Contracts\\System Contracts\\{2}"
        };
        /// <summary>
        /// Left null, so the Credential property returns null rather than an empty array.
        /// </summary>
        private static readonly string[] s_credentialUrnFormats = null;
        private static readonly string[] s_ddlTriggerUrnFormats = new string[2]
        {
            "{0}\\Databases\\{1}\\Programmability\\Database Triggers\\{2}",
            "{0}\\Databases\\System Databases\\{1}\\Programmability\\Database Triggers\\{2}"
        };
        private static readonly string[] s_defaultUrnFormats = new string[2]
        {
            "{0}\\Databases\\{1}\\Programmability\\Defaults\\{2}",
            "{0}\\Databases\\System Databases\\{1}\\Programmability\\Defaults\\{2}"
        };
        /// <summary>
        /// The same null case as credentials, reached through EventNotification.
        /// </summary>
        private static readonly string[] s_eventNotificationUrnFormats = null;
        private static readonly string[] s_fullTextCatalogUrnFormats = new string[2]
        {
            "{0}\\Databases\\{1}\\Storage\\Full Text Catalogs\\{2}",
            "{0}\\Databases\\System Databases\\{1}\\Storage\\Full Text Catalogs\\{2}"
        };
        /// <summary>
        /// Index templates use {3} for the table that holds the index and {2} for the index itself.
        /// No entries sit below Views.
        /// </summary>
        private static readonly string[] s_indexUrnFormats = new string[4]
        {
            "{0}\\Databases\\{1}\\Tables\\{3}\\Indexes\\{2}",
            "{0}\\Databases\\{1}\\Tables\\SystemTables\\{3}\\Indexes\\{2}",
            "{0}\\Databases\\System Databases\\{1}\\Tables\\{3}\\Indexes\\{2}",
            "{0}\\Databases\\System Databases\\{1}\\Tables\\System Tables\\{3}\\Indexes\\{2}"
        };
        /// <summary>
        /// Message types follow the contract layout: a plain folder and a "System Message Types"
        /// subfolder for each database group, user databases first.
        /// </summary>
        private static readonly string[] s_messageTypeUrnFormats = new string[4]
        {
            "{0}\\Databases\\{1}\\Service Broker\\Message Types\\{2}",
            "{0}\\Databases\\{1}\\Service Broker\\Message Types\\System Message Types\\{2}",
            "{0}\\Databases\\System Databases\\{1}\\Service Broker\\Message Types\\{2}",
            "{0}\\Databases\\System Databases\\{1}\\Service Broker\\Message Types\\System Message Types\\{2}"
        };
        private static readonly string[] s_parameterUrnFormats = new string[12]
        {
            "{0}\\Databases\\{1}\\Programmability\\Stored Procedures\\{3}\\Parameters\\{2}",
            "{0}\\Databases\\{1}\\Programmability\\Functions\\Table-valued Functions\\{3}\\Parameters\\{2}",
            "{0}\\Databases\\{1}\\Programmability\\Functions\\Scalar-valued Functions\\{3}\\Parameters\\{2}",
            "{0}\\Databases\\{1}\\Programmability\\Functions\\Aggregate Functions\\{3}\\Parameters\\{2}",
            "{0}\\Databases\\{1}\\Programmability\\Functions\\System Functions\\{3}\\Parameters\\{2}",
            "{0}\\Databases\\{1}\\Programmability\\Stored Procedures\\System Stored Procedures\\{3}\\Parameters\\{2}",
            "{0}\\Databases\\System Databases\\{1}\\Programmability\\Stored Procedures\\{3}\\Parameters\\{2}",
            "{0}\\Databases\\System Databases\\{1}\\Programmability\\Functions\\Table-valued Functions\\{3}\\Parameters\\{2}",
            "{0}\\Databases\\System Databases\\{1}\\Programmability\\Functions\\Scalar-valued Functions\\{3}\\Parameters\\{2}",
            "{0}\\Databases\\System Databases\\{1}\\Programmability\\Functions\\Aggregate Functions\\{3}\\Parameters\\{2}",
            "{0}\\Databases\\System Databases\\{1}\\Programmability\\Functions\\System Functions\\{3}\\Parameters\\{2}",
            "{0}\\Databases\\System Databases\\{1}\\Programmability\\Stored Procedures\\System Stored Procedures\\{3}\\Parameters\\{2}",
        };
        /// <summary>
        /// Partition function templates sit under Storage rather than Programmability.
        /// </summary>
        private static readonly string[] s_partitionFunctionUrnFormats = new string[2]
        {
            "{0}\\Databases\\{1}\\Storage\\Partition Functions\\{2}",
            "{0}\\Databases\\System Databases\\{1}\\Storage\\Partition Functions\\{2}"
        };
        private static readonly string[] s_partitionSchemaUrnFormats = new string[2]
        {
            "{0}\\Databases\\{1}\\Storage\\Partition Schemes\\{2}",
            "{0}\\Databases\\System Databases\\{1}\\Storage\\Partition Schemes\\{2}"
        };
        /// <summary>
        /// Queues add a "System Queues" subfolder variant, placed second in each database group.
        /// </summary>
        private static readonly string[] s_queueUrnFormats = new string[4]
        {
            "{0}\\Databases\\{1}\\Service Broker\\Queues\\{2}",
            "{0}\\Databases\\{1}\\Service Broker\\Queues\\System Queues\\{2}",
            "{0}\\Databases\\System Databases\\{1}\\Service Broker\\Queues\\{2}",
            "{0}\\Databases\\System Databases\\{1}\\Service Broker\\Queues\\System Queues\\{2}"
        };
        private static readonly string[] s_remoteServiceBindingUrnFormats = new string[2]
        {
            "{0}\\Databases\\{1}\\Service Broker\\Remote Service Binding\\{2}",
            "{0}\\Databases\\System Databases\\{1}\\Service Broker\\Remote Service Binding\\{2}"
        };
        /// <summary>
        /// Both role folders appear for each database group, database roles before application
        /// roles, each directly below Security\Roles.
        /// </summary>
        private static readonly string[] s_roleUrnFormats = new string[4]
        {
            "{0}\\Databases\\{1}\\Security\\Roles\\Database Roles\\{2}",
            "{0}\\Databases\\{1}\\Security\\Roles\\Application Roles\\{2}",
            "{0}\\Databases\\System Databases\\{1}\\Security\\Roles\\Database Roles\\{2}",
            "{0}\\Databases\\System Databases\\{1}\\Security\\Roles\\Application Roles\\{2}"
        };
        private static readonly string[] s_routeUrnFormats = new string[2]
        {
            "{0}\\Databases\\{1}\\Service Broker\\Routes\\{2}",
            "{0}\\Databases\\System Databases\\{1}\\Service Broker\\Routes\\{2}"
        };
        private static readonly string[] s_ruleUrnFormats = new string[2]
        {
            "{0}\\Databases\\{1}\\Programmability\\Rules\\{2}",
            "{0}\\Databases\\System Databases\\{1}\\Programmability\\Rules\\{2}"
        };
        private static readonly string[] s_schemeUrnFormats = new string[2]
        {
            "{0}\\Databases\\{1}\\Security\\Schemas\\{2}",
            "{0}\\Databases\\System Databases\\{1}\\Security\\Schemas\\{2}"
        };
        private static readonly string[] s_serviceUrnFormats = new string[4]
        {
            "{0}\\Databases\\{1}\\Service Broker\\Services\\{2}",
            "{0}\\Databases\\{1}\\Service Broker\\Services\\System Services\\{2}",
            "{0}\\Databases\\System Databases\\{1}\\Service Broker\\Services\\{2}",
            "{0}\\Databases\\System Databases\\{1}\\Service Broker\\Services\\System Services\\{2}"
        };
        /// <summary>
        /// The second entry reaches system stored procedures through a folder nested beneath Stored
        /// Procedures itself.
        /// </summary>
        private static readonly string[] s_storedProcedureUrnFormats = new string[4]
        {
            "{0}\\Databases\\{1}\\Programmability\\Stored Procedures\\{2}",
            "{0}\\Databases\\{1}\\Programmability\\Stored Procedures\\System Stored Procedures\\{2}",
            "{0}\\Databases\\System Databases\\{1}\\Programmability\\Stored Procedures\\{2}",
            "{0}\\Databases\\System Databases\\{1}\\Programmability\\Stored Procedures\\System Stored Procedures\\{2}"
        };
        private static readonly string[] s_symmetricKeyUrnFormats = new string[2]
        {
            "{0}\\Databases\\{1}\\Security\\Symmetric Keys\\{2}",
            "{0}\\Databases\\System Databases\\{1}\\Security\\Symmetric Keys\\{2}"
        };
        /// <summary>
        /// Synonyms hang directly below the database, with no Programmability or Security folder in
        /// between.
        /// </summary>
        private static readonly string[] s_synonymKeyUrnFormats = new string[2]
        {
            "{0}\\Databases\\{1}\\Synonyms\\{2}",
            "{0}\\Databases\\System Databases\\{1}\\Synonyms\\{2}"
        };
        /// <summary>
        /// Five table templates: three below a user database (the plain folder and two system-table
        /// subfolder forms) and two below System Databases. Formatting the fourth with "S",
        /// "master" and "t" gives S\Databases\System Databases\master\Tables\t.
        /// </summary>
        private static readonly string[] s_tableUrnFormats = new string[5]
        {
            "{0}\\Databases\\{1}\\Tables\\{2}",
            "{0}\\Databases\\{1}\\Tables\\SystemTables\\{2}",
            "{0}\\Databases\\{1}\\Tables\\System Tables\\{2}",
            "{0}\\Databases\\System Databases\\{1}\\Tables\\{2}",
            "{0}\\Databases\\System Databases\\{1}\\Tables\\System Tables\\{2}",
        };
        /// <summary>
        /// Trigger templates mirror the five-entry table layout, adding {3} for the table and a
        /// Triggers folder before {2}, the trigger name. Database-level triggers are listed in
        /// s_ddlTriggerUrnFormats instead.
        /// </summary>
        private static readonly string[] s_triggerUrnFormats = new string[5]
        {
            "{0}\\Databases\\{1}\\Tables\\{3}\\Triggers\\{2}",
            "{0}\\Databases\\{1}\\Tables\\SystemTables\\{3}\\Triggers\\{2}",
            "{0}\\Databases\\{1}\\Tables\\System Tables\\{3}\\Triggers\\{2}",
            "{0}\\Databases\\System Databases\\{1}\\Tables\\{3}\\Triggers\\{2}",
            "{0}\\Databases\\System Databases\\{1}\\Tables\\System Tables\\{3}\\Triggers\\{2}"
        };
        /// <summary>
        /// Two folders below Programmability\Types for each database group, the "Data Types" folder
        /// before the "Types" folder.
        /// </summary>
        private static readonly string[] s_userDefinedDataTypeUrnFormats = new string[4]
        {
            "{0}\\Databases\\{1}\\Programmability\\Types\\USer-Defined Data Types\\{2}",
            "{0}\\Databases\\{1}\\Programmability\\Types\\USer-Defined Types\\{2}",
            "{0}\\Databases\\System Databases\\{1}\\Programmability\\Types\\User-Defined Data Types\\{2}",
            "{0}\\Databases\\System Databases\\{1}\\Programmability\\Types\\User-Defined Types\\{2}"
        };
        /// <summary>
        /// Six function templates: table-valued, scalar-valued and aggregate, in that order, for
        /// user and then system databases. The System Functions folder appears only among the
        /// parameter templates.
        /// </summary>
        private static readonly string[] s_userFunctionUrnFormats = new string[6]
        {
            "{0}\\Databases\\{1}\\Programmability\\Functions\\Table-valued Functions\\{2}",
            "{0}\\Databases\\{1}\\Programmability\\Functions\\Scalar-valued Functions\\{2}",
            "{0}\\Databases\\{1}\\Programmability\\Functions\\Aggregate Functions\\{2}",
            "{0}\\Databases\\System Databases\\{1}\\Programmability\\Functions\\Table-valued Functions\\{2}",
            "{0}\\Databases\\System Databases\\{1}\\Programmability\\Functions\\Scalar-valued Functions\\{2}",
            "{0}\\Databases\\System Databases\\{1}\\Programmability\\Functions\\Aggregate Functions\\{2}",
        };
        /// <summary>
        /// The second entry sits under "Views\System Views", as does its system-database twin.
        /// </summary>
        private static readonly string[] s_viewUrnFormats = new string[4]
        {
            "{0}\\Databases\\{1}\\Views\\{2}",
            "{0}\\Databases\\{1}\\Views\\System Views\\{2}",
            "{0}\\Databases\\System Databases\\{1}\\Views\\{2}",
            "{0}\\Databases\\System Databases\\{1}\\Views\\System Views\\{2}"
        };
        /// <summary>
        /// XML schema collections share the Programmability\Types folder with the user-defined type
        /// templates.
        /// </summary>
        private static readonly string[] s_xmlSchemaCollectionUrnFormats = new string[2]
        {
            "{0}\\Databases\\{1}\\Programmability\\Types\\XML Schema Collections\\{2}",
            "{0}\\Databases\\System Databases\\{1}\\Programmability\\Types\\XML Schema Collections\\{2}"
        };
        private static readonly string[] s_userUrnFormats = new string[2]
        {
            "{0}\\Databases\\{1}\\Security\\Users\\{2}",
            "{0}\\Databases\\System Databases\\{1}\\Security\\Users\\{2}"
        };
        /// <summary>
        /// Stoplists sit under Storage, beside the full text catalog templates.
        /// </summary>
        private static readonly string[] s_fullTextStoplistUrnFormats = new string[2]
        {
            "{0}\\Databases\\{1}\\Storage\\Full Text Stoplists\\{2}",
            "{0}\\Databases\\System Databases\\{1}\\Storage\\Full Text Stoplists\\{2}"
        };
        private static readonly string[] s_sequenceUrnFormats = new string[2]
        {
            "{0}\\Databases\\{1}\\Programmability\\Sequences\\{2}",
            "{0}\\Databases\\System Databases\\{1}\\Programmability\\Sequences\\{2}"
        };
        private static readonly string[] s_searchPropertyListUrnFormats = new string[2]
        {
            "{0}\\Databases\\{1}\\Storage\\Search Property Lists\\{2}",
            "{0}\\Databases\\System Databases\\{1}\\Storage\\Search Property Lists\\{2}"
        };
    }
}
