namespace SelsaRen.Trigger.Core
{
    /// <summary>
    /// Offers a collection of the names of the product's modules
    /// </summary>
    public class Modules
    {
        /// <summary>
        /// An <see cref="System.String"/> indicating the main application
        /// </summary>
        public const string Application = "application";

        /// <summary>
        /// An <see cref="System.String"/> indicating the audit module
        /// </summary>
        public const string Audit = "audit";

        /// <summary>
        /// An <see cref="System.String"/> indicating the check all module
        /// </summary>
        public const string CheckAll = "application_check_all";

        /// <summary>
        /// An <see cref="System.String"/> indicating the create triggers module
        /// </summary>
        public const string CreateTriggers = "audit_create_triggers";

        /// <summary>
        /// An <see cref="System.String"/> indicating the create triggers wizard module
        /// </summary>
        public const string CreateTriggersWizard = "audit_create_triggers_wizard";

        /// <summary>
        /// An <see cref="System.String"/> indicating the delete auditing module
        /// </summary>
        public const string DeleteAuditing = "audit_delete";

        /// <summary>
        /// An <see cref="System.String"/> indicating the edit templates module
        /// </summary>
        public const string EditTemplate = "audit_trigger_templates";

        /// <summary>
        /// An <see cref="System.String"/> indicating the help module
        /// </summary>
        public const string Help = "application_help";

        /// <summary>
        /// An <see cref="System.String"/> indicating the install auditing module
        /// </summary>
        public const string InstallAuditing = "audit_install_auditing";

        /// <summary>
        /// An <see cref="System.String"/> indicating the manage architecture module
        /// </summary>
        public const string ManageArchitecture = "audit_manage_architecture";

        /// <summary>
        /// An <see cref="System.String"/> indicating the manage data module
        /// </summary>
        public const string ManageData = "audit_manage_data";

        /// <summary>
        /// An <see cref="System.String"/> indicating the manage triggers module
        /// </summary>
        public const string ManageTriggers = "audit_manage_triggers";

        /// <summary>
        /// An <see cref="System.String"/> indicating the options module
        /// </summary>
        public const string Options = "application_options";

        /// <summary>
        /// An <see cref="System.String"/> indicating the project wizard module
        /// </summary>
        public const string ProjectWizard = "application_project_wizard";

        /// <summary>
        /// An <see cref="System.String"/> indicating the aggregate reported module
        /// </summary>
        public const string ReportAggregate = "report_aggregate";

        /// <summary>
        /// An <see cref="System.String"/> indicating the reporting module
        /// </summary>
        public const string Reporting = "reporting";

        /// <summary>
        /// An <see cref="System.String"/> indicating the standard reported module
        /// </summary>
        public const string ReportStandard = "report_standard";

        /// <summary>
        /// An <see cref="System.String"/> indicating the select architecture module
        /// </summary>
        public const string SelectArchitecture = "audit_select_architecture";

        /// <summary>
        /// An <see cref="System.String"/> indicating the uncheck all module
        /// </summary>
        public const string UncheckAll = "application_uncheck_all";

        /// <summary>
        /// An <see cref="System.String"/> indicating the undo module
        /// </summary>
        public const string Undo = "audit_undo_transaction";
    }
}
