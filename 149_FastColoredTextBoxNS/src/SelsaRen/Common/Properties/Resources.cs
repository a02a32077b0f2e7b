namespace SelsaRen.Common.Properties
{
    using System.Drawing;

    /// <summary>
    /// The status bar images of the script viewer; the image files are not among the sources, so
    /// each is a blank 16x16 placeholder.
    /// </summary>
    internal static class Resources
    {
        internal static Bitmap Server_small
        {
            get { return new Bitmap(16, 16); }
        }

        internal static Bitmap Database_small
        {
            get { return new Bitmap(16, 16); }
        }

        internal static Bitmap User_small
        {
            get { return new Bitmap(16, 16); }
        }
    }
}
