/*
 * Plain settable string properties with no logic of their own; a public class with a parameterless
 * constructor like this one can be passed through the XmlSerializer helpers.
 */
namespace DependencyExplorer.Integration
{
    public class ImageInfo
    {
        public string ServerName { get; set; }
        public string DatabaseName { get; set; }
        public string SchemaName { get; set; }
        public string ObjectName { get; set; }
        public string TempFile { get; set; }
        public string ReferNotUrl { get; set; }
        public string ReferUrl { get; set; }
        public string TempFileSuffix { get; set; }
        public string ContentDeps { get; set; }
    }
}
