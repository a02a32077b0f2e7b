// Stand-in for the DevExpress bar controller's ribbon properties (XtraBars, not served by NuGet): kept only
namespace DevExpress.XtraBars
{
    public class BarAndDockingControllerRibbonProperties
    {
        public bool ScaleIcons { get; set; } = true;
    }
}
