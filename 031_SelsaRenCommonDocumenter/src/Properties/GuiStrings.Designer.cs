namespace SelsaRen.Common.Documenter.Properties
{
    using System;

    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class GuiStrings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal GuiStrings() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("SelsaRen.Common.Documenter.Properties.GuiStrings", typeof(GuiStrings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        public static string A3 {
            get {
                return ResourceManager.GetString("A3", resourceCulture);
            }
        }
        
        public static string A4 {
            get {
                return ResourceManager.GetString("A4", resourceCulture);
            }
        }
        
        public static string AboutAxDoc {
            get {
                return ResourceManager.GetString("AboutAxDoc", resourceCulture);
            }
        }
        
        public static string AboutAxDoc3 {
            get {
                return ResourceManager.GetString("AboutAxDoc3", resourceCulture);
            }
        }
        
        public static string AboutMain {
            get {
                return ResourceManager.GetString("AboutMain", resourceCulture);
            }
        }
        
        public static string Acceptedtags {
            get {
                return ResourceManager.GetString("Acceptedtags", resourceCulture);
            }
        }
        
        public static string Actions {
            get {
                return ResourceManager.GetString("Actions", resourceCulture);
            }
        }
        
        public static string ActivateMain {
            get {
                return ResourceManager.GetString("ActivateMain", resourceCulture);
            }
        }
        
        public static string ActivateProduct {
            get {
                return ResourceManager.GetString("ActivateProduct", resourceCulture);
            }
        }
        
        public static string ActivateProduct3 {
            get {
                return ResourceManager.GetString("ActivateProduct3", resourceCulture);
            }
        }
        
        public static string Add {
            get {
                return ResourceManager.GetString("Add", resourceCulture);
            }
        }
        
        public static string AddD {
            get {
                return ResourceManager.GetString("AddD", resourceCulture);
            }
        }
        
        public static string AddD3 {
            get {
                return ResourceManager.GetString("AddD3", resourceCulture);
            }
        }
        
        public static string AddDatabaseDescription {
            get {
                return ResourceManager.GetString("AddDatabaseDescription", resourceCulture);
            }
        }
        
        public static string AddDatabaseMain {
            get {
                return ResourceManager.GetString("AddDatabaseMain", resourceCulture);
            }
        }
        
        public static string AddIntegrationServicePackage {
            get {
                return ResourceManager.GetString("AddIntegrationServicePackage", resourceCulture);
            }
        }
        
        public static string AdditionalGrouping {
            get {
                return ResourceManager.GetString("AdditionalGrouping", resourceCulture);
            }
        }

        public static string AddPackages {
            get {
                return ResourceManager.GetString("AddPackages", resourceCulture);
            }
        }

        public static string AddSqlServer {
            get {
                return ResourceManager.GetString("AddSqlServer", resourceCulture);
            }
        }

        public static string AddSsaSDatabase {
            get {
                return ResourceManager.GetString("AddSsaSDatabase", resourceCulture);
            }
        }
        
        public static string AddSsasDatabaseMain {
            get {
                return ResourceManager.GetString("AddSsasDatabaseMain", resourceCulture);
            }
        }
        
        public static string AddSSASServer {
            get {
                return ResourceManager.GetString("AddSSASServer", resourceCulture);
            }
        }
        
        public static string AddSsisPackageMain {
            get {
                return ResourceManager.GetString("AddSsisPackageMain", resourceCulture);
            }
        }
        
        public static string AddSsrsItemMain {
            get {
                return ResourceManager.GetString("AddSsrsItemMain", resourceCulture);
            }
        }
        
        public static string AddSsrsItems {
            get {
                return ResourceManager.GetString("AddSsrsItems", resourceCulture);
            }
        }
        
        public static string AddTableauServer {
            get {
                return ResourceManager.GetString("AddTableauServer", resourceCulture);
            }
        }
        
        public static string AddTableauSiteMain {
            get {
                return ResourceManager.GetString("AddTableauSiteMain", resourceCulture);
            }
        }
        
        public static string AffectsDocumentationTitleandFileName {
            get {
                return ResourceManager.GetString("AffectsDocumentationTitleandFileName", resourceCulture);
            }
        }
        
        public static string AlertsL {
            get {
                return ResourceManager.GetString("AlertsL", resourceCulture);
            }
        }
        
        public static string AllFilterConditionsShouldNotBeEmpty {
            get {
                return ResourceManager.GetString("AllFilterConditionsShouldNotBeEmpty", resourceCulture);
            }
        }
        
        public static string AllObjects {
            get {
                return ResourceManager.GetString("AllObjects", resourceCulture);
            }
        }
        
        public static string AlreadyActivated {
            get {
                return ResourceManager.GetString("AlreadyActivated", resourceCulture);
            }
        }

        public static string SelsaRenDefaults {
            get {
                return ResourceManager.GetString("SelsaRenDefaults", resourceCulture);
            }
        }

        public static string SelsaRenDoc {
            get {
                return ResourceManager.GetString("SelsaRenDoc", resourceCulture);
            }
        }

        public static string SelsaRenOnline {
            get {
                return ResourceManager.GetString("SelsaRenOnline", resourceCulture);
            }
        }

        public static string SelsaRenWebsite {
            get {
                return ResourceManager.GetString("SelsaRenWebsite", resourceCulture);
            }
        }

        public static string SelsaRenWebsite3 {
            get {
                return ResourceManager.GetString("SelsaRenWebsite3", resourceCulture);
            }
        }
        
        public static string ApplyFilter {
            get {
                return ResourceManager.GetString("ApplyFilter", resourceCulture);
            }
        }
        
        public static string ApplyP {
            get {
                return ResourceManager.GetString("ApplyP", resourceCulture);
            }
        }
        
        public static string Arial {
            get {
                return ResourceManager.GetString("Arial", resourceCulture);
            }
        }
        
        public static string ArialBlack {
            get {
                return ResourceManager.GetString("ArialBlack", resourceCulture);
            }
        }
        
        public static string ArialNarrow {
            get {
                return ResourceManager.GetString("ArialNarrow", resourceCulture);
            }
        }
        
        public static string AssembliesA {
            get {
                return ResourceManager.GetString("AssembliesA", resourceCulture);
            }
        }
        
        public static string AssemblyOptions {
            get {
                return ResourceManager.GetString("AssemblyOptions", resourceCulture);
            }
        }
        
        public static string AssemliesStepDescr {
            get {
                return ResourceManager.GetString("AssemliesStepDescr", resourceCulture);
            }
        }
        
        public static string AssemliesStepText {
            get {
                return ResourceManager.GetString("AssemliesStepText", resourceCulture);
            }
        }
        
        public static string AssemliesStepTooltip {
            get {
                return ResourceManager.GetString("AssemliesStepTooltip", resourceCulture);
            }
        }
        
        public static string AsymmetricKeysY {
            get {
                return ResourceManager.GetString("AsymmetricKeysY", resourceCulture);
            }
        }

        public static string AtLeastOnePackageMustExist {
            get {
                return ResourceManager.GetString("AtLeastOnePackageMustExist", resourceCulture);
            }
        }

        public static string Attributes {
            get {
                return ResourceManager.GetString("Attributes", resourceCulture);
            }
        }

        public static string AuthForNative {
            get {
                return ResourceManager.GetString("AuthForNative", resourceCulture);
            }
        }

        public static string AuthForSharePoint {
            get {
                return ResourceManager.GetString("AuthForSharePoint", resourceCulture);
            }
        }

        public static string Author {
            get {
                return ResourceManager.GetString("Author", resourceCulture);
            }
        }

        public static string BackupDevicesP {
            get {
                return ResourceManager.GetString("BackupDevicesP", resourceCulture);
            }
        }
        
        public static string BadCredentials {
            get {
                return ResourceManager.GetString("BadCredentials", resourceCulture);
            }
        }
        
        public static string Behaviour {
            get {
                return ResourceManager.GetString("Behaviour", resourceCulture);
            }
        }
        
        public static string BitwiseSet {
            get {
                return ResourceManager.GetString("BitwiseSet", resourceCulture);
            }
        }
        
        public static string BottomCustomText {
            get {
                return ResourceManager.GetString("BottomCustomText", resourceCulture);
            }
        }

        public static string ButtonBack {
            get {
                return ResourceManager.GetString("ButtonBack", resourceCulture);
            }
        }

        public static string ButtonCancel {
            get {
                return ResourceManager.GetString("ButtonCancel", resourceCulture);
            }
        }

        public static string ButtonClose {
            get {
                return ResourceManager.GetString("ButtonClose", resourceCulture);
            }
        }

        public static string ButtonFinish {
            get {
                return ResourceManager.GetString("ButtonFinish", resourceCulture);
            }
        }

        public static string ButtonHelp {
            get {
                return ResourceManager.GetString("ButtonHelp", resourceCulture);
            }
        }

        public static string ButtonNext {
            get {
                return ResourceManager.GetString("ButtonNext", resourceCulture);
            }
        }

        public static string ButtonReset {
            get {
                return ResourceManager.GetString("ButtonReset", resourceCulture);
            }
        }

        public static string ButtonSave {
            get {
                return ResourceManager.GetString("ButtonSave", resourceCulture);
            }
        }

        public static string ButtonSaveAs {
            get {
                return ResourceManager.GetString("ButtonSaveAs", resourceCulture);
            }
        }

        public static string Calculations {
            get {
                return ResourceManager.GetString("Calculations", resourceCulture);
            }
        }

        public static string Cancel {
            get {
                return ResourceManager.GetString("Cancel", resourceCulture);
            }
        }
        
        public static string CancelA {
            get {
                return ResourceManager.GetString("CancelA", resourceCulture);
            }
        }
        
        public static string CancelC {
            get {
                return ResourceManager.GetString("CancelC", resourceCulture);
            }
        }
        
        public static string CertificatesE {
            get {
                return ResourceManager.GetString("CertificatesE", resourceCulture);
            }
        }

        public static string CheckAll {
            get {
                return ResourceManager.GetString("CheckAll", resourceCulture);
            }
        }
        
        public static string CheckAllK {
            get {
                return ResourceManager.GetString("CheckAllK", resourceCulture);
            }
        }
        
        public static string CheckConstraintsK {
            get {
                return ResourceManager.GetString("CheckConstraintsK", resourceCulture);
            }
        }
        
        public static string CheckforUpdates {
            get {
                return ResourceManager.GetString("CheckforUpdates", resourceCulture);
            }
        }
        
        public static string CheckforUpdates3 {
            get {
                return ResourceManager.GetString("CheckforUpdates3", resourceCulture);
            }
        }
        
        public static string ChecKs {
            get {
                return ResourceManager.GetString("ChecKs", resourceCulture);
            }
        }
        
        public static string CheckSelected {
            get {
                return ResourceManager.GetString("CheckSelected", resourceCulture);
            }
        }
        
        public static string ChildrenOnly {
            get {
                return ResourceManager.GetString("ChildrenOnly", resourceCulture);
            }
        }

        public static string ChmProjectFileCreation {
            get {
                return ResourceManager.GetString("ChmProjectFileCreation", resourceCulture);
            }
        }
        
        public static string Circular {
            get {
                return ResourceManager.GetString("Circular", resourceCulture);
            }
        }
        
        public static string Close {
            get {
                return ResourceManager.GetString("Close", resourceCulture);
            }
        }
        
        public static string CoLlations {
            get {
                return ResourceManager.GetString("CoLlations", resourceCulture);
            }
        }
        
        public static string ColuMns {
            get {
                return ResourceManager.GetString("ColuMns", resourceCulture);
            }
        }
        
        public static string ColumnsS {
            get {
                return ResourceManager.GetString("ColumnsS", resourceCulture);
            }
        }
        
        public static string Comments {
            get {
                return ResourceManager.GetString("Comments", resourceCulture);
            }
        }
        
        public static string Common {
            get {
                return ResourceManager.GetString("Common", resourceCulture);
            }
        }
        
        public static string CommunityNotice {
            get {
                return ResourceManager.GetString("CommunityNotice", resourceCulture);
            }
        }
        
        public static string CompileTimeout {
            get {
                return ResourceManager.GetString("CompileTimeout", resourceCulture);
            }
        }
        
        public static string CompilingDocument {
            get {
                return ResourceManager.GetString("CompilingDocument", resourceCulture);
            }
        }
        
        public static string ConfigurationSettings {
            get {
                return ResourceManager.GetString("ConfigurationSettings", resourceCulture);
            }
        }

        public static string ConnectionDescription {
            get {
                return ResourceManager.GetString("ConnectionDescription", resourceCulture);
            }
        }
        
        public static string ConnectionFailedSSISStore {
            get {
                return ResourceManager.GetString("ConnectionFailedSSISStore", resourceCulture);
            }
        }
        
        public static string ConnectionManagers {
            get {
                return ResourceManager.GetString("ConnectionManagers", resourceCulture);
            }
        }
        
        public static string Connections {
            get {
                return ResourceManager.GetString("Connections", resourceCulture);
            }
        }
        
        public static string ConnectionTimeout {
            get {
                return ResourceManager.GetString("ConnectionTimeout", resourceCulture);
            }
        }
        
        public static string ConnectionToIntegrationService0Failed {
            get {
                return ResourceManager.GetString("ConnectionToIntegrationService0Failed", resourceCulture);
            }
        }
        
        public static string ConnectionToSSISFailedVersionIncompatible {
            get {
                return ResourceManager.GetString("ConnectionToSSISFailedVersionIncompatible", resourceCulture);
            }
        }
        
        public static string ConnectO {
            get {
                return ResourceManager.GetString("ConnectO", resourceCulture);
            }
        }
        
        public static string ConnectToSqlServer {
            get {
                return ResourceManager.GetString("ConnectToSqlServer", resourceCulture);
            }
        }
        
        public static string ContactUs {
            get {
                return ResourceManager.GetString("ContactUs", resourceCulture);
            }
        }
        
        public static string ContactUs3 {
            get {
                return ResourceManager.GetString("ContactUs3", resourceCulture);
            }
        }
        
        public static string ContractOptions {
            get {
                return ResourceManager.GetString("ContractOptions", resourceCulture);
            }
        }
        
        public static string ContractsC {
            get {
                return ResourceManager.GetString("ContractsC", resourceCulture);
            }
        }
        
        public static string ContractsStepDescr {
            get {
                return ResourceManager.GetString("ContractsStepDescr", resourceCulture);
            }
        }
        
        public static string ContractsStepText {
            get {
                return ResourceManager.GetString("ContractsStepText", resourceCulture);
            }
        }
        
        public static string ContractsStepTooltip {
            get {
                return ResourceManager.GetString("ContractsStepTooltip", resourceCulture);
            }
        }
        
        public static string ControlFlowDiagrams {
            get {
                return ResourceManager.GetString("ControlFlowDiagrams", resourceCulture);
            }
        }
        
        public static string ConvertingHtmlToMarkdown {
            get {
                return ResourceManager.GetString("ConvertingHtmlToMarkdown", resourceCulture);
            }
        }
        
        public static string Copyright {
            get {
                return ResourceManager.GetString("Copyright", resourceCulture);
            }
        }
        
        public static string CopyrightExtractMessage {
            get {
                return ResourceManager.GetString("CopyrightExtractMessage", resourceCulture);
            }
        }
        
        public static string CopyrightLink {
            get {
                return ResourceManager.GetString("CopyrightLink", resourceCulture);
            }
        }
        
        public static string CopyrightText {
            get {
                return ResourceManager.GetString("CopyrightText", resourceCulture);
            }
        }
        
        public static string CopyrightWizardDesc {
            get {
                return ResourceManager.GetString("CopyrightWizardDesc", resourceCulture);
            }
        }
        
        public static string CopyrightWizardText {
            get {
                return ResourceManager.GetString("CopyrightWizardText", resourceCulture);
            }
        }
        
        public static string Courier {
            get {
                return ResourceManager.GetString("Courier", resourceCulture);
            }
        }
        
        public static string CreateDatabaseSnapshotTitle {
            get {
                return ResourceManager.GetString("CreateDatabaseSnapshotTitle", resourceCulture);
            }
        }
        
        public static string CreationOptiOns {
            get {
                return ResourceManager.GetString("CreationOptiOns", resourceCulture);
            }
        }
        
        public static string CreationOptionsR {
            get {
                return ResourceManager.GetString("CreationOptionsR", resourceCulture);
            }
        }
        
        public static string CredentialsD {
            get {
                return ResourceManager.GetString("CredentialsD", resourceCulture);
            }
        }
        
        public static string Cubes {
            get {
                return ResourceManager.GetString("Cubes", resourceCulture);
            }
        }
        
        public static string CustomizeCommand {
            get {
                return ResourceManager.GetString("CustomizeCommand", resourceCulture);
            }
        }
        
        public static string CustomTagsConversionError {
            get {
                return ResourceManager.GetString("CustomTagsConversionError", resourceCulture);
            }
        }
        
        public static string CustomTagsExtraction {
            get {
                return ResourceManager.GetString("CustomTagsExtraction", resourceCulture);
            }
        }
        
        public static string CustomTagsU {
            get {
                return ResourceManager.GetString("CustomTagsU", resourceCulture);
            }
        }
        
        public static string CustomText {
            get {
                return ResourceManager.GetString("CustomText", resourceCulture);
            }
        }
        
        public static string Database {
            get {
                return ResourceManager.GetString("Database", resourceCulture);
            }
        }
        
        public static string DatabaseDetailsDescr {
            get {
                return ResourceManager.GetString("DatabaseDetailsDescr", resourceCulture);
            }
        }
        
        public static string DatabaseDetailsText {
            get {
                return ResourceManager.GetString("DatabaseDetailsText", resourceCulture);
            }
        }
        
        public static string DatabaseDetailsTooltip {
            get {
                return ResourceManager.GetString("DatabaseDetailsTooltip", resourceCulture);
            }
        }
        
        public static string DatabaseEngine {
            get {
                return ResourceManager.GetString("DatabaseEngine", resourceCulture);
            }
        }

        public static string DatabaseName {
            get {
                return ResourceManager.GetString("DatabaseName", resourceCulture);
            }
        }

        public static string Databases {
            get {
                return ResourceManager.GetString("Databases", resourceCulture);
            }
        }
        
        public static string DatabaseSelection {
            get {
                return ResourceManager.GetString("DatabaseSelection", resourceCulture);
            }
        }

        public static string DatabaseSelectionDescr {
            get {
                return ResourceManager.GetString("DatabaseSelectionDescr", resourceCulture);
            }
        }
        
        public static string DatabaseSelectionSmall {
            get {
                return ResourceManager.GetString("DatabaseSelectionSmall", resourceCulture);
            }
        }
        
        public static string DatabaseSelectionText {
            get {
                return ResourceManager.GetString("DatabaseSelectionText", resourceCulture);
            }
        }
        
        public static string DatabaseSelectionTooltip {
            get {
                return ResourceManager.GetString("DatabaseSelectionTooltip", resourceCulture);
            }
        }
        
        public static string DatabaseSnapshotDefaultName {
            get {
                return ResourceManager.GetString("DatabaseSnapshotDefaultName", resourceCulture);
            }
        }
        
        public static string DatabaseSnapshotNoEditInfo {
            get {
                return ResourceManager.GetString("DatabaseSnapshotNoEditInfo", resourceCulture);
            }
        }
        
        public static string DatabasesOn {
            get {
                return ResourceManager.GetString("DatabasesOn", resourceCulture);
            }
        }
        
        public static string DataFlowDiagrams {
            get {
                return ResourceManager.GetString("DataFlowDiagrams", resourceCulture);
            }
        }

        public static string DataModelDiagramsLabel {
            get {
                return ResourceManager.GetString("DataModelDiagramsLabel", resourceCulture);
            }
        }

        public static string DataModelTooltipBody {
            get {
                return ResourceManager.GetString("DataModelTooltipBody", resourceCulture);
            }
        }

        public static string Datasets {
            get {
                return ResourceManager.GetString("Datasets", resourceCulture);
            }
        }
        
        public static string DataSourceDBEngineMessage {
            get {
                return ResourceManager.GetString("DataSourceDBEngineMessage", resourceCulture);
            }
        }
        
        public static string DataSourceIntegrationServiceMessage {
            get {
                return ResourceManager.GetString("DataSourceIntegrationServiceMessage", resourceCulture);
            }
        }

        public static string DataSources {
            get {
                return ResourceManager.GetString("DataSources", resourceCulture);
            }
        }

        public static string DataSourcesSsrs {
            get {
                return ResourceManager.GetString("DataSourcesSsrs", resourceCulture);
            }
        }

        public static string DatasourceText {
            get {
                return ResourceManager.GetString("DatasourceText", resourceCulture);
            }
        }

        public static string DataSourceValidationMessageNoSelection {
            get {
                return ResourceManager.GetString("DataSourceValidationMessageNoSelection", resourceCulture);
            }
        }
        
        public static string DataSourceValidationMessageNoSource {
            get {
                return ResourceManager.GetString("DataSourceValidationMessageNoSource", resourceCulture);
            }
        }
        
        public static string DataSourceViews {
            get {
                return ResourceManager.GetString("DataSourceViews", resourceCulture);
            }
        }
        
        public static string DatatypeOptions {
            get {
                return ResourceManager.GetString("DatatypeOptions", resourceCulture);
            }
        }
        
        public static string DataTypes {
            get {
                return ResourceManager.GetString("DataTypes", resourceCulture);
            }
        }
        
        public static string DatatypesStepDescr {
            get {
                return ResourceManager.GetString("DatatypesStepDescr", resourceCulture);
            }
        }
        
        public static string DatatypesStepText {
            get {
                return ResourceManager.GetString("DatatypesStepText", resourceCulture);
            }
        }
        
        public static string DatatypesStepTooltip {
            get {
                return ResourceManager.GetString("DatatypesStepTooltip", resourceCulture);
            }
        }
        
        public static string DatatypesY {
            get {
                return ResourceManager.GetString("DatatypesY", resourceCulture);
            }
        }
        
        public static string DateResult {
            get {
                return ResourceManager.GetString("DateResult", resourceCulture);
            }
        }
        
        public static string DBPermissiOns {
            get {
                return ResourceManager.GetString("DBPermissiOns", resourceCulture);
            }
        }
        
        public static string DDL {
            get {
                return ResourceManager.GetString("DDL", resourceCulture);
            }
        }
        
        public static string DDLL {
            get {
                return ResourceManager.GetString("DDLL", resourceCulture);
            }
        }
        
        public static string DDLTriggerOptions {
            get {
                return ResourceManager.GetString("DDLTriggerOptions", resourceCulture);
            }
        }
        
        public static string DDLTriggersD {
            get {
                return ResourceManager.GetString("DDLTriggersD", resourceCulture);
            }
        }
        
        public static string DDLTriggersStepDescr {
            get {
                return ResourceManager.GetString("DDLTriggersStepDescr", resourceCulture);
            }
        }
        
        public static string DDLTriggersStepText {
            get {
                return ResourceManager.GetString("DDLTriggersStepText", resourceCulture);
            }
        }
        
        public static string DDLTriggersStepTooltip {
            get {
                return ResourceManager.GetString("DDLTriggersStepTooltip", resourceCulture);
            }
        }
        
        public static string DefaultDocTitle {
            get {
                return ResourceManager.GetString("DefaultDocTitle", resourceCulture);
            }
        }
        
        public static string DefaultOptions {
            get {
                return ResourceManager.GetString("DefaultOptions", resourceCulture);
            }
        }
        
        public static string DefaultProjectName {
            get {
                return ResourceManager.GetString("DefaultProjectName", resourceCulture);
            }
        }
        
        public static string DefaultsD {
            get {
                return ResourceManager.GetString("DefaultsD", resourceCulture);
            }
        }
        
        public static string DefaultsStepText {
            get {
                return ResourceManager.GetString("DefaultsStepText", resourceCulture);
            }
        }
        
        public static string DefaultsStepTooltip {
            get {
                return ResourceManager.GetString("DefaultsStepTooltip", resourceCulture);
            }
        }
        
        public static string DefultDialogTitle {
            get {
                return ResourceManager.GetString("DefultDialogTitle", resourceCulture);
            }
        }
        
        public static string Delete {
            get {
                return ResourceManager.GetString("Delete", resourceCulture);
            }
        }
        
        public static string DeleteChmIntermediaryFiles {
            get {
                return ResourceManager.GetString("DeleteChmIntermediaryFiles", resourceCulture);
            }
        }
        
        public static string DependenciesD {
            get {
                return ResourceManager.GetString("DependenciesD", resourceCulture);
            }
        }
        
        public static string Dependency {
            get {
                return ResourceManager.GetString("Dependency", resourceCulture);
            }
        }
        
        public static string DependencyLayout {
            get {
                return ResourceManager.GetString("DependencyLayout", resourceCulture);
            }
        }
        
        public static string DependencyOptions {
            get {
                return ResourceManager.GetString("DependencyOptions", resourceCulture);
            }
        }
        
        public static string DependencyOptionsDescr {
            get {
                return ResourceManager.GetString("DependencyOptionsDescr", resourceCulture);
            }
        }
        
        public static string DependencyType {
            get {
                return ResourceManager.GetString("DependencyType", resourceCulture);
            }
        }
        
        public static string DependentCheckedOptions {
            get {
                return ResourceManager.GetString("DependentCheckedOptions", resourceCulture);
            }
        }
        
        public static string Descendents {
            get {
                return ResourceManager.GetString("Descendents", resourceCulture);
            }
        }
        
        public static string Description {
            get {
                return ResourceManager.GetString("Description", resourceCulture);
            }
        }
        
        public static string DexplorePath {
            get {
                return ResourceManager.GetString("DexplorePath", resourceCulture);
            }
        }
        
        public static string DexplorePathError {
            get {
                return ResourceManager.GetString("DexplorePathError", resourceCulture);
            }
        }
        
        public static string Dimensions {
            get {
                return ResourceManager.GetString("Dimensions", resourceCulture);
            }
        }
        
        public static string DirectoryNotFound {
            get {
                return ResourceManager.GetString("DirectoryNotFound", resourceCulture);
            }
        }
        
        public static string DisconnectE {
            get {
                return ResourceManager.GetString("DisconnectE", resourceCulture);
            }
        }
        
        public static string DocComFormContent {
            get {
                return ResourceManager.GetString("DocComFormContent", resourceCulture);
            }
        }
        
        public static string DocEditionFormTitle {
            get {
                return ResourceManager.GetString("DocEditionFormTitle", resourceCulture);
            }
        }
        
        public static string DocumentAllDatabasesExceptChecked {
            get {
                return ResourceManager.GetString("DocumentAllDatabasesExceptChecked", resourceCulture);
            }
        }
        
        public static string DocumentAllPackagesExceptChecked {
            get {
                return ResourceManager.GetString("DocumentAllPackagesExceptChecked", resourceCulture);
            }
        }
        
        public static string DocumentationProgress {
            get {
                return ResourceManager.GetString("DocumentationProgress", resourceCulture);
            }
        }
        
        public static string DocumentationTitle {
            get {
                return ResourceManager.GetString("DocumentationTitle", resourceCulture);
            }
        }
        
        public static string DocumentCheckedDbs {
            get {
                return ResourceManager.GetString("DocumentCheckedDbs", resourceCulture);
            }
        }
        
        public static string DocumentExceptCheckedDbs {
            get {
                return ResourceManager.GetString("DocumentExceptCheckedDbs", resourceCulture);
            }
        }
        
        public static string DocumentingObjects {
            get {
                return ResourceManager.GetString("DocumentingObjects", resourceCulture);
            }
        }
        
        public static string DocumentingSSISDBCatalogPackage {
            get {
                return ResourceManager.GetString("DocumentingSSISDBCatalogPackage", resourceCulture);
            }
        }
        
        public static string DocumentOnlyCheckedDatabases {
            get {
                return ResourceManager.GetString("DocumentOnlyCheckedDatabases", resourceCulture);
            }
        }
        
        public static string DocumentOnlyCheckedPackages {
            get {
                return ResourceManager.GetString("DocumentOnlyCheckedPackages", resourceCulture);
            }
        }
        
        public static string DoYouWantToContinue {
            get {
                return ResourceManager.GetString("DoYouWantToContinue", resourceCulture);
            }
        }
        
        public static string Edit {
            get {
                return ResourceManager.GetString("Edit", resourceCulture);
            }
        }
        
        public static string EditDatabaseDescription {
            get {
                return ResourceManager.GetString("EditDatabaseDescription", resourceCulture);
            }
        }
        
        public static string EditDataSource {
            get {
                return ResourceManager.GetString("EditDataSource", resourceCulture);
            }
        }
        
        public static string EditE {
            get {
                return ResourceManager.GetString("EditE", resourceCulture);
            }
        }
        
        public static string EditingNotAvailable {
            get {
                return ResourceManager.GetString("EditingNotAvailable", resourceCulture);
            }
        }
        
        public static string EditIntegrationServicePackage {
            get {
                return ResourceManager.GetString("EditIntegrationServicePackage", resourceCulture);
            }
        }
        
        public static string Edition {
            get {
                return ResourceManager.GetString("Edition", resourceCulture);
            }
        }
        
        public static string EditProject {
            get {
                return ResourceManager.GetString("EditProject", resourceCulture);
            }
        }
        
        public static string EditProjectTooltip {
            get {
                return ResourceManager.GetString("EditProjectTooltip", resourceCulture);
            }
        }
        
        public static string EditSqlServer {
            get {
                return ResourceManager.GetString("EditSqlServer", resourceCulture);
            }
        }
        
        public static string EditSsasServer {
            get {
                return ResourceManager.GetString("EditSsasServer", resourceCulture);
            }
        }
        
        public static string EditTableauServer {
            get {
                return ResourceManager.GetString("EditTableauServer", resourceCulture);
            }
        }
        
        public static string EmbededImages {
            get {
                return ResourceManager.GetString("EmbededImages", resourceCulture);
            }
        }

        public static string EmptyCredentials {
            get {
                return ResourceManager.GetString("EmptyCredentials", resourceCulture);
            }
        }

        public static string EncryptionKey {
            get {
                return ResourceManager.GetString("EncryptionKey", resourceCulture);
            }
        }
        
        public static string ENsStepText {
            get {
                return ResourceManager.GetString("ENsStepText", resourceCulture);
            }
        }
        
        public static string ENsTooltip {
            get {
                return ResourceManager.GetString("ENsTooltip", resourceCulture);
            }
        }
        
        public static string Error {
            get {
                return ResourceManager.GetString("Error", resourceCulture);
            }
        }
        
        public static string ErrorCompilation {
            get {
                return ResourceManager.GetString("ErrorCompilation", resourceCulture);
            }
        }
        
        public static string ErrorCreatingGraphics {
            get {
                return ResourceManager.GetString("ErrorCreatingGraphics", resourceCulture);
            }
        }
        
        public static string ErrorFilePathTooLong {
            get {
                return ResourceManager.GetString("ErrorFilePathTooLong", resourceCulture);
            }
        }
        
        public static string ErrorHxHelp {
            get {
                return ResourceManager.GetString("ErrorHxHelp", resourceCulture);
            }
        }
        
        public static string ErrorIO {
            get {
                return ResourceManager.GetString("ErrorIO", resourceCulture);
            }
        }
        
        public static string ErrorOutputDirInitFailed {
            get {
                return ResourceManager.GetString("ErrorOutputDirInitFailed", resourceCulture);
            }
        }
        
        public static string ErrorSQL {
            get {
                return ResourceManager.GetString("ErrorSQL", resourceCulture);
            }
        }
        
        public static string EventHandlers {
            get {
                return ResourceManager.GetString("EventHandlers", resourceCulture);
            }
        }
        
        public static string EventNotificationOptions {
            get {
                return ResourceManager.GetString("EventNotificationOptions", resourceCulture);
            }
        }
        
        public static string EventNotificationsE {
            get {
                return ResourceManager.GetString("EventNotificationsE", resourceCulture);
            }
        }
        
        public static string Example {
            get {
                return ResourceManager.GetString("Example", resourceCulture);
            }
        }
        
        public static string ExcludeIf {
            get {
                return ResourceManager.GetString("ExcludeIf", resourceCulture);
            }
        }
        
        public static string ExecUtables {
            get {
                return ResourceManager.GetString("ExecUtables", resourceCulture);
            }
        }
        
        public static string Exit {
            get {
                return ResourceManager.GetString("Exit", resourceCulture);
            }
        }
        
        public static string ExplicitIndexes {
            get {
                return ResourceManager.GetString("ExplicitIndexes", resourceCulture);
            }
        }
        
        public static string ExplicitlyParse {
            get {
                return ResourceManager.GetString("ExplicitlyParse", resourceCulture);
            }
        }
        
        public static string ExplicitlyParseCb {
            get {
                return ResourceManager.GetString("ExplicitlyParseCb", resourceCulture);
            }
        }
        
        public static string ExplicitParseDatabase {
            get {
                return ResourceManager.GetString("ExplicitParseDatabase", resourceCulture);
            }
        }
        
        public static string ExplicitRelationships {
            get {
                return ResourceManager.GetString("ExplicitRelationships", resourceCulture);
            }
        }
        
        public static string ExplicitStatistics {
            get {
                return ResourceManager.GetString("ExplicitStatistics", resourceCulture);
            }
        }
        
        public static string ExplicitTriggers {
            get {
                return ResourceManager.GetString("ExplicitTriggers", resourceCulture);
            }
        }
        
        public static string ExportE {
            get {
                return ResourceManager.GetString("ExportE", resourceCulture);
            }
        }
        
        public static string ExportProfile {
            get {
                return ResourceManager.GetString("ExportProfile", resourceCulture);
            }
        }
        
        public static string ExtendedProperties {
            get {
                return ResourceManager.GetString("ExtendedProperties", resourceCulture);
            }
        }
        
        public static string ExtendedPropertyEditor {
            get {
                return ResourceManager.GetString("ExtendedPropertyEditor", resourceCulture);
            }
        }
        
        public static string ExtendedPropertyName {
            get {
                return ResourceManager.GetString("ExtendedPropertyName", resourceCulture);
            }
        }
        
        public static string ExtendedPropertyNameText {
            get {
                return ResourceManager.GetString("ExtendedPropertyNameText", resourceCulture);
            }
        }
        
        public static string ExtPropEditorObjectsCountTooLarge {
            get {
                return ResourceManager.GetString("ExtPropEditorObjectsCountTooLarge", resourceCulture);
            }
        }
        
        public static string ExtProperties {
            get {
                return ResourceManager.GetString("ExtProperties", resourceCulture);
            }
        }
        
        public static string ExtraAttributes {
            get {
                return ResourceManager.GetString("ExtraAttributes", resourceCulture);
            }
        }
        
        public static string ExtractFollowingTags {
            get {
                return ResourceManager.GetString("ExtractFollowingTags", resourceCulture);
            }
        }
        
        public static string FAQs {
            get {
                return ResourceManager.GetString("FAQs", resourceCulture);
            }
        }
        
        public static string Farm {
            get {
                return ResourceManager.GetString("Farm", resourceCulture);
            }
        }
        
        public static string Farms {
            get {
                return ResourceManager.GetString("Farms", resourceCulture);
            }
        }
        
        public static string File {
            get {
                return ResourceManager.GetString("File", resourceCulture);
            }
        }
        
        public static string File0NotFound {
            get {
                return ResourceManager.GetString("File0NotFound", resourceCulture);
            }
        }
        
        public static string FileF {
            get {
                return ResourceManager.GetString("FileF", resourceCulture);
            }
        }
        
        public static string FileName {
            get {
                return ResourceManager.GetString("FileName", resourceCulture);
            }
        }
        
        public static string FilenameTemplate {
            get {
                return ResourceManager.GetString("FilenameTemplate", resourceCulture);
            }
        }
        
        public static string FilePathTooLong {
            get {
                return ResourceManager.GetString("FilePathTooLong", resourceCulture);
            }
        }
        
        public static string FilterEditorDialogTitle {
            get {
                return ResourceManager.GetString("FilterEditorDialogTitle", resourceCulture);
            }
        }
        
        public static string FilterEditorText {
            get {
                return ResourceManager.GetString("FilterEditorText", resourceCulture);
            }
        }
        
        public static string FolderInvalid {
            get {
                return ResourceManager.GetString("FolderInvalid", resourceCulture);
            }
        }
        
        public static string Footer {
            get {
                return ResourceManager.GetString("Footer", resourceCulture);
            }
        }
        
        public static string FooterText {
            get {
                return ResourceManager.GetString("FooterText", resourceCulture);
            }
        }
        
        public static string ForceDirected {
            get {
                return ResourceManager.GetString("ForceDirected", resourceCulture);
            }
        }
        
        public static string Formatting {
            get {
                return ResourceManager.GetString("Formatting", resourceCulture);
            }
        }
        
        public static string FormCaption {
            get {
                return ResourceManager.GetString("FormCaption", resourceCulture);
            }
        }
        
        public static string FulltextCatalogOptions {
            get {
                return ResourceManager.GetString("FulltextCatalogOptions", resourceCulture);
            }
        }
        
        public static string FulltextCatalogsU {
            get {
                return ResourceManager.GetString("FulltextCatalogsU", resourceCulture);
            }
        }
        
        public static string FulltextStepDescr {
            get {
                return ResourceManager.GetString("FulltextStepDescr", resourceCulture);
            }
        }
        
        public static string FulltextStepText {
            get {
                return ResourceManager.GetString("FulltextStepText", resourceCulture);
            }
        }
        
        public static string FulltextStepTooltip {
            get {
                return ResourceManager.GetString("FulltextStepTooltip", resourceCulture);
            }
        }
        
        public static string FulltextStoplist {
            get {
                return ResourceManager.GetString("FulltextStoplist", resourceCulture);
            }
        }
        
        public static string FunctionOptions {
            get {
                return ResourceManager.GetString("FunctionOptions", resourceCulture);
            }
        }
        
        public static string FunctionsF {
            get {
                return ResourceManager.GetString("FunctionsF", resourceCulture);
            }
        }
        
        public static string FunctionsStepText {
            get {
                return ResourceManager.GetString("FunctionsStepText", resourceCulture);
            }
        }
        
        public static string FunctionsStepTooltip {
            get {
                return ResourceManager.GetString("FunctionsStepTooltip", resourceCulture);
            }
        }
        
        public static string General {
            get {
                return ResourceManager.GetString("General", resourceCulture);
            }
        }
        
        public static string GeneralSettings {
            get {
                return ResourceManager.GetString("GeneralSettings", resourceCulture);
            }
        }
        
        public static string GenerateMain {
            get {
                return ResourceManager.GetString("GenerateMain", resourceCulture);
            }
        }
        
        public static string GeneratingDocumentationFailed {
            get {
                return ResourceManager.GetString("GeneratingDocumentationFailed", resourceCulture);
            }
        }
        
        public static string GeneratingDocumentationFile {
            get {
                return ResourceManager.GetString("GeneratingDocumentationFile", resourceCulture);
            }
        }
        
        public static string GeneratingDocumentationPleaseWait {
            get {
                return ResourceManager.GetString("GeneratingDocumentationPleaseWait", resourceCulture);
            }
        }
        
        public static string GetSelsaRenDocEdition {
            get {
                return ResourceManager.GetString("GetSelsaRenDocEdition", resourceCulture);
            }
        }
        
        public static string GetUpdates {
            get {
                return ResourceManager.GetString("GetUpdates", resourceCulture);
            }
        }
        
        public static string Glossary {
            get {
                return ResourceManager.GetString("Glossary", resourceCulture);
            }
        }
        
        public static string GraphicalDependencies {
            get {
                return ResourceManager.GetString("GraphicalDependencies", resourceCulture);
            }
        }
        
        public static string GraphicalDependenciesCb {
            get {
                return ResourceManager.GetString("GraphicalDependenciesCb", resourceCulture);
            }
        }
        
        public static string GraphicalDependenciesOptions {
            get {
                return ResourceManager.GetString("GraphicalDependenciesOptions", resourceCulture);
            }
        }
        
        public static string GroupByBox {
            get {
                return ResourceManager.GetString("GroupByBox", resourceCulture);
            }
        }
        
        public static string GroupFilegroup {
            get {
                return ResourceManager.GetString("GroupFilegroup", resourceCulture);
            }
        }
        
        public static string GroupOwner {
            get {
                return ResourceManager.GetString("GroupOwner", resourceCulture);
            }
        }
        
        public static string GroupPartitionScheme {
            get {
                return ResourceManager.GetString("GroupPartitionScheme", resourceCulture);
            }
        }
        
        public static string Groups {
            get {
                return ResourceManager.GetString("Groups", resourceCulture);
            }
        }
        
        public static string Header {
            get {
                return ResourceManager.GetString("Header", resourceCulture);
            }
        }
        
        public static string HeaderAndFooter {
            get {
                return ResourceManager.GetString("HeaderAndFooter", resourceCulture);
            }
        }
        
        public static string HeaderCustomText {
            get {
                return ResourceManager.GetString("HeaderCustomText", resourceCulture);
            }
        }
        
        public static string HeaderDatabaseEngine {
            get {
                return ResourceManager.GetString("HeaderDatabaseEngine", resourceCulture);
            }
        }
        
        public static string HeaderDatabaseObjects {
            get {
                return ResourceManager.GetString("HeaderDatabaseObjects", resourceCulture);
            }
        }
        
        public static string HeaderDatabaseOptions {
            get {
                return ResourceManager.GetString("HeaderDatabaseOptions", resourceCulture);
            }
        }
        
        public static string HeaderDependecies {
            get {
                return ResourceManager.GetString("HeaderDependecies", resourceCulture);
            }
        }
        
        public static string HeaderFileFormat {
            get {
                return ResourceManager.GetString("HeaderFileFormat", resourceCulture);
            }
        }
        
        public static string HeaderIntegrationServices {
            get {
                return ResourceManager.GetString("HeaderIntegrationServices", resourceCulture);
            }
        }
        
        public static string HeaderNaming {
            get {
                return ResourceManager.GetString("HeaderNaming", resourceCulture);
            }
        }
        
        public static string HeaderPackageDetails {
            get {
                return ResourceManager.GetString("HeaderPackageDetails", resourceCulture);
            }
        }
        
        public static string HeaderServerObjects {
            get {
                return ResourceManager.GetString("HeaderServerObjects", resourceCulture);
            }
        }
        
        public static string HeaderStyle {
            get {
                return ResourceManager.GetString("HeaderStyle", resourceCulture);
            }
        }
        
        public static string HeaderText {
            get {
                return ResourceManager.GetString("HeaderText", resourceCulture);
            }
        }
        
        public static string HeeaderPerformanceIntesive {
            get {
                return ResourceManager.GetString("HeeaderPerformanceIntesive", resourceCulture);
            }
        }
        
        public static string Help2Settings {
            get {
                return ResourceManager.GetString("Help2Settings", resourceCulture);
            }
        }
        
        public static string HelpContents {
            get {
                return ResourceManager.GetString("HelpContents", resourceCulture);
            }
        }
        
        public static string HelpContentsTooltip {
            get {
                return ResourceManager.GetString("HelpContentsTooltip", resourceCulture);
            }
        }
        
        public static string HelpE {
            get {
                return ResourceManager.GetString("HelpE", resourceCulture);
            }
        }
        
        public static string HelpH {
            get {
                return ResourceManager.GetString("HelpH", resourceCulture);
            }
        }
        
        public static string HelpIndex {
            get {
                return ResourceManager.GetString("HelpIndex", resourceCulture);
            }
        }
        
        public static string HelpIndex3 {
            get {
                return ResourceManager.GetString("HelpIndex3", resourceCulture);
            }
        }
        
        public static string HelpMain {
            get {
                return ResourceManager.GetString("HelpMain", resourceCulture);
            }
        }
        
        public static string HidingUnusedSectionsNodes {
            get {
                return ResourceManager.GetString("HidingUnusedSectionsNodes", resourceCulture);
            }
        }
        
        public static string Hierarchical {
            get {
                return ResourceManager.GetString("Hierarchical", resourceCulture);
            }
        }
        
        public static string Hierarchies {
            get {
                return ResourceManager.GetString("Hierarchies", resourceCulture);
            }
        }
        
        public static string HighlightTransactSQLKeywords {
            get {
                return ResourceManager.GetString("HighlightTransactSQLKeywords", resourceCulture);
            }
        }
        
        public static string HotKeyAddDatabase {
            get {
                return ResourceManager.GetString("HotKeyAddDatabase", resourceCulture);
            }
        }
        
        public static string HotKeyAddDatabaseSnapshot {
            get {
                return ResourceManager.GetString("HotKeyAddDatabaseSnapshot", resourceCulture);
            }
        }
        
        public static string HotKeyAddServerEngine {
            get {
                return ResourceManager.GetString("HotKeyAddServerEngine", resourceCulture);
            }
        }
        
        public static string HotKeyAddSharePointFarm {
            get {
                return ResourceManager.GetString("HotKeyAddSharePointFarm", resourceCulture);
            }
        }

        public static string HotKeyAddSsaSDatabase {
            get {
                return ResourceManager.GetString("HotKeyAddSsaSDatabase", resourceCulture);
            }
        }
        
        public static string HotKeyAddSSISPackage {
            get {
                return ResourceManager.GetString("HotKeyAddSSISPackage", resourceCulture);
            }
        }
        
        public static string HotKeyAddSsrsItems {
            get {
                return ResourceManager.GetString("HotKeyAddSsrsItems", resourceCulture);
            }
        }
        
        public static string HotKeyAddTableauSite {
            get {
                return ResourceManager.GetString("HotKeyAddTableauSite", resourceCulture);
            }
        }
        
        public static string HotKeyCreateDatabaseSnapshotTitle {
            get {
                return ResourceManager.GetString("HotKeyCreateDatabaseSnapshotTitle", resourceCulture);
            }
        }
        
        public static string HotKeyExtendedPropertyEditor {
            get {
                return ResourceManager.GetString("HotKeyExtendedPropertyEditor", resourceCulture);
            }
        }
        
        public static string HotKeyGenerate {
            get {
                return ResourceManager.GetString("HotKeyGenerate", resourceCulture);
            }
        }
        
        public static string HotKeyNewProject {
            get {
                return ResourceManager.GetString("HotKeyNewProject", resourceCulture);
            }
        }
        
        public static string HotKeyOpenProject {
            get {
                return ResourceManager.GetString("HotKeyOpenProject", resourceCulture);
            }
        }
        
        public static string HotKeySaveProject {
            get {
                return ResourceManager.GetString("HotKeySaveProject", resourceCulture);
            }
        }
        
        public static string HotKeySaveProjectAs {
            get {
                return ResourceManager.GetString("HotKeySaveProjectAs", resourceCulture);
            }
        }
        
        public static string HxCompPath {
            get {
                return ResourceManager.GetString("HxCompPath", resourceCulture);
            }
        }
        
        public static string HxCompPathError {
            get {
                return ResourceManager.GetString("HxCompPathError", resourceCulture);
            }
        }
        
        public static string HxRegPath {
            get {
                return ResourceManager.GetString("HxRegPath", resourceCulture);
            }
        }
        
        public static string HxRegPathError {
            get {
                return ResourceManager.GetString("HxRegPathError", resourceCulture);
            }
        }
        
        public static string HxSAttributes {
            get {
                return ResourceManager.GetString("HxSAttributes", resourceCulture);
            }
        }
        
        public static string IdentityY {
            get {
                return ResourceManager.GetString("IdentityY", resourceCulture);
            }
        }
        
        public static string Import3 {
            get {
                return ResourceManager.GetString("Import3", resourceCulture);
            }
        }
        
        public static string ImportaPreviouslyExportedProfile {
            get {
                return ResourceManager.GetString("ImportaPreviouslyExportedProfile", resourceCulture);
            }
        }
        
        public static string ImportI {
            get {
                return ResourceManager.GetString("ImportI", resourceCulture);
            }
        }
        
        public static string ImportProfile {
            get {
                return ResourceManager.GetString("ImportProfile", resourceCulture);
            }
        }
        
        public static string IncludeBookmarks {
            get {
                return ResourceManager.GetString("IncludeBookmarks", resourceCulture);
            }
        }
        
        public static string IncludeDatabaseSummaryInformation {
            get {
                return ResourceManager.GetString("IncludeDatabaseSummaryInformation", resourceCulture);
            }
        }
        
        public static string IncludeDataModelDiagrams {
            get {
                return ResourceManager.GetString("IncludeDataModelDiagrams", resourceCulture);
            }
        }
        
        public static string IncludeDbSummary {
            get {
                return ResourceManager.GetString("IncludeDbSummary", resourceCulture);
            }
        }
        
        public static string IncludeDependencyForParentsAndChildren {
            get {
                return ResourceManager.GetString("IncludeDependencyForParentsAndChildren", resourceCulture);
            }
        }
        
        public static string IncludeDictionary {
            get {
                return ResourceManager.GetString("IncludeDictionary", resourceCulture);
            }
        }
        
        public static string IncludeExtendedProperties {
            get {
                return ResourceManager.GetString("IncludeExtendedProperties", resourceCulture);
            }
        }
        
        public static string IncludeExtendedPropertiesText {
            get {
                return ResourceManager.GetString("IncludeExtendedPropertiesText", resourceCulture);
            }
        }
        
        public static string IncludeExtendedPropertyMustBeChecked {
            get {
                return ResourceManager.GetString("IncludeExtendedPropertyMustBeChecked", resourceCulture);
            }
        }
        
        public static string IncludeGraphicalDependencies {
            get {
                return ResourceManager.GetString("IncludeGraphicalDependencies", resourceCulture);
            }
        }
        
        public static string IncludeIf {
            get {
                return ResourceManager.GetString("IncludeIf", resourceCulture);
            }
        }
        
        public static string IncludePackageSourceDtsx {
            get {
                return ResourceManager.GetString("IncludePackageSourceDtsx", resourceCulture);
            }
        }
        
        public static string IncludePackageSourceDtsxTip {
            get {
                return ResourceManager.GetString("IncludePackageSourceDtsxTip", resourceCulture);
            }
        }
        
        public static string IncludePackageSourceDtsxTipHeader {
            get {
                return ResourceManager.GetString("IncludePackageSourceDtsxTipHeader", resourceCulture);
            }
        }
        
        public static string IncludeResultSets {
            get {
                return ResourceManager.GetString("IncludeResultSets", resourceCulture);
            }
        }
        
        public static string IncludeSystemObjects {
            get {
                return ResourceManager.GetString("IncludeSystemObjects", resourceCulture);
            }
        }
        
        public static string IncludeWordToc {
            get {
                return ResourceManager.GetString("IncludeWordToc", resourceCulture);
            }
        }
        
        public static string IndexesX {
            get {
                return ResourceManager.GetString("IndexesX", resourceCulture);
            }
        }
        
        public static string IndexFileCreation {
            get {
                return ResourceManager.GetString("IndexFileCreation", resourceCulture);
            }
        }
        
        public static string IndexOptions {
            get {
                return ResourceManager.GetString("IndexOptions", resourceCulture);
            }
        }
        
        public static string InformationMain {
            get {
                return ResourceManager.GetString("InformationMain", resourceCulture);
            }
        }
        
        public static string InitializeDocEngine {
            get {
                return ResourceManager.GetString("InitializeDocEngine", resourceCulture);
            }
        }
        
        public static string InputIntegrationServiceNamePlease {
            get {
                return ResourceManager.GetString("InputIntegrationServiceNamePlease", resourceCulture);
            }
        }
        
        public static string IntegrationServices {
            get {
                return ResourceManager.GetString("IntegrationServices", resourceCulture);
            }
        }

        public static string IntegrationServices2 {
            get {
                return ResourceManager.GetString("IntegrationServices2", resourceCulture);
            }
        }
        
        public static string IntermediaryDirectory {
            get {
                return ResourceManager.GetString("IntermediaryDirectory", resourceCulture);
            }
        }

        public static string IntermediaryDirectoryCreation {
            get {
                return ResourceManager.GetString("IntermediaryDirectoryCreation", resourceCulture);
            }
        }

        public static string IntermediaryDirectoryInvalidPathChars {
            get {
                return ResourceManager.GetString("IntermediaryDirectoryInvalidPathChars", resourceCulture);
            }
        }

        public static string IntermediaryDirectoryMustExist {
            get {
                return ResourceManager.GetString("IntermediaryDirectoryMustExist", resourceCulture);
            }
        }

        public static string IntermediaryDirectoryWriteableFolder {
            get {
                return ResourceManager.GetString("IntermediaryDirectoryWriteableFolder", resourceCulture);
            }
        }

        public static string IntermediaryFilesLocationNotExist {
            get {
                return ResourceManager.GetString("IntermediaryFilesLocationNotExist", resourceCulture);
            }
        }
        
        public static string InvalidLoginPassword {
            get {
                return ResourceManager.GetString("InvalidLoginPassword", resourceCulture);
            }
        }
        
        public static string IsLoginEnabled {
            get {
                return ResourceManager.GetString("IsLoginEnabled", resourceCulture);
            }
        }
        
        public static string Item {
            get {
                return ResourceManager.GetString("Item", resourceCulture);
            }
        }
        
        public static string Items {
            get {
                return ResourceManager.GetString("Items", resourceCulture);
            }
        }
        
        public static string JobsJ {
            get {
                return ResourceManager.GetString("JobsJ", resourceCulture);
            }
        }
        
        public static string KeyPlusCombinationsNotAllowed {
            get {
                return ResourceManager.GetString("KeyPlusCombinationsNotAllowed", resourceCulture);
            }
        }
        
        public static string Kpis {
            get {
                return ResourceManager.GetString("Kpis", resourceCulture);
            }
        }
        
        public static string Landscape {
            get {
                return ResourceManager.GetString("Landscape", resourceCulture);
            }
        }
        
        public static string LinkedServersE {
            get {
                return ResourceManager.GetString("LinkedServersE", resourceCulture);
            }
        }
        
        public static string LoadingMetadata {
            get {
                return ResourceManager.GetString("LoadingMetadata", resourceCulture);
            }
        }
        
        public static string LoadingObjects {
            get {
                return ResourceManager.GetString("LoadingObjects", resourceCulture);
            }
        }
        
        public static string LoadSsrs {
            get {
                return ResourceManager.GetString("LoadSsrs", resourceCulture);
            }
        }
        
        public static string Location {
            get {
                return ResourceManager.GetString("Location", resourceCulture);
            }
        }
        
        public static string LocationFileSystem {
            get {
                return ResourceManager.GetString("LocationFileSystem", resourceCulture);
            }
        }
        
        public static string LocationNativeWebService {
            get {
                return ResourceManager.GetString("LocationNativeWebService", resourceCulture);
            }
        }
        
        public static string LocationSharePointWebService {
            get {
                return ResourceManager.GetString("LocationSharePointWebService", resourceCulture);
            }
        }
        
        public static string LogEntryInformation {
            get {
                return ResourceManager.GetString("LogEntryInformation", resourceCulture);
            }
        }
        
        public static string LoginActionDescr {
            get {
                return ResourceManager.GetString("LoginActionDescr", resourceCulture);
            }
        }
        
        public static string LoginActionText {
            get {
                return ResourceManager.GetString("LoginActionText", resourceCulture);
            }
        }
        
        public static string LoginActionTooltip {
            get {
                return ResourceManager.GetString("LoginActionTooltip", resourceCulture);
            }
        }
        
        public static string LoginFailedForUser {
            get {
                return ResourceManager.GetString("LoginFailedForUser", resourceCulture);
            }
        }
        
        public static string LoginsO {
            get {
                return ResourceManager.GetString("LoginsO", resourceCulture);
            }
        }
        
        public static string LOgProviders {
            get {
                return ResourceManager.GetString("LOgProviders", resourceCulture);
            }
        }
        
        public static string MailClientIsNotInstalled {
            get {
                return ResourceManager.GetString("MailClientIsNotInstalled", resourceCulture);
            }
        }
        
        public static string MailFailedMessage {
            get {
                return ResourceManager.GetString("MailFailedMessage", resourceCulture);
            }
        }
        
        public static string MainExtendedPropertyName {
            get {
                return ResourceManager.GetString("MainExtendedPropertyName", resourceCulture);
            }
        }
        
        public static string MainMenu {
            get {
                return ResourceManager.GetString("MainMenu", resourceCulture);
            }
        }
        
        public static string MainToolbar {
            get {
                return ResourceManager.GetString("MainToolbar", resourceCulture);
            }
        }
        
        public static string MakeSectionsCollapsible {
            get {
                return ResourceManager.GetString("MakeSectionsCollapsible", resourceCulture);
            }
        }
        
        public static string MapiFailed {
            get {
                return ResourceManager.GetString("MapiFailed", resourceCulture);
            }
        }
        
        public static string MaximumItemsShowninFileMenu {
            get {
                return ResourceManager.GetString("MaximumItemsShowninFileMenu", resourceCulture);
            }
        }
        
        public static string MeasureGroups {
            get {
                return ResourceManager.GetString("MeasureGroups", resourceCulture);
            }
        }
        
        public static string Measures {
            get {
                return ResourceManager.GetString("Measures", resourceCulture);
            }
        }
        
        public static string MessageTypeOptions {
            get {
                return ResourceManager.GetString("MessageTypeOptions", resourceCulture);
            }
        }
        
        public static string MessageTypesM {
            get {
                return ResourceManager.GetString("MessageTypesM", resourceCulture);
            }
        }

        public static string MiningStructures {
            get {
                return ResourceManager.GetString("MiningStructures", resourceCulture);
            }
        }

        public static string minutes {
            get {
                return ResourceManager.GetString("minutes", resourceCulture);
            }
        }

        public static string MissingFile {
            get {
                return ResourceManager.GetString("MissingFile", resourceCulture);
            }
        }
        
        public static string ModificationsMessage {
            get {
                return ResourceManager.GetString("ModificationsMessage", resourceCulture);
            }
        }
        
        public static string Multidimensional {
            get {
                return ResourceManager.GetString("Multidimensional", resourceCulture);
            }
        }
        
        public static string Name {
            get {
                return ResourceManager.GetString("Name", resourceCulture);
            }
        }
        
        public static string NamespaceTemplate {
            get {
                return ResourceManager.GetString("NamespaceTemplate", resourceCulture);
            }
        }
        
        public static string NamingTabDatabaseButtonTooltip {
            get {
                return ResourceManager.GetString("NamingTabDatabaseButtonTooltip", resourceCulture);
            }
        }
        
        public static string NamingTabDatasourceButtonTooltip {
            get {
                return ResourceManager.GetString("NamingTabDatasourceButtonTooltip", resourceCulture);
            }
        }
        
        public static string NamingTabDateButtonTooltip {
            get {
                return ResourceManager.GetString("NamingTabDateButtonTooltip", resourceCulture);
            }
        }
        
        public static string NamingTabSsasButtonTooltip {
            get {
                return ResourceManager.GetString("NamingTabSsasButtonTooltip", resourceCulture);
            }
        }
        
        public static string NamingTabSsisButtonTooltip {
            get {
                return ResourceManager.GetString("NamingTabSsisButtonTooltip", resourceCulture);
            }
        }
        
        public static string NamingTabSsrsButtonTooltip {
            get {
                return ResourceManager.GetString("NamingTabSsrsButtonTooltip", resourceCulture);
            }
        }
        
        public static string NamingTabTableauButtonTooltip {
            get {
                return ResourceManager.GetString("NamingTabTableauButtonTooltip", resourceCulture);
            }
        }
        
        public static string NamingTabTimeButtonTooltip {
            get {
                return ResourceManager.GetString("NamingTabTimeButtonTooltip", resourceCulture);
            }
        }
        
        public static string NetworkFolder {
            get {
                return ResourceManager.GetString("NetworkFolder", resourceCulture);
            }
        }
        
        public static string NewOpenProject {
            get {
                return ResourceManager.GetString("NewOpenProject", resourceCulture);
            }
        }
        
        public static string NewProject {
            get {
                return ResourceManager.GetString("NewProject", resourceCulture);
            }
        }
        
        public static string No {
            get {
                return ResourceManager.GetString("No", resourceCulture);
            }
        }
        
        public static string NoDataSourceSelected {
            get {
                return ResourceManager.GetString("NoDataSourceSelected", resourceCulture);
            }
        }
        
        public static string NodesforObjectTypes {
            get {
                return ResourceManager.GetString("NodesforObjectTypes", resourceCulture);
            }
        }
        
        public static string None {
            get {
                return ResourceManager.GetString("None", resourceCulture);
            }
        }
        
        public static string NoPackages {
            get {
                return ResourceManager.GetString("NoPackages", resourceCulture);
            }
        }
        
        public static string NoRelevantMetaData {
            get {
                return ResourceManager.GetString("NoRelevantMetaData", resourceCulture);
            }
        }
        
        public static string NoSQLServersInstalled {
            get {
                return ResourceManager.GetString("NoSQLServersInstalled", resourceCulture);
            }
        }
        
        public static string NoticeContentDependencies {
            get {
                return ResourceManager.GetString("NoticeContentDependencies", resourceCulture);
            }
        }
        
        public static string NoticeContentEdition {
            get {
                return ResourceManager.GetString("NoticeContentEdition", resourceCulture);
            }
        }
        
        public static string NoticeContentExtendedProperty {
            get {
                return ResourceManager.GetString("NoticeContentExtendedProperty", resourceCulture);
            }
        }
        
        public static string NoticeContentIntegrationServices {
            get {
                return ResourceManager.GetString("NoticeContentIntegrationServices", resourceCulture);
            }
        }
        
        public static string NoticeContentServerConnection {
            get {
                return ResourceManager.GetString("NoticeContentServerConnection", resourceCulture);
            }
        }
        
        public static string NoticeContentStyles {
            get {
                return ResourceManager.GetString("NoticeContentStyles", resourceCulture);
            }
        }
        
        public static string NoticeDataModels {
            get {
                return ResourceManager.GetString("NoticeDataModels", resourceCulture);
            }
        }
        
        public static string NoticeSubTitleEdition {
            get {
                return ResourceManager.GetString("NoticeSubTitleEdition", resourceCulture);
            }
        }
        
        public static string NoticeTitleEdition {
            get {
                return ResourceManager.GetString("NoticeTitleEdition", resourceCulture);
            }
        }
        
        public static string ObjectFilter {
            get {
                return ResourceManager.GetString("ObjectFilter", resourceCulture);
            }
        }
        
        public static string ObjectIndexInfoExtraction {
            get {
                return ResourceManager.GetString("ObjectIndexInfoExtraction", resourceCulture);
            }
        }
        
        public static string Objects {
            get {
                return ResourceManager.GetString("Objects", resourceCulture);
            }
        }
        
        public static string ObjectsbyFilegroupSection {
            get {
                return ResourceManager.GetString("ObjectsbyFilegroupSection", resourceCulture);
            }
        }
        
        public static string ObjectsbyOwnerSection {
            get {
                return ResourceManager.GetString("ObjectsbyOwnerSection", resourceCulture);
            }
        }
        
        public static string ObjectsbyPartitionSchemeSection {
            get {
                return ResourceManager.GetString("ObjectsbyPartitionSchemeSection", resourceCulture);
            }
        }
        
        public static string ObjectsJ {
            get {
                return ResourceManager.GetString("ObjectsJ", resourceCulture);
            }
        }
        
        public static string ObjectsLimitMessage {
            get {
                return ResourceManager.GetString("ObjectsLimitMessage", resourceCulture);
            }
        }
        
        public static string ObjectTypes {
            get {
                return ResourceManager.GetString("ObjectTypes", resourceCulture);
            }
        }
        
        public static string ObjectTypesDescr {
            get {
                return ResourceManager.GetString("ObjectTypesDescr", resourceCulture);
            }
        }
        
        public static string OK {
            get {
                return ResourceManager.GetString("OK", resourceCulture);
            }
        }
        
        public static string OkO {
            get {
                return ResourceManager.GetString("OkO", resourceCulture);
            }
        }
        
        public static string OneDatabaseEngineMustBeSpecified {
            get {
                return ResourceManager.GetString("OneDatabaseEngineMustBeSpecified", resourceCulture);
            }
        }
        
        public static string OneDatabaseShouldBeSpecified {
            get {
                return ResourceManager.GetString("OneDatabaseShouldBeSpecified", resourceCulture);
            }
        }
        
        public static string OneDatabaseSnapshotMustBeSpecified {
            get {
                return ResourceManager.GetString("OneDatabaseSnapshotMustBeSpecified", resourceCulture);
            }
        }
        
        public static string OneDataSourceShouldBeSpecified {
            get {
                return ResourceManager.GetString("OneDataSourceShouldBeSpecified", resourceCulture);
            }
        }
        
        public static string OnePackageShouldBeSpecified {
            get {
                return ResourceManager.GetString("OnePackageShouldBeSpecified", resourceCulture);
            }
        }
        
        public static string OneServerEngineMustBeSpecified {
            get {
                return ResourceManager.GetString("OneServerEngineMustBeSpecified", resourceCulture);
            }
        }
        
        public static string OneSsasDbMustBeSpecified {
            get {
                return ResourceManager.GetString("OneSsasDbMustBeSpecified", resourceCulture);
            }
        }
        
        public static string OneSsasEngineMustBeSpecified {
            get {
                return ResourceManager.GetString("OneSsasEngineMustBeSpecified", resourceCulture);
            }
        }
        
        public static string OneSsrsEngineMustBeSpecified {
            get {
                return ResourceManager.GetString("OneSsrsEngineMustBeSpecified", resourceCulture);
            }
        }
        
        public static string OneSsrsItemMustBeSpecified {
            get {
                return ResourceManager.GetString("OneSsrsItemMustBeSpecified", resourceCulture);
            }
        }
        
        public static string OneTableauEngineMustBeSpecified {
            get {
                return ResourceManager.GetString("OneTableauEngineMustBeSpecified", resourceCulture);
            }
        }
        
        public static string OnlineSupport {
            get {
                return ResourceManager.GetString("OnlineSupport", resourceCulture);
            }
        }
        
        public static string OnlineSupport3 {
            get {
                return ResourceManager.GetString("OnlineSupport3", resourceCulture);
            }
        }
        
        public static string OpeningPackage {
            get {
                return ResourceManager.GetString("OpeningPackage", resourceCulture);
            }
        }
        
        public static string OpenProject {
            get {
                return ResourceManager.GetString("OpenProject", resourceCulture);
            }
        }

        public static string OpenProjectTemplate {
            get {
                return ResourceManager.GetString("OpenProjectTemplate", resourceCulture);
            }
        }
        
        public static string OperatorsP {
            get {
                return ResourceManager.GetString("OperatorsP", resourceCulture);
            }
        }
        
        public static string OptChm {
            get {
                return ResourceManager.GetString("OptChm", resourceCulture);
            }
        }
        
        public static string OptHelp2 {
            get {
                return ResourceManager.GetString("OptHelp2", resourceCulture);
            }
        }
        
        public static string OptHtml {
            get {
                return ResourceManager.GetString("OptHtml", resourceCulture);
            }
        }
        
        public static string OptionalItems {
            get {
                return ResourceManager.GetString("OptionalItems", resourceCulture);
            }
        }
        
        public static string OptionalItemsDescr {
            get {
                return ResourceManager.GetString("OptionalItemsDescr", resourceCulture);
            }
        }
        
        public static string OptionalItemsPI {
            get {
                return ResourceManager.GetString("OptionalItemsPI", resourceCulture);
            }
        }
        
        public static string Options {
            get {
                return ResourceManager.GetString("Options", resourceCulture);
            }
        }
        
        public static string Options3 {
            get {
                return ResourceManager.GetString("Options3", resourceCulture);
            }
        }
        
        public static string OptionsFormShortcutsTabTitle {
            get {
                return ResourceManager.GetString("OptionsFormShortcutsTabTitle", resourceCulture);
            }
        }
        
        public static string OptionsO {
            get {
                return ResourceManager.GetString("OptionsO", resourceCulture);
            }
        }
        
        public static string OpTionsSection {
            get {
                return ResourceManager.GetString("OpTionsSection", resourceCulture);
            }
        }
        
        public static string Orthogonal {
            get {
                return ResourceManager.GetString("Orthogonal", resourceCulture);
            }
        }
        
        public static string Other {
            get {
                return ResourceManager.GetString("Other", resourceCulture);
            }
        }
        
        public static string OtherText {
            get {
                return ResourceManager.GetString("OtherText", resourceCulture);
            }
        }
        
        public static string OutOfMemory {
            get {
                return ResourceManager.GetString("OutOfMemory", resourceCulture);
            }
        }
        
        public static string OutOfMemoryDescription {
            get {
                return ResourceManager.GetString("OutOfMemoryDescription", resourceCulture);
            }
        }
        
        public static string OutputDirectorydoesntExist {
            get {
                return ResourceManager.GetString("OutputDirectorydoesntExist", resourceCulture);
            }
        }
        
        public static string OutputDirectoryIsReadonly {
            get {
                return ResourceManager.GetString("OutputDirectoryIsReadonly", resourceCulture);
            }
        }

        public static string OutputDirectoryMustExists {
            get {
                return ResourceManager.GetString("OutputDirectoryMustExists", resourceCulture);
            }
        }
        
        public static string OutputDirectoryTooLong {
            get {
                return ResourceManager.GetString("OutputDirectoryTooLong", resourceCulture);
            }
        }
        
        public static string OutputFileTitleNaming {
            get {
                return ResourceManager.GetString("OutputFileTitleNaming", resourceCulture);
            }
        }
        
        public static string OutputNaming {
            get {
                return ResourceManager.GetString("OutputNaming", resourceCulture);
            }
        }
        
        public static string OutputStepDescr {
            get {
                return ResourceManager.GetString("OutputStepDescr", resourceCulture);
            }
        }
        
        public static string OutputStepText {
            get {
                return ResourceManager.GetString("OutputStepText", resourceCulture);
            }
        }
        
        public static string OutputStepTooltip {
            get {
                return ResourceManager.GetString("OutputStepTooltip", resourceCulture);
            }
        }
        
        public static string OutputTypeCHM {
            get {
                return ResourceManager.GetString("OutputTypeCHM", resourceCulture);
            }
        }
        
        public static string OutputTypeDOC {
            get {
                return ResourceManager.GetString("OutputTypeDOC", resourceCulture);
            }
        }

        public static string OutputTypeDOCX {
            get {
                return ResourceManager.GetString("OutputTypeDOCX", resourceCulture);
            }
        }
        
        public static string OutputTypeHTML {
            get {
                return ResourceManager.GetString("OutputTypeHTML", resourceCulture);
            }
        }
        
        public static string OutputTypeHxS {
            get {
                return ResourceManager.GetString("OutputTypeHxS", resourceCulture);
            }
        }

        public static string OutputTypeMarkdown {
            get {
                return ResourceManager.GetString("OutputTypeMarkdown", resourceCulture);
            }
        }
        
        public static string OutputTypePdf {
            get {
                return ResourceManager.GetString("OutputTypePdf", resourceCulture);
            }
        }
        
        public static string Owner {
            get {
                return ResourceManager.GetString("Owner", resourceCulture);
            }
        }
        
        public static string Package {
            get {
                return ResourceManager.GetString("Package", resourceCulture);
            }
        }
        
        public static string PackageCannotBeLoadedByCurrentUser {
            get {
                return ResourceManager.GetString("PackageCannotBeLoadedByCurrentUser", resourceCulture);
            }
        }
        
        public static string PackageCannotBeLoadedByCurrentUserToolTip {
            get {
                return ResourceManager.GetString("PackageCannotBeLoadedByCurrentUserToolTip", resourceCulture);
            }
        }
        
        public static string PackageCannotLoadServerRoleMessage {
            get {
                return ResourceManager.GetString("PackageCannotLoadServerRoleMessage", resourceCulture);
            }
        }
        
        public static string PackageCannotLoadServerRoleMessageToolTip {
            get {
                return ResourceManager.GetString("PackageCannotLoadServerRoleMessageToolTip", resourceCulture);
            }
        }
        
        public static string PackageDetailsSystemVariables {
            get {
                return ResourceManager.GetString("PackageDetailsSystemVariables", resourceCulture);
            }
        }
        
        public static string PackageFiles {
            get {
                return ResourceManager.GetString("PackageFiles", resourceCulture);
            }
        }
        
        public static string PackageFiles0 {
            get {
                return ResourceManager.GetString("PackageFiles0", resourceCulture);
            }
        }
        
        public static string Packages {
            get {
                return ResourceManager.GetString("Packages", resourceCulture);
            }
        }
        
        public static string PackageSelection {
            get {
                return ResourceManager.GetString("PackageSelection", resourceCulture);
            }
        }
        
        public static string PackageServerRoleMessage {
            get {
                return ResourceManager.GetString("PackageServerRoleMessage", resourceCulture);
            }
        }
        
        public static string PackageServerRoleMessageToolTip {
            get {
                return ResourceManager.GetString("PackageServerRoleMessageToolTip", resourceCulture);
            }
        }
        
        public static string PackagesInvalidCredentials {
            get {
                return ResourceManager.GetString("PackagesInvalidCredentials", resourceCulture);
            }
        }
        
        public static string PackagesWrongSSISVersion {
            get {
                return ResourceManager.GetString("PackagesWrongSSISVersion", resourceCulture);
            }
        }
        
        public static string PageBody {
            get {
                return ResourceManager.GetString("PageBody", resourceCulture);
            }
        }
        
        public static string PageFooter {
            get {
                return ResourceManager.GetString("PageFooter", resourceCulture);
            }
        }
        
        public static string PageHeader {
            get {
                return ResourceManager.GetString("PageHeader", resourceCulture);
            }
        }
        
        public static string Parametars {
            get {
                return ResourceManager.GetString("Parametars", resourceCulture);
            }
        }
        
        public static string ParaMeters {
            get {
                return ResourceManager.GetString("ParaMeters", resourceCulture);
            }
        }
        
        public static string ParametersS {
            get {
                return ResourceManager.GetString("ParametersS", resourceCulture);
            }
        }
        
        public static string ParentsAndChildrenOnly {
            get {
                return ResourceManager.GetString("ParentsAndChildrenOnly", resourceCulture);
            }
        }
        
        public static string ParentsAndDescendents {
            get {
                return ResourceManager.GetString("ParentsAndDescendents", resourceCulture);
            }
        }
        
        public static string ParseDatabase {
            get {
                return ResourceManager.GetString("ParseDatabase", resourceCulture);
            }
        }
        
        public static string PartitionFunctionOptions {
            get {
                return ResourceManager.GetString("PartitionFunctionOptions", resourceCulture);
            }
        }
        
        public static string PartitionFunctionsI {
            get {
                return ResourceManager.GetString("PartitionFunctionsI", resourceCulture);
            }
        }
        
        public static string Partitions {
            get {
                return ResourceManager.GetString("Partitions", resourceCulture);
            }
        }
        
        public static string PartitionSchemeOptions {
            get {
                return ResourceManager.GetString("PartitionSchemeOptions", resourceCulture);
            }
        }
        
        public static string PartitionSchemesO {
            get {
                return ResourceManager.GetString("PartitionSchemesO", resourceCulture);
            }
        }
        
        public static string PasswordForOnePackageNotSet {
            get {
                return ResourceManager.GetString("PasswordForOnePackageNotSet", resourceCulture);
            }
        }
        
        public static string PasswordP {
            get {
                return ResourceManager.GetString("PasswordP", resourceCulture);
            }
        }
        
        public static string PasswordRequiredToLoadEntirePackage {
            get {
                return ResourceManager.GetString("PasswordRequiredToLoadEntirePackage", resourceCulture);
            }
        }
        
        public static string PasswordRequiredToLoadEntirePackageToolTip {
            get {
                return ResourceManager.GetString("PasswordRequiredToLoadEntirePackageToolTip", resourceCulture);
            }
        }
        
        public static string PasswordRequiredToLoadSensitiveData {
            get {
                return ResourceManager.GetString("PasswordRequiredToLoadSensitiveData", resourceCulture);
            }
        }
        
        public static string PasswordRequiredToLoadSensitiveDataToolTip {
            get {
                return ResourceManager.GetString("PasswordRequiredToLoadSensitiveDataToolTip", resourceCulture);
            }
        }
        
        public static string PasswordsForPackagesNotSet {
            get {
                return ResourceManager.GetString("PasswordsForPackagesNotSet", resourceCulture);
            }
        }
        
        public static string PathTooLong {
            get {
                return ResourceManager.GetString("PathTooLong", resourceCulture);
            }
        }
        
        public static string PerMissions {
            get {
                return ResourceManager.GetString("PerMissions", resourceCulture);
            }
        }
        
        public static string PermissionsP {
            get {
                return ResourceManager.GetString("PermissionsP", resourceCulture);
            }
        }
        
        public static string Perspectives {
            get {
                return ResourceManager.GetString("Perspectives", resourceCulture);
            }
        }
        
        public static string PFsStepDescr {
            get {
                return ResourceManager.GetString("PFsStepDescr", resourceCulture);
            }
        }
        
        public static string PFsStepText {
            get {
                return ResourceManager.GetString("PFsStepText", resourceCulture);
            }
        }
        
        public static string PFsStepTooltip {
            get {
                return ResourceManager.GetString("PFsStepTooltip", resourceCulture);
            }
        }
        
        public static string PleaseEnterProjectName {
            get {
                return ResourceManager.GetString("PleaseEnterProjectName", resourceCulture);
            }
        }
        
        public static string PleaseSelectSomeDatasource {
            get {
                return ResourceManager.GetString("PleaseSelectSomeDatasource", resourceCulture);
            }
        }
        
        public static string PleaseWaitWhileCurrentOperationWillBeCancelled {
            get {
                return ResourceManager.GetString("PleaseWaitWhileCurrentOperationWillBeCancelled", resourceCulture);
            }
        }
        
        public static string Portrait {
            get {
                return ResourceManager.GetString("Portrait", resourceCulture);
            }
        }
        
        public static string PossibleErrorConnection {
            get {
                return ResourceManager.GetString("PossibleErrorConnection", resourceCulture);
            }
        }
        
        public static string PrecedenceConstraints {
            get {
                return ResourceManager.GetString("PrecedenceConstraints", resourceCulture);
            }
        }
        
        public static string Preview {
            get {
                return ResourceManager.GetString("Preview", resourceCulture);
            }
        }
        
        public static string ProcedureOptions {
            get {
                return ResourceManager.GetString("ProcedureOptions", resourceCulture);
            }
        }
        
        public static string ProceduresP {
            get {
                return ResourceManager.GetString("ProceduresP", resourceCulture);
            }
        }
        
        public static string ProceduresStepDescr {
            get {
                return ResourceManager.GetString("ProceduresStepDescr", resourceCulture);
            }
        }
        
        public static string ProceduresStepText {
            get {
                return ResourceManager.GetString("ProceduresStepText", resourceCulture);
            }
        }
        
        public static string ProceduresStepTooltip {
            get {
                return ResourceManager.GetString("ProceduresStepTooltip", resourceCulture);
            }
        }
        
        public static string ProcessingIndexesandStatistics {
            get {
                return ResourceManager.GetString("ProcessingIndexesandStatistics", resourceCulture);
            }
        }
        
        public static string ProcessingTableStatisticalData {
            get {
                return ResourceManager.GetString("ProcessingTableStatisticalData", resourceCulture);
            }
        }
        
        public static string ProductIsActivated {
            get {
                return ResourceManager.GetString("ProductIsActivated", resourceCulture);
            }
        }
        
        public static string ProductPage {
            get {
                return ResourceManager.GetString("ProductPage", resourceCulture);
            }
        }
        
        public static string Programmability {
            get {
                return ResourceManager.GetString("Programmability", resourceCulture);
            }
        }
        
        public static string ProjectActionDescr {
            get {
                return ResourceManager.GetString("ProjectActionDescr", resourceCulture);
            }
        }
        
        public static string ProjectActionText {
            get {
                return ResourceManager.GetString("ProjectActionText", resourceCulture);
            }
        }
        
        public static string ProjectActionTooltip {
            get {
                return ResourceManager.GetString("ProjectActionTooltip", resourceCulture);
            }
        }
        
        public static string ProjectNameContainsInvalidCharacters0 {
            get {
                return ResourceManager.GetString("ProjectNameContainsInvalidCharacters0", resourceCulture);
            }
        }

        public static string ProjectParametars {
            get {
                return ResourceManager.GetString("ProjectParametars", resourceCulture);
            }
        }
        
        public static string Projects {
            get {
                return ResourceManager.GetString("Projects", resourceCulture);
            }
        }
        
        public static string PrompttoSaveChangesEvent {
            get {
                return ResourceManager.GetString("PrompttoSaveChangesEvent", resourceCulture);
            }
        }
        
        public static string Properties {
            get {
                return ResourceManager.GetString("Properties", resourceCulture);
            }
        }
        
        public static string PropertiesO {
            get {
                return ResourceManager.GetString("PropertiesO", resourceCulture);
            }
        }
        
        public static string PSsStepDescr {
            get {
                return ResourceManager.GetString("PSsStepDescr", resourceCulture);
            }
        }
        
        public static string PSsStepText {
            get {
                return ResourceManager.GetString("PSsStepText", resourceCulture);
            }
        }
        
        public static string PSsStepTooltip {
            get {
                return ResourceManager.GetString("PSsStepTooltip", resourceCulture);
            }
        }
        
        public static string Purchase {
            get {
                return ResourceManager.GetString("Purchase", resourceCulture);
            }
        }
        
        public static string Purchase3 {
            get {
                return ResourceManager.GetString("Purchase3", resourceCulture);
            }
        }
        
        public static string PurchaseAndUpgradeMain {
            get {
                return ResourceManager.GetString("PurchaseAndUpgradeMain", resourceCulture);
            }
        }
        
        public static string QueueOptions {
            get {
                return ResourceManager.GetString("QueueOptions", resourceCulture);
            }
        }
        
        public static string QueuesQ {
            get {
                return ResourceManager.GetString("QueuesQ", resourceCulture);
            }
        }
        
        public static string QueuesStepDescr {
            get {
                return ResourceManager.GetString("QueuesStepDescr", resourceCulture);
            }
        }
        
        public static string QueuesStepText {
            get {
                return ResourceManager.GetString("QueuesStepText", resourceCulture);
            }
        }
        
        public static string QueuesStepTooltip {
            get {
                return ResourceManager.GetString("QueuesStepTooltip", resourceCulture);
            }
        }
        
        public static string Readme {
            get {
                return ResourceManager.GetString("Readme", resourceCulture);
            }
        }
        
        public static string Readme3 {
            get {
                return ResourceManager.GetString("Readme3", resourceCulture);
            }
        }
        
        public static string RecentFiles {
            get {
                return ResourceManager.GetString("RecentFiles", resourceCulture);
            }
        }
        
        public static string RecorDset {
            get {
                return ResourceManager.GetString("RecorDset", resourceCulture);
            }
        }
        
        public static string RecordsetR {
            get {
                return ResourceManager.GetString("RecordsetR", resourceCulture);
            }
        }
        
        public static string RelationshipOptions {
            get {
                return ResourceManager.GetString("RelationshipOptions", resourceCulture);
            }
        }
        
        public static string RelaTionships {
            get {
                return ResourceManager.GetString("RelaTionships", resourceCulture);
            }
        }
        
        public static string RelationshipsR {
            get {
                return ResourceManager.GetString("RelationshipsR", resourceCulture);
            }
        }
        
        public static string ReloadObjectListFor {
            get {
                return ResourceManager.GetString("ReloadObjectListFor", resourceCulture);
            }
        }
        
        public static string RemoteServiceBindingOptions {
            get {
                return ResourceManager.GetString("RemoteServiceBindingOptions", resourceCulture);
            }
        }
        
        public static string RemoteServiceBindingsR {
            get {
                return ResourceManager.GetString("RemoteServiceBindingsR", resourceCulture);
            }
        }
        
        public static string Remove {
            get {
                return ResourceManager.GetString("Remove", resourceCulture);
            }
        }
        
        public static string RemoveDataSource {
            get {
                return ResourceManager.GetString("RemoveDataSource", resourceCulture);
            }
        }
        
        public static string RemoveE {
            get {
                return ResourceManager.GetString("RemoveE", resourceCulture);
            }
        }
        
        public static string RemoveImage {
            get {
                return ResourceManager.GetString("RemoveImage", resourceCulture);
            }
        }

        public static string RemoveM {
            get {
                return ResourceManager.GetString("RemoveM", resourceCulture);
            }
        }

        public static string RemovePackages {
            get {
                return ResourceManager.GetString("RemovePackages", resourceCulture);
            }
        }

        public static string RemoveSsrsItem {
            get {
                return ResourceManager.GetString("RemoveSsrsItem", resourceCulture);
            }
        }
        
        public static string ReportItems {
            get {
                return ResourceManager.GetString("ReportItems", resourceCulture);
            }
        }
        
        public static string Reports {
            get {
                return ResourceManager.GetString("Reports", resourceCulture);
            }
        }
        
        public static string ResetR {
            get {
                return ResourceManager.GetString("ResetR", resourceCulture);
            }
        }
        
        public static string ResultSet {
            get {
                return ResourceManager.GetString("ResultSet", resourceCulture);
            }
        }
        
        public static string RoleOptions {
            get {
                return ResourceManager.GetString("RoleOptions", resourceCulture);
            }
        }
        
        public static string RoLes {
            get {
                return ResourceManager.GetString("RoLes", resourceCulture);
            }
        }
        
        public static string RolesR {
            get {
                return ResourceManager.GetString("RolesR", resourceCulture);
            }
        }
        
        public static string RolesStepDescr {
            get {
                return ResourceManager.GetString("RolesStepDescr", resourceCulture);
            }
        }
        
        public static string RolesStepText {
            get {
                return ResourceManager.GetString("RolesStepText", resourceCulture);
            }
        }
        
        public static string RolesStepTooltip {
            get {
                return ResourceManager.GetString("RolesStepTooltip", resourceCulture);
            }
        }
        
        public static string RootFolder {
            get {
                return ResourceManager.GetString("RootFolder", resourceCulture);
            }
        }

        public static string RootPathUsed {
            get {
                return ResourceManager.GetString("RootPathUsed", resourceCulture);
            }
        }

        public static string RouteOptions {
            get {
                return ResourceManager.GetString("RouteOptions", resourceCulture);
            }
        }

        public static string RoutesO {
            get {
                return ResourceManager.GetString("RoutesO", resourceCulture);
            }
        }

        public static string RoutesStepDescr {
            get {
                return ResourceManager.GetString("RoutesStepDescr", resourceCulture);
            }
        }

        public static string RoutesStepText {
            get {
                return ResourceManager.GetString("RoutesStepText", resourceCulture);
            }
        }

        public static string RoutesStepTooltip {
            get {
                return ResourceManager.GetString("RoutesStepTooltip", resourceCulture);
            }
        }

        public static string RSBsStepDescr {
            get {
                return ResourceManager.GetString("RSBsStepDescr", resourceCulture);
            }
        }
        
        public static string RSBsStepText {
            get {
                return ResourceManager.GetString("RSBsStepText", resourceCulture);
            }
        }
        
        public static string RSBsStepTooltip {
            get {
                return ResourceManager.GetString("RSBsStepTooltip", resourceCulture);
            }
        }
        
        public static string RuleOptions {
            get {
                return ResourceManager.GetString("RuleOptions", resourceCulture);
            }
        }
        
        public static string RulesL {
            get {
                return ResourceManager.GetString("RulesL", resourceCulture);
            }
        }
        
        public static string RulesStepDescr {
            get {
                return ResourceManager.GetString("RulesStepDescr", resourceCulture);
            }
        }
        
        public static string RulesStepText {
            get {
                return ResourceManager.GetString("RulesStepText", resourceCulture);
            }
        }
        
        public static string RulesStepTooltip {
            get {
                return ResourceManager.GetString("RulesStepTooltip", resourceCulture);
            }
        }
        
        public static string SampleOutput {
            get {
                return ResourceManager.GetString("SampleOutput", resourceCulture);
            }
        }
        
        public static string SampleResult {
            get {
                return ResourceManager.GetString("SampleResult", resourceCulture);
            }
        }
        
        public static string Save {
            get {
                return ResourceManager.GetString("Save", resourceCulture);
            }
        }
        
        public static string SaveAs {
            get {
                return ResourceManager.GetString("SaveAs", resourceCulture);
            }
        }
        
        public static string SaveAsBatchDisableEchoBody {
            get {
                return ResourceManager.GetString("SaveAsBatchDisableEchoBody", resourceCulture);
            }
        }
        
        public static string SaveAsBatchDisableEchoHeader {
            get {
                return ResourceManager.GetString("SaveAsBatchDisableEchoHeader", resourceCulture);
            }
        }
        
        public static string SaveAsBatchForceBody {
            get {
                return ResourceManager.GetString("SaveAsBatchForceBody", resourceCulture);
            }
        }
        
        public static string SaveAsBatchForceHeader {
            get {
                return ResourceManager.GetString("SaveAsBatchForceHeader", resourceCulture);
            }
        }
        
        public static string SaveAsBatchOutputLocationBody {
            get {
                return ResourceManager.GetString("SaveAsBatchOutputLocationBody", resourceCulture);
            }
        }
        
        public static string SaveAsBatchOutputLocationHeader {
            get {
                return ResourceManager.GetString("SaveAsBatchOutputLocationHeader", resourceCulture);
            }
        }
        
        public static string SaveAsBatchRedirectConsoleBody {
            get {
                return ResourceManager.GetString("SaveAsBatchRedirectConsoleBody", resourceCulture);
            }
        }
        
        public static string SaveAsBatchRedirectConsoleHeader {
            get {
                return ResourceManager.GetString("SaveAsBatchRedirectConsoleHeader", resourceCulture);
            }
        }
        
        public static string SaveAsBatchRedirectConsoleOutputTitle {
            get {
                return ResourceManager.GetString("SaveAsBatchRedirectConsoleOutputTitle", resourceCulture);
            }
        }
        
        public static string SaveAsBatchReturnErrorCodeBody {
            get {
                return ResourceManager.GetString("SaveAsBatchReturnErrorCodeBody", resourceCulture);
            }
        }
        
        public static string SaveAsBatchReturnErrorCodeHeader {
            get {
                return ResourceManager.GetString("SaveAsBatchReturnErrorCodeHeader", resourceCulture);
            }
        }
        
        public static string SaveAsBatchTitle {
            get {
                return ResourceManager.GetString("SaveAsBatchTitle", resourceCulture);
            }
        }
        
        public static string SaveAsBatchUseProjectFileBody {
            get {
                return ResourceManager.GetString("SaveAsBatchUseProjectFileBody", resourceCulture);
            }
        }
        
        public static string SaveAsBatchUseProjectFileHeader {
            get {
                return ResourceManager.GetString("SaveAsBatchUseProjectFileHeader", resourceCulture);
            }
        }
        
        public static string SaveAsBatchVerboseBody {
            get {
                return ResourceManager.GetString("SaveAsBatchVerboseBody", resourceCulture);
            }
        }
        
        public static string SaveAsBatchVerboseHeader {
            get {
                return ResourceManager.GetString("SaveAsBatchVerboseHeader", resourceCulture);
            }
        }
        
        public static string SaveChangesToProject {
            get {
                return ResourceManager.GetString("SaveChangesToProject", resourceCulture);
            }
        }
        
        public static string SaveProject {
            get {
                return ResourceManager.GetString("SaveProject", resourceCulture);
            }
        }
        
        public static string SaveProjectAs {
            get {
                return ResourceManager.GetString("SaveProjectAs", resourceCulture);
            }
        }
        
        public static string SaveProjectAsTooltip {
            get {
                return ResourceManager.GetString("SaveProjectAsTooltip", resourceCulture);
            }
        }
        
        public static string SaveProjectTooltip {
            get {
                return ResourceManager.GetString("SaveProjectTooltip", resourceCulture);
            }
        }
        
        public static string SaveSnapshotDialogHeader {
            get {
                return ResourceManager.GetString("SaveSnapshotDialogHeader", resourceCulture);
            }
        }

        public static string Scale {
            get {
                return ResourceManager.GetString("Scale", resourceCulture);
            }
        }
        
        public static string Schedules {
            get {
                return ResourceManager.GetString("Schedules", resourceCulture);
            }
        }
        
        public static string Schema {
            get {
                return ResourceManager.GetString("Schema", resourceCulture);
            }
        }
        
        public static string SchemaOptions {
            get {
                return ResourceManager.GetString("SchemaOptions", resourceCulture);
            }
        }
        
        public static string SchemasS {
            get {
                return ResourceManager.GetString("SchemasS", resourceCulture);
            }
        }
        
        public static string SchemasStepDescr {
            get {
                return ResourceManager.GetString("SchemasStepDescr", resourceCulture);
            }
        }
        
        public static string SchemasStepText {
            get {
                return ResourceManager.GetString("SchemasStepText", resourceCulture);
            }
        }
        
        public static string SchemasStepTooltip {
            get {
                return ResourceManager.GetString("SchemasStepTooltip", resourceCulture);
            }
        }

        public static string seconds {
            get {
                return ResourceManager.GetString("seconds", resourceCulture);
            }
        }

        public static string Sections {
            get {
                return ResourceManager.GetString("Sections", resourceCulture);
            }
        }
        
        public static string Security {
            get {
                return ResourceManager.GetString("Security", resourceCulture);
            }
        }
        
        public static string SegoeUI {
            get {
                return ResourceManager.GetString("SegoeUI", resourceCulture);
            }
        }
        
        public static string SelectAll {
            get {
                return ResourceManager.GetString("SelectAll", resourceCulture);
            }
        }
        
        public static string SelectColumnsLabel {
            get {
                return ResourceManager.GetString("SelectColumnsLabel", resourceCulture);
            }
        }
        
        public static string SelectDatabases {
            get {
                return ResourceManager.GetString("SelectDatabases", resourceCulture);
            }
        }
        
        public static string SelectDatabasesForDocumenting {
            get {
                return ResourceManager.GetString("SelectDatabasesForDocumenting", resourceCulture);
            }
        }
        
        public static string SelectionProfileDescription {
            get {
                return ResourceManager.GetString("SelectionProfileDescription", resourceCulture);
            }
        }
        
        public static string SelectionProfiles {
            get {
                return ResourceManager.GetString("SelectionProfiles", resourceCulture);
            }
        }
        
        public static string SelectPackages {
            get {
                return ResourceManager.GetString("SelectPackages", resourceCulture);
            }
        }
        
        public static string SelectPackagesForDocumenting {
            get {
                return ResourceManager.GetString("SelectPackagesForDocumenting", resourceCulture);
            }
        }
        
        public static string SelectSsasDatabasesForDocumenting {
            get {
                return ResourceManager.GetString("SelectSsasDatabasesForDocumenting", resourceCulture);
            }
        }
        
        public static string SelectStylesheet {
            get {
                return ResourceManager.GetString("SelectStylesheet", resourceCulture);
            }
        }
        
        public static string SendClientLogs {
            get {
                return ResourceManager.GetString("SendClientLogs", resourceCulture);
            }
        }
        
        public static string SendLogs {
            get {
                return ResourceManager.GetString("SendLogs", resourceCulture);
            }
        }
        
        public static string SensitiveInformationCannotBeLoadedByCurrentUser {
            get {
                return ResourceManager.GetString("SensitiveInformationCannotBeLoadedByCurrentUser", resourceCulture);
            }
        }
        
        public static string SensitiveInformationCannotBeLoadedByCurrentUserToolTip {
            get {
                return ResourceManager.GetString("SensitiveInformationCannotBeLoadedByCurrentUserToolTip", resourceCulture);
            }
        }
        
        public static string Server {
            get {
                return ResourceManager.GetString("Server", resourceCulture);
            }
        }
        
        public static string ServerAlreadyAdded {
            get {
                return ResourceManager.GetString("ServerAlreadyAdded", resourceCulture);
            }
        }
        
        public static string ServerConnectionFailed {
            get {
                return ResourceManager.GetString("ServerConnectionFailed", resourceCulture);
            }
        }
        
        public static string ServerDetails {
            get {
                return ResourceManager.GetString("ServerDetails", resourceCulture);
            }
        }
        
        public static string ServerDetailsDescr {
            get {
                return ResourceManager.GetString("ServerDetailsDescr", resourceCulture);
            }
        }
        
        public static string ServerDetailsText {
            get {
                return ResourceManager.GetString("ServerDetailsText", resourceCulture);
            }
        }
        
        public static string ServerDetailsTooltip {
            get {
                return ResourceManager.GetString("ServerDetailsTooltip", resourceCulture);
            }
        }
        
        public static string ServerInfoExtraction {
            get {
                return ResourceManager.GetString("ServerInfoExtraction", resourceCulture);
            }
        }
        
        public static string ServerNameCannotBeEmpty {
            get {
                return ResourceManager.GetString("ServerNameCannotBeEmpty", resourceCulture);
            }
        }
        
        public static string ServerNameDoesNotExists {
            get {
                return ResourceManager.GetString("ServerNameDoesNotExists", resourceCulture);
            }
        }
        
        public static string ServerObjectsTypes {
            get {
                return ResourceManager.GetString("ServerObjectsTypes", resourceCulture);
            }
        }
        
        public static string ServerPropertiesE {
            get {
                return ResourceManager.GetString("ServerPropertiesE", resourceCulture);
            }
        }
        
        public static string ServerRolesE {
            get {
                return ResourceManager.GetString("ServerRolesE", resourceCulture);
            }
        }
        
        public static string Servers {
            get {
                return ResourceManager.GetString("Servers", resourceCulture);
            }
        }
        
        public static string ServerTypes {
            get {
                return ResourceManager.GetString("ServerTypes", resourceCulture);
            }
        }
        
        public static string ServiceBroker {
            get {
                return ResourceManager.GetString("ServiceBroker", resourceCulture);
            }
        }

        public static string ServiceOptions {
            get {
                return ResourceManager.GetString("ServiceOptions", resourceCulture);
            }
        }
        
        public static string ServicesE {
            get {
                return ResourceManager.GetString("ServicesE", resourceCulture);
            }
        }
        
        public static string ServicesStepDescr {
            get {
                return ResourceManager.GetString("ServicesStepDescr", resourceCulture);
            }
        }
        
        public static string ServicesStepText {
            get {
                return ResourceManager.GetString("ServicesStepText", resourceCulture);
            }
        }
        
        public static string ServicesStepTooltip {
            get {
                return ResourceManager.GetString("ServicesStepTooltip", resourceCulture);
            }
        }
        
        public static string SharedDatasets {
            get {
                return ResourceManager.GetString("SharedDatasets", resourceCulture);
            }
        }
        
        public static string SharedDataSources {
            get {
                return ResourceManager.GetString("SharedDataSources", resourceCulture);
            }
        }

        public static string SharePoint {
            get {
                return ResourceManager.GetString("SharePoint", resourceCulture);
            }
        }

        public static string SharePointConnectionAlreadyEstablished {
            get {
                return ResourceManager.GetString("SharePointConnectionAlreadyEstablished", resourceCulture);
            }
        }
        
        public static string SharepointFolderInvalid {
            get {
                return ResourceManager.GetString("SharepointFolderInvalid", resourceCulture);
            }
        }

        public static string SharePointIsNotInstalled {
            get {
                return ResourceManager.GetString("SharePointIsNotInstalled", resourceCulture);
            }
        }

        public static string SharePointNotSupportedInCommunityEdition {
            get {
                return ResourceManager.GetString("SharePointNotSupportedInCommunityEdition", resourceCulture);
            }
        }

        public static string ShiftPlusKeyCombinationNotAllowed {
            get {
                return ResourceManager.GetString("ShiftPlusKeyCombinationNotAllowed", resourceCulture);
            }
        }
        
        public static string ShortcutAlreadyInUse {
            get {
                return ResourceManager.GetString("ShortcutAlreadyInUse", resourceCulture);
            }
        }
        
        public static string ShortNamesCb {
            get {
                return ResourceManager.GetString("ShortNamesCb", resourceCulture);
            }
        }
        
        public static string ShowDefaultOwner {
            get {
                return ResourceManager.GetString("ShowDefaultOwner", resourceCulture);
            }
        }
        
        public static string ShowDefaultOwnerCheckbox {
            get {
                return ResourceManager.GetString("ShowDefaultOwnerCheckbox", resourceCulture);
            }
        }
        
        public static string ShowIncludeExtendedProperties {
            get {
                return ResourceManager.GetString("ShowIncludeExtendedProperties", resourceCulture);
            }
        }
        
        public static string ShoWNodesForObjectTypesThatDonTExistInDocumentedDatabase {
            get {
                return ResourceManager.GetString("ShoWNodesForObjectTypesThatDonTExistInDocumentedDatabase", resourceCulture);
            }
        }
        
        public static string ShowSrvNode {
            get {
                return ResourceManager.GetString("ShowSrvNode", resourceCulture);
            }
        }
        
        public static string ShowSystemDatabasesW {
            get {
                return ResourceManager.GetString("ShowSystemDatabasesW", resourceCulture);
            }
        }
        
        public static string ShowWordTocHelp {
            get {
                return ResourceManager.GetString("ShowWordTocHelp", resourceCulture);
            }
        }
        
        public static string SimpleDescription {
            get {
                return ResourceManager.GetString("SimpleDescription", resourceCulture);
            }
        }
        
        public static string Site {
            get {
                return ResourceManager.GetString("Site", resourceCulture);
            }
        }
        
        public static string Sites {
            get {
                return ResourceManager.GetString("Sites", resourceCulture);
            }
        }
        
        public static string SnapshotFilterHeader {
            get {
                return ResourceManager.GetString("SnapshotFilterHeader", resourceCulture);
            }
        }
        
        public static string SpecifyObjectPropertiesForDocumenting {
            get {
                return ResourceManager.GetString("SpecifyObjectPropertiesForDocumenting", resourceCulture);
            }
        }
        
        public static string SpecifyOutputFormatAndOptions {
            get {
                return ResourceManager.GetString("SpecifyOutputFormatAndOptions", resourceCulture);
            }
        }
        
        public static string SQLAzure {
            get {
                return ResourceManager.GetString("SQLAzure", resourceCulture);
            }
        }
        
        public static string SQLAzureExtendedProperties {
            get {
                return ResourceManager.GetString("SQLAzureExtendedProperties", resourceCulture);
            }
        }
        
        public static string SQLServer {
            get {
                return ResourceManager.GetString("SQLServer", resourceCulture);
            }
        }
        
        public static string SQLServerAuthenticationQ {
            get {
                return ResourceManager.GetString("SQLServerAuthenticationQ", resourceCulture);
            }
        }
        
        public static string SQLServerPackage {
            get {
                return ResourceManager.GetString("SQLServerPackage", resourceCulture);
            }
        }
        
        public static string SQLServers {
            get {
                return ResourceManager.GetString("SQLServers", resourceCulture);
            }
        }

        public static string Ssas {
            get {
                return ResourceManager.GetString("Ssas", resourceCulture);
            }
        }

        public static string SsasDatabaseOptions {
            get {
                return ResourceManager.GetString("SsasDatabaseOptions", resourceCulture);
            }
        }
        
        public static string SsasDocumentingConnections {
            get {
                return ResourceManager.GetString("SsasDocumentingConnections", resourceCulture);
            }
        }

        public static string SsasServerMode {
            get {
                return ResourceManager.GetString("SsasServerMode", resourceCulture);
            }
        }

        public static string SSIS {
            get {
                return ResourceManager.GetString("SSIS", resourceCulture);
            }
        }

        public static string SSISAccessDenied {
            get {
                return ResourceManager.GetString("SSISAccessDenied", resourceCulture);
            }
        }

        public static string SsisDiagramMissing {
            get {
                return ResourceManager.GetString("SsisDiagramMissing", resourceCulture);
            }
        }
        
        public static string SsisNotInstalled {
            get {
                return ResourceManager.GetString("SsisNotInstalled", resourceCulture);
            }
        }
        
        public static string SSISNotInstalledEx {
            get {
                return ResourceManager.GetString("SSISNotInstalledEx", resourceCulture);
            }
        }
        
        public static string SSISPackageNotConnected {
            get {
                return ResourceManager.GetString("SSISPackageNotConnected", resourceCulture);
            }
        }
        
        public static string SSISPackageStore {
            get {
                return ResourceManager.GetString("SSISPackageStore", resourceCulture);
            }
        }
        
        public static string SsisSelectedFile {
            get {
                return ResourceManager.GetString("SsisSelectedFile", resourceCulture);
            }
        }
        
        public static string SsisSourceLocationFileSystem {
            get {
                return ResourceManager.GetString("SsisSourceLocationFileSystem", resourceCulture);
            }
        }
        
        public static string SsisSourceLocationSsisDbCatalog {
            get {
                return ResourceManager.GetString("SsisSourceLocationSsisDbCatalog", resourceCulture);
            }
        }
        
        public static string SsisSourceLocationSsisPackageStore2005 {
            get {
                return ResourceManager.GetString("SsisSourceLocationSsisPackageStore2005", resourceCulture);
            }
        }
        
        public static string SsisSourceLocationSsisPackageStore2008 {
            get {
                return ResourceManager.GetString("SsisSourceLocationSsisPackageStore2008", resourceCulture);
            }
        }
        
        public static string SsisSourceLocationSsisPackageStore2012 {
            get {
                return ResourceManager.GetString("SsisSourceLocationSsisPackageStore2012", resourceCulture);
            }
        }
        
        public static string SsisSourceLocationSsisPackageStore2014 {
            get {
                return ResourceManager.GetString("SsisSourceLocationSsisPackageStore2014", resourceCulture);
            }
        }
        
        public static string SsisSourceLocationSsisPackageStore2016 {
            get {
                return ResourceManager.GetString("SsisSourceLocationSsisPackageStore2016", resourceCulture);
            }
        }
        
        public static string SsisSourceLocationSsisPackageStore2017 {
            get {
                return ResourceManager.GetString("SsisSourceLocationSsisPackageStore2017", resourceCulture);
            }
        }
        
        public static string SsisSourceLocationSsisPackageStore2019 {
            get {
                return ResourceManager.GetString("SsisSourceLocationSsisPackageStore2019", resourceCulture);
            }
        }
        
        public static string SsisSourceLocationSsisProjectFile {
            get {
                return ResourceManager.GetString("SsisSourceLocationSsisProjectFile", resourceCulture);
            }
        }
        
        public static string Ssrs {
            get {
                return ResourceManager.GetString("Ssrs", resourceCulture);
            }
        }
        
        public static string SsrsFolderNoItems {
            get {
                return ResourceManager.GetString("SsrsFolderNoItems", resourceCulture);
            }
        }
        
        public static string SsrsSelectedFile {
            get {
                return ResourceManager.GetString("SsrsSelectedFile", resourceCulture);
            }
        }
        
        public static string SsrsSelectedItem {
            get {
                return ResourceManager.GetString("SsrsSelectedItem", resourceCulture);
            }
        }
        
        public static string StatisticalDataAnalysisA {
            get {
                return ResourceManager.GetString("StatisticalDataAnalysisA", resourceCulture);
            }
        }
        
        public static string StatIstics {
            get {
                return ResourceManager.GetString("StatIstics", resourceCulture);
            }
        }
        
        public static string StatisticsA {
            get {
                return ResourceManager.GetString("StatisticsA", resourceCulture);
            }
        }
        
        public static string StatusBar {
            get {
                return ResourceManager.GetString("StatusBar", resourceCulture);
            }
        }
        
        public static string StatusBarTooltip {
            get {
                return ResourceManager.GetString("StatusBarTooltip", resourceCulture);
            }
        }

        public static string StepsE {
            get {
                return ResourceManager.GetString("StepsE", resourceCulture);
            }
        }
        
        public static string Storage {
            get {
                return ResourceManager.GetString("Storage", resourceCulture);
            }
        }
        
        public static string String1 {
            get {
                return ResourceManager.GetString("String1", resourceCulture);
            }
        }
        
        public static string Style {
            get {
                return ResourceManager.GetString("Style", resourceCulture);
            }
        }
        
        public static string StylesheetDoesNotExists {
            get {
                return ResourceManager.GetString("StylesheetDoesNotExists", resourceCulture);
            }
        }
        
        public static string StylesheetFile {
            get {
                return ResourceManager.GetString("StylesheetFile", resourceCulture);
            }
        }
        
        public static string StylesheetFileNametobeUsedinDocumentation {
            get {
                return ResourceManager.GetString("StylesheetFileNametobeUsedinDocumentation", resourceCulture);
            }
        }
        
        public static string StylesheetIncorrect {
            get {
                return ResourceManager.GetString("StylesheetIncorrect", resourceCulture);
            }
        }
        
        public static string Subscriptions {
            get {
                return ResourceManager.GetString("Subscriptions", resourceCulture);
            }
        }
        
        public static string SupportCenter {
            get {
                return ResourceManager.GetString("SupportCenter", resourceCulture);
            }
        }
        
        public static string SupportForum {
            get {
                return ResourceManager.GetString("SupportForum", resourceCulture);
            }
        }
        
        public static string SupportMain {
            get {
                return ResourceManager.GetString("SupportMain", resourceCulture);
            }
        }
        
        public static string SymmetricKeysY {
            get {
                return ResourceManager.GetString("SymmetricKeysY", resourceCulture);
            }
        }
        
        public static string SynonymOptions {
            get {
                return ResourceManager.GetString("SynonymOptions", resourceCulture);
            }
        }
        
        public static string SynonymsS {
            get {
                return ResourceManager.GetString("SynonymsS", resourceCulture);
            }
        }
        
        public static string SynonymsStepDescr {
            get {
                return ResourceManager.GetString("SynonymsStepDescr", resourceCulture);
            }
        }
        
        public static string SynonymsStepText {
            get {
                return ResourceManager.GetString("SynonymsStepText", resourceCulture);
            }
        }
        
        public static string SynonymsStepTooltip {
            get {
                return ResourceManager.GetString("SynonymsStepTooltip", resourceCulture);
            }
        }
        
        public static string SyntaxHighlight {
            get {
                return ResourceManager.GetString("SyntaxHighlight", resourceCulture);
            }
        }
        
        public static string SyntaxHighlightingCb {
            get {
                return ResourceManager.GetString("SyntaxHighlightingCb", resourceCulture);
            }
        }
        
        public static string Tableau {
            get {
                return ResourceManager.GetString("Tableau", resourceCulture);
            }
        }
        
        public static string TableauOnlineEdition {
            get {
                return ResourceManager.GetString("TableauOnlineEdition", resourceCulture);
            }
        }

        public static string TableauSelectedForChm {
            get {
                return ResourceManager.GetString("TableauSelectedForChm", resourceCulture);
            }
        }

        public static string TableauServerEdition {
            get {
                return ResourceManager.GetString("TableauServerEdition", resourceCulture);
            }
        }

        public static string TableofContentsCreation {
            get {
                return ResourceManager.GetString("TableofContentsCreation", resourceCulture);
            }
        }
        
        public static string TableOptions {
            get {
                return ResourceManager.GetString("TableOptions", resourceCulture);
            }
        }
        
        public static string Tables {
            get {
                return ResourceManager.GetString("Tables", resourceCulture);
            }
        }
        
        public static string TablesStepDescr {
            get {
                return ResourceManager.GetString("TablesStepDescr", resourceCulture);
            }
        }
        
        public static string TablesStepText {
            get {
                return ResourceManager.GetString("TablesStepText", resourceCulture);
            }
        }
        
        public static string TablesStepTooltip {
            get {
                return ResourceManager.GetString("TablesStepTooltip", resourceCulture);
            }
        }
        
        public static string TablesT {
            get {
                return ResourceManager.GetString("TablesT", resourceCulture);
            }
        }
        
        public static string Tabular {
            get {
                return ResourceManager.GetString("Tabular", resourceCulture);
            }
        }
        
        public static string TaggedComments {
            get {
                return ResourceManager.GetString("TaggedComments", resourceCulture);
            }
        }
        
        public static string TaggedCommentsStepDescr {
            get {
                return ResourceManager.GetString("TaggedCommentsStepDescr", resourceCulture);
            }
        }
        
        public static string TaggedCommentsStepText {
            get {
                return ResourceManager.GetString("TaggedCommentsStepText", resourceCulture);
            }
        }
        
        public static string TaggedCommentsStepTooltip {
            get {
                return ResourceManager.GetString("TaggedCommentsStepTooltip", resourceCulture);
            }
        }
        
        public static string Tahoma {
            get {
                return ResourceManager.GetString("Tahoma", resourceCulture);
            }
        }
        
        public static string TemplatesLoadError {
            get {
                return ResourceManager.GetString("TemplatesLoadError", resourceCulture);
            }
        }
        
        public static string Themes {
            get {
                return ResourceManager.GetString("Themes", resourceCulture);
            }
        }
        
        public static string TimesNewRoman {
            get {
                return ResourceManager.GetString("TimesNewRoman", resourceCulture);
            }
        }
        
        public static string tipBitwiseBody {
            get {
                return ResourceManager.GetString("tipBitwiseBody", resourceCulture);
            }
        }
        
        public static string tipBitwiseHeader {
            get {
                return ResourceManager.GetString("tipBitwiseHeader", resourceCulture);
            }
        }

        public static string TipDatabaseDetailsBody {
            get {
                return ResourceManager.GetString("TipDatabaseDetailsBody", resourceCulture);
            }
        }
        
        public static string TipDatabaseDetailsHeader {
            get {
                return ResourceManager.GetString("TipDatabaseDetailsHeader", resourceCulture);
            }
        }
        
        public static string TipItemDetailsBody {
            get {
                return ResourceManager.GetString("TipItemDetailsBody", resourceCulture);
            }
        }
        
        public static string TipItemDetailsHeader {
            get {
                return ResourceManager.GetString("TipItemDetailsHeader", resourceCulture);
            }
        }
        
        public static string TipPackageDetailsBody {
            get {
                return ResourceManager.GetString("TipPackageDetailsBody", resourceCulture);
            }
        }
        
        public static string TipPackageDetailsHeader {
            get {
                return ResourceManager.GetString("TipPackageDetailsHeader", resourceCulture);
            }
        }
        
        public static string TitleIdTemplate {
            get {
                return ResourceManager.GetString("TitleIdTemplate", resourceCulture);
            }
        }
        
        public static string TitleTemplate {
            get {
                return ResourceManager.GetString("TitleTemplate", resourceCulture);
            }
        }
        
        public static string ToolsT {
            get {
                return ResourceManager.GetString("ToolsT", resourceCulture);
            }
        }
        
        public static string TooltipAddDatabase {
            get {
                return ResourceManager.GetString("TooltipAddDatabase", resourceCulture);
            }
        }
        
        public static string TooltipAddDatabaseSnapshot {
            get {
                return ResourceManager.GetString("TooltipAddDatabaseSnapshot", resourceCulture);
            }
        }
        
        public static string TooltipAddSsas {
            get {
                return ResourceManager.GetString("TooltipAddSsas", resourceCulture);
            }
        }
        
        public static string TooltipAddSsis {
            get {
                return ResourceManager.GetString("TooltipAddSsis", resourceCulture);
            }
        }
        
        public static string TooltipAddSsrs {
            get {
                return ResourceManager.GetString("TooltipAddSsrs", resourceCulture);
            }
        }
        
        public static string TooltipAddTableauSite {
            get {
                return ResourceManager.GetString("TooltipAddTableauSite", resourceCulture);
            }
        }
        
        public static string ToolTipAdministratorRightsNeeded {
            get {
                return ResourceManager.GetString("ToolTipAdministratorRightsNeeded", resourceCulture);
            }
        }
        
        public static string TooltipAllowCollapseSections {
            get {
                return ResourceManager.GetString("TooltipAllowCollapseSections", resourceCulture);
            }
        }

        public static string TooltipAllowCollapsibleSections {
            get {
                return ResourceManager.GetString("TooltipAllowCollapsibleSections", resourceCulture);
            }
        }

        public static string TooltipCloseProject {
            get {
                return ResourceManager.GetString("TooltipCloseProject", resourceCulture);
            }
        }

        public static string TooltipColorSchema {
            get {
                return ResourceManager.GetString("TooltipColorSchema", resourceCulture);
            }
        }

        public static string TooltipColorSchemaHeader {
            get {
                return ResourceManager.GetString("TooltipColorSchemaHeader", resourceCulture);
            }
        }
        
        public static string ToolTipControlFlowDiagramsBody {
            get {
                return ResourceManager.GetString("ToolTipControlFlowDiagramsBody", resourceCulture);
            }
        }
        
        public static string ToolTipControlFlowDiagramsHeader {
            get {
                return ResourceManager.GetString("ToolTipControlFlowDiagramsHeader", resourceCulture);
            }
        }
        
        public static string TooltipCopyright {
            get {
                return ResourceManager.GetString("TooltipCopyright", resourceCulture);
            }
        }
        
        public static string TooltipCopyrightHeader {
            get {
                return ResourceManager.GetString("TooltipCopyrightHeader", resourceCulture);
            }
        }
        
        public static string TooltipCreateDatabaseSnapshot {
            get {
                return ResourceManager.GetString("TooltipCreateDatabaseSnapshot", resourceCulture);
            }
        }
        
        public static string ToolTipDataFlowDiagramsBody {
            get {
                return ResourceManager.GetString("ToolTipDataFlowDiagramsBody", resourceCulture);
            }
        }
        
        public static string ToolTipDataFlowDiagramsHeader {
            get {
                return ResourceManager.GetString("ToolTipDataFlowDiagramsHeader", resourceCulture);
            }
        }
        
        public static string TooltipDateFormatBody {
            get {
                return ResourceManager.GetString("TooltipDateFormatBody", resourceCulture);
            }
        }
        
        public static string TooltipDateFormatHeader {
            get {
                return ResourceManager.GetString("TooltipDateFormatHeader", resourceCulture);
            }
        }
        
        public static string TooltipDDLInformationIncluded {
            get {
                return ResourceManager.GetString("TooltipDDLInformationIncluded", resourceCulture);
            }
        }
        
        public static string ToolTipDocumentation {
            get {
                return ResourceManager.GetString("ToolTipDocumentation", resourceCulture);
            }
        }
        
        public static string ToolTipDocumentationTitle {
            get {
                return ResourceManager.GetString("ToolTipDocumentationTitle", resourceCulture);
            }
        }
        
        public static string ToolTipDocumentationTitleHeader {
            get {
                return ResourceManager.GetString("ToolTipDocumentationTitleHeader", resourceCulture);
            }
        }
        
        public static string TooltipDocumentStyle {
            get {
                return ResourceManager.GetString("TooltipDocumentStyle", resourceCulture);
            }
        }
        
        public static string TooltipEditProject {
            get {
                return ResourceManager.GetString("TooltipEditProject", resourceCulture);
            }
        }
        
        public static string TooltipExplicitlyParseAllObjects {
            get {
                return ResourceManager.GetString("TooltipExplicitlyParseAllObjects", resourceCulture);
            }
        }

        public static string ToolTipFileName {
            get {
                return ResourceManager.GetString("ToolTipFileName", resourceCulture);
            }
        }

        public static string ToolTipFileNameHeader {
            get {
                return ResourceManager.GetString("ToolTipFileNameHeader", resourceCulture);
            }
        }

        public static string TooltipFileOutput {
            get {
                return ResourceManager.GetString("TooltipFileOutput", resourceCulture);
            }
        }
        
        public static string TooltipFileOutputHeader {
            get {
                return ResourceManager.GetString("TooltipFileOutputHeader", resourceCulture);
            }
        }
        
        public static string ToolTipFolderNative {
            get {
                return ResourceManager.GetString("ToolTipFolderNative", resourceCulture);
            }
        }
        
        public static string ToolTipFolderSharePoint {
            get {
                return ResourceManager.GetString("ToolTipFolderSharePoint", resourceCulture);
            }
        }
        
        public static string TooltipGeneratesDocumentation {
            get {
                return ResourceManager.GetString("TooltipGeneratesDocumentation", resourceCulture);
            }
        }
        
        public static string ToolTipGraphicalDeps {
            get {
                return ResourceManager.GetString("ToolTipGraphicalDeps", resourceCulture);
            }
        }
        
        public static string TooltipHelp2Settings {
            get {
                return ResourceManager.GetString("TooltipHelp2Settings", resourceCulture);
            }
        }
        
        public static string TooltipHelp2SettingsHeader {
            get {
                return ResourceManager.GetString("TooltipHelp2SettingsHeader", resourceCulture);
            }
        }
        
        public static string ToolTipHxs {
            get {
                return ResourceManager.GetString("ToolTipHxs", resourceCulture);
            }
        }
        
        public static string ToolTipImage {
            get {
                return ResourceManager.GetString("ToolTipImage", resourceCulture);
            }
        }
        
        public static string ToolTipImageHeader {
            get {
                return ResourceManager.GetString("ToolTipImageHeader", resourceCulture);
            }
        }
        
        public static string ToolTipImagePosition {
            get {
                return ResourceManager.GetString("ToolTipImagePosition", resourceCulture);
            }
        }
        
        public static string ToolTipImagePositionHeader {
            get {
                return ResourceManager.GetString("ToolTipImagePositionHeader", resourceCulture);
            }
        }
        
        public static string ToolTipIncludeAttrBody {
            get {
                return ResourceManager.GetString("ToolTipIncludeAttrBody", resourceCulture);
            }
        }
        
        public static string ToolTipIncludeBookBody {
            get {
                return ResourceManager.GetString("ToolTipIncludeBookBody", resourceCulture);
            }
        }
        
        public static string TooltipIncludeColumnNames {
            get {
                return ResourceManager.GetString("TooltipIncludeColumnNames", resourceCulture);
            }
        }
        
        public static string ToolTipIncludeDep {
            get {
                return ResourceManager.GetString("ToolTipIncludeDep", resourceCulture);
            }
        }
        
        public static string TooltipIncludeDepenedency {
            get {
                return ResourceManager.GetString("TooltipIncludeDepenedency", resourceCulture);
            }
        }
        
        public static string TooltipIncludeFileGroup {
            get {
                return ResourceManager.GetString("TooltipIncludeFileGroup", resourceCulture);
            }
        }
        
        public static string TooltipIncludeGraphics {
            get {
                return ResourceManager.GetString("TooltipIncludeGraphics", resourceCulture);
            }
        }
        
        public static string ToolTipIncludeObjects {
            get {
                return ResourceManager.GetString("ToolTipIncludeObjects", resourceCulture);
            }
        }
        
        public static string TooltipIncludeOwnerSchema {
            get {
                return ResourceManager.GetString("TooltipIncludeOwnerSchema", resourceCulture);
            }
        }
        
        public static string TooltipIncludeResultSet {
            get {
                return ResourceManager.GetString("TooltipIncludeResultSet", resourceCulture);
            }
        }
        
        public static string TooltipIncludeSchemaName {
            get {
                return ResourceManager.GetString("TooltipIncludeSchemaName", resourceCulture);
            }
        }
        
        public static string TooltipIncludeServerObjects {
            get {
                return ResourceManager.GetString("TooltipIncludeServerObjects", resourceCulture);
            }
        }
        
        public static string TooltipIncludeSummaryInformation {
            get {
                return ResourceManager.GetString("TooltipIncludeSummaryInformation", resourceCulture);
            }
        }
        
        public static string TooltipIncludeSystemObjects {
            get {
                return ResourceManager.GetString("TooltipIncludeSystemObjects", resourceCulture);
            }
        }
        
        public static string ToolTipIncludeWordTocBody {
            get {
                return ResourceManager.GetString("ToolTipIncludeWordTocBody", resourceCulture);
            }
        }
        
        public static string TooltipMakeSectionsCollapsed {
            get {
                return ResourceManager.GetString("TooltipMakeSectionsCollapsed", resourceCulture);
            }
        }
        
        public static string TooltipMakeSectionsCollapsible {
            get {
                return ResourceManager.GetString("TooltipMakeSectionsCollapsible", resourceCulture);
            }
        }
        
        public static string TooltipNewProject {
            get {
                return ResourceManager.GetString("TooltipNewProject", resourceCulture);
            }
        }
        
        public static string ToolTipNumberOfItemsSelectedForDocumenting {
            get {
                return ResourceManager.GetString("ToolTipNumberOfItemsSelectedForDocumenting", resourceCulture);
            }
        }
        
        public static string TooltipOpenDefaultsDialog {
            get {
                return ResourceManager.GetString("TooltipOpenDefaultsDialog", resourceCulture);
            }
        }
        
        public static string TooltipOpenExtendedPropertyEditorDialog {
            get {
                return ResourceManager.GetString("TooltipOpenExtendedPropertyEditorDialog", resourceCulture);
            }
        }
        
        public static string TooltipOpenProject {
            get {
                return ResourceManager.GetString("TooltipOpenProject", resourceCulture);
            }
        }
        
        public static string ToolTipOptionPresets {
            get {
                return ResourceManager.GetString("ToolTipOptionPresets", resourceCulture);
            }
        }
        
        public static string ToolTipOptionPresetsHeader {
            get {
                return ResourceManager.GetString("ToolTipOptionPresetsHeader", resourceCulture);
            }
        }
        
        public static string TooltipOptions {
            get {
                return ResourceManager.GetString("TooltipOptions", resourceCulture);
            }
        }
        
        public static string ToolTipPageOrientation {
            get {
                return ResourceManager.GetString("ToolTipPageOrientation", resourceCulture);
            }
        }
        
        public static string ToolTipPageOrientationHeader {
            get {
                return ResourceManager.GetString("ToolTipPageOrientationHeader", resourceCulture);
            }
        }
        
        public static string ToolTipPageSize {
            get {
                return ResourceManager.GetString("ToolTipPageSize", resourceCulture);
            }
        }
        
        public static string ToolTipPageSizeHeader {
            get {
                return ResourceManager.GetString("ToolTipPageSizeHeader", resourceCulture);
            }
        }
        
        public static string ToolTipParseExplicit {
            get {
                return ResourceManager.GetString("ToolTipParseExplicit", resourceCulture);
            }
        }
        
        public static string TooltipRecentObjects {
            get {
                return ResourceManager.GetString("TooltipRecentObjects", resourceCulture);
            }
        }
        
        public static string TooltipRecentObjectsHeader {
            get {
                return ResourceManager.GetString("TooltipRecentObjectsHeader", resourceCulture);
            }
        }
        
        public static string TooltipRefresh {
            get {
                return ResourceManager.GetString("TooltipRefresh", resourceCulture);
            }
        }
        
        public static string TooltipResultSet {
            get {
                return ResourceManager.GetString("TooltipResultSet", resourceCulture);
            }
        }
        
        public static string TooltipSave {
            get {
                return ResourceManager.GetString("TooltipSave", resourceCulture);
            }
        }
        
        public static string TooltipSaveAs {
            get {
                return ResourceManager.GetString("TooltipSaveAs", resourceCulture);
            }
        }
        
        public static string TooltipSaveAsBatch {
            get {
                return ResourceManager.GetString("TooltipSaveAsBatch", resourceCulture);
            }
        }
        
        public static string TooltipSelectDocumentCSSStyle {
            get {
                return ResourceManager.GetString("TooltipSelectDocumentCSSStyle", resourceCulture);
            }
        }
        
        public static string TooltipServerObjects {
            get {
                return ResourceManager.GetString("TooltipServerObjects", resourceCulture);
            }
        }
        
        public static string TooltipShowExtendedProperties {
            get {
                return ResourceManager.GetString("TooltipShowExtendedProperties", resourceCulture);
            }
        }
        
        public static string TooltipShowNoExistingNodes {
            get {
                return ResourceManager.GetString("TooltipShowNoExistingNodes", resourceCulture);
            }
        }
        
        public static string TooltipShowSectionWithNoMetadata {
            get {
                return ResourceManager.GetString("TooltipShowSectionWithNoMetadata", resourceCulture);
            }
        }
        
        public static string TooltipShowSrvNode {
            get {
                return ResourceManager.GetString("TooltipShowSrvNode", resourceCulture);
            }
        }
        
        public static string TooltipSlowProcess {
            get {
                return ResourceManager.GetString("TooltipSlowProcess", resourceCulture);
            }
        }
        
        public static string TooltipStartupAction {
            get {
                return ResourceManager.GetString("TooltipStartupAction", resourceCulture);
            }
        }
        
        public static string TooltipStartupActionHeader {
            get {
                return ResourceManager.GetString("TooltipStartupActionHeader", resourceCulture);
            }
        }
        
        public static string ToolTipStatistics {
            get {
                return ResourceManager.GetString("ToolTipStatistics", resourceCulture);
            }
        }
        
        public static string TooltipSyntaxWillBeHighlated {
            get {
                return ResourceManager.GetString("TooltipSyntaxWillBeHighlated", resourceCulture);
            }
        }

        public static string ToolTipTableauServerUrlFormat {
            get {
                return ResourceManager.GetString("ToolTipTableauServerUrlFormat", resourceCulture);
            }
        }

        public static string ToolTipUrlFormatWebServiceNative {
            get {
                return ResourceManager.GetString("ToolTipUrlFormatWebServiceNative", resourceCulture);
            }
        }

        public static string ToolTipUrlFormatWebServiceSharePoint {
            get {
                return ResourceManager.GetString("ToolTipUrlFormatWebServiceSharePoint", resourceCulture);
            }
        }

        public static string ToolTipUseShortNamesBody {
            get {
                return ResourceManager.GetString("ToolTipUseShortNamesBody", resourceCulture);
            }
        }
        
        public static string TooManyObjects {
            get {
                return ResourceManager.GetString("TooManyObjects", resourceCulture);
            }
        }
        
        public static string TooManyObjectsForDocumenting {
            get {
                return ResourceManager.GetString("TooManyObjectsForDocumenting", resourceCulture);
            }
        }
        
        public static string TooManyObjectsForDocumentingDocx {
            get {
                return ResourceManager.GetString("TooManyObjectsForDocumentingDocx", resourceCulture);
            }
        }
        
        public static string TooManyPackagesForDocumenting {
            get {
                return ResourceManager.GetString("TooManyPackagesForDocumenting", resourceCulture);
            }
        }
        
        public static string TooManyPackagesForDocumentingOnServer {
            get {
                return ResourceManager.GetString("TooManyPackagesForDocumentingOnServer", resourceCulture);
            }
        }
        
        public static string TooManyPackagesSelected {
            get {
                return ResourceManager.GetString("TooManyPackagesSelected", resourceCulture);
            }
        }

        public static string TopBottomDescr {
            get {
                return ResourceManager.GetString("TopBottomDescr", resourceCulture);
            }
        }

        public static string TopCustomText {
            get {
                return ResourceManager.GetString("TopCustomText", resourceCulture);
            }
        }

        public static string Training {
            get {
                return ResourceManager.GetString("Training", resourceCulture);
            }
        }

        public static string TreatObjectSelectionsasExclude {
            get {
                return ResourceManager.GetString("TreatObjectSelectionsasExclude", resourceCulture);
            }
        }

        public static string TrialHasExpired {
            get {
                return ResourceManager.GetString("TrialHasExpired", resourceCulture);
            }
        }

        public static string TriggerOptions {
            get {
                return ResourceManager.GetString("TriggerOptions", resourceCulture);
            }
        }

        public static string TriggersG {
            get {
                return ResourceManager.GetString("TriggersG", resourceCulture);
            }
        }

        public static string TriggersStepDescr {
            get {
                return ResourceManager.GetString("TriggersStepDescr", resourceCulture);
            }
        }

        public static string TriggersStepText {
            get {
                return ResourceManager.GetString("TriggersStepText", resourceCulture);
            }
        }

        public static string TriggersStepTooltip {
            get {
                return ResourceManager.GetString("TriggersStepTooltip", resourceCulture);
            }
        }

        public static string TSQLFiles {
            get {
                return ResourceManager.GetString("TSQLFiles", resourceCulture);
            }
        }

        public static string Type {
            get {
                return ResourceManager.GetString("Type", resourceCulture);
            }
        }

        public static string Type_level2 {
            get {
                return ResourceManager.GetString("Type_level2", resourceCulture);
            }
        }

        public static string TypeY {
            get {
                return ResourceManager.GetString("TypeY", resourceCulture);
            }
        }

        public static string UnauthorizedAccessDetected {
            get {
                return ResourceManager.GetString("UnauthorizedAccessDetected", resourceCulture);
            }
        }

        public static string UnCheckAll {
            get {
                return ResourceManager.GetString("UnCheckAll", resourceCulture);
            }
        }

        public static string UnCheckAllU {
            get {
                return ResourceManager.GetString("UnCheckAllU", resourceCulture);
            }
        }

        public static string UnCheckSelected {
            get {
                return ResourceManager.GetString("UnCheckSelected", resourceCulture);
            }
        }

        public static string UrlEmpty {
            get {
                return ResourceManager.GetString("UrlEmpty", resourceCulture);
            }
        }

        public static string UrlInvalid {
            get {
                return ResourceManager.GetString("UrlInvalid", resourceCulture);
            }
        }

        public static string UrlsEmpty {
            get {
                return ResourceManager.GetString("UrlsEmpty", resourceCulture);
            }
        }

        public static string UseFilter {
            get {
                return ResourceManager.GetString("UseFilter", resourceCulture);
            }
        }

        public static string UsernamePassword {
            get {
                return ResourceManager.GetString("UsernamePassword", resourceCulture);
            }
        }
        
        public static string UserOptions {
            get {
                return ResourceManager.GetString("UserOptions", resourceCulture);
            }
        }
        
        public static string UsErs {
            get {
                return ResourceManager.GetString("UsErs", resourceCulture);
            }
        }
        
        public static string UsersStepDescr {
            get {
                return ResourceManager.GetString("UsersStepDescr", resourceCulture);
            }
        }
        
        public static string UsersStepText {
            get {
                return ResourceManager.GetString("UsersStepText", resourceCulture);
            }
        }
        
        public static string UsersStepTooltip {
            get {
                return ResourceManager.GetString("UsersStepTooltip", resourceCulture);
            }
        }
        
        public static string UsersU {
            get {
                return ResourceManager.GetString("UsersU", resourceCulture);
            }
        }
        
        public static string UserU {
            get {
                return ResourceManager.GetString("UserU", resourceCulture);
            }
        }
        
        public static string UseShortNames {
            get {
                return ResourceManager.GetString("UseShortNames", resourceCulture);
            }
        }
        
        public static string ValidConnectionLinks {
            get {
                return ResourceManager.GetString("ValidConnectionLinks", resourceCulture);
            }
        }
        
        public static string ValidNativeConnectionLinks {
            get {
                return ResourceManager.GetString("ValidNativeConnectionLinks", resourceCulture);
            }
        }
        
        public static string ValidUserRequiredToLoadData {
            get {
                return ResourceManager.GetString("ValidUserRequiredToLoadData", resourceCulture);
            }
        }
        
        public static string ValidUserRequiredToLoadDataToolTip {
            get {
                return ResourceManager.GetString("ValidUserRequiredToLoadDataToolTip", resourceCulture);
            }
        }
        
        public static string ValidUserRequiredToLoadFullData {
            get {
                return ResourceManager.GetString("ValidUserRequiredToLoadFullData", resourceCulture);
            }
        }
        
        public static string ValidUserRequiredToLoadFullDataToolTip {
            get {
                return ResourceManager.GetString("ValidUserRequiredToLoadFullDataToolTip", resourceCulture);
            }
        }
        
        public static string VariabLes {
            get {
                return ResourceManager.GetString("VariabLes", resourceCulture);
            }
        }
        
        public static string VersionCheck {
            get {
                return ResourceManager.GetString("VersionCheck", resourceCulture);
            }
        }
        
        public static string ViewCommand {
            get {
                return ResourceManager.GetString("ViewCommand", resourceCulture);
            }
        }
        
        public static string ViewCommandTooltip {
            get {
                return ResourceManager.GetString("ViewCommandTooltip", resourceCulture);
            }
        }
        
        public static string ViewOptions {
            get {
                return ResourceManager.GetString("ViewOptions", resourceCulture);
            }
        }
        
        public static string ViewsStepDescr {
            get {
                return ResourceManager.GetString("ViewsStepDescr", resourceCulture);
            }
        }
        
        public static string ViewsStepText {
            get {
                return ResourceManager.GetString("ViewsStepText", resourceCulture);
            }
        }
        
        public static string ViewsStepTooltip {
            get {
                return ResourceManager.GetString("ViewsStepTooltip", resourceCulture);
            }
        }
        
        public static string ViewsV {
            get {
                return ResourceManager.GetString("ViewsV", resourceCulture);
            }
        }
        
        public static string VS2005Style {
            get {
                return ResourceManager.GetString("VS2005Style", resourceCulture);
            }
        }
        
        public static string WindowsAuthenticationW {
            get {
                return ResourceManager.GetString("WindowsAuthenticationW", resourceCulture);
            }
        }
        
        public static string WizardCloseCancel {
            get {
                return ResourceManager.GetString("WizardCloseCancel", resourceCulture);
            }
        }
        
        public static string Workbooks {
            get {
                return ResourceManager.GetString("Workbooks", resourceCulture);
            }
        }
        
        public static string XmlSchemaCollectionOptions {
            get {
                return ResourceManager.GetString("XmlSchemaCollectionOptions", resourceCulture);
            }
        }
        
        public static string XmlSchemaCollectionsX {
            get {
                return ResourceManager.GetString("XmlSchemaCollectionsX", resourceCulture);
            }
        }
        
        public static string XSCsStepDescr {
            get {
                return ResourceManager.GetString("XSCsStepDescr", resourceCulture);
            }
        }
        
        public static string XSCsStepText {
            get {
                return ResourceManager.GetString("XSCsStepText", resourceCulture);
            }
        }
        
        public static string XSCsStepTooltip {
            get {
                return ResourceManager.GetString("XSCsStepTooltip", resourceCulture);
            }
        }
    }
}
