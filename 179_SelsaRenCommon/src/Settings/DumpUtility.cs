using System.IO;

namespace SelsaRen.Common.Settings
{
	/// <summary>
	/// Keeps a list of names in a file of its own, one name a line.
	/// </summary>
	internal static class DumpUtility
	{
		public static string[] Restore( string filePath )
		{
			return File.ReadAllLines( filePath );
		}

		public static void Store( string filePath, string[] items )
		{
			Directory.CreateDirectory( Path.GetDirectoryName( filePath ) );
			File.WriteAllLines( filePath, items );
		}
	}
}
