namespace SelsaRen.Common.Documenter.Controls.Classes
{
    /// <summary>
    /// Represents a report server item.
    /// </summary>
    public class SsrsElement
    {
        /// <summary>
        /// Creates an instance from the given path.
        /// </summary>
        /// <param name="path">Item path.</param>
        public SsrsElement(string path)
        {
            // The path is stored as given, and a null path is not rejected.
            Path = path;
        }

        /// <summary>
        /// Gets or sets item path.
        /// </summary>
        public string Path { get; set; }
    }
}
