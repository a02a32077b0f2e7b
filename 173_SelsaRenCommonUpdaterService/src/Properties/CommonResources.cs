using System.Drawing;

namespace SelsaRen.Common.Properties
{
    internal static class Resources
    {
        // images of the updater pages built from 028; the image files are missing: blank placeholders of the size shown
        internal static Bitmap Error_medium { get { return new Bitmap(32, 32); } }
        internal static Bitmap Information_medium { get { return new Bitmap(32, 32); } }
        internal static Bitmap Run { get { return new Bitmap(32, 32); } }
    }
}
