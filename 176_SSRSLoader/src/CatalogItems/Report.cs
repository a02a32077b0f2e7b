/*
 * Report catalog item that adds a lazily built report definition, produced by
 * ReportDefinitionFactory from the context and the item itself. Before parsing, the decoded text
 * is narrowed with the Report markers. The declared namespace is the default report one, except in
 * ReportSoap2005, which uses the 2005 one. The constructors taking 2005 records are protected, so
 * such records become reports only through ReportSoap2005 or another subclass.
 */
using System;
using System.Xml.Linq;
using SSRSLoader.CatalogItems.Base;
using SSRSLoader.CatalogItemDetails.Report;
using SSRSLoader.Extensions;
using SSRSLoader.Factories;
using SSRSLoader.Helpers;
using SSRSLoader.Interfaces;
using SSRSLoader.Interfaces.CatalogItemDetails.Report;
using SSRSLoader.Interfaces.CatalogItems;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItems
{
    public class Report : CatalogItemBase, IReport
    {
        /// <summary>
        /// Held as the concrete Definition and exposed as IDefinition; built on first read of
        /// Definition.
        /// </summary>
        private readonly Lazy<Definition> m_definition;

        public Report(string path, Context context)
            : base(path, context)
        {
            m_definition = new Lazy<Definition>(GetDefinition);
        }

        public Report(string path, Context context, ICatalogItem parent)
            : base(path, context, parent)
        {
            m_definition = new Lazy<Definition>(GetDefinition);
        }

        public Report(SoapSvc2010.CatalogItem kernel, Context context)
            : base(kernel, context)
        {
            m_definition = new Lazy<Definition>(GetDefinition);
        }

        public Report(SoapSvc2010.CatalogItem kernel, Context context, ICatalogItem parent)
            : base(kernel, context, parent)
        {
            m_definition = new Lazy<Definition>(GetDefinition);
        }

        public Report(SoapSvc2006.CatalogItem kernel, Context context)
            : base(kernel, context)
        {
            m_definition = new Lazy<Definition>(GetDefinition);
        }

        public Report(SoapSvc2006.CatalogItem kernel, Context context, ICatalogItem parent)
            : base(kernel, context, parent)
        {
            m_definition = new Lazy<Definition>(GetDefinition);
        }

        protected Report(SoapSvc2005.CatalogItem kernel, Context context)
           : base(kernel, context)
        {
            m_definition = new Lazy<Definition>(GetDefinition);
        }

        protected Report(SoapSvc2005.CatalogItem kernel, Context context, ICatalogItem parent)
            : base(kernel, context, parent)
        {
            m_definition = new Lazy<Definition>(GetDefinition);
        }

        /// <summary>
        /// Replaces the base null with the default report definition namespace; ReportSoap2005
        /// overrides it again with the 2005 one.
        /// </summary>
        protected override XNamespace DefinitionNameSpace => DefinitionHelper.Namespace.ReportDefinition.Default;

        public override string FileExtension => DefinitionHelper.FileExtension.REPORT;

        public IDefinition Definition => m_definition.Value;

        /// <summary>
        /// Passes the decoded text through the Substring extension with the opening and closing
        /// Report markers before XElement.Parse sees it.
        /// </summary>
        protected override string PostProcessDefinition(string bodyRaw)
        {
            return bodyRaw.Substring("<Report", "</Report>");
        }

        /// <summary>
        /// Runs at most once, through the Lazy, on first read of Definition, and hands this item to
        /// the factory.
        /// </summary>
        private Definition GetDefinition()
        {
            return ReportDefinitionFactory.Construct(Context, this);
        }
    }

    public class ReportSoap2005 : Report
    {
        public ReportSoap2005(SoapSvc2005.CatalogItem kernel, Context context)
            : base(kernel, context)
        {
        }

        public ReportSoap2005(SoapSvc2005.CatalogItem kernel, Context context, ICatalogItem parent)
            : base(kernel, context, parent)
        {
        }

        protected override XNamespace DefinitionNameSpace => DefinitionHelper.Namespace.ReportDefinition.V200501;
    }
}
