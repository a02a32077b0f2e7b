/*
 * Gathers the option set for each kind of database object, plus a handful of global switches, into
 * one object. Each nested option object is created eagerly and exposed through a get-only
 * property, so callers never see null and change settings on the existing instance instead of
 * replacing it. Three grouping flags and the Word table-of-contents flag are not stored here but
 * forwarded to a private AdditionalGrouping2 instance. Nothing here reads XML or validates values;
 * the object is filled through its setters or by mutating the nested objects.
 */
using SelsaRen.Common.DependencyExplorer.Model.Types;

namespace SelsaRen.Common.Documenter.Internal.Options
{
    internal class DatabaseOptions
    {
        /// <summary>
        /// Backing store for GroupFileGroup, GroupOwner, GroupPartitionScheme and ShowWordToc; it
        /// is readonly and built with the object, so those four properties can never dereference
        /// null.
        /// </summary>
        private readonly AdditionalGrouping2 m_additionalGrouping = new AdditionalGrouping2();

        /// <summary>
        /// Nested option sets are get-only with inline initializers: each DatabaseOptions owns
        /// exactly one instance of each for its whole lifetime.
        /// </summary>
        public AssemblyOptions AssemblyOptions { get; } = new AssemblyOptions();
        public AsymmetricKeyOptions AsymmetricKeyOptions { get; } = new AsymmetricKeyOptions();
        public CertificateOptions CertificateOptions { get; } = new CertificateOptions();
        public ContractOptions ContractOptions { get; } = new ContractOptions();
        public DatatypeOptions DatatypeOptions { get; } = new DatatypeOptions();
        public DbDetails DbDetails { get; } = new DbDetails();
        public DbObjectOptionCollection DbObjectOptionCollection { get; } = new DbObjectOptionCollection();
        public DdlTriggerOptions DdlTriggerOptions { get; } = new DdlTriggerOptions();
        public DefaultOptions DefaultOptions { get; } = new DefaultOptions();
        public bool DependencyUseShortName { get; set; }
        public bool DataModels { get; set; }
        public EventNotificationOptions EventNotificationOptions { get; } = new EventNotificationOptions();
        public bool ExtProperties { get; set; }
        /// <summary>
        /// Unlike the bool switches, this string has no initializer and stays null until assigned.
        /// </summary>
        public string ExtPropName { get; set; }
        public FullTextCatalogOptions FullTextCatalogOptions { get; } = new FullTextCatalogOptions();
        public FullTextStopListOptions FullTextStopListOptions { get; } = new FullTextStopListOptions();
        public FunctionOptions FunctionOptions { get; } = new FunctionOptions();

        /// <summary>
        /// Reading or writing this property is the same as touching GroupFilegroup on the backing
        /// object; the two names differ only in letter case.
        /// </summary>
        public bool GroupFileGroup
        {
            get { return m_additionalGrouping.GroupFilegroup; }
            set { m_additionalGrouping.GroupFilegroup = value; }
        }

        public bool GroupOwner
        {
            get { return m_additionalGrouping.GroupOwner; }
            set { m_additionalGrouping.GroupOwner = value; }
        }

        public bool GroupPartitionScheme
        {
            get { return m_additionalGrouping.GroupPartitionScheme; }
            set { m_additionalGrouping.GroupPartitionScheme = value; }
        }

        public bool Glossary { get; set; }
        /// <summary>
        /// These three graphic dependency settings have no initializers, so the scale starts at 0
        /// and the two enums at their zero value.
        /// </summary>
        public LayoutType GraphicDependencyLayout { get; set; }
        public int GraphicDependencyScale { get; set; }
        public DependencyDisplayType GraphicDependencyType { get; set; }
        /// <summary>
        /// The only scalar here with a non-default start value: depth begins at 1 rather than 0.
        /// </summary>
        public int MaxChildrenDepthLevel { get; set; } = 1;
        public MessageTypeOptions MessageTypeOptions { get; } = new MessageTypeOptions();
        public OptionalItems OptionalItems { get; } = new OptionalItems();
        public PartitionFunctionOptions PartitionFunctionOptions { get; } = new PartitionFunctionOptions();
        public PartitionSchemeOptions PartitionSchemeOptions { get; } = new PartitionSchemeOptions();
        public PerfomanceIntensive PerfomanceIntensive { get; } = new PerfomanceIntensive();
        public ProcedureOptions ProcedureOptions { get; } = new ProcedureOptions();
        public QueueOptions QueueOptions { get; } = new QueueOptions();
        public bool ResultSet { get; set; }
        public RemoteServiceBindingOptions RemoteServiceBindingOptions { get; } = new RemoteServiceBindingOptions();
        public RoleOptions RoleOptions { get; } = new RoleOptions();
        public RouteOptions RouteOptions { get; } = new RouteOptions();
        public RuleOptions RuleOptions { get; } = new RuleOptions();
        public SchemaOptions SchemaOptions { get; } = new SchemaOptions();
        public SearchPropertyListOptions SearchPropertyListOptions { get; } = new SearchPropertyListOptions();
        public SequenceOptions SequenceOptions { get; } = new SequenceOptions();
        public ServiceOptions ServiceOptions { get; } = new ServiceOptions();

        /// <summary>
        /// Sits apart from the other forwarded flags but uses the same backing object, so it is
        /// forwarded the same way.
        /// </summary>
        public bool ShowWordToc
        {
            get { return m_additionalGrouping.ShowWordToc; }
            set { m_additionalGrouping.ShowWordToc = value; }
        }

        public SymmetricKeyOptions SymmetricKeyOptions { get; } = new SymmetricKeyOptions();
        public SynonymOptions SynonymOptions { get; } = new SynonymOptions();
        public TableOptions TableOptions { get; } = new TableOptions();
        public TriggerOptions TriggerOptions { get; } = new TriggerOptions();
        public UserOptions UserOptions { get; } = new UserOptions();
        public ViewOptions ViewOptions { get; } = new ViewOptions();
        public XmlSchemaCollectionOptions XmlSchemaCollectionOptions { get; } = new XmlSchemaCollectionOptions();
    }
}
