using System.Drawing;

namespace SelsaRen.Common.UpdaterService.Properties
{
    internal static class Resources
    {
        // the image files are missing: blank placeholders of the size the pages show
        internal static Bitmap Information_medium { get { return new Bitmap(32, 32); } }
        internal static Bitmap Warning_medium { get { return new Bitmap(32, 32); } }
    }
}
