// Stand-in for the DevExpress grid detail expand-button modes (XtraGrid, not served by NuGet)
namespace DevExpress.XtraGrid.Views.Grid
{
    public enum DetailExpandButtonMode { Default, AlwaysEnabled, CheckAllDetails, CheckDefaultDetail }
}
