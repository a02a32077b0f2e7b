// Stand-in for the DevExpress tab page image options (XtraEditors, not served by NuGet): the header image a page keeps
namespace DevExpress.XtraTab
{
    public class TabPageImageOptions
    {
        public System.Drawing.Image Image { get; set; }
    }
}
