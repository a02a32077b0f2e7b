// Stand-in for the DevExpress grid (XtraGrid, not served by NuGet): where a grid view's find panel stands.
namespace DevExpress.XtraGrid.Views.Grid
{
    public enum GridFindPanelLocation
    {
        Default,
        Top,
        Bottom,
        GroupPanel,
        Panel
    }
}
