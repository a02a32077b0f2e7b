using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraLayout;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;

namespace SelsaRen.Defrag.UI
{
    /// <summary>
    /// A value type, so copies carry their own flags and count, and a default instance is invalid,
    /// not trial and allows zero servers.
    /// </summary>
    internal struct LicenseInfo
    {
        /// <summary>
        /// Gets or sets a value indicating whether license is valid
        /// </summary>
        public bool IsValid { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether a license is trial version
        /// </summary>
        public bool IsTrial { get; set; }

        /// <summary>
        /// Get or set a value indicating a number of SQL Server instances allowed
        /// </summary>
        public int ServersAllowed { get; set; }

    }
}
