// The SQL object images the autocomplete forms show; the images are missing, so each is a blank placeholder of its size.
using System.Drawing;

namespace SelsaRen.Common.Formatting.UI.Properties
{
    internal class SqlIcons
    {
        internal static Bitmap Database_16 => new Bitmap(16, 16);
    }
}
