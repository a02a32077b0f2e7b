/*
 * Declares what a control must offer to show details of one datasource: an image, header and
 * footer text, three numbered header texts and three descriptions, plus loading from database info
 * and clearing.
 */
using System.Drawing;

using SelsaRen.Common.Db;

namespace SelsaRen.Common.UI.Controls
{
    #region Interface: "IDataSourceDetails"

    /// <summary>
    /// Windows form control used to show datasource information.
    /// </summary>
    public interface IDataSourceDetails
    {
        /// <summary>
        /// Write-only, so callers can set the image but cannot read it back through this interface.
        /// </summary>
        Image DatasourceImage { set; }

        string HeaderText { get; set; }
        string FooterText { get; set; }

        string HeaderText1 { get; set; }
        string HeaderText2 { get; set; }
        string HeaderText3 { get; set; }

        string Description1 { get; set; }
        string Description2 { get; set; }
        string Description3 { get; set; }

        void SetDatasource(IDatabaseInfo dbi);

        void Clear();
    }

    #endregion //Interface: "IDataSourceDetails"
}
