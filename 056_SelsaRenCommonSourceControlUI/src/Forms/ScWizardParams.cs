/*
 * Carries the inputs a source-control wizard reads, as plain settable properties with no logic or
 * validation. Callers fill it in before use, and each Description attribute supplies text that
 * tools reading component metadata can show.
 */
using System.Collections.Generic;
using System.ComponentModel;
using SelsaRen.Common.Db;
using SelsaRen.Common.SourceControl.UI.Controls.ComparisonOptions;
using SelsaRen.Common.SC;

namespace SelsaRen.Common.SourceControl.UI.Forms
{
    /// <summary>
    /// Input parameters for SC wizard
    /// </summary>
    public class ScWizardParams
    {
        [Description("Name of product that calls SCWizard")]
        public string ProductName { get; set; }
        /// <summary>
        /// Both permission flags are held as strings, not booleans, so their meaning depends on how
        /// the code reading them parses them.
        /// </summary>
        [Description("Does user have permissions to link database as dedicated")]
        public string PermissionsDedicated { get; set; }
        [Description("Does user have permissions to link database as shared")]
        public string PermissionsShared { get; set; }
        [Description("List of all accessible databases from this server")]
        public List<string> AllDatabases { get; set; }
        [Description("If set to <c>true</c> [show label]. Default value is false")]
        public bool ShowLabel { get; set; }
        [Description("If set to <c>true</c> [Wizard called from axDiff or axDataDiff]. Default value is false")]
        public bool IsDiff { get; set; }
        [Description("If set to <c>true</c> [show database model]. Default value is false")]
        public bool ShowDatabaseModels { get; set; }
        [Description("Database connection info.")]
        public IDatabaseInfo Dbi { get; set; }
        [Description("Folder mapping.")]
        public DbTypeToFileNameMap FolderMapping { get; set; }
        /// <summary>
        /// Being a struct, this property is never null itself; if it is left unset, both its key
        /// and its value are null.
        /// </summary>
        [Description("Gives information does database is already linked, in which model and which database is used for FOs")]
        public KeyValuePair<string, DatabaseModel> DbInDevelopmentModel { get; set; }
        [Description("Comparison and synchronization options of Diff engine")]
        public ComparisonOptions ComparisonOptions { get; set; }
        /// <summary>
        /// DefaultValue is only metadata for designers and serializers; the property itself holds 0
        /// until it is assigned.
        /// </summary>
        [Description("Maximum time in second which is allowed to finish the operation. Default value is 60")]
        [DefaultValue(60)]
        public int Timeout { get; set; }
    }
}
