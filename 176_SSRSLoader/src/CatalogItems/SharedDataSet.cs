/*
 * Shared dataset catalog item built from a local path or a 2010 SOAP record. Its definition is
 * constructed on first use from the parsed definition XML.
 */
using System;
using SSRSLoader.CatalogItems.Base;
using SSRSLoader.CatalogItemDetails.SharedDataSet;
using SSRSLoader.Extensions;
using SSRSLoader.Helpers;
using SSRSLoader.Interfaces.CatalogItemDetails.SharedDataSet;
using SSRSLoader.Interfaces.CatalogItems;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItems
{
    public class SharedDataSet : CatalogItemBase, ISharedDataSet
    {
        private readonly Lazy<Definition> m_definition;

        public SharedDataSet(string path, Context context)
            : base(path, context)
        {
            m_definition = new Lazy<Definition>(GetDefinition);
        }

        public SharedDataSet(string path, Context context, ICatalogItem parent)
            : base(path, context, parent)
        {
            m_definition = new Lazy<Definition>(GetDefinition);
        }

        public SharedDataSet(SoapSvc2010.CatalogItem kernel, Context context)
            : base(kernel, context)
        {
            m_definition = new Lazy<Definition>(GetDefinition);
        }

        public SharedDataSet(SoapSvc2010.CatalogItem kernel, Context context, ICatalogItem parent)
            : base(kernel, context, parent)
        {
            m_definition = new Lazy<Definition>(GetDefinition);
        }

        /// <summary>
        /// Declares the 2010 shared dataset definition namespace in place of the base null.
        /// </summary>
        protected override System.Xml.Linq.XNamespace DefinitionNameSpace => DefinitionHelper.Namespace.SharedDataSetDefinition.V201001;

        public override string FileExtension => DefinitionHelper.FileExtension.SHARED_DATA_SET;

        public IDefinition Definition => m_definition.Value;

        /// <summary>
        /// Narrows the decoded text with the SharedDataSet markers through the Substring extension
        /// before parsing.
        /// </summary>
        protected override string PostProcessDefinition(string bodyRaw)
        {
            return bodyRaw.Substring("<SharedDataSet", "</SharedDataSet>");
        }

        /// <summary>
        /// Reading DefinitionXml here runs the whole base chain, from DataOrigin bytes through
        /// parsing, if it has not run yet. The element passed in is null when the item has no
        /// definition text.
        /// </summary>
        private Definition GetDefinition()
        {
            return new Definition(Context, this, DefinitionXml);
        }
    }
}
