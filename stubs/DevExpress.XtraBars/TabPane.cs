// Stand-in for the DevExpress tab pane: a navigation frame whose pages carry a caption and an image; it shows the selected page.
using System.Drawing;

namespace DevExpress.XtraBars.Navigation
{
    public class TabPane : NavigationFrame
    {
    }

    public class TabNavigationPage : NavigationPageBase
    {
        public TabNavigationPage()
        {
            Dock = System.Windows.Forms.DockStyle.Fill;
        }

        public Image Image { get; set; }

        public ItemShowMode ItemShowMode { get; set; }

        public TabNavigationPageProperties Properties { get; } = new TabNavigationPageProperties();
    }

    public enum ItemShowMode { Default, Image, Text, ImageAndText }

    public class TabNavigationPageProperties
    {
        public ItemShowMode ShowMode { get; set; }
    }
}
