// Stand-in for DevExpress XtraEditors: the zoom track bar (a track bar) and the search box (a text box)
namespace DevExpress.XtraEditors
{
    public class ZoomTrackBarControl : TrackBarControl
    {
    }

    public class SearchControl : TextEdit
    {
    }
}
