/*
 * Abstract base that subclasses give a product name and version. From these it derives a
 * per-product folder under local application data, a per-product output folder under the user's
 * documents, a zero-padded version string, and equality by name and version. Both folder getters
 * create their directory each time they are read, if it is missing.
 */
using System;
using System.Globalization;
using System.Text;
using System.IO;

namespace SelsaRen.Common.Misc
{
	public abstract class IProductInfo: IEquatable<IProductInfo>
	{
		#region Public properties
		public abstract string ProductName
		{
			get;
		}

		public abstract Version Version
		{
			get;
		}

		/// <summary>
		/// Gets the application data folder
		/// </summary>
		public string ApplicationAppDataFolder
		{
			// Creation errors are swallowed, so the path is returned even when the folder could
			// not be made.
			get
			{
				// Folder is LocalApplicationData\SelsaRen\<product>; it is created on first
				// access.
				string strFolderName = string.Format(CultureInfo.InvariantCulture, 
					"{0}\\{1}\\{2}", 
					Environment.GetFolderPath(
					Environment.SpecialFolder.LocalApplicationData),
					"SelsaRen",
					ProductName);

				
				try
				{
                    if (!Directory.Exists(strFolderName))
                    {
                        Directory.CreateDirectory(strFolderName);
                    }
				}
				catch
				{
				}

				return strFolderName;
			}
		}

		/// <summary>
		/// Gets the default output directory
		/// </summary>
		public string DefaultDirectory
		{
			get
			{
				string dir;
				// Unlike the data folder, any failure here falls back to the process's current
				// directory instead of returning the planned path.
				try
				{
					dir = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
					dir = Path.Combine(dir, "SelsaRen");
					dir = Path.Combine(dir, ProductName);
					if (! Directory.Exists(dir))
					{
						Directory.CreateDirectory(dir);
					}
					return dir;
				}
				catch
				{
					return Environment.CurrentDirectory;
				}
			}
		}

		/// <summary>
		/// gets the Formatted version of the product (1.00.0000)
		/// </summary>
		public string FormatVersion
		{
			get
			{
				string retVersion;
				StringBuilder sbVersion = new StringBuilder();
				// Major is unpadded, Minor is padded to two digits and Build to four; for example,
				// version 2.3.45 gives 2.03.0045.
				sbVersion.Append(Version.Major);
				sbVersion.Append(".");
				sbVersion.Append(Version.Minor.ToString("00"));
				sbVersion.Append(".");
				sbVersion.Append(Version.Build.ToString("0000"));

				retVersion = sbVersion.ToString();
				return retVersion;
			}
		}

		#endregion Public properties

		#region Public methods
		public bool Equals(IProductInfo other)
		{
			// Name comparison is case-sensitive and culture-aware; versions must match in every
			// component that Version.CompareTo checks.
			return ((string.Compare(ProductName, other.ProductName) == 0) && (Version.CompareTo(other.Version) == 0));
		}
		#endregion Public methods
	}
}
