/*
 * Settings for documentation output. They cover file and folder text, header and footer text with
 * fonts, an output format, page layout, a style choice and a set of bool node flags. Choices are
 * held as the documenter's enum types, whereas MyDefaultDocumentationOutputViewModel keeps several
 * of them as ints.
 */
using SelsaRen.Common.Documenter;
using SelsaRen.Common.Documenter.Classes;
using SelsaRen.Common.Documenter.Classes.Options;

namespace SelsaRen.Manage.Shared.ViewModels.SettingsViewModels
{
    public class DocumentationOutputViewModel
    {
        /// <summary>
        /// Starts with portrait Letter pages; every other member keeps its type default until set.
        /// </summary>
        public DocumentationOutputViewModel()
        {
            this.PageOrientation = PageOrientation.Portrait;
            this.PageSize = Common.Documenter.PageSize.Letter;
        }

        #region Fields

        public string axVariablesFilename { get; set; }

        public string fileName { get; set; }

        public string btnEditFolder { get; set; }

        /// <summary>
        /// The three cmb members are enum-typed here, but the matching members in
        /// MyDefaultDocumentationOutputViewModel are ints, so copying between the two needs a
        /// conversion.
        /// </summary>
        public CustomTextPosition cmbCustomText { get; set; }

        public OutputFormatEnum cmbFileFormat { get; set; }

        public CustomTextFont cmbFont { get; set; }

        public CustomTextFont CustomTextFontFamilyFooter { get; set; }

        public CustomTextFont CustomTextFontFamilyHeader { get; set; }

        /// <summary>
        /// Node flags start false. nodeConfiguration, nodeInformation, nodeUserOptions and
        /// nodeSettings exist here but not in MyDefaultDocumentationOutputViewModel.
        /// </summary>
        public bool nodeAudit { get; set; }

        public bool nodeAvailabilityGroup { get; set; }

        public bool nodeCollation { get; set; }

        public bool nodeConfiguration { get; set; }

        public bool nodeCryptographicProvider { get; set; }

        public bool nodeDatabase { get; set; }

        public bool nodeDatabaseMail { get; set; }

        public bool nodeEndPoint { get; set; }

        public bool nodeInformation { get; set; }

        public bool nodeLanguage { get; set; }

        public bool nodeServer { get; set; }

        public bool nodeServerAuditSpecification { get; set; }

        public bool nodeServiceMasterKey { get; set; }

        public bool nodeSqlAgent { get; set; }

        public bool nodeServerTrigger { get; set; }

        public bool nodeFullTextService { get; set; }

        public bool nodeSystemDataType { get; set; }

        public bool nodeSystemMessage { get; set; }

        public bool nodeUserDefinedMessage { get; set; }

        public bool nodeUserOptions { get; set; }

        public bool nodeSettings { get; set; }

        public bool nodeSqlServerEngineServerRole { get; set; }

        public bool nodeSqlServerEngineBackupDevice { get; set; }

        public bool nodeSqlServerEngineCredential { get; set; }

        public bool nodeSqlServerEngineLinkedServer { get; set; }

        public bool nodeSqlServerEngineLogin { get; set; }

        public PageOrientation PageOrientation { get; set; }

        public PageSize PageSize { get; set; }

        public string txtTextHeader { get; set; }

        public string txtTextFooter { get; set; }

        public int txtFooterFontIndex { get; set; }

        public int txtHeaderFontIndex { get; set; }

        /// <summary>
        /// StyleType and CustomStylePath also have no counterpart in
        /// MyDefaultDocumentationOutputViewModel.
        /// </summary>
        public StyleOptionType StyleType { get; set; }

        public string CustomStylePath { get; set; }
        #endregion
    }
}
