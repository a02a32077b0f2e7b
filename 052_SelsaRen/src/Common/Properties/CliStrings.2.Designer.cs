namespace SelsaRen.Common.Properties {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class CliStrings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal CliStrings() {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("SelsaRen.Common.Properties.CliStrings", typeof(CliStrings).Assembly);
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
        
        internal static string AnErrorHasOccurredError {
            get {
                return ResourceManager.GetString("AnErrorHasOccurredError", resourceCulture);
            }
        }
        
        internal static string ApplicationError {
            get {
                return ResourceManager.GetString("ApplicationError", resourceCulture);
            }
        }
        
        internal static string ApplicationErrorReturnCode {
            get {
                return ResourceManager.GetString("ApplicationErrorReturnCode", resourceCulture);
            }
        }
        
        internal static string ArgFileNotFoundFmt {
            get {
                return ResourceManager.GetString("ArgFileNotFoundFmt", resourceCulture);
            }
        }
        
        internal static string ArgumentsCanBeCombined {
            get {
                return ResourceManager.GetString("ArgumentsCanBeCombined", resourceCulture);
            }
        }
        
        internal static string ArgumentsCanNotBeCombined {
            get {
                return ResourceManager.GetString("ArgumentsCanNotBeCombined", resourceCulture);
            }
        }
        
        internal static string BadSwitchFromatFmt {
            get {
                return ResourceManager.GetString("BadSwitchFromatFmt", resourceCulture);
            }
        }
        
        internal static string CannotLoadArgFile {
            get {
                return ResourceManager.GetString("CannotLoadArgFile", resourceCulture);
            }
        }
        
        internal static string CannotOpenOutputFileFmt {
            get {
                return ResourceManager.GetString("CannotOpenOutputFileFmt", resourceCulture);
            }
        }
        
        internal static string CategoryAdditional {
            get {
                return ResourceManager.GetString("CategoryAdditional", resourceCulture);
            }
        }
        
        internal static string CategoryProfiling {
            get {
                return ResourceManager.GetString("CategoryProfiling", resourceCulture);
            }
        }
        
        internal static string CliFileSaved {
            get {
                return ResourceManager.GetString("CliFileSaved", resourceCulture);
            }
        }
        
        internal static string ConnectionFailed {
            get {
                return ResourceManager.GetString("ConnectionFailed", resourceCulture);
            }
        }
        
        internal static string ConnectionFailedReturnCode {
            get {
                return ResourceManager.GetString("ConnectionFailedReturnCode", resourceCulture);
            }
        }
        
        internal static string ConnectionTimeout {
            get {
                return ResourceManager.GetString("ConnectionTimeout", resourceCulture);
            }
        }
        
        internal static string ConnectionTimeoutReturnCode {
            get {
                return ResourceManager.GetString("ConnectionTimeoutReturnCode", resourceCulture);
            }
        }
        
        internal static string ConnectionToServerServerHasFailedErrorDescription {
            get {
                return ResourceManager.GetString("ConnectionToServerServerHasFailedErrorDescription", resourceCulture);
            }
        }
        
        internal static string ConnectionToServerServerHasTimedOutMakeSureThatMySQLServerIsAccessibleAndTryAgain {
            get {
                return ResourceManager.GetString("ConnectionToServerServerHasTimedOutMakeSureThatMySQLServerIsAccessibleAndTryAga" +
                        "in", resourceCulture);
            }
        }
        
        internal static string ConnectionToServerServerHasTimedOutMakeSureThatSQLServerIsAccessibleAndTryAgain {
            get {
                return ResourceManager.GetString("ConnectionToServerServerHasTimedOutMakeSureThatSQLServerIsAccessibleAndTryAgain" +
                        "", resourceCulture);
            }
        }
        
        internal static string DefaultValueDescription {
            get {
                return ResourceManager.GetString("DefaultValueDescription", resourceCulture);
            }
        }
        
        internal static string DuplicatedSwitchReturnCode {
            get {
                return ResourceManager.GetString("DuplicatedSwitchReturnCode", resourceCulture);
            }
        }
        
        internal static string EmptyArgumentFmt {
            get {
                return ResourceManager.GetString("EmptyArgumentFmt", resourceCulture);
            }
        }
        
        internal static string ExecutionError {
            get {
                return ResourceManager.GetString("ExecutionError", resourceCulture);
            }
        }
        
        internal static string ExecutionErrorReturnCode {
            get {
                return ResourceManager.GetString("ExecutionErrorReturnCode", resourceCulture);
            }
        }
        
        internal static string ExecutionTimeout {
            get {
                return ResourceManager.GetString("ExecutionTimeout", resourceCulture);
            }
        }
        
        internal static string ExecutionTimeoutReturnCode {
            get {
                return ResourceManager.GetString("ExecutionTimeoutReturnCode", resourceCulture);
            }
        }
        
        internal static string FileAlreadyExistsFmt {
            get {
                return ResourceManager.GetString("FileAlreadyExistsFmt", resourceCulture);
            }
        }
        
        internal static string FullPathToTheCLIHelpFileAlongWithHtmlExtension {
            get {
                return ResourceManager.GetString("FullPathToTheCLIHelpFileAlongWithHtmlExtension", resourceCulture);
            }
        }
        
        internal static string GeneralError {
            get {
                return ResourceManager.GetString("GeneralError", resourceCulture);
            }
        }
        
        internal static string GeneralErrorReturnCode {
            get {
                return ResourceManager.GetString("GeneralErrorReturnCode", resourceCulture);
            }
        }
        
        internal static string IcorrectSwitchFormatFmt {
            get {
                return ResourceManager.GetString("IcorrectSwitchFormatFmt", resourceCulture);
            }
        }
        
        internal static string IncompatibleSwitchesReturnCode {
            get {
                return ResourceManager.GetString("IncompatibleSwitchesReturnCode", resourceCulture);
            }
        }
        
        internal static string InsufficientPermissionsReturnCode {
            get {
                return ResourceManager.GetString("InsufficientPermissionsReturnCode", resourceCulture);
            }
        }
        
        internal static string InvalidActivationKey {
            get {
                return ResourceManager.GetString("InvalidActivationKey", resourceCulture);
            }
        }
        
        internal static string InvalidActivationKeyReturnCode {
            get {
                return ResourceManager.GetString("InvalidActivationKeyReturnCode", resourceCulture);
            }
        }
        
        internal static string InvalidFilePath {
            get {
                return ResourceManager.GetString("InvalidFilePath", resourceCulture);
            }
        }
        
        internal static string InvalidFilePathReturnCode {
            get {
                return ResourceManager.GetString("InvalidFilePathReturnCode", resourceCulture);
            }
        }
        
        internal static string InvalidProjectFile {
            get {
                return ResourceManager.GetString("InvalidProjectFile", resourceCulture);
            }
        }
        
        internal static string InvalidProjectFileReturnCode {
            get {
                return ResourceManager.GetString("InvalidProjectFileReturnCode", resourceCulture);
            }
        }
        
        internal static string InvalidSwitch {
            get {
                return ResourceManager.GetString("InvalidSwitch", resourceCulture);
            }
        }
        
        internal static string InvalidSwitchReturnCode {
            get {
                return ResourceManager.GetString("InvalidSwitchReturnCode", resourceCulture);
            }
        }
        
        internal static string InvalidValue {
            get {
                return ResourceManager.GetString("InvalidValue", resourceCulture);
            }
        }
        
        internal static string IOErrorReturnCode {
            get {
                return ResourceManager.GetString("IOErrorReturnCode", resourceCulture);
            }
        }
        
        internal static string MissingADependentSwitch {
            get {
                return ResourceManager.GetString("MissingADependentSwitch", resourceCulture);
            }
        }
        
        internal static string MissingADependentSwitchReturnCode {
            get {
                return ResourceManager.GetString("MissingADependentSwitchReturnCode", resourceCulture);
            }
        }
        
        internal static string MissingArgument {
            get {
                return ResourceManager.GetString("MissingArgument", resourceCulture);
            }
        }
        
        internal static string MissingArgumentReturnCode {
            get {
                return ResourceManager.GetString("MissingArgumentReturnCode", resourceCulture);
            }
        }
        
        internal static string MissingRequiredArgumentSForSwitchSwitch {
            get {
                return ResourceManager.GetString("MissingRequiredArgumentSForSwitchSwitch", resourceCulture);
            }
        }
        
        internal static string NoneValueDescription {
            get {
                return ResourceManager.GetString("NoneValueDescription", resourceCulture);
            }
        }
        
        internal static string NotCliExecutable {
            get {
                return ResourceManager.GetString("NotCliExecutable", resourceCulture);
            }
        }
        
        internal static string OperationCanceled {
            get {
                return ResourceManager.GetString("OperationCanceled", resourceCulture);
            }
        }
        
        internal static string OperationCanceledReturnCode {
            get {
                return ResourceManager.GetString("OperationCanceledReturnCode", resourceCulture);
            }
        }
        
        internal static string ReturnCodes {
            get {
                return ResourceManager.GetString("ReturnCodes", resourceCulture);
            }
        }
        
        internal static string SetsLogLevel {
            get {
                return ResourceManager.GetString("SetsLogLevel", resourceCulture);
            }
        }
        
        internal static string SpecifiedFilePathPathIsInvalidOrTheFileDoesNotExist {
            get {
                return ResourceManager.GetString("SpecifiedFilePathPathIsInvalidOrTheFileDoesNotExist", resourceCulture);
            }
        }
        
        internal static string SpecifiedProjectFilePathToProjectFileIsNotAValidProjectFileForSelsarenApplicationName {
            get {
                return ResourceManager.GetString("SpecifiedProjectFilePathToProjectFileIsNotAValidProjectFileForSelsarenApplicatio" +
                        "nName", resourceCulture);
            }
        }
        
        internal static string SuccessReturnCode {
            get {
                return ResourceManager.GetString("SuccessReturnCode", resourceCulture);
            }
        }
        
        internal static string SwitchArgFileConsole {
            get {
                return ResourceManager.GetString("SwitchArgFileConsole", resourceCulture);
            }
        }
        
        internal static string SwitchArgFileConsoleMySql {
            get {
                return ResourceManager.GetString("SwitchArgFileConsoleMySql", resourceCulture);
            }
        }
        
        internal static string SwitchArgFileHtml {
            get {
                return ResourceManager.GetString("SwitchArgFileHtml", resourceCulture);
            }
        }
        
        internal static string SwitchBeep {
            get {
                return ResourceManager.GetString("SwitchBeep", resourceCulture);
            }
        }
        
        internal static string SwitchCanNotBeUsedWithOtherSwitchesFmt {
            get {
                return ResourceManager.GetString("SwitchCanNotBeUsedWithOtherSwitchesFmt", resourceCulture);
            }
        }
        
        internal static string SwitchCantBeUsedInArgFileFmt {
            get {
                return ResourceManager.GetString("SwitchCantBeUsedInArgFileFmt", resourceCulture);
            }
        }
        
        internal static string SwitchDoesNotExist {
            get {
                return ResourceManager.GetString("SwitchDoesNotExist", resourceCulture);
            }
        }
        
        internal static string SwitchesCannotBeUsedTogether {
            get {
                return ResourceManager.GetString("SwitchesCannotBeUsedTogether", resourceCulture);
            }
        }
        
        internal static string SwitchesSwitch1AndSwitch2CannotBeUsedTogether {
            get {
                return ResourceManager.GetString("SwitchesSwitch1AndSwitch2CannotBeUsedTogether", resourceCulture);
            }
        }
        
        internal static string SwitchesSwitch1Switch2CannotBeUsedMoreThanOnce {
            get {
                return ResourceManager.GetString("SwitchesSwitch1Switch2CannotBeUsedMoreThanOnce", resourceCulture);
            }
        }
        
        internal static string SwitchForceOverwrite {
            get {
                return ResourceManager.GetString("SwitchForceOverwrite", resourceCulture);
            }
        }
        
        internal static string SwitchHelp {
            get {
                return ResourceManager.GetString("SwitchHelp", resourceCulture);
            }
        }
        
        internal static string SwitchIsDuplicatedFmt {
            get {
                return ResourceManager.GetString("SwitchIsDuplicatedFmt", resourceCulture);
            }
        }
        
        internal static string SwitchNotRecognizedFmt {
            get {
                return ResourceManager.GetString("SwitchNotRecognizedFmt", resourceCulture);
            }
        }
        
        internal static string SwitchOutputRedirect {
            get {
                return ResourceManager.GetString("SwitchOutputRedirect", resourceCulture);
            }
        }
        
        internal static string SwitchOutputWidth {
            get {
                return ResourceManager.GetString("SwitchOutputWidth", resourceCulture);
            }
        }
        
        internal static string SwitchReturnCodes {
            get {
                return ResourceManager.GetString("SwitchReturnCodes", resourceCulture);
            }
        }

        internal static string SwitchSilentMode {
            get {
                return ResourceManager.GetString("SwitchSilentMode", resourceCulture);
            }
        }
        
        internal static string SwitchSwitch1IsMissingItsDependentSwitchSwitch2 {
            get {
                return ResourceManager.GetString("SwitchSwitch1IsMissingItsDependentSwitchSwitch2", resourceCulture);
            }
        }
        
        internal static string SwitchTest {
            get {
                return ResourceManager.GetString("SwitchTest", resourceCulture);
            }
        }
        
        internal static string SwitchVerbose {
            get {
                return ResourceManager.GetString("SwitchVerbose", resourceCulture);
            }
        }
        
        internal static string TheApplicationAttemptedToWriteToAFileThatAlreadyExistsAndTheForceSwitchHasNotBeenSet {
            get {
                return ResourceManager.GetString("TheApplicationAttemptedToWriteToAFileThatAlreadyExistsAndTheForceSwitchHasNotBe" +
                        "enSet", resourceCulture);
            }
        }
        
        internal static string TheCLIHelpFileWasGeneratedSuccessfullyAndSavedToPath {
            get {
                return ResourceManager.GetString("TheCLIHelpFileWasGeneratedSuccessfullyAndSavedToPath", resourceCulture);
            }
        }
        
        internal static string TheCommandLineInterfaceIsNotSupportedInTheEditionEditionToPurchaseTheProfessionalEditionPleaseContactSalesSelsarenCom {
            get {
                return ResourceManager.GetString("TheCommandLineInterfaceIsNotSupportedInTheEditionEditionToPurchaseTheProfessio" +
                        "nalEditionPleaseContactSalesSelsarenCom", resourceCulture);
            }
        }
        
        internal static string TheExecutionOfScriptHasFailedWithFollowingErrorError {
            get {
                return ResourceManager.GetString("TheExecutionOfScriptHasFailedWithFollowingErrorError", resourceCulture);
            }
        }
        
        internal static string TheExecutionOfScriptHasTimedOutWithTheFollowingErrorError {
            get {
                return ResourceManager.GetString("TheExecutionOfScriptHasTimedOutWithTheFollowingErrorError", resourceCulture);
            }
        }
        
        internal static string TheFollowingErrorHasOccurredError {
            get {
                return ResourceManager.GetString("TheFollowingErrorHasOccurredError", resourceCulture);
            }
        }
        
        internal static string TheNumericValueProvidedForSwitchSwitchIsOutOfTheRangeAllowedValuesAreRangeStartRangeEnd {
            get {
                return ResourceManager.GetString("TheNumericValueProvidedForSwitchSwitchIsOutOfTheRangeAllowedValuesAreRangeStar" +
                        "tRangeEnd", resourceCulture);
            }
        }
        
        internal static string TheOperationCannotBeCompletedBecauseTheUserDoesNotHaveTheRequiredPermissions {
            get {
                return ResourceManager.GetString("TheOperationCannotBeCompletedBecauseTheUserDoesNotHaveTheRequiredPermissions", resourceCulture);
            }
        }
        
        internal static string TheOperationHasFinishedSuccessfully {
            get {
                return ResourceManager.GetString("TheOperationHasFinishedSuccessfully", resourceCulture);
            }
        }
        
        internal static string TheOutputFileWasSuccessfullyGeneratedAndSavedTo {
            get {
                return ResourceManager.GetString("TheOutputFileWasSuccessfullyGeneratedAndSavedTo", resourceCulture);
            }
        }

        internal static string TheValueValueForSwitchSwitchIsInvalid {
            get {
                return ResourceManager.GetString("TheValueValueForSwitchSwitchIsInvalid", resourceCulture);
            }
        }

        internal static string TrialHasExpired {
            get {
                return ResourceManager.GetString("TrialHasExpired", resourceCulture);
            }
        }

        internal static string TrialHasExpiredReturnCode {
            get {
                return ResourceManager.GetString("TrialHasExpiredReturnCode", resourceCulture);
            }
        }
        
        internal static string UnexpectedError {
            get {
                return ResourceManager.GetString("UnexpectedError", resourceCulture);
            }
        }
        
        internal static string UnsupportedEdition {
            get {
                return ResourceManager.GetString("UnsupportedEdition", resourceCulture);
            }
        }
        
        internal static string UnsupportedEditionReturnCode {
            get {
                return ResourceManager.GetString("UnsupportedEditionReturnCode", resourceCulture);
            }
        }
        
        internal static string ValueOutOfRange {
            get {
                return ResourceManager.GetString("ValueOutOfRange", resourceCulture);
            }
        }
        
        internal static string ValueOutOfRangeReturnCode {
            get {
                return ResourceManager.GetString("ValueOutOfRangeReturnCode", resourceCulture);
            }
        }
        
        internal static string ValueShouldNotBeGreatFmt {
            get {
                return ResourceManager.GetString("ValueShouldNotBeGreatFmt", resourceCulture);
            }
        }
        
        internal static string ValueShouldNotBeLessFmt {
            get {
                return ResourceManager.GetString("ValueShouldNotBeLessFmt", resourceCulture);
            }
        }
    }
}
