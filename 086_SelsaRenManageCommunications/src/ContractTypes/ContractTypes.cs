namespace SelsaRen.Manage.Communications.ContractTypes
{
    using System.Xml.Serialization;


    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("MSBuild", "15.9.21+g9802d43bc3")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/SelsaRen.Manage.Shared.Info.Commands")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://schemas.datacontract.org/2004/07/SelsaRen.Manage.Shared.Info.Commands", IsNullable=true)]
    public class DiscoveryCommand : CommandInfo {
        
        private string discoveryCommandResultsField;
        
        private string discoverySchedulerFolderField;
        
        private string displayNameField;
        
        private string domainLoginField;
        
        private string domainNameField;
        
        private string domainPasswordField;
        
        private bool domainScanEnabledField;
        
        private bool domainScanEnabledFieldSpecified;
        
        private string ipRangeFromField;
        
        private string ipRangeToField;
        
        private bool ipScanEnabledField;
        
        private bool ipScanEnabledFieldSpecified;
        
        private DiscoveryManager managerField;
        
        private int portRangeFromField;
        
        private bool portRangeFromFieldSpecified;
        
        private int portRangeToField;
        
        private bool portRangeToFieldSpecified;
        
        private bool portScanEnabledField;
        
        private bool portScanEnabledFieldSpecified;
        
        private string returnNameField;
        
        private bool sQLScanEnabledField;
        
        private bool sQLScanEnabledFieldSpecified;
        
        private bool sSASScanEnabledField;
        
        private bool sSASScanEnabledFieldSpecified;
        
        private bool sSISScanEnabledField;
        
        private bool sSISScanEnabledFieldSpecified;
        
        private bool sSRSScanEnabledField;
        
        private bool sSRSScanEnabledFieldSpecified;
        
        private bool schedulerSaveResultsField;
        
        private bool schedulerSaveResultsFieldSpecified;
        
        private bool scmScanEnabledField;
        
        private bool scmScanEnabledFieldSpecified;
        
        private bool ssrpScanEnabledField;
        
        private bool ssrpScanEnabledFieldSpecified;
        
        private bool wmiScanEnabledField;
        
        private bool wmiScanEnabledFieldSpecified;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string DiscoveryCommandResults {
            get {
                return this.discoveryCommandResultsField;
            }
            set {
                this.discoveryCommandResultsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string DiscoverySchedulerFolder {
            get {
                return this.discoverySchedulerFolderField;
            }
            set {
                this.discoverySchedulerFolderField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string DisplayName {
            get {
                return this.displayNameField;
            }
            set {
                this.displayNameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string DomainLogin {
            get {
                return this.domainLoginField;
            }
            set {
                this.domainLoginField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string DomainName {
            get {
                return this.domainNameField;
            }
            set {
                this.domainNameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string DomainPassword {
            get {
                return this.domainPasswordField;
            }
            set {
                this.domainPasswordField = value;
            }
        }
        
        /// <remarks/>
        public bool DomainScanEnabled {
            get {
                return this.domainScanEnabledField;
            }
            set {
                this.domainScanEnabledField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DomainScanEnabledSpecified {
            get {
                return this.domainScanEnabledFieldSpecified;
            }
            set {
                this.domainScanEnabledFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string IpRangeFrom {
            get {
                return this.ipRangeFromField;
            }
            set {
                this.ipRangeFromField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string IpRangeTo {
            get {
                return this.ipRangeToField;
            }
            set {
                this.ipRangeToField = value;
            }
        }
        
        /// <remarks/>
        public bool IpScanEnabled {
            get {
                return this.ipScanEnabledField;
            }
            set {
                this.ipScanEnabledField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IpScanEnabledSpecified {
            get {
                return this.ipScanEnabledFieldSpecified;
            }
            set {
                this.ipScanEnabledFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public DiscoveryManager Manager {
            get {
                return this.managerField;
            }
            set {
                this.managerField = value;
            }
        }
        
        /// <remarks/>
        public int PortRangeFrom {
            get {
                return this.portRangeFromField;
            }
            set {
                this.portRangeFromField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PortRangeFromSpecified {
            get {
                return this.portRangeFromFieldSpecified;
            }
            set {
                this.portRangeFromFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public int PortRangeTo {
            get {
                return this.portRangeToField;
            }
            set {
                this.portRangeToField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PortRangeToSpecified {
            get {
                return this.portRangeToFieldSpecified;
            }
            set {
                this.portRangeToFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public bool PortScanEnabled {
            get {
                return this.portScanEnabledField;
            }
            set {
                this.portScanEnabledField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PortScanEnabledSpecified {
            get {
                return this.portScanEnabledFieldSpecified;
            }
            set {
                this.portScanEnabledFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string ReturnName {
            get {
                return this.returnNameField;
            }
            set {
                this.returnNameField = value;
            }
        }
        
        /// <remarks/>
        public bool SQLScanEnabled {
            get {
                return this.sQLScanEnabledField;
            }
            set {
                this.sQLScanEnabledField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SQLScanEnabledSpecified {
            get {
                return this.sQLScanEnabledFieldSpecified;
            }
            set {
                this.sQLScanEnabledFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public bool SSASScanEnabled {
            get {
                return this.sSASScanEnabledField;
            }
            set {
                this.sSASScanEnabledField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SSASScanEnabledSpecified {
            get {
                return this.sSASScanEnabledFieldSpecified;
            }
            set {
                this.sSASScanEnabledFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public bool SSISScanEnabled {
            get {
                return this.sSISScanEnabledField;
            }
            set {
                this.sSISScanEnabledField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SSISScanEnabledSpecified {
            get {
                return this.sSISScanEnabledFieldSpecified;
            }
            set {
                this.sSISScanEnabledFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public bool SSRSScanEnabled {
            get {
                return this.sSRSScanEnabledField;
            }
            set {
                this.sSRSScanEnabledField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SSRSScanEnabledSpecified {
            get {
                return this.sSRSScanEnabledFieldSpecified;
            }
            set {
                this.sSRSScanEnabledFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public bool SchedulerSaveResults {
            get {
                return this.schedulerSaveResultsField;
            }
            set {
                this.schedulerSaveResultsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SchedulerSaveResultsSpecified {
            get {
                return this.schedulerSaveResultsFieldSpecified;
            }
            set {
                this.schedulerSaveResultsFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public bool ScmScanEnabled {
            get {
                return this.scmScanEnabledField;
            }
            set {
                this.scmScanEnabledField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ScmScanEnabledSpecified {
            get {
                return this.scmScanEnabledFieldSpecified;
            }
            set {
                this.scmScanEnabledFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public bool SsrpScanEnabled {
            get {
                return this.ssrpScanEnabledField;
            }
            set {
                this.ssrpScanEnabledField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SsrpScanEnabledSpecified {
            get {
                return this.ssrpScanEnabledFieldSpecified;
            }
            set {
                this.ssrpScanEnabledFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public bool WmiScanEnabled {
            get {
                return this.wmiScanEnabledField;
            }
            set {
                this.wmiScanEnabledField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool WmiScanEnabledSpecified {
            get {
                return this.wmiScanEnabledFieldSpecified;
            }
            set {
                this.wmiScanEnabledFieldSpecified = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("MSBuild", "15.9.21+g9802d43bc3")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/SelsaRen.Manage.Shared.Info.Commands")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://schemas.datacontract.org/2004/07/SelsaRen.Manage.Shared.Info.Commands", IsNullable=true)]
    public class DocumentCommand : CommandInfo {
        
        private int customTextIndexField;
        
        private bool customTextIndexFieldSpecified;
        
        private DocumentationFilters documentationFiltersField;
        
        private int fileFormatIndexField;
        
        private bool fileFormatIndexFieldSpecified;
        
        private string fileNameField;
        
        private string filePathField;
        
        private string[] filtersField;
        
        private int orientationIndexField;
        
        private bool orientationIndexFieldSpecified;
        
        private string outputFolderField;
        
        private string returnNameField;
        
        private SqlServerInfo[] serversField;
        
        /// <remarks/>
        public int CustomTextIndex {
            get {
                return this.customTextIndexField;
            }
            set {
                this.customTextIndexField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CustomTextIndexSpecified {
            get {
                return this.customTextIndexFieldSpecified;
            }
            set {
                this.customTextIndexFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public DocumentationFilters DocumentationFilters {
            get {
                return this.documentationFiltersField;
            }
            set {
                this.documentationFiltersField = value;
            }
        }
        
        /// <remarks/>
        public int FileFormatIndex {
            get {
                return this.fileFormatIndexField;
            }
            set {
                this.fileFormatIndexField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool FileFormatIndexSpecified {
            get {
                return this.fileFormatIndexFieldSpecified;
            }
            set {
                this.fileFormatIndexFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string FileName {
            get {
                return this.fileNameField;
            }
            set {
                this.fileNameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string FilePath {
            get {
                return this.filePathField;
            }
            set {
                this.filePathField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        [System.Xml.Serialization.XmlArrayItemAttribute("string", Namespace="http://schemas.microsoft.com/2003/10/Serialization/Arrays")]
        public string[] Filters {
            get {
                return this.filtersField;
            }
            set {
                this.filtersField = value;
            }
        }
        
        /// <remarks/>
        public int OrientationIndex {
            get {
                return this.orientationIndexField;
            }
            set {
                this.orientationIndexField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool OrientationIndexSpecified {
            get {
                return this.orientationIndexFieldSpecified;
            }
            set {
                this.orientationIndexFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string OutputFolder {
            get {
                return this.outputFolderField;
            }
            set {
                this.outputFolderField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string ReturnName {
            get {
                return this.returnNameField;
            }
            set {
                this.returnNameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        [System.Xml.Serialization.XmlArrayItemAttribute(Namespace="http://schemas.datacontract.org/2004/07/SelsaRen.Manage.Shared.Info")]
        public SqlServerInfo[] Servers {
            get {
                return this.serversField;
            }
            set {
                this.serversField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("MSBuild", "15.9.21+g9802d43bc3")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/SelsaRen.Manage.Shared.Info.Utils")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://schemas.datacontract.org/2004/07/SelsaRen.Manage.Shared.Info.Utils", IsNullable=true)]
    public class DocumentationFilters {
        
        private bool auditField;
        
        private bool auditFieldSpecified;
        
        private bool availabilityGroupField;
        
        private bool availabilityGroupFieldSpecified;
        
        private bool collationField;
        
        private bool collationFieldSpecified;
        
        private bool configurationField;
        
        private bool configurationFieldSpecified;
        
        private bool cryptographicProviderField;
        
        private bool cryptographicProviderFieldSpecified;
        
        private bool databaseField;
        
        private bool databaseFieldSpecified;
        
        private bool databaseMailField;
        
        private bool databaseMailFieldSpecified;
        
        private bool endPointField;
        
        private bool endPointFieldSpecified;
        
        private bool fullTextServiceField;
        
        private bool fullTextServiceFieldSpecified;
        
        private bool informationField;
        
        private bool informationFieldSpecified;
        
        private bool languageField;
        
        private bool languageFieldSpecified;
        
        private bool serverField;
        
        private bool serverFieldSpecified;
        
        private bool serverAuditSpecificationField;
        
        private bool serverAuditSpecificationFieldSpecified;
        
        private bool serverTriggerField;
        
        private bool serverTriggerFieldSpecified;
        
        private bool serviceMasterKeyField;
        
        private bool serviceMasterKeyFieldSpecified;
        
        private bool settingsField;
        
        private bool settingsFieldSpecified;
        
        private bool sqlAgentField;
        
        private bool sqlAgentFieldSpecified;
        
        private bool sqlServerEngineBackupDeviceField;
        
        private bool sqlServerEngineBackupDeviceFieldSpecified;
        
        private bool sqlServerEngineCredentialField;
        
        private bool sqlServerEngineCredentialFieldSpecified;
        
        private bool sqlServerEngineLinkedServerField;
        
        private bool sqlServerEngineLinkedServerFieldSpecified;
        
        private bool sqlServerEngineLoginField;
        
        private bool sqlServerEngineLoginFieldSpecified;
        
        private bool sqlServerEngineServerRoleField;
        
        private bool sqlServerEngineServerRoleFieldSpecified;
        
        private bool systemDataTypeField;
        
        private bool systemDataTypeFieldSpecified;
        
        private bool systemMessageField;
        
        private bool systemMessageFieldSpecified;
        
        private bool userDefinedMessageField;
        
        private bool userDefinedMessageFieldSpecified;
        
        private bool userOptionsField;
        
        private bool userOptionsFieldSpecified;
        
        /// <remarks/>
        public bool Audit {
            get {
                return this.auditField;
            }
            set {
                this.auditField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AuditSpecified {
            get {
                return this.auditFieldSpecified;
            }
            set {
                this.auditFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public bool AvailabilityGroup {
            get {
                return this.availabilityGroupField;
            }
            set {
                this.availabilityGroupField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AvailabilityGroupSpecified {
            get {
                return this.availabilityGroupFieldSpecified;
            }
            set {
                this.availabilityGroupFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public bool Collation {
            get {
                return this.collationField;
            }
            set {
                this.collationField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CollationSpecified {
            get {
                return this.collationFieldSpecified;
            }
            set {
                this.collationFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public bool Configuration {
            get {
                return this.configurationField;
            }
            set {
                this.configurationField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ConfigurationSpecified {
            get {
                return this.configurationFieldSpecified;
            }
            set {
                this.configurationFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public bool CryptographicProvider {
            get {
                return this.cryptographicProviderField;
            }
            set {
                this.cryptographicProviderField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CryptographicProviderSpecified {
            get {
                return this.cryptographicProviderFieldSpecified;
            }
            set {
                this.cryptographicProviderFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public bool Database {
            get {
                return this.databaseField;
            }
            set {
                this.databaseField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DatabaseSpecified {
            get {
                return this.databaseFieldSpecified;
            }
            set {
                this.databaseFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public bool DatabaseMail {
            get {
                return this.databaseMailField;
            }
            set {
                this.databaseMailField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DatabaseMailSpecified {
            get {
                return this.databaseMailFieldSpecified;
            }
            set {
                this.databaseMailFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public bool EndPoint {
            get {
                return this.endPointField;
            }
            set {
                this.endPointField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool EndPointSpecified {
            get {
                return this.endPointFieldSpecified;
            }
            set {
                this.endPointFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public bool FullTextService {
            get {
                return this.fullTextServiceField;
            }
            set {
                this.fullTextServiceField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool FullTextServiceSpecified {
            get {
                return this.fullTextServiceFieldSpecified;
            }
            set {
                this.fullTextServiceFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public bool Information {
            get {
                return this.informationField;
            }
            set {
                this.informationField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool InformationSpecified {
            get {
                return this.informationFieldSpecified;
            }
            set {
                this.informationFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public bool Language {
            get {
                return this.languageField;
            }
            set {
                this.languageField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool LanguageSpecified {
            get {
                return this.languageFieldSpecified;
            }
            set {
                this.languageFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public bool Server {
            get {
                return this.serverField;
            }
            set {
                this.serverField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ServerSpecified {
            get {
                return this.serverFieldSpecified;
            }
            set {
                this.serverFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public bool ServerAuditSpecification {
            get {
                return this.serverAuditSpecificationField;
            }
            set {
                this.serverAuditSpecificationField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ServerAuditSpecificationSpecified {
            get {
                return this.serverAuditSpecificationFieldSpecified;
            }
            set {
                this.serverAuditSpecificationFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public bool ServerTrigger {
            get {
                return this.serverTriggerField;
            }
            set {
                this.serverTriggerField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ServerTriggerSpecified {
            get {
                return this.serverTriggerFieldSpecified;
            }
            set {
                this.serverTriggerFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public bool ServiceMasterKey {
            get {
                return this.serviceMasterKeyField;
            }
            set {
                this.serviceMasterKeyField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ServiceMasterKeySpecified {
            get {
                return this.serviceMasterKeyFieldSpecified;
            }
            set {
                this.serviceMasterKeyFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public bool Settings {
            get {
                return this.settingsField;
            }
            set {
                this.settingsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SettingsSpecified {
            get {
                return this.settingsFieldSpecified;
            }
            set {
                this.settingsFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public bool SqlAgent {
            get {
                return this.sqlAgentField;
            }
            set {
                this.sqlAgentField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SqlAgentSpecified {
            get {
                return this.sqlAgentFieldSpecified;
            }
            set {
                this.sqlAgentFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public bool SqlServerEngineBackupDevice {
            get {
                return this.sqlServerEngineBackupDeviceField;
            }
            set {
                this.sqlServerEngineBackupDeviceField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SqlServerEngineBackupDeviceSpecified {
            get {
                return this.sqlServerEngineBackupDeviceFieldSpecified;
            }
            set {
                this.sqlServerEngineBackupDeviceFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public bool SqlServerEngineCredential {
            get {
                return this.sqlServerEngineCredentialField;
            }
            set {
                this.sqlServerEngineCredentialField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SqlServerEngineCredentialSpecified {
            get {
                return this.sqlServerEngineCredentialFieldSpecified;
            }
            set {
                this.sqlServerEngineCredentialFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public bool SqlServerEngineLinkedServer {
            get {
                return this.sqlServerEngineLinkedServerField;
            }
            set {
                this.sqlServerEngineLinkedServerField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SqlServerEngineLinkedServerSpecified {
            get {
                return this.sqlServerEngineLinkedServerFieldSpecified;
            }
            set {
                this.sqlServerEngineLinkedServerFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public bool SqlServerEngineLogin {
            get {
                return this.sqlServerEngineLoginField;
            }
            set {
                this.sqlServerEngineLoginField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SqlServerEngineLoginSpecified {
            get {
                return this.sqlServerEngineLoginFieldSpecified;
            }
            set {
                this.sqlServerEngineLoginFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public bool SqlServerEngineServerRole {
            get {
                return this.sqlServerEngineServerRoleField;
            }
            set {
                this.sqlServerEngineServerRoleField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SqlServerEngineServerRoleSpecified {
            get {
                return this.sqlServerEngineServerRoleFieldSpecified;
            }
            set {
                this.sqlServerEngineServerRoleFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public bool SystemDataType {
            get {
                return this.systemDataTypeField;
            }
            set {
                this.systemDataTypeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SystemDataTypeSpecified {
            get {
                return this.systemDataTypeFieldSpecified;
            }
            set {
                this.systemDataTypeFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public bool SystemMessage {
            get {
                return this.systemMessageField;
            }
            set {
                this.systemMessageField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SystemMessageSpecified {
            get {
                return this.systemMessageFieldSpecified;
            }
            set {
                this.systemMessageFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public bool UserDefinedMessage {
            get {
                return this.userDefinedMessageField;
            }
            set {
                this.userDefinedMessageField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool UserDefinedMessageSpecified {
            get {
                return this.userDefinedMessageFieldSpecified;
            }
            set {
                this.userDefinedMessageFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public bool UserOptions {
            get {
                return this.userOptionsField;
            }
            set {
                this.userOptionsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool UserOptionsSpecified {
            get {
                return this.userOptionsFieldSpecified;
            }
            set {
                this.userOptionsFieldSpecified = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("MSBuild", "15.9.21+g9802d43bc3")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/SelsaRen.Manage.Shared.Info.Commands")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://schemas.datacontract.org/2004/07/SelsaRen.Manage.Shared.Info.Commands", IsNullable=true)]
    public class SnapshotCommand : CommandInfo {
        
        private string[] connectionStringsField;
        
        private string[] filterListField;
        
        private SnapObjectType[] filtersField;
        
        private string returnNameField;
        
        private SqlServerInfo sqlServerInfoField;
        
        private string templateNameField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        [System.Xml.Serialization.XmlArrayItemAttribute("string", Namespace="http://schemas.microsoft.com/2003/10/Serialization/Arrays")]
        public string[] ConnectionStrings {
            get {
                return this.connectionStringsField;
            }
            set {
                this.connectionStringsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        [System.Xml.Serialization.XmlArrayItemAttribute("string", Namespace="http://schemas.microsoft.com/2003/10/Serialization/Arrays")]
        public string[] FilterList {
            get {
                return this.filterListField;
            }
            set {
                this.filterListField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        [System.Xml.Serialization.XmlArrayItemAttribute("SnapObjectType", Namespace="http://schemas.datacontract.org/2004/07/SelsaRen.Common.ServerLoader", IsNullable=false)]
        public SnapObjectType[] Filters {
            get {
                return this.filtersField;
            }
            set {
                this.filtersField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string ReturnName {
            get {
                return this.returnNameField;
            }
            set {
                this.returnNameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public SqlServerInfo SqlServerInfo {
            get {
                return this.sqlServerInfoField;
            }
            set {
                this.sqlServerInfoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string TemplateName {
            get {
                return this.templateNameField;
            }
            set {
                this.templateNameField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("MSBuild", "15.9.21+g9802d43bc3")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/SelsaRen.Manage.Shared.Info.Commands")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://schemas.datacontract.org/2004/07/SelsaRen.Manage.Shared.Info.Commands", IsNullable=true)]
    public class ExecuteTSQLCommand : CommandInfo {
        
        private SqlConnectionInfo connectionInfoField;
        
        private SqlInstanceAddressInfo instanceAddressField;
        
        private bool isScriptField;
        
        private bool isScriptFieldSpecified;
        
        private string tSQLScriptField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public SqlConnectionInfo ConnectionInfo {
            get {
                return this.connectionInfoField;
            }
            set {
                this.connectionInfoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public SqlInstanceAddressInfo InstanceAddress {
            get {
                return this.instanceAddressField;
            }
            set {
                this.instanceAddressField = value;
            }
        }
        
        /// <remarks/>
        public bool IsScript {
            get {
                return this.isScriptField;
            }
            set {
                this.isScriptField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IsScriptSpecified {
            get {
                return this.isScriptFieldSpecified;
            }
            set {
                this.isScriptFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string TSQLScript {
            get {
                return this.tSQLScriptField;
            }
            set {
                this.tSQLScriptField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("MSBuild", "15.9.21+g9802d43bc3")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/SelsaRen.Manage.Shared.Info")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://schemas.datacontract.org/2004/07/SelsaRen.Manage.Shared.Info", IsNullable=true)]
    public class EmailAddress {
        
        private bool checkerField;
        
        private bool checkerFieldSpecified;
        
        private string emailField;
        
        /// <remarks/>
        public bool Checker {
            get {
                return this.checkerField;
            }
            set {
                this.checkerField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CheckerSpecified {
            get {
                return this.checkerFieldSpecified;
            }
            set {
                this.checkerFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Email {
            get {
                return this.emailField;
            }
            set {
                this.emailField = value;
            }
        }
    }
}
