namespace SelsaRen.Common.DependencyExplorer.Integration
{
    /// <summary>
    /// Describes one generated dependency image; it is serialized to XML, so public settable
    /// properties form the file format.
    /// </summary>
    public class ImageInfo
    {
        /// <summary>
        /// Nothing here marks this value as optional or unused; note that every public property is
        /// serialized, so renaming any of them changes the XML shared with the console.
        /// </summary>
        public string ContentDeps { get; set; }

        /// <summary>
        /// Together with server, schema and object name this identifies which database object the
        /// image shows.
        /// </summary>
        public string DatabaseName { get; set; }

        /// <summary>
        /// The name of the database object this information refers to
        /// </summary>
        public string ObjectName { get; set; }

        /// <summary>
        /// Currently not used
        /// </summary>
        public string ReferNotUrl { get; set; }

        /// <summary>
        /// Currently not used
        /// </summary>
        public string ReferUrl { get; set; }

        /// <summary>
        /// The name of the database schema this information refers to
        /// </summary>
        public string SchemaName { get; set; }

        /// <summary>
        /// The name of the database server this information refers to
        /// </summary>
        public string ServerName { get; set; }

        /// <summary>
        /// The name of the created temporary image file
        /// </summary>
        /// <remarks>Relative path</remarks>
        public string TempFile { get; set; }

        /// <summary>
        /// Reserved for future use to enable multiple temporary files
        /// </summary>
        public string TempFileSuffix { get; set; }
    }
}
