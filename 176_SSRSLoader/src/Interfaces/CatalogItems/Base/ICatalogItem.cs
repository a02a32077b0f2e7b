using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace SSRSLoader.Interfaces.CatalogItems.Base
{
    /// <summary>
    /// One item of the report catalog: a folder, report, data source or shared dataset.
    /// </summary>
    public interface ICatalogItem
    {
        ICatalogItemSet Children { get; }
        string CreatedBy { get; }
        XElement DefinitionXml { get; }
        string Description { get; }
        string FileExtension { get; }
        string Id { get; }
        IEnumerable<KeyValuePair<string, string>> Metadata { get; }
        string MimeType { get; }
        string ModifiedBy { get; }
        string Name { get; }
        ICatalogItem Parent { get; }
        string Path { get; }
        long? Size { get; }
        string TypeName { get; }
        string VirtualPath { get; }
    }
}
