namespace SelsaRen.Comply.WebForms.Resources {
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    internal class Messages {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Messages() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("SelsaRen.Comply.WebForms.Resources.Messages", typeof(Messages).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        internal static string ActiveDataSource_0 {
            get {
                return ResourceManager.GetString("ActiveDataSource_0", resourceCulture);
            }
        }
        
        internal static string SelsaRenComplyExportedReports {
            get {
                return ResourceManager.GetString("SelsaRenComplyExportedReports", resourceCulture);
            }
        }
        
        internal static string SelsaRenComplyReportOptions {
            get {
                return ResourceManager.GetString("SelsaRenComplyReportOptions", resourceCulture);
            }
        }
        
        internal static string SelsaRenComplyReportOptionsDataSourceEdit {
            get {
                return ResourceManager.GetString("SelsaRenComplyReportOptionsDataSourceEdit", resourceCulture);
            }
        }
        
        internal static string ConnectionParametersAreValid {
            get {
                return ResourceManager.GetString("ConnectionParametersAreValid", resourceCulture);
            }
        }
        
        internal static string ConnectionParametersDoNotWork {
            get {
                return ResourceManager.GetString("ConnectionParametersDoNotWork", resourceCulture);
            }
        }
        
        internal static string DatabaseCannotBeBlank {
            get {
                return ResourceManager.GetString("DatabaseCannotBeBlank", resourceCulture);
            }
        }
        
        internal static string DatabaseIsInvalid {
            get {
                return ResourceManager.GetString("DatabaseIsInvalid", resourceCulture);
            }
        }
        
        internal static string DataSourceNotFound {
            get {
                return ResourceManager.GetString("DataSourceNotFound", resourceCulture);
            }
        }
        
        internal static string DateRangeInvalid {
            get {
                return ResourceManager.GetString("DateRangeInvalid", resourceCulture);
            }
        }
        
        internal static string DateTimeFormatCanTBeBlank {
            get {
                return ResourceManager.GetString("DateTimeFormatCanTBeBlank", resourceCulture);
            }
        }
        
        internal static string ErrorCanTReadComplyConfiguration {
            get {
                return ResourceManager.GetString("ErrorCanTReadComplyConfiguration", resourceCulture);
            }
        }
        
        internal static string ErrorDeletingDataSource {
            get {
                return ResourceManager.GetString("ErrorDeletingDataSource", resourceCulture);
            }
        }
        
        internal static string ErrorLoadingReportDefinition0 {
            get {
                return ResourceManager.GetString("ErrorLoadingReportDefinition0", resourceCulture);
            }
        }
        
        internal static string ErrorSavingDataSource {
            get {
                return ResourceManager.GetString("ErrorSavingDataSource", resourceCulture);
            }
        }
        
        internal static string IncorrectFileExtensionExpectedAnXmlFile {
            get {
                return ResourceManager.GetString("IncorrectFileExtensionExpectedAnXmlFile", resourceCulture);
            }
        }
        
        internal static string IncorrectPageNumber {
            get {
                return ResourceManager.GetString("IncorrectPageNumber", resourceCulture);
            }
        }
        
        internal static string ManageDataSourcePrivilegeMissingWarning {
            get {
                return ResourceManager.GetString("ManageDataSourcePrivilegeMissingWarning", resourceCulture);
            }
        }
        
        internal static string NameCannotBeBlank {
            get {
                return ResourceManager.GetString("NameCannotBeBlank", resourceCulture);
            }
        }
        
        internal static string NoFileSelected {
            get {
                return ResourceManager.GetString("NoFileSelected", resourceCulture);
            }
        }
        
        internal static string NotActivatedWarning {
            get {
                return ResourceManager.GetString("NotActivatedWarning", resourceCulture);
            }
        }
        
        internal static string OptionsSavedSuccessfully {
            get {
                return ResourceManager.GetString("OptionsSavedSuccessfully", resourceCulture);
            }
        }
        
        internal static string PasswordCannotBeBlank {
            get {
                return ResourceManager.GetString("PasswordCannotBeBlank", resourceCulture);
            }
        }
        
        internal static string PleaseSpecifyAtLeastOneColumnToDisplay {
            get {
                return ResourceManager.GetString("PleaseSpecifyAtLeastOneColumnToDisplay", resourceCulture);
            }
        }
        
        internal static string PleaseTestConnectionParametersBeforeSaving {
            get {
                return ResourceManager.GetString("PleaseTestConnectionParametersBeforeSaving", resourceCulture);
            }
        }
        
        internal static string RecordNotFound {
            get {
                return ResourceManager.GetString("RecordNotFound", resourceCulture);
            }
        }
        
        internal static string RequiredParameterIsMissingAValue_0 {
            get {
                return ResourceManager.GetString("RequiredParameterIsMissingAValue_0", resourceCulture);
            }
        }
        
        internal static string RequiredParameterStartEndDateIsMissingAValue {
            get {
                return ResourceManager.GetString("RequiredParameterStartEndDateIsMissingAValue", resourceCulture);
            }
        }
        
        internal static string ServerCannotBeBlank {
            get {
                return ResourceManager.GetString("ServerCannotBeBlank", resourceCulture);
            }
        }
        
        internal static string UnrecognizedDateOrTimeFormatInParametersValue {
            get {
                return ResourceManager.GetString("UnrecognizedDateOrTimeFormatInParametersValue", resourceCulture);
            }
        }
        
        internal static string UsernameCannotBeBlank {
            get {
                return ResourceManager.GetString("UsernameCannotBeBlank", resourceCulture);
            }
        }
    }
}
