/*
 * Data source catalog items, split into an abstract base with a local-file variant and a SOAP
 * variant. The base caches a definition that each variant builds its own way. It decodes raw
 * definition bytes as UTF-16 and narrows the text with the RptDataSource markers before parsing.
 * The local variant decodes as UTF-8 and builds its definition from the parsed XML. The SOAP
 * variant asks DataOrigin for the definition and takes its XML from that.
 */
using System;
using System.Text;
using System.Xml.Linq;
using SSRSLoader.CatalogItems.Base;
using SSRSLoader.CatalogItemDetails.DataSource;
using SSRSLoader.Extensions;
using SSRSLoader.Helpers;
using SSRSLoader.Interfaces.CatalogItemDetails.DataSource;
using SSRSLoader.Interfaces.CatalogItems;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItems
{
    public abstract class DataSource : CatalogItemBase, IDataSource
    {
        /// <summary>
        /// Filled by GetDefinition on first read of Definition. Each constructor creates it after
        /// the base constructor has run, so the overridden factory sees a fully built item.
        /// </summary>
        private readonly Lazy<IDefinition> m_definition;

        protected abstract IDefinition GetDefinition();


        protected DataSource(string path, Context context)
            : base(path, context)
        {
            m_definition = new Lazy<IDefinition>(GetDefinition);
        }

        protected DataSource(string path, Context context, ICatalogItem parent)
            : base(path, context, parent)
        {
            m_definition = new Lazy<IDefinition>(GetDefinition);
        }

        protected DataSource(SoapSvc2010.CatalogItem kernel, Context context)
           : base(kernel, context)
        {
            m_definition = new Lazy<IDefinition>(GetDefinition);
        }

        protected DataSource(SoapSvc2010.CatalogItem kernel, Context context, ICatalogItem parent)
            : base(kernel, context, parent)
        {
            m_definition = new Lazy<IDefinition>(GetDefinition);
        }

        protected DataSource(SoapSvc2006.CatalogItem kernel, Context context)
           : base(kernel, context)
        {
            m_definition = new Lazy<IDefinition>(GetDefinition);
        }

        protected DataSource(SoapSvc2006.CatalogItem kernel, Context context, ICatalogItem parent)
            : base(kernel, context, parent)
        {
            m_definition = new Lazy<IDefinition>(GetDefinition);
        }

        protected DataSource(SoapSvc2005.CatalogItem kernel, Context context)
           : base(kernel, context)
        {
            m_definition = new Lazy<IDefinition>(GetDefinition);
        }

        protected DataSource(SoapSvc2005.CatalogItem kernel, Context context, ICatalogItem parent)
            : base(kernel, context, parent)
        {
            m_definition = new Lazy<IDefinition>(GetDefinition);
        }


        /// <summary>
        /// Encoding.Unicode is UTF-16 little-endian; DataSourceLocal switches back to UTF-8 for
        /// files on disk.
        /// </summary>
        protected override Encoding DefinitionEncoding => Encoding.Unicode;

        public override string FileExtension => DefinitionHelper.FileExtension.DATA_SOURCE;

        public IDefinition Definition => m_definition.Value;

        /// <summary>
        /// Passes the decoded text through the project's Substring extension with the opening and
        /// closing RptDataSource markers before it is parsed.
        /// </summary>
        protected override string PostProcessDefinition(string bodyRaw)
        {
            return bodyRaw.Substring("<RptDataSource", "</RptDataSource>");
        }
    }

    public class DataSourceLocal : DataSource
    {
        public DataSourceLocal(string path, Context context)
            : base(path, context)
        {
        }

        public DataSourceLocal(string path, Context context, ICatalogItem parent)
            : base(path, context, parent)
        {
        }

        protected override Encoding DefinitionEncoding => Encoding.UTF8;

        /// <summary>
        /// Reading DefinitionXml here runs the base chain of bytes, UTF-8 text, marker trimming and
        /// parsing. The definition is built from that element, which is null when the file holds
        /// only whitespace or nothing.
        /// </summary>
        protected override IDefinition GetDefinition()
        {
            return new DefinitionLocal(Context, this, DefinitionXml);
        }
    }

    public class DataSourceSoap : DataSource
    {
        public DataSourceSoap(SoapSvc2010.CatalogItem kernel, Context context)
            : base(kernel, context)
        {
        }

        public DataSourceSoap(SoapSvc2010.CatalogItem kernel, Context context, ICatalogItem parent)
            : base(kernel, context, parent)
        {
        }

        public DataSourceSoap(SoapSvc2006.CatalogItem kernel, Context context)
            : base(kernel, context)
        {
        }

        public DataSourceSoap(SoapSvc2006.CatalogItem kernel, Context context, ICatalogItem parent)
            : base(kernel, context, parent)
        {
        }

        public DataSourceSoap(SoapSvc2005.CatalogItem kernel, Context context)
            : base(kernel, context)
        {
        }

        public DataSourceSoap(SoapSvc2005.CatalogItem kernel, Context context, ICatalogItem parent)
            : base(kernel, context, parent)
        {
        }

        protected override IDefinition GetDefinition()
        {
            return DataOrigin.GetDefinition(this);
        }

        /// <summary>
        /// DefinitionXml is taken from the definition object that DataOrigin returns, so the base
        /// parse is not called through this path.
        /// </summary>
        protected override XElement GetDefinitionAsXml()
        {
            return Definition.Xml;
        }
    }
}
