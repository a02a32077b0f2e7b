namespace SelsaRen.Common.Documenter.Controls.Classes
{
    /// <summary>
    /// Represents a package.
    /// </summary>
    public class PackageElement
    {
        /// <summary>
        /// Creates an instance from the given attributes.
        /// </summary>
        /// <param name="path">File path.</param>
        /// <param name="password">Password.</param>
        public PackageElement(string path, string password)
        {
            // Both values are stored as given. The single-argument overload supplies an empty
            // password, so Password is empty rather than null in that case.
            Path = path;
            Password = password;
        }

        /// <summary>
        /// Creates an instance from the given file path.
        /// </summary>
        /// <param name="path">File path.</param>
        public PackageElement(string path) : this(path, string.Empty)
        {
            Path = path;
            Password = string.Empty;
        }

        /// <summary>
        /// Gets or sets password.
        /// </summary>
        public string Password { get; set; }

        /// <summary>
        /// Gets or sets file path.
        /// </summary>
        public string Path { get; set; }
    }
}
