/*
 * Wraps the public source control settings, serialized as SourceControlSettings, and creates a
 * default instance in the constructor so it starts non-null.
 */
using System.Xml.Serialization;

namespace SelsaRen.SourceControl.Domain.Options.ConvertOldOptions.OldOptions
{
    public class PublicOptions
    {
        public PublicOptions()
        {
            SourceControlPublic = new SourceControlOptionsPublic();
        }

        [XmlElement(ElementName = "SourceControlSettings", IsNullable = false)]
        public SourceControlOptionsPublic SourceControlPublic { get; set; }
    }
}
