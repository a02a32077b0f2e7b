// Stand-in for the DevExpress grid (XtraGrid, not served by NuGet): whether a column filters by its values or its
// display texts.
namespace DevExpress.XtraGrid
{
    public enum ColumnFilterMode
    {
        Value,
        DisplayText
    }
}
