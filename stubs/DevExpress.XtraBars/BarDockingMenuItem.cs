// Stand-in for the DevExpress docking menu item (XtraBars, not served by NuGet): a sub menu in a bar or menu, as the stand-in's BarSubItem
namespace DevExpress.XtraBars
{
    public class BarDockingMenuItem : BarSubItem
    {
    }
}
