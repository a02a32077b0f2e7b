using System;
using System.IO;

namespace SelsaRen.Common.DependencyViewer.Helpers
{
	public static class Common
	{
		/// <summary>
		/// The viewer's options file of a product, in the user's SelsaRen folder (the folder may not exist yet).
		/// </summary>
		public static string CreateOptionsFilePath(string productName)
		{
			return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "SelsaRen",
			                    productName, "DependencyViewerOptions.xml");
		}
	}
}
