// The menu icons of the search commands (and of safe rename, which the add-in took from the Refactor add-in's
// image class, not built: see 105's row); the images are missing, so each is a blank 16x16 placeholder.
using System.Drawing;

namespace SelsaRen.Search.Addin
{
	internal static class Icons
	{
		public static Bitmap DatabaseObjectSearch => new Bitmap(16, 16);

		public static Bitmap DatabaseTextSearch => new Bitmap(16, 16);

		public static Bitmap ViewDependencies => new Bitmap(16, 16);

		public static Bitmap EditExtendedProperties => new Bitmap(16, 16);

		public static Bitmap SafeRename => new Bitmap(16, 16);
	}
}
