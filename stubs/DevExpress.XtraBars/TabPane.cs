// Stand-in for the DevExpress tab pane's page display settings.

namespace DevExpress.XtraBars.Navigation
{
    public enum ItemShowMode { Default, Image, Text, ImageAndText }

    public class TabNavigationPageProperties
    {
        public ItemShowMode ShowMode { get; set; }
    }
}
