// The SQL object images the autocomplete forms show; the images are missing, so each is a blank placeholder of its size.
using System.Drawing;

namespace SelsaRen.Common.Formatting.UI.Properties
{
    internal class SqlIcons
    {
        internal static Bitmap Database_16 => new Bitmap(16, 16);

        internal static Bitmap Column_16 => new Bitmap(16, 16);

        internal static Bitmap Function_32 => new Bitmap(32, 32);

        internal static Bitmap Parameter_pocedure_16 => new Bitmap(16, 16);

        internal static Bitmap Primary_key_16 => new Bitmap(16, 16);

        internal static Bitmap Primary_key_clustered_16 => new Bitmap(16, 16);

        internal static Bitmap Procedure_32 => new Bitmap(32, 32);

        internal static Bitmap Table_32 => new Bitmap(32, 32);

        internal static Bitmap View_32 => new Bitmap(32, 32);
    }
}
