// Stand-in for the DevExpress tab control (XtraTab, not served by NuGet): when the tab header's buttons show.
namespace DevExpress.XtraTab
{
    public enum TabButtonShowMode
    {
        Default,
        Always,
        WhenNeeded,
        Never
    }
}
