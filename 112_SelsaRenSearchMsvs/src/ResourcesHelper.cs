using System.Drawing;

namespace SelsaRen.Search.Msvs
{
    /// <summary>
    /// The menu icons of the add-in. Their images are not among the sources: each is a blank placeholder of the menu
    /// icon size.
    /// </summary>
    internal static class ResourcesHelper
    {
        internal static Image ContactUsIcon => Blank();
        internal static Image HelpIcon => Blank();
        internal static Image ObjectSearchIcon => Blank();
        internal static Image ProductPageIcon => Blank();
        internal static Image SendLogsIcon => Blank();
        internal static Image SupportCenterIcon => Blank();
        internal static Image TextSearchIcon => Blank();

        private static Image Blank()
        {
            return new Bitmap(16, 16);
        }
    }
}
