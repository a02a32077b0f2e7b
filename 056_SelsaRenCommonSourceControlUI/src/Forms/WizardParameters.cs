using System;
using SelsaRen.Common.Db;
using SelsaRen.Common.SC;
using SelsaRen.Common.SourceControl.UI.Controls.ComparisonOptions;

namespace SelsaRen.Common.SourceControl.UI.Forms
{
    /// <summary>
    /// Parameters that controls appearance and behavior of the Source Control Wizard
    /// </summary>
    public class WizardParameters
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="WizardParameters"/> class.
        /// </summary>
        /// <param name="productName">Name of the product.</param>
        /// <param name="dbi">The database connection information.</param>
        /// <param name="folderMapping">The folder mapping.</param>
        /// <param name="comparisonOptions">The comparison options.</param>
        public WizardParameters(string productName, IDatabaseInfo dbi, DbTypeToFileNameMap folderMapping,
            ComparisonOptions comparisonOptions)
        {
            // All arguments are stored as given with no null checks, and the properties are
            // get-only, so an instance cannot be changed after construction.
            ProductName = productName;
            Dbi = dbi;
            FolderMapping = folderMapping;
            ComparisonOptions = comparisonOptions;
            // The four-argument constructor never sets Timeout, so it stays 0 rather than the
            // DefaultValue of 10; that attribute only informs designers and is not applied at
            // runtime. ShowLabel is false here and is only true when a timeout is supplied.
            ShowLabel = false;
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="WizardParameters"/> class.
        /// </summary>
        /// <param name="timeout">The set timeout to wait for SCWizard actions.</param>
        /// <param name="productName">Name of the product.</param>
        /// <param name="dbi">The DBI.</param>
        /// <param name="folderMapping">The folder mapping.</param>
        /// <param name="comparisonOptions">The comparison options.</param>
        public WizardParameters(int timeout, string productName, IDatabaseInfo dbi, DbTypeToFileNameMap folderMapping,
            ComparisonOptions comparisonOptions):this(productName,dbi,folderMapping,comparisonOptions)
        {
            // Timeout is assigned after the chained constructor has run, so this value always
            // wins. It is stored as given, with no check for zero or negative values; the
            // description gives it in seconds.
            this.Timeout = timeout;
            // ShowLabel flips to true only on this path, tying the label to an explicit timeout.
            // Callers that want the label must use this overload.
            ShowLabel = true;
        }


        /// <summary>
        /// Gets the timeout to wait for SCWizard actions
        /// </summary>
        [System.ComponentModel.DefaultValue(10)]
        [System.ComponentModel.Description("Maximum time in second which is allowed to finish the operation. Default value is 10")]
        internal int Timeout { get; }

        /// <summary>
        /// Gets the name of the Product
        /// </summary>
        [System.ComponentModel.Description("Name of product that calls SCWizard")]
        internal string ProductName { get; }
        /// <summary>
        /// Gets the database connection info.
        /// </summary>
        [System.ComponentModel.Description("Database connection info")]
        internal IDatabaseInfo Dbi { get; }
        /// <summary>
        /// Gets the folder mapping.
        /// </summary>
        [System.ComponentModel.Description("Folder mapping")]
        internal DbTypeToFileNameMap FolderMapping { get; }
        /// <summary>
        /// Gets the comparison options.
        /// </summary>
        [System.ComponentModel.Description("Comparison and synchronization options of Diff engine")]
        internal ComparisonOptions ComparisonOptions { get; }
        /// <summary>
        /// Gets a value indicating whether [show label].
        /// </summary>
        [System.ComponentModel.Description("If set to <c>true</c> [show label]. Default value is false")]
        internal bool ShowLabel { get; }

    }
}
