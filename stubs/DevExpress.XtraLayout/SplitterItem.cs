// Stand-in for the DevExpress layout splitter (XtraLayout, not served by NuGet): an item between two layout items holding no control.
namespace DevExpress.XtraLayout
{
    public class SplitterItem : EmptySpaceItem
    {
    }
}
