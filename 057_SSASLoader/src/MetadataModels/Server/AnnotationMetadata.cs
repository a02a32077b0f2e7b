/*
 * Describes one annotation by its name and visibility, with its value kept both as an XML node and
 * as a string.
 */
using System.Xml;
using SSASLoader.MetadataEnums;

namespace SSASLoader.MetadataModels.Server
{
    public class AnnotationMetadata
    {
        public string Name { get; set; }
        public XmlNode Value { get; set; }
        public string ValueString { get; set; }
        public AnnotationVisibilityMetadata Visibility { get; set; }
    }
}
