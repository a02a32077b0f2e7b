/*
 * Stored default choices for documentation output, with no logic and no constructor.
 * PageOrientation and PageSize therefore start at their enums' zero value, not at the portrait
 * Letter defaults that DocumentationOutputViewModel sets.
 */
using SelsaRen.Common.Documenter;
using SelsaRen.Common.Documenter.Classes;

namespace SelsaRen.Manage.Shared.ViewModels.SettingsViewModels
{
    public class MyDefaultDocumentationOutputViewModel
    {
        #region Fields

        public string axVariablesFilename { get; set; }

        public string fileName { get; set; }

        public string btnEditFolder { get; set; }

        /// <summary>
        /// The custom text position, file format and font choices are held as ints here, where
        /// DocumentationOutputViewModel holds enums.
        /// </summary>
        public int cmbCustomText { get; set; }

        public int cmbFileFormat { get; set; }

        public int cmbFont { get; set; }

        /// <summary>
        /// cmbOrientation and cmbSize are ints kept beside the enum PageOrientation and PageSize
        /// members, and nothing here keeps the two forms in agreement.
        /// </summary>
        public int cmbOrientation { get; set; }

        public int cmbSize { get; set; }

        public CustomTextFont CustomTextFontFamilyFooter { get; set; }

        public CustomTextFont CustomTextFontFamilyHeader { get; set; }

        /// <summary>
        /// Node flags start false. This set lacks nodeConfiguration, nodeInformation,
        /// nodeUserOptions and nodeSettings, which DocumentationOutputViewModel has.
        /// </summary>
        public bool nodeAudit { get; set; }

        public bool nodeAvailabilityGroup { get; set; }

        public bool nodeCollation { get; set; }

        public bool nodeCryptographicProvider { get; set; }

        public bool nodeDatabase { get; set; }

        public bool nodeDatabaseMail { get; set; }

        public bool nodeEndPoint { get; set; }

        public bool nodeLanguage { get; set; }

        public bool nodeFullTextService { get; set; }

        public bool nodeServerTrigger { get; set; }

        public bool nodeServer { get; set; }

        public bool nodeServerAuditSpecification { get; set; }

        public bool nodeServiceMasterKey { get; set; }

        public bool nodeSqlAgent { get; set; }

        public bool nodeSystemDataType { get; set; }

        public bool nodeSystemMessage { get; set; }

        public bool nodeUserDefinedMessage { get; set; }

        public bool nodeSqlServerEngineServerRole { get; set; }

        public bool nodeSqlServerEngineBackupDevice { get; set; }

        public bool nodeSqlServerEngineCredential { get; set; }

        public bool nodeSqlServerEngineLinkedServer { get; set; }

        public bool nodeSqlServerEngineLogin { get; set; }

        public PageOrientation PageOrientation { get; set; }

        public PageSize PageSize { get; set; }

        public string txtTextHeader { get; set; }

        public string txtTextFooter { get; set; }

        /// <summary>
        /// The header and footer font indexes are plain ints with no range check.
        /// </summary>
        public int txtFooterFontIndex { get; set; }

        public int txtHeaderFontIndex { get; set; }
        #endregion
    }
}
