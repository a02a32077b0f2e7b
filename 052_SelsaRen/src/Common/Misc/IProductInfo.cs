using System;
using System.IO;
using System.Linq;
using System.Text;

namespace SelsaRen.Common.Misc
{
    /// <summary>
    /// Base for product descriptions; equality uses only the product name and version.
    /// </summary>
    public abstract class IProductInfo : IEquatable<IProductInfo>
    {
        public abstract string AdditionalInformation { get; }

        public abstract string ProductName { get; }

        public abstract Version Version { get; }

        public static string CompanyName
        {
            get { return "SelsaRen"; }
        }

        public virtual string UpdateManifestLocation
        {
            get { return null; }
        }

        /// <summary>
        /// Returns full path to the application data folder + current SelsaRen product folder
        /// </summary>
        public string ApplicationAppDataFolder
        {
            get
            {
                // The folder is created on first read; a failure to create it is swallowed and the
                // path is still returned.
                var appData = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                var dir = appData + @"\SelsaRen\" + ProductName;
                try
                {
                    if (!Directory.Exists(dir))
                        Directory.CreateDirectory(dir);
                }
                catch
                {
                }
                return dir;
            }
        }

        /// <summary>
        /// The file the product's screen layouts are kept in, in its application data folder
        /// </summary>
        public string LayoutsPath
        {
            get { return Path.Combine(ApplicationAppDataFolder, "Layouts.xml"); }
        }

        /// <summary>
        /// Gets the current application's default directory
        /// (e.g. "<i>C:\My Documents\SelsaRen\SelsaRen Diff\</i>")
        /// </summary>
        public string DefaultDirectory
        {
            get
            {
                // Falls back to the working directory when the documents folder cannot be resolved
                // or created.
                try
                {
                    var defaultDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "SelsaRen");
                    defaultDir = Path.Combine(defaultDir, ProductName);
                    if (!Directory.Exists(defaultDir))
                        Directory.CreateDirectory(defaultDir);
                    return defaultDir;
                }
                catch
                {
                    return Environment.CurrentDirectory;
                }
            }
        }

        /// <summary>
        /// Pads minor to two digits and build to four, so version 5.3.17 gives "5.03.0017".
        /// </summary>
        public string FormatVersion
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                sb.Append(Version.Major);
                sb.Append(".");
                sb.Append(Version.Minor.ToString("00"));
                sb.Append(".");
                sb.Append(Version.Build.ToString("0000"));
                return sb.ToString();
            }
        }

        /// <summary>
        /// Checks the equality to another product info.
        /// The checking is based on the product identity and the version.
        /// </summary>
        /// <param name="other">Product info to compare to</param>
        /// <returns>If the parameter product info is identical</returns>
        public bool Equals(IProductInfo other)
        {
            // Ordinal comparison makes the name match case-sensitive and culture-independent.
            return other != null &&
                   string.CompareOrdinal(ProductName, other.ProductName) == 0 &&
                   this.Version.CompareTo(other.Version) == 0;
        }
    }
}
