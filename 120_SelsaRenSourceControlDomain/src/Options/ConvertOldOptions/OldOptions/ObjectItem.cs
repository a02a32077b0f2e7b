using System;
using System.Xml.Serialization;

namespace SelsaRen.SourceControl.Domain.Options.ConvertOldOptions.OldOptions
{
    [Serializable]
    public class ObjectItem<T>
    {
        /// <summary>
        /// Gets or sets the flag indicating whether object has insert script.
        /// </summary>
        /// <value>The flag indicating whether object has insert script.</value>
        [XmlAttribute]
        public bool HasInsertScript { get; set; }

        /// <summary>
        /// Gets or sets the flag indicating whether object is checked.
        /// </summary>
        /// <value>The flag indicating whether object is checked.</value>
        [XmlAttribute]
        public bool IsChecked { get; set; }

        /// <summary>
        /// Gets or sets the globally unique identifier
        /// </summary> 
        [XmlAttribute]
        public Guid MigrationScriptUniqueId { get; set; }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        [XmlAttribute("ObjectName")]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the owner.
        /// </summary>
        /// <value>The owner.</value>
        [XmlAttribute("ObjectOwner")]
        public string Owner { get; set; }

        [XmlAttribute]
        public int SqlObjectId { get; set; }

        /// <summary>
        /// Gets or sets the type.
        /// </summary>
        /// <value>The type.</value>
        [XmlAttribute("ObjectType")]
        public string Type { get; set; }
    }
}
