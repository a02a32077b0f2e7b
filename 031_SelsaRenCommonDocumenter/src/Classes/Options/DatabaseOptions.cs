/*
 * Holds the documentation options as one XML-serializable tree: a child option object for each
 * kind of database object, plus a few dependency-graph and naming settings stored as XML
 * attributes. Each child is created by its field initializer, and the constructor hooks every
 * child's PropertyChanged event to one handler that re-raises the change on this object, so a
 * listener only has to subscribe here. Several bool properties marked XmlIgnore are shortcuts that
 * read and write a flag held inside a child, so that flag lives in one place.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using SelsaRen.Common.DependencyExplorer.Model.Types;

namespace SelsaRen.Common.Documenter.Classes.Options;

/// <summary>
/// Class that holds options used for dumping/generating documentation
/// </summary>
[XmlRoot("DatabaseOptions")]
[Serializable()]
public class DatabaseOptions : PropertyChangedBase
{
    private bool m_dependencyUseShortName;
    /// <summary>
    /// Each child option object is created here, and field initializers run before the constructor
    /// body, so every subscription in the constructor finds a non-null instance.
    /// </summary>
    private DumpAdditionalGroupings m_additionalGroupings = new DumpAdditionalGroupings();
    private DumpAssemblyOptions m_assemblyOptions = new DumpAssemblyOptions();
    private DumpAsymmetricKeyOptions m_asymmetricKeyOptions = new DumpAsymmetricKeyOptions();
    private DumpCertificateOptions m_certificateOptions = new DumpCertificateOptions();
    private DumpContractOptions m_contractOptions = new DumpContractOptions();
    private DumpDataTypeOptions m_datatypeOptions = new DumpDataTypeOptions();
    private DumpDatabaseDetailsOptions m_dbDetails = new DumpDatabaseDetailsOptions();
    private DumpDdlTriggerOptions m_ddlTriggerOptions = new DumpDdlTriggerOptions();
    private DumpDefaultOptions m_defaultOptions = new DumpDefaultOptions();
    private DumpEventNotificationOptions m_eventNotificationOptions = new DumpEventNotificationOptions();
    /// <summary>
    /// Starts as null until it is set in code or read from XML.
    /// </summary>
    private string m_extPropName;
    private DumpFullTextCatalogOptions m_fullTextCatalogOptions = new DumpFullTextCatalogOptions();
    private DumpFullTextStoplistOptions m_fullTextStoplistOptions = new DumpFullTextStoplistOptions();
    private DumpFunctionOptions m_functionOptions = new DumpFunctionOptions();
    /// <summary>
    /// These fields and m_gdScale are written as XML attributes under names without the Gd prefix;
    /// see the properties below.
    /// </summary>
    private LayoutType m_gdDependencyLayout;
    private DependencyDisplayType m_gdDependencyType;
    private int m_gdScale;
    private int m_maxChildrenDepthLevel;
    private DumpMessageTypeOptions m_messageTypeOptions = new DumpMessageTypeOptions();
    private DumpOptionalItems m_optionalItems = new DumpOptionalItems();
    private DumpPartitionFunctionOptions m_partitionFunctionOptions = new DumpPartitionFunctionOptions();
    private DumpPartitionSchemeOptions m_partitionSchemeOptions = new DumpPartitionSchemeOptions();
    private DumpPerfomanceIntensive m_performanceIntensive = new DumpPerfomanceIntensive();
    private DumpProcedureOptions m_procedureOptions = new DumpProcedureOptions();
    private DumpQueueOptions m_queueOptions = new DumpQueueOptions();
    private DumpRemoteServiceBindingOptions m_remoteServiceBindingOptions = new DumpRemoteServiceBindingOptions();
    private DumpRoleOptions m_roleOptions = new DumpRoleOptions();
    private DumpRouteOptions m_routeOptions = new DumpRouteOptions();
    private DumpRuleOptions m_ruleOptions = new DumpRuleOptions();
    private DumpSchemaOptions m_schemaOptions = new DumpSchemaOptions();
    private DumpSearchPropertyOptions m_searchPropertyOptions = new DumpSearchPropertyOptions();
    private DumpSequenceOptions m_sequenceOptions = new DumpSequenceOptions();
    private DumpServiceOptions m_serviceOptions = new DumpServiceOptions();
    private DumpSymmetricKeyOptions m_symmetricKeyOptions = new DumpSymmetricKeyOptions();
    private DumpSynonymOptions m_synonymOptions = new DumpSynonymOptions();
    private DumpTableOptions m_tableOptions = new DumpTableOptions();
    private DumpTriggerOptions m_triggerOptions = new DumpTriggerOptions();
    private DumpUserOptions m_userOptions = new DumpUserOptions();
    private DumpViewOptions m_viewOptions = new DumpViewOptions();
    private DumpXmlSchemaCollectionOptions m_xmlSchemaCollectionOptions = new DumpXmlSchemaCollectionOptions();

    /// <summary>
    /// Default constructor
    /// </summary>
    public DatabaseOptions()
    {
        // Subscriptions are made once, on the instances created by the field initializers. The
        // child setters only store a reference and attach no handler, so this class does not wire
        // an object assigned later to ChildOptions_PropertyChanged. The order of these lines has
        // no effect.
        AdditionalGroupings.PropertyChanged += ChildOptions_PropertyChanged;
        OptionalItems.PropertyChanged += ChildOptions_PropertyChanged;
        UserOptions.PropertyChanged += ChildOptions_PropertyChanged;
        TriggerOptions.PropertyChanged += ChildOptions_PropertyChanged;
        RoleOptions.PropertyChanged += ChildOptions_PropertyChanged;
        RuleOptions.PropertyChanged += ChildOptions_PropertyChanged;
        DefaultOptions.PropertyChanged += ChildOptions_PropertyChanged;
        DataTypeOptions.PropertyChanged += ChildOptions_PropertyChanged;
        TableOptions.PropertyChanged += ChildOptions_PropertyChanged;
        ViewOptions.PropertyChanged += ChildOptions_PropertyChanged;
        ProcedureOptions.PropertyChanged += ChildOptions_PropertyChanged;
        FunctionOptions.PropertyChanged += ChildOptions_PropertyChanged;
        AssemblyOptions.PropertyChanged += ChildOptions_PropertyChanged;
        SynonymOptions.PropertyChanged += ChildOptions_PropertyChanged;
        PartitionSchemeOptions.PropertyChanged += ChildOptions_PropertyChanged;
        PartitionFunctionOptions.PropertyChanged += ChildOptions_PropertyChanged;
        FullTextCatalogOptions.PropertyChanged += ChildOptions_PropertyChanged;
        SchemaOptions.PropertyChanged += ChildOptions_PropertyChanged;
        XmlSchemaCollectionOptions.PropertyChanged += ChildOptions_PropertyChanged;
        DdlTriggerOptions.PropertyChanged += ChildOptions_PropertyChanged;
        MessageTypeOptions.PropertyChanged += ChildOptions_PropertyChanged;
        ContractOptions.PropertyChanged += ChildOptions_PropertyChanged;
        QueueOptions.PropertyChanged += ChildOptions_PropertyChanged;
        ServiceOptions.PropertyChanged += ChildOptions_PropertyChanged;
        RouteOptions.PropertyChanged += ChildOptions_PropertyChanged;
        AsymmetricKeyOptions.PropertyChanged += ChildOptions_PropertyChanged;
        SymmetricKeyOptions.PropertyChanged += ChildOptions_PropertyChanged;
        CertificateOptions.PropertyChanged += ChildOptions_PropertyChanged;
        EventNotificationOptions.PropertyChanged += ChildOptions_PropertyChanged;
        RemoteServiceBindingOptions.PropertyChanged += ChildOptions_PropertyChanged;
        PerformanceIntensive.PropertyChanged += ChildOptions_PropertyChanged;
        DbDetails.PropertyChanged += ChildOptions_PropertyChanged;
        FullTextStoplistOptions.PropertyChanged += ChildOptions_PropertyChanged;
        SearchPropertyOptions.PropertyChanged += ChildOptions_PropertyChanged;
        SequenceOptions.PropertyChanged += ChildOptions_PropertyChanged;
    }

    /// <summary>
    /// Child option properties like this one carry no XmlAttribute, so XmlSerializer writes each
    /// one as a nested element named after the property. Renaming the property changes the element
    /// name that saved XML must use.
    /// </summary>
    public DumpAdditionalGroupings AdditionalGroupings
    {
        get => m_additionalGroupings;
        set => m_additionalGroupings = value;
    }
    public DumpAssemblyOptions AssemblyOptions
    {
        get => m_assemblyOptions;
        set => m_assemblyOptions = value;
    }
    public DumpAsymmetricKeyOptions AsymmetricKeyOptions
    {
        get => m_asymmetricKeyOptions;
        set => m_asymmetricKeyOptions = value;
    }
    public DumpCertificateOptions CertificateOptions
    {
        get => m_certificateOptions;
        set => m_certificateOptions = value;
    }
    public DumpContractOptions ContractOptions
    {
        get => m_contractOptions;
        set => m_contractOptions = value;
    }
    /// <summary>
    /// Shortcut to OptionalItems.DataModels. XmlIgnore keeps it from being written a second time at
    /// this level, because the value lives in OptionalItems. Reading or writing it needs
    /// OptionalItems to be non-null, or a NullReferenceException follows.
    /// </summary>
    [XmlIgnore]
    public bool DataModels
    {
        get => OptionalItems.DataModels;
        set => OptionalItems.DataModels = value;
    }
    public DumpDataTypeOptions DataTypeOptions
    {
        get => m_datatypeOptions;
        set => m_datatypeOptions = value;
    }
    public DumpDatabaseDetailsOptions DbDetails
    {
        get => m_dbDetails;
        set => m_dbDetails = value;
    }
    public DumpDdlTriggerOptions DdlTriggerOptions
    {
        get => m_ddlTriggerOptions;
        set => m_ddlTriggerOptions = value;
    }
    public DumpDefaultOptions DefaultOptions
    {
        get => m_defaultOptions;
        set => m_defaultOptions = value;
    }

    /// <summary>
    /// Written as an XML attribute of the same name. The setter raises a change event under the
    /// property name on every assignment, even when the value is unchanged.
    /// </summary>
    [XmlAttribute("DependencyUseShortName")]
    public bool DependencyUseShortName
    {
        get => m_dependencyUseShortName;
        set
        {
            m_dependencyUseShortName = value;
            OnPropertyChanged(this, nameof(DependencyUseShortName));
        }
    }
    public DumpEventNotificationOptions EventNotificationOptions
    {
        get => m_eventNotificationOptions;
        set => m_eventNotificationOptions = value;
    }
    /// <summary>
    /// Shortcut to OptionalItems.ExtProperties, with the same non-null requirement as DataModels.
    /// </summary>
    [XmlIgnore]
    public bool ExtProperties
    {
        get => OptionalItems.ExtProperties;
        set => OptionalItems.ExtProperties = value;
    }
    /// <summary>
    /// Serialized as an element named ExtPropName. Unlike DependencyUseShortName, its setter raises
    /// no change event.
    /// </summary>
    public string ExtPropName
    {
        get => m_extPropName;
        set => m_extPropName = value;
    }
    public DumpFullTextCatalogOptions FullTextCatalogOptions
    {
        get => m_fullTextCatalogOptions;
        set => m_fullTextCatalogOptions = value;
    }
    public DumpFullTextStoplistOptions FullTextStoplistOptions
    {
        get => m_fullTextStoplistOptions;
        set => m_fullTextStoplistOptions = value;
    }
    public DumpFunctionOptions FunctionOptions
    {
        get => m_functionOptions;
        set => m_functionOptions = value;
    }
    /// <summary>
    /// Stored under the attribute name DependencyLayout instead of the property name. The setter
    /// also raises its change event with that attribute name, so a listener that filters on
    /// nameof(GdDependencyLayout) will not match it.
    /// </summary>
    [XmlAttribute("DependencyLayout")]
    public LayoutType GdDependencyLayout
    {
        get => m_gdDependencyLayout;
        set
        {
            m_gdDependencyLayout = value;
            OnPropertyChanged(this, "DependencyLayout");
        }
    }

    /// <summary>
    /// Attribute DependencyType. The setter assigns without raising a change event, as do the
    /// setters of GdScale and MaxChildrenDepthLevel.
    /// </summary>
    [XmlAttribute("DependencyType")]
    public DependencyDisplayType GdDependencyType
    {
        get => m_gdDependencyType;
        set => m_gdDependencyType = value;
    }

    /// <summary>
    /// Attribute Scale, an int with no range check. If the attribute is absent from the XML being
    /// read, the value stays at the field default of 0.
    /// </summary>
    [XmlAttribute("Scale")]
    public int GdScale
    {
        get => m_gdScale;
        set => m_gdScale = value;
    }
    /// <summary>
    /// Shortcut to OptionalItems.Glossary, with the same non-null requirement as DataModels.
    /// </summary>
    [XmlIgnore]
    public bool Glossary
    {
        get => OptionalItems.Glossary;
        set => OptionalItems.Glossary = value;
    }
    /// <summary>
    /// GroupFilegroup, GroupOwner, GroupPartitionScheme and ShowWordToc all forward to
    /// AdditionalGroupings, so assigning a new AdditionalGroupings changes what all four return.
    /// </summary>
    [XmlIgnore]
    public bool GroupFilegroup
    {
        get => AdditionalGroupings.GroupFilegroup;
        set => AdditionalGroupings.GroupFilegroup = value;
    }
    [XmlIgnore]
    public bool GroupOwner
    {
        get => AdditionalGroupings.GroupOwner;
        set => AdditionalGroupings.GroupOwner = value;
    }
    [XmlIgnore]
    public bool GroupPartitionScheme
    {
        get => AdditionalGroupings.GroupPartitionScheme;
        set => AdditionalGroupings.GroupPartitionScheme = value;
    }
    /// <summary>
    /// Forwards to DbDetails.DatabaseSummaryInfo. Because the names differ, a search for
    /// DatabaseSummaryInfo is the way to find this shortcut.
    /// </summary>
    [XmlIgnore]
    public bool Info
    {
        get => DbDetails.DatabaseSummaryInfo;
        set => DbDetails.DatabaseSummaryInfo = value;
    }
    /// <summary>
    /// Attribute MaxChildrenDepthLevel, with no range check here. It defaults to 0 when the
    /// attribute is absent.
    /// </summary>
    [XmlAttribute("MaxChildrenDepthLevel")]
    public int MaxChildrenDepthLevel
    {
        get => m_maxChildrenDepthLevel;
        set => m_maxChildrenDepthLevel = value;
    }
    public DumpMessageTypeOptions MessageTypeOptions
    {
        get => m_messageTypeOptions;
        set => m_messageTypeOptions = value;
    }
    /// <summary>
    /// OptionalItems backs the DataModels, ExtProperties, Glossary and ResultSet shortcuts, so
    /// replacing this object changes the values all four report.
    /// </summary>
    public DumpOptionalItems OptionalItems
    {
        get => m_optionalItems;
        set => m_optionalItems = value;
    }
    public DumpPartitionFunctionOptions PartitionFunctionOptions
    {
        get => m_partitionFunctionOptions;
        set => m_partitionFunctionOptions = value;
    }
    public DumpPartitionSchemeOptions PartitionSchemeOptions
    {
        get => m_partitionSchemeOptions;
        set => m_partitionSchemeOptions = value;
    }
    /// <summary>
    /// The XML element name follows this property name, not the type name.
    /// </summary>
    public DumpPerfomanceIntensive PerformanceIntensive
    {
        get => m_performanceIntensive;
        set => m_performanceIntensive = value;
    }
        
    public DumpProcedureOptions ProcedureOptions
    {
        get => m_procedureOptions;
        set => m_procedureOptions = value;
    }
    public DumpQueueOptions QueueOptions
    {
        get => m_queueOptions;
        set => m_queueOptions = value;
    }
    public DumpRemoteServiceBindingOptions RemoteServiceBindingOptions
    {
        get => m_remoteServiceBindingOptions;
        set => m_remoteServiceBindingOptions = value;
    }
    /// <summary>
    /// Shortcut to OptionalItems.ResultSet, with the same non-null requirement as DataModels.
    /// </summary>
    [XmlIgnore]
    public bool ResultSet
    {
        get => OptionalItems.ResultSet;
        set => OptionalItems.ResultSet = value;
    }
    public DumpRoleOptions RoleOptions
    {
        get => m_roleOptions;
        set => m_roleOptions = value;
    }
    public DumpRouteOptions RouteOptions
    {
        get => m_routeOptions;
        set => m_routeOptions = value;
    }
    public DumpRuleOptions RuleOptions
    {
        get => m_ruleOptions;
        set => m_ruleOptions = value;
    }
    public DumpSchemaOptions SchemaOptions
    {
        get => m_schemaOptions;
        set => m_schemaOptions = value;
    }
    public DumpSearchPropertyOptions SearchPropertyOptions
    {
        get => m_searchPropertyOptions;
        set => m_searchPropertyOptions = value;
    }
    public DumpSequenceOptions SequenceOptions
    {
        get => m_sequenceOptions;
        set => m_sequenceOptions = value;
    }
    public DumpServiceOptions ServiceOptions
    {
        get => m_serviceOptions;
        set => m_serviceOptions = value;
    }
    /// <summary>
    /// Shortcut to AdditionalGroupings.ShowWordToc, which needs AdditionalGroupings to be non-null.
    /// </summary>
    [XmlIgnore]
    public bool ShowWordToc
    {
        get => AdditionalGroupings.ShowWordToc;
        set => AdditionalGroupings.ShowWordToc = value;
    }
    public DumpSymmetricKeyOptions SymmetricKeyOptions
    {
        get => m_symmetricKeyOptions;
        set => m_symmetricKeyOptions = value;
    }
    public DumpSynonymOptions SynonymOptions
    {
        get => m_synonymOptions;
        set => m_synonymOptions = value;
    }
    public DumpTableOptions TableOptions
    {
        get => m_tableOptions;
        set => m_tableOptions = value;
    }
    public DumpTriggerOptions TriggerOptions
    {
        get => m_triggerOptions;
        set => m_triggerOptions = value;
    }
    public DumpUserOptions UserOptions
    {
        get => m_userOptions;
        set => m_userOptions = value;
    }
    public DumpViewOptions ViewOptions
    {
        get => m_viewOptions;
        set => m_viewOptions = value;
    }
    public DumpXmlSchemaCollectionOptions XmlSchemaCollectionOptions
    {
        get => m_xmlSchemaCollectionOptions;
        set => m_xmlSchemaCollectionOptions = value;
    }
    /// <summary>
    /// Re-raises any change from a subscribed child through OnPropertyChanged2, with this object as
    /// the sender and the child's property name passed through unchanged. Listeners on this object
    /// therefore cannot tell which child changed from the event alone: a change named P raised by
    /// TableOptions and a change named P raised by ViewOptions arrive here as the same event.
    /// </summary>
    private void ChildOptions_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        OnPropertyChanged2(this, e.PropertyName);
    }
}
