/*
 * Holds a mapping from database object types to file name templates for XML serialization, with
 * each Map entry written as an Item element. Items enumerates the private m_objectTypes list,
 * which is separate from Map. The three filtered collections have private setters and start empty.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace SelsaRen.SourceControl.Domain.Options.ConvertOldOptions.OldOptions
{
    /// <summary>
    /// Type for binding settings between DB object type and FileName templates
    /// </summary>
    [Serializable]
    public class DbTypeToFileNameMap
    {
        public GenericObjectsCollection FilteredObjectsCollection { get; private set; } = new GenericObjectsCollection();

        public GenericObjectsCollection FilteredSchemaCollection { get; private set; } = new GenericObjectsCollection();

        public GenericObjectsCollection FilteredSCObjectsCollection { get; private set; } = new GenericObjectsCollection();

        [XmlElement("Item")]
        public DbTypeToFileNameMapItem[] Map;

        public IEnumerable<DbTypeToFileNameMapItem> Items => m_objectTypes;

        private List<DbTypeToFileNameMapItem> m_objectTypes = new List<DbTypeToFileNameMapItem>();
    }
}
