/*
 * Base for catalog items that wrap either a local file or directory path or a catalog record from
 * one of three SOAP service versions, copying its fields into read-only properties at
 * construction. Heavier data is fetched on demand through the context's DataOrigin: properties,
 * the parent and the definition. The definition XML is built in a chain from raw bytes to decoded
 * text to a parsed element, and each step is cached in its own Lazy. Subclasses change that chain
 * through DefinitionEncoding and PostProcessDefinition, and may override DefinitionXml, Children,
 * FileExtension and SaveToFolder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using SSRSLoader.Extensions;
using SSRSLoader.Helpers;
using SSRSLoader.Interfaces;
using SSRSLoader.Interfaces.CatalogItems.Base;
using SSRSLoader.Interfaces.CatalogItemDetails.Common;

namespace SSRSLoader.CatalogItems.Base
{
    public abstract class CatalogItemBase : ICatalogItem
    {
        /// <summary>
        /// The three definition caches form a chain: the XML factory reads DefinitionString, which
        /// reads DefinitionBytes. The first XML access therefore pulls bytes from DataOrigin once,
        /// and later accesses reuse every stage. A Lazy created from a delegate also caches an
        /// exception, so a failed fetch or parse rethrows on each later access.
        /// </summary>
        private readonly Lazy<byte[]> m_definitionBytes;
        private readonly Lazy<string> m_definitionString;
        private readonly Lazy<XElement> m_definitionXml;

        private readonly Lazy<IEnumerable<IProperty>> m_properties;
        /// <summary>
        /// Set either by a constructor that receives a parent or by the first read of Parent.
        /// m_parentIsLoaded records that either has happened, so a null parent for a root item is
        /// not looked up again.
        /// </summary>
        private ICatalogItem m_parent;
        private bool m_parentIsLoaded;

        /// <summary>
        /// Every other constructor chains here first, so the Lazy fields exist before any property
        /// is assigned. Their factories run only on first access, by which time the chaining
        /// constructor has filled Id, Path and the rest.
        /// </summary>
        private CatalogItemBase(Context context)
        {
            m_properties = new Lazy<IEnumerable<IProperty>>(GetProperties);
            m_definitionBytes = new Lazy<byte[]>(GetDefinitionAsBytes);
            m_definitionString = new Lazy<string>(GetDefinitionAsString);
            m_definitionXml = new Lazy<XElement>(GetDefinitionAsXml);

            Context = context;
        }

        /// <summary>
        /// Builds from a local path, which becomes both Id and Path. A directory takes its name
        /// whole and leaves Size null. A file drops its extension, so C:\out\Sales.rdl gets Name
        /// Sales and Size set to its byte length. Description, CreatedBy, ModifiedBy, VirtualPath
        /// and MimeType stay null.
        /// </summary>
        protected CatalogItemBase(string path, Context context)
            : this(context)
        {
            Id = path;
            Path = path;

            if (CatalogItemLocalPathHelper.IsDirectory(path))
            {
                var dirInfo = new DirectoryInfo(path);

                CreatedOn  = dirInfo.CreationTime;
                ModifiedOn = dirInfo.LastWriteTime;
                Name       = dirInfo.Name;
                TypeName   = "LocalDirectory";
                IsHidden   = (dirInfo.Attributes & FileAttributes.Hidden) == FileAttributes.Hidden;
            }
            else
            {
                var fileInfo = new FileInfo(path);

                CreatedOn            = fileInfo.CreationTime;
                ModifiedOn           = fileInfo.LastWriteTime;
                Name                 = System.IO.Path.GetFileNameWithoutExtension(path);
                TypeName             = "LocalFile";
                Size                 = fileInfo.Length;
                IsHidden             = (fileInfo.Attributes & FileAttributes.Hidden) == FileAttributes.Hidden;
            }

            // Local items carry no metadata; an empty array keeps Metadata enumerable instead of
            // null.
            Metadata = new KeyValuePair<string, string>[0];
        }

        /// <summary>
        /// Supplying a parent marks it loaded, so Parent never asks DataOrigin for it.
        /// </summary>
        protected CatalogItemBase(string path, Context context, ICatalogItem parent)
            : this(path, context)
        {
            SetParent(parent);
        }

        /// <summary>
        /// Each optional kernel value maps to null when its Specified flag is false, except Hidden,
        /// which becomes false.
        /// </summary>
        protected CatalogItemBase(SoapSvc2010.CatalogItem kernel, Context context)
            : this(context)
        {
            Id                   = kernel.ID;
            Path                 = kernel.Path;
            Name                 = kernel.Name;
            Description          = kernel.Description;
            CreatedOn            = kernel.CreationDateSpecified  ? kernel.CreationDate  : (DateTime?) null;
            CreatedBy            = kernel.CreatedBy;
            ModifiedOn           = kernel.ModifiedDateSpecified  ? kernel.ModifiedDate  : (DateTime?) null;
            ModifiedBy           = kernel.ModifiedBy;
            Size                 = kernel.SizeSpecified  ? kernel.Size : (int?) null;
            TypeName             = kernel.TypeName;
            VirtualPath          = kernel.VirtualPath;
            IsHidden             = kernel.HiddenSpecified ? kernel.Hidden : false;
            // Select is deferred, so the pairs are rebuilt from the kernel's ItemMetadata each
            // time Metadata is enumerated. Only the 2010 record supplies metadata and a string
            // TypeName; its MimeType is left null.
            Metadata             = kernel.ItemMetadata.Select(i => new KeyValuePair<string, string>(i.Name, i.Value));
            MimeType             = null;
        }

        protected CatalogItemBase(SoapSvc2010.CatalogItem kernel, Context context, ICatalogItem parent)
            : this(kernel, context)
        {
            SetParent(parent);
        }

        protected CatalogItemBase(SoapSvc2006.CatalogItem kernel, Context context)
            : this(context)
        {
            Id                   = kernel.ID;
            Path                 = kernel.Path;
            Name                 = kernel.Name;
            Description          = kernel.Description;
            CreatedOn            = kernel.CreationDateSpecified ? kernel.CreationDate : (DateTime?) null;
            CreatedBy            = kernel.CreatedBy;
            ModifiedOn           = kernel.ModifiedDateSpecified ? kernel.ModifiedDate : (DateTime?) null;
            ModifiedBy           = kernel.ModifiedBy;
            Size                 = kernel.SizeSpecified ? kernel.Size : (int?) null;
            // This record exposes its type as an enum, so the name comes from its ToString.
            // Metadata is empty and MimeType is copied.
            TypeName             = kernel.Type.ToString();
            VirtualPath          = kernel.VirtualPath;
            IsHidden             = kernel.HiddenSpecified ? kernel.Hidden : false;
            Metadata             = new KeyValuePair<string, string>[0];
            MimeType             = kernel.MimeType;
        }

        protected CatalogItemBase(SoapSvc2006.CatalogItem kernel, Context context, ICatalogItem parent)
            : this(kernel, context)
        {
            SetParent(parent);
        }


        protected CatalogItemBase(SoapSvc2005.CatalogItem kernel, Context context)
           : this(context)
        {
            Id                   = kernel.ID;
            Path                 = kernel.Path;
            Name                 = kernel.Name;
            Description          = kernel.Description;
            CreatedOn            = kernel.CreationDateSpecified ? kernel.CreationDate : (DateTime?) null;
            CreatedBy            = kernel.CreatedBy;
            ModifiedOn           = kernel.ModifiedDateSpecified ? kernel.ModifiedDate : (DateTime?) null;
            ModifiedBy           = kernel.ModifiedBy;
            Size                 = kernel.SizeSpecified ? kernel.Size : (int?) null;
            TypeName             = kernel.Type.ToString();
            VirtualPath          = kernel.VirtualPath;
            IsHidden             = kernel.HiddenSpecified ? kernel.Hidden : false;
           Metadata              = new KeyValuePair<string, string>[0];
           MimeType              = kernel.MimeType;
        }

        protected CatalogItemBase(SoapSvc2005.CatalogItem kernel, Context context, ICatalogItem parent)
            : this(kernel, context)
        {
            SetParent(parent);
        }

        protected Context Context { get; }

        protected IDataOrigin DataOrigin => Context.DataOrigin;

        protected byte[] DefinitionBytes => m_definitionBytes.Value;

        protected virtual Encoding DefinitionEncoding => Encoding.UTF8;

        protected virtual XNamespace DefinitionNameSpace => null;

        protected string DefinitionString => m_definitionString.Value;

        /// <summary>
        /// Returns a fresh empty set on each read; Folder overrides this with its loaded children.
        /// </summary>
        public virtual ICatalogItemSet Children => new CatalogItemSet();

        public string CreatedBy { get; }

        public DateTime? CreatedOn { get; }

        public virtual XElement DefinitionXml => m_definitionXml.Value;

        public string Description { get; }

        public virtual string FileExtension => ".xml";

        public string Id { get; }

        public bool IsHidden { get; }

        public IEnumerable<KeyValuePair<string, string>> Metadata { get; }

        public string MimeType { get; }

        public string ModifiedBy { get; }

        public DateTime? ModifiedOn { get; }

        public string Name { get; }

        /// <summary>
        /// On first read, when no parent was given at construction, asks DataOrigin via
        /// ReloadParent. The result is then returned unchanged, including null for a root.
        /// </summary>
        public ICatalogItem Parent
        {
            get
            {
                if (!m_parentIsLoaded)
                {
                    ReloadParent();
                }

                return m_parent;
            }
        }

        public string Path { get; protected set; }

        public IEnumerable<IProperty> Properties => m_properties.Value;

        /// <summary>
        /// Wraps the definition XML in a document with a 1.0, utf-8, standalone declaration and
        /// writes it to folderPath joined with Name plus FileExtension. With the default extension,
        /// Name Sales in folder out gives out\Sales.xml. Items whose DefinitionXml is null write
        /// nothing.
        /// </summary>
        public virtual void SaveToFolder(string folderPath)
        {
            XElement defXml = DefinitionXml;

            if (defXml == null)
            {
                // for certain (custom) types that do not hold valid definition
                return;
            }

            var defSaveDocument = new XDocument(new XDeclaration("1.0", "utf-8", "yes"), defXml);
            string defSaveFilename = System.IO.Path.Combine(folderPath, Name + FileExtension);

            defSaveDocument.SaveForcibly(defSaveFilename, SaveOptions.None);
        }

        public long? Size { get; }

        public string TypeName { get; }

        public string VirtualPath { get; }


        /// <summary>
        /// Returns null when the decoded text is null or whitespace, so an item without a
        /// definition never reaches Parse. Otherwise the text passes through PostProcessDefinition
        /// and is parsed with whitespace kept. Text that is not well-formed XML makes
        /// XElement.Parse throw.
        /// </summary>
        protected virtual XElement GetDefinitionAsXml()
        {
            string definitionString = DefinitionString;

            if (definitionString.IsNullOrWhiteSpace())
            {
                return null;
            }

            string definitionStringProcessed = PostProcessDefinition(definitionString);

            XElement xml = XElement.Parse(definitionStringProcessed, LoadOptions.PreserveWhitespace);

            return xml;
        }


        /// <summary>
        /// Hook applied to the decoded text before parsing; the base returns it unchanged.
        /// </summary>
        protected virtual string PostProcessDefinition(string bodyRaw)
        {
            return bodyRaw;
        }


        private byte[] GetDefinitionAsBytes()
        {
            return DataOrigin.GetDefinitionBytes(this);
        }

        /// <summary>
        /// Keeps null and empty apart: no bytes give null, zero bytes give an empty string, and
        /// anything else is decoded with DefinitionEncoding, which subclasses may switch from
        /// UTF-8.
        /// </summary>
        private string GetDefinitionAsString()
        {
            byte[] definitionBytes = DefinitionBytes;

            if (definitionBytes == null)
            {
                return null;
            }

            if (definitionBytes.Length == 0)
            {
                return string.Empty;
            }

            return DefinitionEncoding.GetString(definitionBytes);
        }

        private IEnumerable<IProperty> GetProperties()
        {
            return DataOrigin.GetProperties(this);
        }

        /// <summary>
        /// For a root item m_parent is left as it was, which is null here because a given parent
        /// would already have set the loaded flag. Otherwise DataOrigin supplies the parent. Either
        /// way the flag is set, so the lookup runs only once.
        /// </summary>
        private void ReloadParent()
        {
            if (DataOrigin.IsRootItem(this))
            {
                SetParentIsLoaded();

                return;
            }

            ICatalogItem catalogItem = DataOrigin.GetParent(this);

            m_parent = catalogItem;

            SetParentIsLoaded();
        }

        private void SetParent(ICatalogItem parent)
        {
            m_parent = parent;

            SetParentIsLoaded();
        }

        private void SetParentIsLoaded()
        {
            m_parentIsLoaded = true;
        }
    }
}
