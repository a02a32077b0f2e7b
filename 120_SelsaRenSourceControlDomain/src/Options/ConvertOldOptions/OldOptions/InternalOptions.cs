/*
 * Wraps the internal source control options, serialized under the element
 * SourceControlOptionsInternal. The constructor creates a default instance, so the property is
 * non-null on a fresh object; a deserialized file can replace it through the setter.
 */
using System;
using System.Xml.Serialization;

namespace SelsaRen.SourceControl.Domain.Options.ConvertOldOptions.OldOptions
{
    [Serializable]
    public class InternalOptions
    {
        /// <summary>
        /// Gets or sets the local source control options
        /// </summary>
        private SourceControlOptionsInternal m_sourceControlInternal;

        /// <summary>
        /// Initialize internal options
        /// </summary>
        public InternalOptions()
        {
            m_sourceControlInternal = new SourceControlOptionsInternal();
        }

        [XmlElement(ElementName = "SourceControlOptionsInternal", IsNullable = false)]
        public SourceControlOptionsInternal SourceControlInternal
        {
            get { return m_sourceControlInternal; }
            set { m_sourceControlInternal = value; }
        }
    }
}
