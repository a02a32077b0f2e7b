using System.Drawing;

namespace SelsaRen.Refactor.Ssms
{
    /// <summary>
    /// The icon of the add-in's Object Explorer context menu. The image is not among the
    /// sources: it is a blank placeholder of the menu icon size.
    /// </summary>
    internal static class ResourcesHelper
    {
        internal static Image ContextMenuIcon => new Bitmap(16, 16);
    }
}
