// Stand-in for DevExpress XtraBars: the common base of the bar's button items
namespace DevExpress.XtraBars
{
    public class BarBaseButtonItem : BarItem
    {
    }
}
